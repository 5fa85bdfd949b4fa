/*
 * Applies a translation file to the installer messages. LoadLang opens the ini file for the given
 * language and reads it line by line; when a line is exactly the [AddonInstaller] header, the
 * section parser takes over the shared reader and applies each recognised key=value line until the
 * file ends. The current line and the reader are static fields shared by all three methods.
 */
using System;
using System.Text;
using System.IO;

namespace SlidingAddons {
    public static class Language {
        private static string tmp;
        private static StreamReader odczyt;

        public static void LoadLang(string język) {
            DataSettings config = new DataSettings();
            config.ReadSettings();
            // With no file for the language, the messages keep their current text.
            if (File.Exists(Program.ŚcieżkaDoExe + "\\Lang\\" + język + "\\" + język + ".ini"))
            {
                odczyt = new StreamReader(Program.ŚcieżkaDoExe + "\\Lang\\" + język + "\\" + język + ".ini", System.Text.Encoding.Default);

                tmp = "";
                while (tmp != null) {
                    tmp = odczyt.ReadLine();
                    Przełącznik();
                    if (tmp == null) {
                        break;
                    }
                }
                odczyt.Close();
                odczyt = null;
            }
        }

        private static void AddonInstallerParser() {
            tmp = odczyt.ReadLine();
            // Lines without '=' are skipped, and the key is the text before the first '='; e.g.
            // AddonInstalled=Done sets that message to Done. Other section headers do not stop
            // parsing, and the null line left at the end ends the loop in LoadLang.
            while (tmp != null) {
                if (tmp.Contains("=")) {
                    string tmp2 = tmp.Substring(0, tmp.IndexOf("="));
                    switch (tmp2) {
                        case "AddonInstalled":
                            AddonInstaller.AddonInstalled = tmp.Replace("AddonInstalled=", "");
                            break;
                        case "AddonNotInstalled":
                            AddonInstaller.AddonNotInstalled = tmp.Replace("AddonNotInstalled=", "");
                            break;
                        case "UpdateInstalled":
                            AddonInstaller.UpdateInstalled = tmp.Replace("UpdateInstalled=", "");
                            break;
                        case "UpdateError":
                            AddonInstaller.UpdateError = tmp.Replace("UpdateError=", "");
                            break;
                        default:
                            break;
                    }
                }
                tmp = odczyt.ReadLine();
                Przełącznik();
            }
        }

        private static void Przełącznik() {
            if (tmp != null) {
                switch (tmp) {
                    case "[AddonInstaller]":
                        AddonInstallerParser();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
