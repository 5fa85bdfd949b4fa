/*
 * Entry point that either installs addon files passed as arguments or, when none is installed,
 * registers the addon file type with the shell. Each argument containing .slidaddon loads settings
 * and the chosen language before installing, so messages appear translated. The temp folder beside
 * the executable is the work area for extraction and is deleted before the program ends.
 */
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
        /// <summary>
        /// Directory of the running executable; the addon, language and temp paths are built from
        /// it.
        /// </summary>
        public static string ŚcieżkaDoExe = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        /// <summary>
        /// Silent mode suppresses the message boxes and the restart after an update; it is switched
        /// on when a marker file exists in the Addons folder.
        /// </summary>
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

            foreach (string plik in args)
            {
                // This is a substring match, so any argument merely containing the extension
                // counts.
                if (plik.Contains(".slidaddon"))
                {
                    DataSettings config = new DataSettings();
                    config.ReadSettings();
                    Language.LoadLang(config.Lang);

                    Dodatki dodatek = new Dodatki();
                    dodatek.WypakujDodatek(plik);
                    wykonajInstalacjeDodatków = true;
                }
            }
            if (Directory.Exists(ŚcieżkaDoExe + "\\temp"))
            {
                Directory.Delete(ŚcieżkaDoExe + "\\temp", true);
            }
            // Association keys are written only on runs that installed nothing, such as a plain
            // launch. Each key is created, closed and reopened writable so values can be set; the
            // open command passes the chosen file quoted as the argument, which brings it back
            // through the loop above.
            if (wykonajInstalacjeDodatków == false)
            {
                RegistryKey rejestr;
                Registry.ClassesRoot.CreateSubKey(".slidaddon").Close();
                rejestr = Registry.ClassesRoot.OpenSubKey(".slidaddon", true);
                rejestr.SetValue("Content Type", "program/addon");
                rejestr.SetValue("PerceivedType", "addon");
                rejestr.SetValue("", "SlidingAlbumsAddon");
                rejestr.Close();

                Registry.ClassesRoot.CreateSubKey("SlidingAlbumsAddon").Close();
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon", true);
                rejestr.CreateSubKey("DefaultIcon").Close();
                rejestr.Close();
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon\\DefaultIcon", true);
                rejestr.SetValue("", ŚcieżkaDoExe + "\\SlidingAddons.exe,0");
                rejestr.Close();
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon", true);
                rejestr.CreateSubKey("Shell").Close();
                rejestr.Close();
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon\\Shell", true);
                rejestr.CreateSubKey("Open").Close();
                rejestr.Close();
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon\\Shell\\Open", true);
                rejestr.CreateSubKey("Command").Close();
                rejestr.Close();
                rejestr = Registry.ClassesRoot.OpenSubKey("SlidingAlbumsAddon\\Shell\\Open\\Command", true);
                rejestr.SetValue("", "\"" + ŚcieżkaDoExe + "\\SlidingAddons.exe\" \"%1\"");
                rejestr.Close();
            }
        }


    }
}
