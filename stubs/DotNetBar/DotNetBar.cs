// Stand-in for the DotNetBar control library (DevComponents.DotNetBar), which no registry serves:
// plain WinForms subclasses with only the members that EncryptForm and WorkingForm call.
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	public class Office2007Form : Form
	{
	}

	public class ButtonX : Button
	{
	}

	public class LabelX : Label
	{
	}

	/// <summary>The style of a control's border; Class names the style.</summary>
	public class ElementStyle
	{
		public string Class { get; set; }
	}
}

namespace DevComponents.DotNetBar.Controls
{
	public class TextBoxX : TextBox
	{
		private readonly ElementStyle border = new ElementStyle();

		public ElementStyle Border
		{
			get { return border; }
		}
	}

	public class CheckBoxX : CheckBox
	{
		public object CheckValue { get; set; }
	}

	public class ProgressBarX : ProgressBar
	{
	}
}
