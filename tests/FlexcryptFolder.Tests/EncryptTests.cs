using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FlexcryptFolder.GUI;
using Ionic.Zip;
using Xunit;

namespace FlexcryptFolder.Tests
{
	/// <summary>
	/// Runs the encrypt command as Windows Explorer does, on a folder (with a subfolder) and a file,
	/// and plays the user's part in the dialog that it shows.
	/// </summary>
	public class EncryptTests : IDisposable
	{
		private readonly string currentDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string[] selection;

		public EncryptTests()
		{
			Directory.CreateDirectory(Path.Combine(currentDir, "Docs", "sub"));
			File.WriteAllText(Path.Combine(currentDir, "Docs", "a.txt"), "first");
			File.WriteAllText(Path.Combine(currentDir, "Docs", "sub", "b.txt"), "second");
			File.WriteAllText(Path.Combine(currentDir, "report.txt"), "third");
			selection = new string[] { Path.Combine(currentDir, "Docs"), Path.Combine(currentDir, "report.txt") };
		}

		public void Dispose()
		{
			Directory.Delete(currentDir, true);
		}

		/// <summary>
		/// Once the dialog is up, user plays with it; a dialog still open after that is closed, and
		/// what user threw is thrown here.
		/// </summary>
		private void Encrypt(Action<EncryptForm> user)
		{
			Exception failure = null;
			Timer timer = new Timer();
			timer.Tick += delegate
			{
				timer.Stop();
				EncryptForm form = Application.OpenForms.OfType<EncryptForm>().Single();
				// The install folder, which holds the self-extracting exe's icon.
				form.systemPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
				try
				{
					user(form);
				}
				catch (Exception e)
				{
					failure = e;
				}
				form.Dispose();
			};
			timer.Start();
			new EncryptMenu().Encrypt(selection);
			if (failure != null)
			{
				throw new Exception("The dialog failed.", failure);
			}
		}

		/// <summary>Answers the next message box, once it is up, and returns its form.</summary>
		private static Form[] Answer(DialogResult answer)
		{
			Form[] box = new Form[1];
			Timer timer = new Timer();
			timer.Tick += delegate
			{
				box[0] = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && !(form is EncryptForm));
				if (box[0] != null)
				{
					timer.Stop();
					box[0].DialogResult = answer;
				}
			};
			timer.Start();
			return box;
		}

		private static void Click(EncryptForm form, string button)
		{
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
		}

		private static void Ok(EncryptForm form, string password, string retype)
		{
			form.textBoxXPassword.Text = password;
			form.textBoxXRetype.Text = retype;
			Click(form, "buttonXOk");
		}

		private void AssertHoldsSelection(string archive)
		{
			using (ZipFile zip = ZipFile.Read(archive))
			{
				Assert.Equal(new[] { "Docs/a.txt", "Docs/sub/b.txt", "report.txt" }, zip.EntryFileNames.OrderBy(name => name));
				foreach (ZipEntry entry in zip)
				{
					Assert.Equal(EncryptionAlgorithm.WinZipAes256, entry.Encryption);
					MemoryStream content = new MemoryStream();
					entry.ExtractWithPassword(content, "secret");
					Assert.Equal(File.ReadAllBytes(Path.Combine(currentDir, entry.FileName)), content.ToArray());
				}
			}
		}

		[Fact]
		public void OkWritesASelfExtractingArchiveOfTheSelection()
		{
			string name = null;
			bool closed = false;
			Encrypt(form =>
			{
				name = form.textBoxXArchiveName.Text;
				Ok(form, "secret", "secret");
				closed = form.IsDisposed;
			});
			Assert.Equal("Docs", name);
			Assert.True(closed);
			string archive = Path.Combine(currentDir, "Docs.exe");
			Assert.Equal(new byte[] { (byte)'M', (byte)'Z' }, File.ReadAllBytes(archive).Take(2));
			AssertHoldsSelection(archive);
		}

