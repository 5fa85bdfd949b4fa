/*
 * Builds one ASX playlist file for each artist and album pair stored in the local SQL CE database,
 * for use with the media players listed here. CreateLists reads the grouped albums, then for each
 * one writes the playlist, looks up its cover and, unless only playlists are wanted, adds a page
 * to the sliding panel. Progress is drawn on the background picture box through Invoke, so
 * CreateLists can run off the UI thread. Assigning pluginShare registers the plugin with the host.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using System.Data;
using SlidingAlbums;

namespace SlidingAlbums.Wtyczki
{
    public class AsxPlugin : IPlugin  
    {
        private IPluginShare pShare;
        private delegate void ZmieńTłoD(int procent, string status, string tekstGorny);
        /// <summary>
        /// Redraws the background picture box with a progress image sized to the box. CreateLists
        /// reaches it only through Invoke, so it runs on the thread that owns the control.
        /// </summary>
        public static void ZmieńTło(int procent, string status, string tekstGorny)
        {
            PanelAddons paneladdon = new PanelAddons(SlidingAlbums.TłoP.Width, SlidingAlbums.TłoP.Height);
            SlidingAlbums.TłoP.Image = paneladdon.progress(procent, status, tekstGorny);
        }
        /// <summary>
        /// One entry per player, kept at the same index as players and playerpaths.
        /// </summary>
        private string[] parameters = { "", "" };
        private string[] playerpaths = { @"Windows\wmplayer.exe", @"Program Files\Pocket Player\pocketplayer.exe" };
        private string[] players = { "Windows Media Player", "Pocket Player" };
        public AsxPlugin()
        {
            // For each player, if the relative path is missing but the same path under "Storage
            // Card" exists, that path is used instead. For example, a missing
            // "Windows\wmplayer.exe" with an existing "Storage Card\Windows\wmplayer.exe" switches
            // to the second path. If neither exists, the path is left as it was.
            for (int i = 0; i < PlayerPaths.Length; i++)
            {
                string str = @"Storage Card\" + PlayerPaths[i];

                if (!File.Exists(playerpaths[i]) && File.Exists(str))
                    playerpaths[i] = str;
            }
        }
        public IPluginShare pluginShare
        {
            get { return pShare; }
            // The reference is stored before RegPlugin runs, so the host can already read it back
            // while registering this plugin.
            set
            {
                pShare = value;
                pShare.RegPlugin(this);
            }
        }
        public string Name
        {
            get { return "asx support"; }
        }
        public string Version
        {
            get { return "1.0"; }
        }
        public string Author
        {
            get { 
                return "Jan Kowalski"; 
            }
        }
        public string Format
        {
            get { return "asx"; }
        }
        public string[] PlayerPaths
        {
            get { return playerpaths; }

        }
        public string[] Players
        {
            get { return players; }

        }
        public string[] Parameters
        {
            get { return parameters; }
        }

        public void CreateLists(string PlayerPath_, bool onlyPlaylists)
        {
            int licznik = 0;
            string nazwaPlaylisty = "";
            Int16 totalTracksForPlaylist = 0;
            int totalTracks = 0;
            string coverPath = "";
            string connectionString = "Data Source=" + Program.ProgramPath + "\\Albums.sdf";

            DataSet myDataSet;

            DataSettings settings = new DataSettings();
            settings.ReadSettings();

            SlidingAlbums.StatusPanelu = Language.MainWindow.CreatingPlaylists;

            SqlCeConnection conn = new SqlCeConnection(connectionString);
            conn.Open();
            string orderBy = "";
            // A sort value of 0 orders by artist; every other value, including unknown ones,
            // orders by album.
            switch (settings.Sort)
            {
                case 0: orderBy = "[Artist]";
                    break;
                case 1: orderBy = "[Album]";
                    break;
                default:
                    orderBy = "[Album]";
                    break;

            }

            // Grouping yields one row per distinct artist and album, with its track count in
            // column 2. orderBy is only ever one of the two fixed column names above.
            string queryString = "SELECT [Artist], [Album], Count([FilePath]) FROM Albums GROUP BY [Artist], [Album] ORDER BY " + orderBy;
            SqlCeDataAdapter myCommand = new SqlCeDataAdapter(queryString, connectionString);
            myDataSet = new DataSet();
            myCommand.Fill(myDataSet);
            licznik = myDataSet.Tables[0].Rows.Count;

            SlidingAlbums.TotalAlbums = licznik;
            int i = 0;

            if (licznik > 0)
            {
                ZmieńTłoD progressD = new ZmieńTłoD(ZmieńTło);
                object[] args = new object[3];

                for (int ww = 0; ww < myDataSet.Tables[0].Rows.Count; ww++)
                {
                    i++;

                    SlidingAlbums.ActualAlbum = i;
                    // The multiplication happens before the integer division. With TapetaW 240, 10
                    // albums and i = 3, this gives 720 / 10 = 72.
                    SlidingAlbums.progressInt = i * SlidingAlbums.TapetaW / licznik;

                    // #N becomes the current album number and #T the total, so the third of ten
                    // albums gives "3" and "10".
                    string status1 = Language.MainWindow.AlbumStatus.Replace("#N", SlidingAlbums.ActualAlbum.ToString());
                    status1 = status1.Replace("#T", licznik.ToString());

                    args[0] = SlidingAlbums.progressInt;
                    args[1] = SlidingAlbums.StatusPanelu;
                    args[2] = status1;

                    // Invoke blocks until the panel has been redrawn on its owning thread.
                    SlidingAlbums.TłoP.Invoke(progressD, args);


                    string CommandText = "SELECT FilePath FROM Albums WHERE ([Artist] = @artist) AND ([Album] = @album)";
                    SqlCeCommand cmd = new SqlCeCommand(CommandText, conn);
                    cmd.Parameters.AddWithValue("@artist", myDataSet.Tables[0].Rows[ww][0].ToString());
                    cmd.Parameters.AddWithValue("@album", myDataSet.Tables[0].Rows[ww][1].ToString());
                    SqlCeDataReader r1 = cmd.ExecuteReader();

                    int t = ww + 1;
                    // The file name is the 1-based row position, so row 0 becomes "1.asx". The
                    // name depends on the chosen sort order, and an existing file is overwritten.
                    nazwaPlaylisty = settings.MusicPath + "\\" + t + ".asx";

                    StreamWriter sw = null;
                    sw = new StreamWriter(nazwaPlaylisty, false);
                    sw.WriteLine(@"<Asx Version = ""3.0"" >");
                    // The album name is escaped so characters such as & or < keep the XML valid.
                    sw.WriteLine(@"<Title> " + SecurityElement.Escape(myDataSet.Tables[0].Rows[ww][1].ToString()) + "</Title>");
                    sw.WriteLine();
                    sw.WriteLine(@"<Param Name = ""encoding"" Value = ""UTF-8"" />");
                    sw.WriteLine();

                    totalTracksForPlaylist = 0;
                    Convert.ToInt16(myDataSet.Tables[0].Rows[ww][2].ToString());
                    totalTracks = 0;

                    while (r1.Read())
                    {
                        totalTracks++;
                        // A leading backslash makes the stored path rooted, and doubled
                        // apostrophes from the database are turned back into single ones.
                        String filepath = @"\" + r1["FilePath"].ToString().Replace("''", "'");
                        sw.WriteLine(@"<Entry>");
                        sw.WriteLine("<Ref href = \"" + SecurityElement.Escape(filepath) + "\"/>");
                        sw.WriteLine(@"</Entry>");
                        sw.WriteLine();
                        totalTracksForPlaylist++;
                    }

                    sw.WriteLine(@"</Asx>");
                    sw.Close();
                    r1.Dispose();
                    cmd.Dispose();

                    string CommandText2 = "SELECT CoverPath FROM Covers WHERE ([Artist] = @artist) AND ([Album] = @album)";
                    SqlCeCommand cmd2 = new SqlCeCommand(CommandText2, conn);
                    cmd2.Parameters.AddWithValue("@artist", myDataSet.Tables[0].Rows[ww][0].ToString());
                    cmd2.Parameters.AddWithValue("@album", myDataSet.Tables[0].Rows[ww][1].ToString());
                    SqlCeDataReader r2 = cmd2.ExecuteReader();

                    // If several covers match, the last one read is kept. If none match, coverPath
                    // keeps its reset value.
                    while (r2.Read())
                    {
                        coverPath = r2["CoverPath"].ToString().Replace("''", "'");
                    }
                    r2.Dispose();
                    cmd2.Dispose();

                    string sSortOrder_ = "";


                    // Playlists are written for every album, but pages are added only while the
                    // row index fits within Numeracja and only when onlyPlaylists is false.
                    if (ww < SlidingPanel.Numeracja.Length)
                    {
                        if (!onlyPlaylists)
                        {
                            SlidingPanel.AddPage(myDataSet.Tables[0].Rows[ww][0].ToString().Replace("''", "'"), settings.TitleText, myDataSet.Tables[0].Rows[ww][1].ToString().Replace("''", "'"), settings.MainText, sSortOrder_ + totalTracksForPlaylist, settings.SmallerText, coverPath, ww, nazwaPlaylisty, PlayerPath_, i);
                        }
                    }
                    // The reset stops an album without a cover from showing the previous album's
                    // cover.
                    coverPath = null;
                }
            }
            else
            {
                // An empty result shows an error message, shows the fallback page and asks the
                // application to exit.
                MessageBox.Show("Wystąpił błąd odczytu z bazy danych.");
                SlidingPanel.AwaryjnaStrona();
                Application.Exit();
            }

            // The connection is closed before the host is told that the album data has been
            // updated.
            conn.Close();
            SlidingAlbums.BazaUaktualnionaV();
        }

    }
}
