// Stands in for the setup's host (InstallUtil, or a Windows Installer custom action whose
// data is /target=... /source=...): it passes the parameters and raises the events in order.
using System.Configuration.Install;
using System.Reflection;

public class Program
{
   public static void Main(string[] args)
   {
      var installer = new BELDEREL.ITInstaller();
      installer.Context = new InstallContext();
      foreach (string arg in args)
      {
         string[] pair = arg.TrimStart('/').Split(new[] { '=' }, 2);
         installer.Context.Parameters[pair[0]] = pair.Length > 1 ? pair[1] : "true";
      }
      string[] events = installer.Context.IsParameterTrue("u")
         ? new[] { "OnBeforeUninstall", "OnAfterUninstall" }
         : new[] { "OnBeforeInstall", "OnAfterInstall", "OnCommitting", "OnCommitted" };
      foreach (string name in events)
         typeof(Installer).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(installer, new object[] { new System.Collections.Hashtable() });
   }
}