		[Fact]
		public void AnExistingArchiveIsKeptUnlessTheUserSaysYes()
		{
			string archive = Path.Combine(currentDir, "Docs.exe");
			File.WriteAllText(archive, "old");
			Form[] box = null;
			Encrypt(form =>
			{
				box = Answer(DialogResult.No);
				Ok(form, "secret", "secret");
			});
			Assert.NotNull(box[0]);
			Assert.Equal("old", File.ReadAllText(archive));
		}

		[Fact]
		public void AWriteErrorIsSavedToZipErrors()
		{
			// A folder where the archive should go makes the write fail.
			Directory.CreateDirectory(Path.Combine(currentDir, "Docs.exe"));
			Form[] box = null;
			Encrypt(form =>
			{
				box = Answer(DialogResult.OK);
				Ok(form, "secret", "secret");
			});
			Assert.NotNull(box[0]);
			Assert.NotEmpty(File.ReadAllText(Path.Combine(currentDir, "zipErrors.txt")));
		}

		[Fact]
		public void AFailureWhileWritingIsShownAndClosesTheWorkingWindow()
		{
			// A path outside currentDir, as a search's results may hold, makes the write throw.
			selection[1] = Path.GetTempPath();
			Form[] box = null;
			bool working = true;
			Encrypt(form =>
			{
				box = Answer(DialogResult.OK);
				Ok(form, "secret", "secret");
				working = Application.OpenForms.OfType<WorkingForm>().Any();
			});
			Assert.NotNull(box[0]);
			Assert.False(working);
		}

		[Fact]
		public void CancelClosesTheDialogAndWritesNothing()
		{
			bool closed = false;
			Encrypt(form =>
			{
				Click(form, "buttonXCancel");
				closed = form.IsDisposed;
			});
			Assert.True(closed);
			Assert.Equal(new[] { selection[1] }, Directory.GetFiles(currentDir));
		}

		[Fact]
		public void OkWritesAnEmcfArchiveWhenSelfExtractIsCleared()
		{
			// The selected folder must be found from its full path, not from the working directory.
			Environment.CurrentDirectory = Path.GetTempPath();
			Encrypt(form =>
			{
				form.checkBoxXSelfExtract.Checked = false;
				Ok(form, "secret", "secret");
			});
			AssertHoldsSelection(Path.Combine(currentDir, "Docs.emcf"));
		}

		[Fact]
		public void DifferentPasswordsClearTheRetypeBoxAndWriteNothing()
		{
			string retype = null;
			bool open = false;
			Form[] box = null;
			Encrypt(form =>
			{
				box = Answer(DialogResult.OK);
				Ok(form, "secret", "other");
				retype = form.textBoxXRetype.Text;
				open = !form.IsDisposed;
			});
			Assert.NotNull(box[0]);
			Assert.Equal("", retype);
			Assert.True(open);
			Assert.Equal(new[] { selection[1] }, Directory.GetFiles(currentDir));
		}

		[Fact]
		public void ArchiveNameIsTheFirstPathWithoutItsLastExtension()
		{
			EncryptForm form = new EncryptForm();
			form.args = new string[] { Path.Combine("Work", "report.final.txt") };
			form.SetCorrectArchiveName();
			Assert.Equal("report.final", form.textBoxXArchiveName.Text);
			// A path ending in a separator has no file name: its directory part is used.
			form.args = new string[] { "Docs" + Path.DirectorySeparatorChar };
			form.SetCorrectArchiveName();
			Assert.Equal("Docs", form.textBoxXArchiveName.Text);
			form.args = new string[0];
			form.SetCorrectArchiveName();
			Assert.Equal("EncryptedFolder", form.textBoxXArchiveName.Text);
			// A drive root has neither a file name nor a directory part.
			string root = Path.GetPathRoot(currentDir);
			form.args = new string[] { root };
			form.SetCorrectArchiveName();
			Assert.Equal("EncryptedFolder", form.textBoxXArchiveName.Text);
			form.Dispose();
			new EncryptForm(new string[] { root }, root, null).Dispose();
		}
	}
}
