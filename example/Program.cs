// Example: does what Windows Explorer and the product's setup do, no more. It records its own folder,
// which holds FlexcryptFolder.dll and its files, as the install folder (the setup writes this value),
// then runs the encrypt command on the files and folders named on its command line.
using System;
using System.IO;
using Microsoft.Win32;
using FlexcryptFolder;

namespace Example
{
	class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string installFolder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LanvoTor\FlexcryptFolder").SetValue("path", installFolder);
			new EncryptMenu().Encrypt(args);
		}
	}
}
