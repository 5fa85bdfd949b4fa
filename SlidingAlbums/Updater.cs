/*
 * Asks the update service whether a newer build exists for the given program, version and kind,
 * and if the user agrees, gets a download path, saves the file into programPath as
 * update.slidaddon and opens it. The lang array supplies the text: 0 is the prompt, 1 the caption,
 * 2 the no-update notice, 3 the error notice, 4 the no-path notice and 5 the download-failure
 * notice. The silent flag hides only the no-update and error notices.
 */
namespace SlidingAlbums
{
	using System;
	using System.Windows.Forms;
	using System.Diagnostics;
	using update.pl.brironex.caltavel;

	public static class Updater
	{
		public static void Aktualizuj(string nazwaProgramu, string wersja, string rodzaj, string programPath, bool silent, string[] lang)
		{
			try
			{
				Aktualizacja client = new Aktualizacja();
				string currentVersion = client.CzyJestAktualizacja(nazwaProgramu, wersja, rodzaj);
				// An empty reply means no update. Any other reply is taken as the new version.
				if (currentVersion != "")
				{
					// For example, "Version #V is ready" with reply "2.1" becomes "Version 2.1 is
					// ready".
					string mess = lang[0].Replace("#V", currentVersion);
					DialogResult result = MessageBox.Show(mess, lang[1], MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Yes)
					{
						string pathOnServer = client.PobierzAktualizacjęSlidAddon(nazwaProgramu, wersja, rodzaj);
						if (pathOnServer != "")
						{
							if (FileDownloader.DownloadFile(pathOnServer, programPath + @"\update.slidaddon"))
							{
								// Opens the saved file and returns without waiting for it to
								// finish.
								Process.Start(programPath + @"\update.slidaddon", "");
							}
							else
							{
								MessageBox.Show(lang[5], lang[1]);
							}
						}
						else
						{
							MessageBox.Show(lang[4]);
						}
					}
				}
				else
				{
					if (silent == false)
					{
						MessageBox.Show(lang[2], lang[1]);
					}
				}
			}
			catch (Exception)
			{
				if (silent == false)
				{
					MessageBox.Show(lang[3]);
				}
			}
		}
	}
}
