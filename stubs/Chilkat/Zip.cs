// Stand-in for the Chilkat zip library (Chilkat.Zip), which no registry serves: only the members that
// EncryptForm calls, handing the real work on to DotNetZip (WinZip AES archives and self-extracting
// exes). UnlockComponent is the library's licence call: this stand-in accepts no key.
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace Chilkat
{
	public class Zip
	{
		// Each file to add, with the folder it gets inside the archive.
		private readonly List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
		private string zipPath;
		private string password;
		private int compressionLevel = 6;
		private string mainCaption;
		private string lastError = string.Empty;

		/// <summary>The folder that relative paths given to the Append methods start from.</summary>
		public string AppendFromDir { get; set; }
		/// <summary>4 is WinZip AES, with a key of EncryptKeyLength bits; anything else stores no encryption.</summary>
		public int Encryption { get; set; }
		public int EncryptKeyLength { get; set; }
		/// <summary>When false, temporary files go to TempDir.</summary>
		public bool AutoTemp { get; set; } = true;
		public string TempDir { get; set; }
		public string ExeIconFile { get; set; }
		public string ExeUnzipDir { get; set; }
		/// <summary>The self-extracting exe extracts to ExeUnzipDir without showing its window.</summary>
		public bool ExeNoInterface { get; set; }
		/// <summary>DotNetZip's extractor has no setting that fits; kept for the callers.</summary>
		public bool ExeSilentProgress { get; set; }

		public bool UnlockComponent(string unlockCode)
		{
			return false;
		}

		/// <summary>Of the extractor's texts, DotNetZip takes only the window title, "MainCaption".</summary>
		public void SetExeConfigParam(string paramName, string paramValue)
		{
			if (paramName == "MainCaption")
			{
				mainCaption = paramValue;
			}
		}

		/// <summary>Starts an empty archive that WriteZipAndClose writes to zipPath.</summary>
		public bool NewZip(string zipPath)
		{
			CloseZip();
			this.zipPath = zipPath;
			return true;
		}

		public void SetPassword(string password)
		{
			this.password = password;
		}

		/// <summary>0 stores the files, 9 compresses most.</summary>
		public void SetCompressionLevel(int level)
		{
			compressionLevel = level;
		}

		/// <summary>
		/// Adds the files that match the pattern, each under its path relative to AppendFromDir:
		/// "Docs\*" with recurse adds every file in Docs and below it.
		/// </summary>
		public bool AppendFiles(string filePattern, bool recurse)
		{
			try
			{
				string root = NativePath(AppendFromDir ?? string.Empty);
				string pattern = NativePath(filePattern);
				string dir = Path.Combine(root, Path.GetDirectoryName(pattern));
				SearchOption option = recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(pattern), option))
				{
					string relative = file.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar);
					files.Add(new KeyValuePair<string, string>(file, Path.GetDirectoryName(relative)));
				}
				return true;
			}
			catch (Exception e)
			{
				lastError = e.ToString();
				return false;
			}
		}

		/// <summary>
		/// Adds one file, relative to AppendFromDir; saveExtraPath keeps that relative path in the
		/// archive, otherwise the file goes to its top.
		/// </summary>
		public bool AppendOneFileOrDir(string fileOrDirPath, bool saveExtraPath)
		{
			string relative = NativePath(fileOrDirPath);
			string file = Path.Combine(NativePath(AppendFromDir ?? string.Empty), relative);
			files.Add(new KeyValuePair<string, string>(file, saveExtraPath ? Path.GetDirectoryName(relative) : string.Empty));
			return true;
		}

		/// <summary>Writes the archive as a self-extracting exe.</summary>
		public bool WriteExe(string exePath)
		{
			return Write(delegate(ZipFile zip)
			{
				SelfExtractorSaveOptions options = new SelfExtractorSaveOptions();
				options.Flavor = SelfExtractorFlavor.WinFormsApplication;
				options.DefaultExtractDirectory = ExeUnzipDir;
				options.IconFile = ExeIconFile == null ? null : NativePath(ExeIconFile);
				options.Quiet = ExeNoInterface;
				options.SfxExeWindowTitle = mainCaption;
				zip.SaveSelfExtractor(NativePath(exePath), options);
			});
		}

		public bool WriteZipAndClose()
		{
			bool written = Write(delegate(ZipFile zip) { zip.Save(NativePath(zipPath)); });
			CloseZip();
			return written;
		}

		public void CloseZip()
		{
			files.Clear();
			zipPath = null;
		}

		/// <summary>Writes the message of the last failure to a file.</summary>
		public bool SaveLastError(string path)
		{
			File.WriteAllText(NativePath(path), lastError);
			return true;
		}

		/// <summary>Builds the archive from the appended files and saves it; a failure keeps its message.</summary>
		private bool Write(Action<ZipFile> save)
		{
			try
			{
				using (ZipFile zip = new ZipFile())
				{
					zip.CompressionLevel = (Ionic.Zlib.CompressionLevel)compressionLevel;
					if (Encryption == 4)
					{
						// DotNetZip has AES keys of 128 and 256 bits only.
						zip.Password = password;
						zip.Encryption = EncryptKeyLength == 128 ? EncryptionAlgorithm.WinZipAes128 : EncryptionAlgorithm.WinZipAes256;
					}
					if (!AutoTemp && TempDir != null)
					{
						zip.TempFileFolder = NativePath(TempDir);
					}
					foreach (KeyValuePair<string, string> file in files)
					{
						zip.AddFile(file.Key, file.Value);
					}
					save(zip);
				}
				return true;
			}
			catch (Exception e)
			{
				lastError = e.ToString();
				return false;
			}
		}

		/// <summary>The callers build Windows paths: a backslash is taken as a separator too.</summary>
		private static string NativePath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}
	}
}
