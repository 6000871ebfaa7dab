using System.Diagnostics;
using System.IO;
using Xunit;

namespace FlexcryptFolder.Tests
{
	public class InstallerTests
	{
		// The tests are built to tests/FlexcryptFolder.Tests/bin/<Configuration>/net48, the installer
		// to 002_InstallerExtras/bin/<Configuration>/net48.
		private static string Run(string arguments)
		{
			string testDir = Path.GetDirectoryName(new System.Uri(typeof(InstallerTests).Assembly.CodeBase).LocalPath);
			string configuration = Path.GetFileName(Path.GetDirectoryName(testDir));
			string exe = Path.GetFullPath(Path.Combine(testDir, "../../../../../002_InstallerExtras/bin", configuration, "net48/InstallerExtras.exe"));
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		[Fact]
		public void InstallAndUninstallLoadBothLibrariesBesideTheExe()
		{
			// Install loads MiniXMenus.dll first, uninstall FlexcryptFolder.dll first: each gets as
			// far as the COM registration, which Mono does not implement.
			string install = Run("/install");
			Assert.StartsWith("Installing...", install);
			Assert.Contains("RegistrationServices.RegisterAssembly", install);
			Assert.DoesNotContain("FileNotFoundException", install);

			string uninstall = Run("/uninstall /silent");
			Assert.DoesNotContain("Unnstalling...", uninstall);
			Assert.Contains("RegistrationServices.UnregisterAssembly", uninstall);
			Assert.DoesNotContain("FileNotFoundException", uninstall);
		}
	}
}
