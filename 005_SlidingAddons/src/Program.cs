using System;
using ICSharpCode.SharpZipLib.Zip;
using OpenNETCF.ToolHelp;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;

namespace SlidingAddons
{
    class Program
    {
        public static string ŚcieżkaDoExe = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        public static bool trybCichy = false;

        static void Main(string[] args)
        {
            bool wykonajInstalacjeDodatków = false;
            if (Directory.Exists(ŚcieżkaDoExe + "\\temp") == false)
            {
                Directory.CreateDirectory(ŚcieżkaDoExe + "\\temp");
            }

            if (File.Exists(ŚcieżkaDoExe + "\\Addons\\junk.file"))
            {
                trybCichy = true;
            }

            foreach (string katalog in args)
            {
                if (katalog.Contains(".slidaddon"))
                {
                    DataSettings config = new DataSettings();
                    config.ReadSettings();
                    Language.LoadLang(config.Lang);

                    Dodatki dodatek = new Dodatki();
                    dodatek.WypakujDodatek(args[0]);
                    wykonajInstalacjeDodatków = true;
                }
            }
            if (Directory.Exists(ŚcieżkaDoExe + "\\temp"))
            {
                Directory.Delete(ŚcieżkaDoExe + "\\temp", true);
            }
            if (wykonajInstalacjeDodatków == false)
            {
                RegistryKey rejestr;
                rejestr = Registry.ClassesRoot.CreateSubKey(".slidaddon");
                rejestr = Registry.ClassesRoot.OpenSubKey(".slidaddon", true);
                rejestr.SetValue("Content Type", "program/addon");
                rejestr.SetValue("PerceivedType", "addon");
                rejestr.SetValue("Default", "SlidingAlbumsAddon");

                rejestr = Registry.ClassesRoot.CreateSubKey("SlidingAlbumsAddon");
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon", true);
                rejestr.CreateSubKey("DefaultIcon");
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon\\DefaultIcon", true);
                rejestr.SetValue("Default", ŚcieżkaDoExe + "\\SlidingAddons.exe,0");
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon", true);
                rejestr.CreateSubKey("Shell");
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon\\Shell", true);
                rejestr.CreateSubKey("Open");
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon\\Shell\\Open", true);
                rejestr.CreateSubKey("Command");
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon\\Shell\\Open\\Command", true);
                rejestr.SetValue("Default", "\"" + ŚcieżkaDoExe + "\\SlidingAddons.exe\" \"%1\"");
                rejestr.Close();
            }
        }


    }
}
