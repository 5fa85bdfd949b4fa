using System;
using ICSharpCode.SharpZipLib.Zip;
using OpenNETCF.ToolHelp;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace SlidingAddons {
    class Dodatki {
        public void WypakujDodatek(string plik) {
            try {
                FastZip wypakowywacz = new FastZip();
                wypakowywacz.ExtractZip(plik, Program.ŚcieżkaDoExe + "\\temp\\", "");
                string[] podstrony = Directory.GetDirectories(Program.ŚcieżkaDoExe + "\\temp");
                string[] wszystko = Directory.GetFiles(Program.ŚcieżkaDoExe + "\\temp");
                bool wyszukiwane = false;
                foreach (string wpis in wszystko) {
                    if (wpis.Contains("update.slid")) {
                        ZainstalujAktualizacje();
                        wyszukiwane = true;
                    }
                }
                if (wyszukiwane == false) {
                    foreach (string strona in podstrony) {
                        string wypakuj = strona.Replace(Program.ŚcieżkaDoExe + "\\temp" + Path.DirectorySeparatorChar, "");
                        switch (wypakuj) {
                            case "Lang":
                                Foldery(strona);
                                break;
                            case "Skin":
                                Foldery(strona);
                                break;
                            case "Plugins":
                                Foldery(strona);
                                break;
                            default:
                                break;
                        }
                    }
                    if (!Program.trybCichy) {
                        MessageBox.Show(AddonInstaller.AddonInstalled);
                    }
                }
            } catch {
                if(!Program.trybCichy)
                    MessageBox.Show(AddonInstaller.AddonNotInstalled);
            }
        }

        private void ZainstalujAktualizacje() {
            try {
                ProcessEntry[] procesy = ProcessEntry.GetProcesses();
                foreach (ProcessEntry proces in procesy) {
                    if (proces.ExeFile == "SlidingAlbums.exe") {
                        proces.Kill();
                    }
                }
                string[] folder = Directory.GetDirectories(Program.ŚcieżkaDoExe + "\\temp");
                foreach (string nazwa in folder) {
                    string wypakuj = nazwa.Replace(Program.ŚcieżkaDoExe + "\\temp" + Path.DirectorySeparatorChar, "");
                    switch (wypakuj) {
                        case "Lang":
                            Foldery(nazwa);
                            break;
                        case "Skin":
                            Foldery(nazwa);
                            break;
                        case "Images":
                                Foldery(nazwa);
                                break;
                        case "Plugins":
                            Foldery(nazwa);
                            break;
                        default:
                            break;
                    }
                }
                Pliki(Program.ŚcieżkaDoExe + "\\temp");
                if (!Program.trybCichy) {
                    MessageBox.Show(AddonInstaller.UpdateInstalled);
                    Process.Start(Program.ŚcieżkaDoExe + "\\SlidingAlbums.exe", "");
                }
            } catch {
                if (!Program.trybCichy) {
                    MessageBox.Show(AddonInstaller.UpdateError);
                }
            }
        }

        private void Foldery(string ścieżka) {
            string[] foldery = Directory.GetDirectories(ścieżka);
            for (int i = 0; i < foldery.Length; i++) {
                if(!Directory.Exists(foldery[i].Replace("temp" + Path.DirectorySeparatorChar, "")))
                    Directory.CreateDirectory(foldery[i].Replace("temp" + Path.DirectorySeparatorChar, ""));
                Pliki(foldery[i]);
            }
            Pliki(ścieżka);
        }

        private void Pliki(string ścieżka) {
            string[] pliki = Directory.GetFiles(ścieżka);
            foreach (string plik in pliki) {
                string pliknowyżeby = plik.Replace("temp" + Path.DirectorySeparatorChar, "");
                if (File.Exists(pliknowyżeby)) File.Delete(pliknowyżeby);
                File.Move(plik, pliknowyżeby);
            }
        }
    }
}
