/*
 * Collects an archive name and a twice-typed password for the paths in args, then packs those
 * paths into a password-encrypted archive in currentDir using the Chilkat zip component. The
 * output is a self-extracting .exe when the hidden checkBoxXSelfExtract is checked, which it is by
 * default, and a plain .emcf file otherwise. OK needs args and currentDir to be set, and
 * SetCorrectArchiveName needs args set; the parameterless constructor fills only systemPath, from
 * the registry. Two banners share one rectangle: a local page under systemPath shows first, and a
 * timer polls the remote banner until its ReadyState is Complete, when it replaces the local page.
 * While packing, a WorkingForm owned by this dialog is shown, and the dialog disposes itself after
 * any write attempt that does not throw.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Diagnostics;

namespace FlexcryptFolder.GUI
{
	/// <summary>
	/// Dialog that encrypts the selected files and folders into an archive.
	/// </summary>
	public class EncryptForm : DevComponents.DotNetBar.Office2007Form
	{
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.ButtonX buttonXOk;
		private DevComponents.DotNetBar.ButtonX buttonXCancel;
		private System.Windows.Forms.WebBrowser webBrowserBanner;
		private System.Windows.Forms.Timer timerWebPageFinished;
		public System.Windows.Forms.PictureBox pictureBox1;
		private LanvoTor.ImageGroupBox imageGroupBox1;
		public DevComponents.DotNetBar.Controls.TextBoxX textBoxXArchiveName;
		private DevComponents.DotNetBar.LabelX labelX3;
		public DevComponents.DotNetBar.Controls.TextBoxX textBoxXRetype;
		public DevComponents.DotNetBar.Controls.TextBoxX textBoxXPassword;
		private DevComponents.DotNetBar.LabelX labelX2;
		private DevComponents.DotNetBar.LabelX labelX1;
		public DevComponents.DotNetBar.Controls.CheckBoxX checkBoxXSelfExtract;
		private System.Windows.Forms.WebBrowser webBrowserLocalBanner;
		private DevComponents.DotNetBar.ButtonX buttonXHelp;
		/// <summary>
		/// Full paths of the items to pack; each entry must start with currentDir followed by one
		/// separator, because buttonXOk_Click cuts that prefix off to get the name stored in the
		/// archive.
		/// </summary>
		public string[] args = null;
		/// <summary>
		/// Install folder that holds Graphics\banner.htm, graphics\flexlock_48.ico and
		/// docs\Flexcrypt Folder Manual.htm.
		/// </summary>
		public string systemPath = null;
		/// <summary>
		/// Folder the archive is written to, and the base against which args entries are made
		/// relative; zipErrors.txt is also written here when a write fails.
		/// </summary>
		public string currentDir = null;
		public System.Drawing.Icon iconLock48;
		/// <summary>
		/// Takes the items, output folder and install folder directly instead of reading the
		/// registry; it loads neither the lock icon nor the local banner, and the archive name box
		/// is filled only by SetCorrectArchiveName.
		/// </summary>
		public EncryptForm(string[] args,string currentDir,string systemPath)
		{
			InitializeComponent();
			string tmp = string.Empty;
			if(args.Length != 0)
			{
				tmp = Path.GetFileName(args[0]);		
				if(tmp==string.Empty)
				{
					tmp = Path.GetDirectoryName(args[0]) ?? "EncryptedFolder";

				}
			}
			else
			{
				tmp = "EncryptedFolder";
			}
			if(tmp.Contains("."))
			{
                int pos1 = tmp.LastIndexOf('.');
                tmp = tmp.Substring(0,pos1 +1);
			}
			this.args = args;
			try
			{
				// The two folder fields are set first inside the try, so they are kept even if
				// setting a banner's BackColor throws into the empty catch.
				this.systemPath = systemPath;
				this.currentDir = currentDir;
				this.webBrowserBanner.Document.BackColor = this.BackColor;
				this.webBrowserLocalBanner.Document.BackColor = this.BackColor;
			}
			catch(Exception exc){}
		}

        /// <summary>
        /// Fills the archive name box from the first argument, dropping the part after the last
        /// dot, so "C:\Docs\report.final.txt" gives "report.final". A path ending in a separator
        /// has an empty file name, so its directory part is used instead; a drive root has neither and
        /// gives "EncryptedFolder". args must already be set,
        /// because the parameterless constructor leaves it null.
        /// </summary>
        public void SetCorrectArchiveName()
        {
            string tmp = string.Empty;
            if (this.args.Length != 0)
            {
                tmp = Path.GetFileName(this.args[0]);
                if (tmp == string.Empty)
                {
                    tmp = Path.GetDirectoryName(this.args[0]) ?? "EncryptedFolder";

                }
            }
            else
            {
                tmp = "EncryptedFolder";
            }
            if (tmp.Contains("."))
            {
                int pos1 = tmp.LastIndexOf('.');
                tmp = tmp.Substring(0, pos1);
            }
            this.textBoxXArchiveName.Text = tmp;
        }
       
		public EncryptForm()
		{
			InitializeComponent();
			try
			{
				// If the key is absent, OpenSubKey returns null and the next call throws; the
				// empty catch then leaves systemPath null and also skips the icon.
				Microsoft.Win32.RegistryKey hiveKeyLocalMachine = Microsoft.Win32.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey key = hiveKeyLocalMachine.OpenSubKey(@"SOFTWARE\LanvoTor\FlexcryptFolder");
				systemPath = (string)key.GetValue("path");
				key.Close();
				// Icon(Type, string) looks the resource up in the assembly of Graphics.Dummy under
				// that type's namespace, so lock_48.ico must be embedded there.
				Icon tmp = new Icon(typeof(Graphics.Dummy),"lock_48.ico");
				this.pictureBox1.Image = ((Icon)tmp.Clone()).ToBitmap();
			}
			catch(Exception exc){}

			// Set outside the try, so the local banner page is requested even when the registry
			// read failed.
			this.webBrowserLocalBanner.Url = new Uri("file://" + systemPath + "\\Graphics\\banner.htm");

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buttonXOk = new DevComponents.DotNetBar.ButtonX();
			this.buttonXCancel = new DevComponents.DotNetBar.ButtonX();
			this.webBrowserBanner = new System.Windows.Forms.WebBrowser();
			this.timerWebPageFinished = new System.Windows.Forms.Timer(this.components);
			this.imageGroupBox1 = new LanvoTor.ImageGroupBox();
			this.textBoxXArchiveName = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelX3 = new DevComponents.DotNetBar.LabelX();
			this.textBoxXRetype = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.textBoxXPassword = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.labelX2 = new DevComponents.DotNetBar.LabelX();
			this.labelX1 = new DevComponents.DotNetBar.LabelX();
			this.checkBoxXSelfExtract = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.webBrowserLocalBanner = new System.Windows.Forms.WebBrowser();
			this.buttonXHelp = new DevComponents.DotNetBar.ButtonX();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.imageGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonXOk
			// 
			this.buttonXOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonXOk.Location = new System.Drawing.Point(158, 274);
			this.buttonXOk.Name = "buttonXOk";
			this.buttonXOk.Size = new System.Drawing.Size(75, 23);
			this.buttonXOk.TabIndex = 3;
			this.buttonXOk.Text = "Ok";
			this.buttonXOk.Click += new System.EventHandler(this.buttonXOk_Click);
			// 
			// buttonXCancel
			// 
			this.buttonXCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonXCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonXCancel.Location = new System.Drawing.Point(239, 274);
			this.buttonXCancel.Name = "buttonXCancel";
			this.buttonXCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonXCancel.TabIndex = 4;
			this.buttonXCancel.Text = "Cancel";
			this.buttonXCancel.Click += new System.EventHandler(this.buttonXCancel_Click);
			// 
			// webBrowserBanner
			// 
			this.webBrowserBanner.AllowNavigation = false;
			this.webBrowserBanner.AllowWebBrowserDrop = false;
			this.webBrowserBanner.IsWebBrowserContextMenuEnabled = false;
			this.webBrowserBanner.Location = new System.Drawing.Point(13, 166);
			this.webBrowserBanner.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserBanner.Name = "webBrowserBanner";
			this.webBrowserBanner.ScrollBarsEnabled = false;
			this.webBrowserBanner.Size = new System.Drawing.Size(300, 95);
			this.webBrowserBanner.TabIndex = 5;
			this.webBrowserBanner.Url = new System.Uri("http://www.vendor.example/banners/banner.htm", System.UriKind.Absolute);
			this.webBrowserBanner.WebBrowserShortcutsEnabled = false;
			this.webBrowserBanner.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserBanner_DocumentCompleted);
			// 
			// timerWebPageFinished
			// 
			this.timerWebPageFinished.Enabled = true;
			this.timerWebPageFinished.Tick += new System.EventHandler(this.timerWebPageFinished_Tick);
			// 
			// imageGroupBox1
			// 
			this.imageGroupBox1.Controls.Add(this.textBoxXArchiveName);
			this.imageGroupBox1.Controls.Add(this.labelX3);
			this.imageGroupBox1.Controls.Add(this.textBoxXRetype);
			this.imageGroupBox1.Controls.Add(this.textBoxXPassword);
			this.imageGroupBox1.Controls.Add(this.labelX2);
			this.imageGroupBox1.Controls.Add(this.labelX1);
			this.imageGroupBox1.Controls.Add(this.checkBoxXSelfExtract);
			this.imageGroupBox1.Icon = null;
			this.imageGroupBox1.Location = new System.Drawing.Point(10, 32);
			this.imageGroupBox1.Name = "imageGroupBox1";
			this.imageGroupBox1.Size = new System.Drawing.Size(304, 128);
			this.imageGroupBox1.TabIndex = 3;
			this.imageGroupBox1.TabStop = false;
			this.imageGroupBox1.Text = "                 Settings";
			this.imageGroupBox1.Enter += new System.EventHandler(this.imageGroupBox1_Enter);
			// 
			// textBoxXArchiveName
			// 
			// 
			// 
			// 
			this.textBoxXArchiveName.Border.Class = "TextBoxBorder";
			this.textBoxXArchiveName.Location = new System.Drawing.Point(89, 35);
			this.textBoxXArchiveName.Name = "textBoxXArchiveName";
			this.textBoxXArchiveName.Size = new System.Drawing.Size(190, 20);
			this.textBoxXArchiveName.TabIndex = 0;
			// 
			// labelX3
			// 
			this.labelX3.BackColor = System.Drawing.Color.Transparent;
			this.labelX3.Location = new System.Drawing.Point(8, 35);
			this.labelX3.Name = "labelX3";
			this.labelX3.Size = new System.Drawing.Size(75, 23);
			this.labelX3.TabIndex = 12;
			this.labelX3.Text = "File name:";
			// 
			// textBoxXRetype
			// 
			// 
			// 
			// 
			this.textBoxXRetype.Border.Class = "TextBoxBorder";
			this.textBoxXRetype.Location = new System.Drawing.Point(89, 90);
			this.textBoxXRetype.Name = "textBoxXRetype";
			this.textBoxXRetype.PasswordChar = '*';
			this.textBoxXRetype.Size = new System.Drawing.Size(190, 20);
			this.textBoxXRetype.TabIndex = 2;
			// 
			// textBoxXPassword
			// 
			// 
			// 
			// 
			this.textBoxXPassword.Border.Class = "TextBoxBorder";
			this.textBoxXPassword.Location = new System.Drawing.Point(89, 64);
			this.textBoxXPassword.Name = "textBoxXPassword";
			this.textBoxXPassword.PasswordChar = '*';
			this.textBoxXPassword.Size = new System.Drawing.Size(190, 20);
			this.textBoxXPassword.TabIndex = 1;
			// 
			// labelX2
			// 
			this.labelX2.BackColor = System.Drawing.Color.Transparent;
			this.labelX2.Location = new System.Drawing.Point(8, 90);
			this.labelX2.Name = "labelX2";
			this.labelX2.Size = new System.Drawing.Size(75, 23);
			this.labelX2.TabIndex = 10;
			this.labelX2.Text = "Retype:";
			// 
			// labelX1
			// 
			this.labelX1.BackColor = System.Drawing.Color.Transparent;
			this.labelX1.Location = new System.Drawing.Point(8, 64);
			this.labelX1.Name = "labelX1";
			this.labelX1.Size = new System.Drawing.Size(75, 23);
			this.labelX1.TabIndex = 9;
			this.labelX1.Text = "Password:";
			// 
			// checkBoxXSelfExtract
			// 
			// 
			// 
			// 
			this.checkBoxXSelfExtract.CheckValue = "Y";
			this.checkBoxXSelfExtract.Checked = true;
			this.checkBoxXSelfExtract.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxXSelfExtract.Location = new System.Drawing.Point(6, 116);
			this.checkBoxXSelfExtract.Name = "checkBoxXSelfExtract";
			this.checkBoxXSelfExtract.Size = new System.Drawing.Size(169, 23);
			this.checkBoxXSelfExtract.TabIndex = 7;
			this.checkBoxXSelfExtract.Text = "Create self extracting archive";
			this.checkBoxXSelfExtract.Visible = false;
			// 
			// webBrowserLocalBanner
			// 
			this.webBrowserLocalBanner.AllowNavigation = false;
			this.webBrowserLocalBanner.AllowWebBrowserDrop = false;
			this.webBrowserLocalBanner.IsWebBrowserContextMenuEnabled = false;
			this.webBrowserLocalBanner.Location = new System.Drawing.Point(13, 166);
			this.webBrowserLocalBanner.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserLocalBanner.Name = "webBrowserLocalBanner";
			this.webBrowserLocalBanner.ScrollBarsEnabled = false;
			this.webBrowserLocalBanner.Size = new System.Drawing.Size(300, 95);
			this.webBrowserLocalBanner.TabIndex = 6;
			this.webBrowserLocalBanner.WebBrowserShortcutsEnabled = false;
			this.webBrowserLocalBanner.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserLocalBanner_DocumentCompleted);
			// 
			// buttonXHelp
			// 
			this.buttonXHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonXHelp.Location = new System.Drawing.Point(10, 274);
			this.buttonXHelp.Name = "buttonXHelp";
			this.buttonXHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonXHelp.TabIndex = 7;
			this.buttonXHelp.Text = "Help";
			this.buttonXHelp.Click += new System.EventHandler(this.buttonXHelp_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Location = new System.Drawing.Point(16, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			// 
			// EncryptForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(324, 309);
			this.Controls.Add(this.buttonXHelp);
			this.Controls.Add(this.webBrowserLocalBanner);
			this.Controls.Add(this.webBrowserBanner);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.imageGroupBox1);
			this.Controls.Add(this.buttonXCancel);
			this.Controls.Add(this.buttonXOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EncryptForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Encrypt";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.EncryptForm_Load);
			this.DoubleClick += new System.EventHandler(this.EncryptForm_DoubleClick);
			this.Click += new System.EventHandler(this.EncryptForm_Click);
			this.imageGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void imageGroupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Disposes rather than hides the form, so this instance cannot be shown again.
		/// </summary>
		private void buttonXCancel_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}
		
		private void EncryptForm_Load(object sender, System.EventArgs e)
		{
		
			try
			{
				// The remote banner stays hidden until it has loaded: if it is already Complete
				// here it is shown at once, otherwise the timer shows it later, checking at its
				// default 100 ms interval.
				this.timerWebPageFinished.Start();
				this.webBrowserBanner.Visible = false;
                if (this.webBrowserBanner.ReadyState == WebBrowserReadyState.Complete)
				{
					this.webBrowserBanner.Visible = true;
				}				
			}
			catch(Exception exc){}

		}
				
		/// <summary>
		/// Returns the parent including its trailing separator, so "C:\Work\Docs" gives "C:\Work\";
		/// for a root such as "C:\", DirectoryInfo.Parent is null and the input is returned
		/// unchanged.
		/// </summary>
		private string GetParentDirectory(string directory)
		{
			string path = null;
			DirectoryInfo dirInfo = new DirectoryInfo(directory);
			if(dirInfo.Parent == null)
			{
				path = directory;
			}
			else
			{
				int pos = directory.LastIndexOf("\\");
				path = directory.Substring(0,pos + 1);			
			}
			return path;
		}
		private void buttonXOk_Click(object sender, System.EventArgs e)
		{
            try
            {
                // A mismatch clears only the retype box and leaves the dialog open for another
                // try.
                if (this.textBoxXPassword.Text != this.textBoxXRetype.Text)
                {
                    MessageBox.Show("Please retype password.");
                    this.textBoxXRetype.Text = "";
                    return;
                }
                if(this.checkBoxXSelfExtract.Checked)
                {
                    // The .exe branch asks before overwriting but deletes nothing itself; any
                    // answer other than Yes returns with the dialog still open.
                    if (System.IO.File.Exists(currentDir + "\\" + this.textBoxXArchiveName.Text + ".exe"))
                    {
                        if(MessageBox.Show("A file with that name already exists, do you want to overwrite it?",
                        "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    // The WorkingForm is owned by this dialog so the catch below can close it
                    // through OwnedForms; DoEvents lets it paint before the zip work blocks the UI
                    // thread.
                    WorkingForm working = new WorkingForm();
                    working.Show(this);
                    Application.DoEvents();
                    Chilkat.Zip zip = new Chilkat.Zip();
                    zip.ExeIconFile = systemPath + "\\graphics\\flexlock_48.ico";
                    zip.UnlockComponent("CHILKAT_ZIP_UNLOCK_CODE");
                    zip.SetExeConfigParam("MainCaption", "Flexcrypt folder");
                    zip.SetExeConfigParam("FinTitle", "TFinished");
                    zip.SetExeConfigParam("FinCaption", "Done!");
                    zip.SetExeConfigParam("PwTitle", "Password");
                    zip.SetExeConfigParam("PwCaption", "Enter password:");
                    zip.SetExeConfigParam("ProgressTitle", "Progress");
                    zip.SetExeConfigParam("ProgressCaption", "Progress...");
                    zip.NewZip(this.textBoxXArchiveName.Text + ".exe");
                    zip.Encryption = 4;
                    zip.EncryptKeyLength = 256;
                    zip.SetPassword(this.textBoxXPassword.Text);
                    zip.AutoTemp = false;
                    // With AutoTemp off, intermediate files go to the user's Documents folder.
                    zip.TempDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    zip.ExeNoInterface = true;
                    zip.ExeUnzipDir = ".";
                    zip.ExeSilentProgress = true;
                    // Level 0 stores entries uncompressed; the password still applies through the
                    // Encryption and EncryptKeyLength values set above.
                    zip.SetCompressionLevel(0);
                    // Relative names appended below are resolved from currentDir, so entries keep
                    // their path below that folder inside the archive.
                    zip.AppendFromDir = currentDir;
                    for (int i = 0; i < this.args.Length; i++)
                    {
                        string dir = null;
                        if (System.IO.Directory.Exists(this.args[i]))
                        {
                            // Cuts off currentDir and one separator: with currentDir "C:\Work",
                            // "C:\Work\Docs" becomes "Docs" and is appended as "Docs\*" with
                            // subfolders; a path that is neither a folder nor an existing file is
                            // skipped.
                            dir = this.args[i].Substring(currentDir.Length + 1);
                            zip.AppendFiles(dir + "\\*", true);
                        }
                        else
                        {
                            if (System.IO.File.Exists(this.args[i]))
                            {
                                dir = this.args[i].Substring(currentDir.Length + 1);
                                zip.AppendOneFileOrDir(dir, true);
                            }
                        }
                    }
                    // The output path is built from currentDir here, while NewZip above was given
                    // only the bare name.
                    bool retCode = zip.WriteExe(currentDir + "\\" + this.textBoxXArchiveName.Text + ".exe");
                    working.Close();
                    if (!retCode)
                    {
                        MessageBox.Show("Error!");
                        // On failure the component's last error is saved to
                        // currentDir\zipErrors.txt, and the dialog is still disposed below.
                        zip.SaveLastError(this.currentDir + "\\zipErrors.txt");
                    }
                    zip.CloseZip();
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                else
                {

                    // Unlike the .exe branch, Yes deletes the existing .emcf before writing, and
                    // No asks for another name and keeps the dialog open.
                    if (System.IO.File.Exists(currentDir + "\\" + this.textBoxXArchiveName.Text + ".emcf"))
                    {
                        if (MessageBox.Show("A file with that name already exists.\nOverwrite?", "Warning",
                            MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            System.IO.File.Delete(currentDir + "\\" + this.textBoxXArchiveName.Text + ".emcf");
                        }
                        else
                        {
                            MessageBox.Show("Please enter another file name.");
                            return;
                        }
                    }
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    WorkingForm working = new WorkingForm();
                    working.Show(this);
                    Application.DoEvents();
                    Chilkat.Zip zip = new Chilkat.Zip();
                    zip.UnlockComponent("CHILKAT_ZIP_UNLOCK_CODE");
                    zip.NewZip(currentDir + "\\" + this.textBoxXArchiveName.Text + ".emcf");
                    zip.SetCompressionLevel(0);
                    zip.Encryption = 4;
                    zip.EncryptKeyLength = 256;
                    zip.SetPassword(this.textBoxXPassword.Text);
                    for (int i = 0; i < this.args.Length; i++)
                    {
                        // Here the prefix is cut before the path is checked, so an entry shorter
                        // than currentDir plus one character makes Substring throw into the catch;
                        // entries that are not folders are added as single files without
                        // recursion.
                        zip.AppendFromDir = currentDir;
                        string dir = this.args[i].Substring(currentDir.Length + 1);
                        if (System.IO.Directory.Exists(this.args[i]))
                        {
                            zip.AppendFiles(dir + "\\*", true);
                        }
                        else
                        {
                            zip.AppendFiles(dir, false);
                        }
                    }
                    // WriteZipAndClose both writes and closes, so this branch has no separate
                    // CloseZip call.
                    bool retCode = zip.WriteZipAndClose();
                    working.Close();
                    if (!retCode)
                    {
                        MessageBox.Show("Error!");
                        zip.SaveLastError(this.currentDir + "\\zipErrors.txt");
                    }
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                // Both branches close the form here. An exception above skips this line: the dialog
                // stays open, and the working window is closed and the error shown.
                this.Dispose();				
			}
			catch(Exception exc)
			{
				// Closes the WorkingForm, which is owned by this dialog, so it does not stay on
				// top after a failure.
				foreach (Form owned in this.OwnedForms) owned.Close();
				MessageBox.Show("Error!\n" + exc.Message);
			}
		}

		private void EncryptForm_DoubleClick(object sender, System.EventArgs e)
		{
		
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void timerWebPageFinished_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// Stops polling once the remote page is complete; until then each tick checks
				// again, and exceptions are swallowed so the timer keeps running.
				if(this.webBrowserBanner.ReadyState == WebBrowserReadyState.Complete)
				{
					this.webBrowserBanner.Visible = true;
					this.timerWebPageFinished.Stop();
				}
			}
			catch(Exception exc){}
		}

		private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void webBrowserLocalBanner_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
            // Once the local page loads, a click anywhere in it opens the product site through the
            // shell, and the page background is set to the form colour.
            this.webBrowserLocalBanner.Document.Click += new HtmlElementEventHandler(Document_Click);
            this.webBrowserLocalBanner.Document.BackColor = this.BackColor;
		}
		public void Document_Click(object sender, HtmlElementEventArgs e)
		{
			// Process.Start with a URL hands it to the shell, which opens it in the user's default
			// browser.
			System.Diagnostics.Process.Start("http://www.vendor.example");
		}

        private void webBrowserBanner_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            this.webBrowserBanner.Document.Click += new HtmlElementEventHandler(Document_Click);
            this.webBrowserBanner.Document.BackColor = this.BackColor;
            // Both banners occupy the same 300 by 95 area at 13,166, so hiding the local page lets
            // the loaded remote page take its place.
            this.webBrowserLocalBanner.Visible = false;
        }

		private void buttonXHelp_Click(object sender, System.EventArgs e)
		{
			// Opens the manual under systemPath\docs with whatever program the shell associates
			// with .htm files.
			string helpUrl = "file://" + systemPath + "\\docs\\Flexcrypt Folder Manual.htm";
            Process.Start(helpUrl);
		}

		private void EncryptForm_Click(object sender, System.EventArgs e)
		{
			
		}

	}
}
