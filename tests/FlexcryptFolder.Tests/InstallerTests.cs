using System.Diagnostics;
using System.IO;
using Xunit;

namespace FlexcryptFolder.Tests
{
	public class InstallerTests
	{
		// The tests are built to tests/FlexcryptFolder.Tests/bin/<Configuration>/net48, the installer
		// to InstallerExtras/bin/<Configuration>/net48.
		private static string Run(string arguments, out int exitCode)
		{
			string testDir = Path.GetDirectoryName(new System.Uri(typeof(InstallerTests).Assembly.CodeBase).LocalPath);
			string configuration = Path.GetFileName(Path.GetDirectoryName(testDir));
			string exe = Path.GetFullPath(Path.Combine(testDir, "../../../../../InstallerExtras/bin", configuration, "net48/InstallerExtras.exe"));
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				exitCode = process.ExitCode;
				return output;
			}
		}

		[Fact]
		public void InstallAndUninstallLoadBothLibrariesBesideTheExe()
		{
			// Install loads MiniXMenus.dll first, uninstall FlexcryptFolder.dll first: each gets as
			// far as the COM registration, which Mono does not implement.
			int exitCode;
			string install = Run("/install", out exitCode);
			Assert.StartsWith("Installing...", install);
			Assert.Contains("RegistrationServices.RegisterAssembly", install);
			Assert.DoesNotContain("FileNotFoundException", install);
			// A failed registration must not pass for success with the calling installer.
			Assert.NotEqual(0, exitCode);

			string uninstall = Run("/uninstall /silent", out exitCode);
			Assert.DoesNotContain("Unnstalling...", uninstall);
			Assert.Contains("RegistrationServices.UnregisterAssembly", uninstall);
			Assert.DoesNotContain("FileNotFoundException", uninstall);
			Assert.NotEqual(0, exitCode);
		}
	}
}
