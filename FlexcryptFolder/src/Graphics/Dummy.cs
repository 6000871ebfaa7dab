using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FlexcryptFolder.Graphics
{
	/// <summary>
	/// Anchor type for locating the embedded graphics resources.
	/// </summary>
	public class Dummy : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// EncryptForm passes this type to Icon(Type, string), which resolves "lock_48.ico" against
		/// this namespace. Moving the class elsewhere leaves the lock picture empty.
		/// </summary>
		public Dummy()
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
			this.Text = "Dummy";
		}
		#endregion
	}
}
