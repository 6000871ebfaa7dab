using System.IO;
using FlexcryptFolder.GUI;

namespace FlexcryptFolder
{
	/// <summary>
	/// The encrypt command of the right-click menu: Windows Explorer calls it, through MiniXMenus,
	/// with the selected files and folders.
	/// </summary>
	public class EncryptMenu
	{
		/// <summary>
		/// Shows the encrypt dialog for the paths, which all lie in one folder; the archive is
		/// written there.
		/// </summary>
		public void Encrypt(string[] paths)
		{
			// Ok and Cancel dispose the dialog themselves; closing it from its title bar only hides it.
			using (EncryptForm form = new EncryptForm())
			{
				form.args = paths;
				form.currentDir = Path.GetDirectoryName(paths[0]);
				form.SetCorrectArchiveName();
				form.ShowDialog();
			}
		}
	}
}
