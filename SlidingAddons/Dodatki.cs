/*
 * Installs an addon archive by extracting it into the temp folder beside the executable and moving
 * chosen folders out into the matching folders beside the executable. An archive with a top-level
 * file whose path contains update.slid is treated as an update instead: it stops the running main
 * application and also installs images and loose top-level files. Destination paths come from
 * cutting the temp segment out of each source path, and result messages are suppressed in silent
 * mode.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using OpenNETCF.ToolHelp;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace SlidingAddons {
    class Dodatki {
        /// <summary>
        /// Any exception during extraction or the addon copy shows the not-installed message;
        /// update failures are caught and reported inside the update step, so they never reach this
        /// catch.
        /// </summary>
        public void WypakujDodatek(string plik) {
            try {
                FastZip wypakowywacz = new FastZip();
                wypakowywacz.ExtractZip(plik, Program.ŚcieżkaDoExe + "\\temp\\", "");
                string[] foldery = Directory.GetDirectories(Program.ŚcieżkaDoExe + "\\temp");
                string[] pliki = Directory.GetFiles(Program.ŚcieżkaDoExe + "\\temp");
                bool jestAktualizacją = false;
                foreach (string wpis in pliki) {
                    // Only files directly in temp are checked. An update skips the addon branch
                    // entirely, including its success message.
                    if (wpis.Contains("update.slid")) {
                        ZainstalujAktualizacje();
                        jestAktualizacją = true;
                    }
                }
                if (jestAktualizacją == false) {
                    foreach (string folder in foldery) {
                        // Folder name relative to temp, e.g. <exe>\temp\Skin gives Skin; folders
                        // not listed below are ignored.
                        string nazwa = folder.Replace(Program.ŚcieżkaDoExe + "\\temp" + Path.DirectorySeparatorChar, "");
                        switch (nazwa) {
                            case "Lang":
                                Foldery(folder);
                                break;
                            case "Skin":
                                Foldery(folder);
                                break;
                            case "Plugins":
                                Foldery(folder);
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
                    // Processes are matched by exact executable file name, so running instances
                    // are stopped before their files are overwritten.
                    if (proces.ExeFile == "SlidingAlbums.exe") {
                        proces.Kill();
                    }
                }
                string[] foldery = Directory.GetDirectories(Program.ŚcieżkaDoExe + "\\temp");
                foreach (string folder in foldery) {
                    string nazwa = folder.Replace(Program.ŚcieżkaDoExe + "\\temp" + Path.DirectorySeparatorChar, "");
                    switch (nazwa) {
                        case "Lang":
                            Foldery(folder);
                            break;
                        case "Skin":
                            Foldery(folder);
                            break;
                        case "Images":
                                Foldery(folder);
                                break;
                        case "Plugins":
                            Foldery(folder);
                            break;
                        default:
                            break;
                    }
                }
                Pliki(Program.ŚcieżkaDoExe + "\\temp");
                // In silent mode the main application is also not restarted after an update.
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

        /// <summary>
        /// Moves the files of each immediate subfolder and of the folder itself, creating
        /// destination folders as needed; files two or more levels below it are not moved. Example:
        /// &lt;exe&gt;\temp\Skin\Blue\a.png goes to &lt;exe&gt;\Skin\Blue\a.png.
        /// </summary>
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
                string nowyPlik = plik.Replace("temp" + Path.DirectorySeparatorChar, "");
                // File.Move throws when the target exists, so an existing file is deleted first,
                // letting the archive overwrite it.
                if (File.Exists(nowyPlik)) File.Delete(nowyPlik);
                File.Move(plik, nowyPlik);
            }
        }
    }
}
