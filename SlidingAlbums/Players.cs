/*
 * Reads the player list from Players.ini in the program folder and keeps only entries whose
 * executable exists, either at the stored path or under Storage Card. Player carries one entry's
 * name, path and playlist format. Players.ListaOdtwarzaczy holds the result and stays null until
 * WczytajOdtwarzacze runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Media;

namespace SlidingAlbums
{
    public class Player
    {
        private string name;
        private string path;
        private string format;

        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        public string Path
        {
            set { path = value; }
            get { return path; }
        }
        public string Format
        {
            set { format = value; }
            get { return format; }
        }
    }
    public static class Players
    {
        public static List<Player> ListaOdtwarzaczy;        //Lista odtwarzaczy wczytana z pliku Players.ini
        /// <summary>
        /// Each entry is expected as a [Name] line, then Path= on the next line and PlaylistFormat=
        /// on the line after; in any other order the later key is not read. If the file is missing,
        /// an error box is shown, exit is requested, and the list is left as it was.
        /// </summary>
        public static void WczytajOdtwarzacze()
        {
            if (!File.Exists(Program.ProgramPath + "\\Players.ini"))
            {
                MessageBox.Show(Language.Language.PlayersIniNotFound, Language.Language.Error);
                Application.Exit();
                return;
            }
            ListaOdtwarzaczy = new List<Player>();
            StreamReader sczytaj = new StreamReader(Program.ProgramPath + "\\Players.ini");
            string linia = "";
            while (!sczytaj.EndOfStream)
            {
                linia = sczytaj.ReadLine();
                if (linia.Length > 0 && linia[0] == '[')
                {
                    // Drops the first and last characters, so [Media] gives Media.
                    string nazwaOdtwarzacza = linia.Substring(1, linia.Length - 2);
                    Player t = new Player();
                    t.Name = nazwaOdtwarzacza;
                    linia = sczytaj.ReadLine();
                    if (linia.Contains("Path="))
                    {
                        t.Path = linia.Replace("Path=", "");
                        linia = sczytaj.ReadLine();
                    }
                    if (linia.Contains("PlaylistFormat="))
                    {
                        t.Format = linia.Replace("PlaylistFormat=", "");
                    }
                    // A path found only under Storage Card is rewritten to include that prefix, so
                    // later readers of Path get the location that actually exists.
                    if (File.Exists(t.Path.Replace('\\', System.IO.Path.DirectorySeparatorChar))) { ListaOdtwarzaczy.Add(t); }
                    else if (File.Exists(("Storage Card\\" + t.Path).Replace('\\', System.IO.Path.DirectorySeparatorChar)))
                    {
                        t.Path = "Storage Card\\" + t.Path;
                        ListaOdtwarzaczy.Add(t);
                    }
                }
            }
            sczytaj.Close();
        }
    }
}
