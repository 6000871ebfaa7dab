/*
 * Registers or unregisters two .NET assemblies that sit beside the executable for COM, choosing
 * the action from command-line switches. Main reads the switches and calls Install or Uninstall,
 * and each builds the DLL paths from the executable's folder. Install registers the base library
 * and then ours. Uninstall removes ours first, then the base, and then calls MtExplorer.Restart.
 * Any exception is printed and sets the process exit code to 1.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MiniTools.UI.Explorer;

namespace InstallerExtras
{
    class Program
    {
        private static string c_BaseAssembly = @"MiniXMenus.dll";
        private static string c_OurAssembly = @"FlexcryptFolder.dll";
        static void Main(string[] args)
        {
            bool install = true;
            bool silent = false;
            // Switches are matched case-insensitively. If both /install and /uninstall appear, the
            // later one wins, and with no switch at all the program installs.
            for (int i=0; i<args.Length; i++)
            {
                if (args[i].ToLower() == "/install")
                    install = true;
                if (args[i].ToLower() == "/uninstall")
                    install = false;
                if (args[i].ToLower() == "/silent")
                    silent = true;
            }

            if (install)
            {
                // /silent only hides this progress line and not any error output.
                if (silent == false)
                    Console.WriteLine("Installing...");
                Install();                
            }
            else
            {
                if (silent == false)
                    Console.WriteLine("Unnstalling...");
                Uninstall();
            }
        }
        static void Uninstall()
        {
            try
            {                
                string dllPathAndName = null;
                RegistrationServices RS = new RegistrationServices();

                //BASE
                string thePath = Application.ExecutablePath;
                thePath = Path.GetDirectoryName(thePath); //not the exe path

                dllPathAndName = Path.Combine(thePath, c_OurAssembly);
                Assembly assembly = Assembly.LoadFile(dllPathAndName);
                // Our assembly is removed before the base, the reverse of the install order. If
                // this step throws, the base stays registered and Explorer is not restarted.
                RS.UnregisterAssembly(assembly);

                dllPathAndName = Path.Combine(thePath, c_BaseAssembly);
                assembly = Assembly.LoadFile(dllPathAndName);
                RS.UnregisterAssembly(assembly);

                //Restart explorer
                MtExplorer.Restart();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Environment.ExitCode = 1;
            }
        }
        static void Install()
        {
            string dllPathAndName = null;

            try
            {
                RegistrationServices RS = new RegistrationServices();

                //Base class
                string thePath = Application.ExecutablePath;
                thePath = Path.GetDirectoryName(thePath); //not the exe path

                dllPathAndName = Path.Combine(thePath, c_BaseAssembly);
                Assembly assembly = Assembly.LoadFile(dllPathAndName);
                // SetCodeBase writes the DLL's file location into the registration, so COM can
                // load the assembly from this folder.
                RS.RegisterAssembly(assembly, AssemblyRegistrationFlags.SetCodeBase);
                

                // CRYPT FOLDER ------------------------------------------------------

                dllPathAndName = Path.Combine(thePath, c_OurAssembly);
                assembly = Assembly.LoadFile(dllPathAndName);
                RS.RegisterAssembly(assembly, AssemblyRegistrationFlags.SetCodeBase);
            }
            catch (Exception e)
            {
                // The exception is printed even with /silent, and the exit code tells the calling
                // installer that it failed. A failure on the base library skips registering ours.
                Console.WriteLine(e);
                Environment.ExitCode = 1;
            }                    
        }
    }
}
