using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace FlexcryptFolder.GUI
{
	/// <summary>
	/// Progress window shown while work is in progress.
	/// </summary>
	public class WorkingForm : DevComponents.DotNetBar.Office2007Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The window has a fixed border and no title-bar buttons, so closing it is left to the
		/// code that shows it. TopMost keeps it above the encrypt dialog, which is TopMost too.
		/// </summary>
		public WorkingForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
			this.SuspendLayout();
			// 
			// progressBarX1
			// 
			this.progressBarX1.Location = new System.Drawing.Point(12, 12);
			this.progressBarX1.Name = "progressBarX1";
			this.progressBarX1.Size = new System.Drawing.Size(268, 23);
			this.progressBarX1.TabIndex = 0;
			this.progressBarX1.Text = "progressBarX1";
			// 
			// WorkingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 90);
			this.ControlBox = false;
			this.Controls.Add(this.progressBarX1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WorkingForm";
			this.ShowIcon = false;
			this.Text = "Working...";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only InitializeComponent assigns this field, so no progress value is set in this class.
		/// </summary>
		private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
	}


	/// <summary>
	/// A plain designer form whose only settings are the scaling mode and the title.
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Form2()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "Form2";
		}
		#endregion
	}
}
