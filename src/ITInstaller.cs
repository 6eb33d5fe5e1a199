using System;
using System.IO;
using System.Windows.Forms;
using System.Configuration.Install;

namespace BELDEREL
{
   /// <summary>
   /// The attribute lets installer tools such as InstallUtil or a setup project's custom action
   /// find this class and run it.
   /// </summary>
   [System.ComponentModel.RunInstaller(true)]
   public class ITInstaller : System.Configuration.Install.Installer
   {
      private System.ComponentModel.IContainer components;

      protected override void Dispose(bool disposing)
      {
         if(disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
      }

      /// <summary>
      /// The constructor wires the handlers to the install phases; only the after-install and
      /// before-uninstall handlers do any work.
      /// </summary>
      public ITInstaller()
      {
         InitializeComponent();

         Committing += new InstallEventHandler(ALADINInstallerClass_Committing);
         Committed += new InstallEventHandler(ALADINInstallerClass_Committed);

         AfterInstall += new InstallEventHandler(ALADINInstallerClass_Install);
         BeforeRollback += new InstallEventHandler(ALADINInstallerClass_RollBack);
         BeforeUninstall += new InstallEventHandler(ALADINInstallerClass_Uninstall);
      }

      private void ALADINInstallerClass_Committing(object sender, InstallEventArgs e)
      {
      }
      private void ALADINInstallerClass_Committed(object sender, InstallEventArgs e)
      {
      }
      private void ALADINInstallerClass_Install(object sender, InstallEventArgs e)
      {
         try
         {
            // Both paths come from the installer context's parameters, which the calling setup
            // passes in under the names target and source.
            string targetPath = Context.Parameters["target"];
            string sourcePath = Context.Parameters["source"];
            try
            {
               // The archive languageIT.vdt is expected inside the source folder and is unpacked
               // as a zip into the target folder.
               sourcePath = Path.Combine(sourcePath, "languageIT.vdt");
               ICSharpCode.SharpZipLib.Zip.FastZip zip = new ICSharpCode.SharpZipLib.Zip.FastZip();
               zip.ExtractZip(sourcePath, targetPath, "");
            }
            catch (Exception ex)
            {
               // A failed extraction shows an error box but is swallowed, so the install still
               // completes instead of rolling back.
               MessageBox.Show("File-Copy-Error:" + Environment.NewLine + ex.Message, "File-Copy-Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
         }
         catch
         {
         }
      }

      private void ALADINInstallerClass_RollBack(object sender, InstallEventArgs e)
      {
      }
      private void ALADINInstallerClass_Uninstall(object sender, InstallEventArgs e)
      {
         DeleteResources(Context.Parameters["target"]);
      }
      /// <summary>
      /// Only the Control subfolder under the given folder is removed, recursively; a missing
      /// folder or null path raises an exception that is ignored.
      /// </summary>
      private void DeleteResources(string folder)
      {
         try
         {
            folder = Path.Combine(folder, "Control");
            Directory.Delete(folder, true);
         }
         catch (Exception)
         {
         }
      }
   }
}
