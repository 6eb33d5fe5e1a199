/*
 * Drives the installer end to end through Program.Main with /target and /source arguments, then
 * checks what is left on disk. Each test makes its own random temp folders, so tests share no
 * state.
 */
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Xunit;

public class InstallerTests
{
   static string NewFolder()
   {
      // The random parent keeps runs apart, and the space in the folder name checks that paths
      // with spaces survive argument parsing.
      string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "My Target");
      Directory.CreateDirectory(path);
      return path;
   }

   [Fact]
   public void InstallExtractsEveryEntryOfTheArchive()
   {
      string source = NewFolder(), target = NewFolder();
      using (var zip = ZipFile.Open(Path.Combine(source, "languageIT.vdt"), ZipArchiveMode.Create))
      {
         using (var writer = new StreamWriter(zip.CreateEntry("root.txt").Open())) writer.Write("root");
         using (var writer = new StreamWriter(zip.CreateEntry("Sub/inner.txt").Open())) writer.Write("inner");
      }
      Program.Main(new[] { "/target=" + target, "/source=" + source });
      Assert.Equal("root", File.ReadAllText(Path.Combine(target, "root.txt")));
      Assert.Equal("inner", File.ReadAllText(Path.Combine(target, "Sub", "inner.txt")));
   }

   [Fact]
   public void MissingArchiveShowsFileCopyErrorAndInstallGoesOn()
   {
      string caption = null;
      // A Windows Forms timer ticks only while a message loop runs, such as a modal dialog's, so
      // it can close a dialog that would otherwise block Main.
      var timer = new Timer { Interval = 200 };
      timer.Tick += (sender, e) =>
      {
         foreach (Form form in Application.OpenForms)
         {
            caption = form.Text;
            form.Close();
         }
      };
      timer.Start();
      Program.Main(new[] { "/target=" + NewFolder(), "/source=" + NewFolder() });
      timer.Stop();
      Assert.Equal("File-Copy-Error", caption);
   }

   [Fact]
   public void UninstallRemovesOnlyTheControlFolder()
   {
      string target = NewFolder();
      Directory.CreateDirectory(Path.Combine(target, "Control"));
      File.WriteAllText(Path.Combine(target, "Control", "inner.txt"), "inner");
      File.WriteAllText(Path.Combine(target, "kept.txt"), "kept");
      Program.Main(new[] { "/u", "/target=" + target });
      Assert.False(Directory.Exists(Path.Combine(target, "Control")));
      Assert.True(File.Exists(Path.Combine(target, "kept.txt")));
      // A second uninstall with no Control folder must finish without throwing.
      Program.Main(new[] { "/u", "/target=" + target });
   }
}
