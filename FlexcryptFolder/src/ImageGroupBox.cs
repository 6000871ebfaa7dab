using System.Drawing;
using System.Windows.Forms;

namespace LanvoTor
{
	/// <summary>
	/// A group box that draws its Icon, when one is set, in front of its caption. The caption
	/// should start with spaces to leave room for it.
	/// </summary>
	public class ImageGroupBox : GroupBox
	{
		private Icon icon;

		public Icon Icon
		{
			get { return icon; }
			set
			{
				icon = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (icon != null)
			{
				e.Graphics.DrawIcon(icon, new Rectangle(6, 0, 16, 16));
			}
		}
	}
}
