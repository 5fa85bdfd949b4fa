/*
 * Builds one m3u playlist file per artist/album group stored in the Albums.sdf database and,
 * unless only playlists are requested, adds a sliding panel page for each album. CreateLists reads
 * the grouped albums, then for each group writes the track paths to a numbered file, looks up a
 * cover and reports progress by invoking ZmieńTło on the thread that owns the background control.
 * The constructor switches each known player path to its storage card copy when only that copy
 * exists.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;

namespace SlidingAlbums.Wtyczki
{
    public class m3u : IPlugin
    {
        private delegate void ZmieńTłoD(int procent, string status, string tekstGorny);
        private delegate void ZmieńTłoNaTapeteD();

        private IPluginShare pShare;
        public IPluginShare pluginShare
        {
            get { return pShare; }
            // Every assignment also registers this plugin with the given share object.
            set { pShare = value; pShare.RegPlugin(this); }
        }

        /// <summary>
        /// The three arrays are parallel: index i in each describes the same player.
        /// </summary>
        private string[] parameters = new string[] { "", "" };
        private string[] playerpaths = new string[] { "Program Files\\TCPMP\\player.exe", "Program Files\\CorePlayer\\PLAYER.EXE" };
        private string[] players = new string[] { "The Core Portable Media Player", "CorePlayer"};

        public m3u()
        {
            for (int i = 0; i < playerpaths.Length; i++)
            {
                string pp = "Storage Card\\" + PlayerPaths[i];
                // The default path is kept unless it is missing and the card copy exists.
                if (!File.Exists(playerpaths[i]) && File.Exists(pp))
                    playerpaths[i] = pp;
            }
        }

        public string Name
        {
            get { return "m3u support"; }
        }
        public string Version
        {
            get { return "1.0"; }
        }
        public string Author
        {
            get { return "Jan Nowak"; }
        }
        public string Format
        {
            get { return "m3u"; }
        }

        public string[] PlayerPaths { get { return playerpaths; } }
        public string[] Players { get { return players; } }
        public string[] Parameters { get { return parameters; } }

        /// <summary>
        /// Draws a fresh progress image the size of TłoP and shows it, so it must run on the
        /// control's thread.
        /// </summary>
        public static void ZmieńTło(int procent, string status, string tekstGorny)
        {
            PanelAddons panel = new PanelAddons(SlidingAlbums.TłoP.Width, SlidingAlbums.TłoP.Height);
            SlidingAlbums.TłoP.Image = panel.progress(procent, status, tekstGorny);
        }

        private static void ZmieńTłoNaTapede()
        {
            SlidingAlbums.TłoP.Image = SlidingAlbums.TapetaIPanel;
        }

        /// <summary>
        /// Tworzy playlisty danego formatu
        /// </summary>
        /// <param name="PlayerPath_">Ścieżka do odtwarzacza (przekazywana do stron)</param>
        /// <param name="onlyPlaylists">Czy tworzyć tylko playlisty (bez dodawania do strony)</param>
        public void CreateLists(string PlayerPath_, bool onlyPlaylists)
        {
            string PlayListFilePath = "";
            int NumerPlaylisty = 0;
            int LiczbaUtworów = 0;
            string CoverPath = "";
            string ConString = "Data Source=" + Program.ProgramPath + "\\Albums.sdf";
            DataSet data;

            DataSettings ds = new DataSettings();
            ds.ReadSettings();

            SlidingAlbums.StatusPanelu = Language.MainWindow.CreatingPlaylists;

            SqlCeConnection conn = new SqlCeConnection(ConString);
            conn.Open();

            // Sort 0 orders groups by artist; any other value orders them by album, so only these
            // fixed column names reach the query text.
            string SortType = "";
            switch (ds.Sort)
            {
                case 0:
                    SortType = "[Artist]";
                    break;
                case 1:
                    SortType = "[Album]";
                    break;
                default:
                    SortType = "[Album]";
                    break;
            }
            string SQL = "SELECT [Artist], [Album], Count([FilePath]) FROM Albums GROUP BY [Artist], [Album] ORDER BY " + SortType;
            // The adapter opens its own connection from the string, independent of conn, which
            // serves the per-album commands.
            SqlCeDataAdapter da = new SqlCeDataAdapter(SQL, ConString);
            data = new DataSet();
            da.Fill(data);

            int albumsTotal = data.Tables[0].Rows.Count;
            SlidingAlbums.TotalAlbums = albumsTotal;
            int NumerAlba = 0;
            if (albumsTotal > 0)
            {
                ZmieńTłoD progressD = new ZmieńTłoD(ZmieńTło);
                // One argument array is reused because Invoke waits until ZmieńTło has finished
                // reading it.
                object[] args = new object[3];
                for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                {
                    NumerAlba++;
                    SlidingAlbums.ActualAlbum = NumerAlba;
                    // The multiplication comes before the integer division to keep precision, e.g.
                    // album 3 of 12 with TapetaW 240 gives 3 * 240 / 12 = 60.
                    SlidingAlbums.progressInt = NumerAlba * SlidingAlbums.TapetaW / albumsTotal;
                    // #N and #T in the localized text become the current album number and the
                    // total.
                    string statusAlbumu = Language.MainWindow.AlbumStatus.Replace("#N", SlidingAlbums.ActualAlbum.ToString());
                    statusAlbumu = statusAlbumu.Replace("#T", albumsTotal.ToString());
                    args[0] = SlidingAlbums.progressInt;
                    args[1] = SlidingAlbums.StatusPanelu;
                    args[2] = statusAlbumu;
                    SlidingAlbums.TłoP.Invoke(progressD, args);

                    string CMD = "SELECT FilePath FROM Albums WHERE ([Artist] = @Artist) AND ([Album] = @Album)";
                    SqlCeCommand cmd = new SqlCeCommand(CMD, conn);
                    // Artist and album are passed as parameters, so quotes in names need no
                    // escaping in the query.
                    cmd.Parameters.AddWithValue("@Artist", data.Tables[0].Rows[i][0].ToString());
                    cmd.Parameters.AddWithValue("@Album", data.Tables[0].Rows[i][1].ToString());
                    SqlCeDataReader rdr = cmd.ExecuteReader();
                    NumerPlaylisty = i + 1;
                    // Files are named by row position (1.m3u, 2.m3u, ...) and opened without
                    // append, so existing files are overwritten.
                    PlayListFilePath = ds.MusicPath + "\\" + NumerPlaylisty.ToString() + "." + this.Format;
                    StreamWriter sw = null;
                    sw = new StreamWriter(PlayListFilePath, false, Encoding.Default);
                    LiczbaUtworów = 0;
                    while (rdr.Read())
                    {
                        // Doubled apostrophes in stored paths become single ones, and a leading
                        // backslash is prepended to each path.
                        string FilePath = "\\" + rdr["FilePath"].ToString().Replace("''", "'");
                        sw.WriteLine(FilePath);
                        LiczbaUtworów++;
                    }
                    sw.Close();
                    rdr.Dispose();
                    cmd.Dispose();

                    string CMD2 = "SELECT CoverPath FROM Covers WHERE ([Artist] = @Artist) AND ([Album] = @Album)";
                    SqlCeCommand cmd2 = new SqlCeCommand(CMD2, conn);
                    cmd2.Parameters.AddWithValue("@Artist", data.Tables[0].Rows[i][0].ToString());
                    cmd2.Parameters.AddWithValue("@Album", data.Tables[0].Rows[i][1].ToString());
                    SqlCeDataReader rdr2 = cmd2.ExecuteReader();
                    // If several cover rows match, the last one read wins.
                    while (rdr2.Read())
                    {
                        CoverPath = rdr2["CoverPath"].ToString().Replace("''", "'");
                    }
                    rdr2.Dispose();
                    cmd2.Dispose();

                    string NrP = "";
                    // Pages are added only while the index fits within Numeracja, but the playlist
                    // is written for every album.
                    if (i < SlidingPanel.Numeracja.Length)
                    {
                        if (!onlyPlaylists)
                        {
                            SlidingPanel.AddPage(data.Tables[0].Rows[i][0].ToString().Replace("''", "'"), ds.TitleText,
                               data.Tables[0].Rows[i][1].ToString().Replace("''", "'"), ds.MainText, NrP + LiczbaUtworów, ds.SmallerText,
                               CoverPath, i, PlayListFilePath, PlayerPath_, NumerAlba);
                        }
                    }
                    // Cleared so an album without a cover row does not inherit the previous
                    // album's cover.
                    CoverPath = null;
                }
            }
            else
            {
                // An empty result means no groups were found; the user is told, the emergency page
                // is shown and the application is asked to exit.
                MessageBox.Show("Wystąpił błąd odczytu z bazy danych.");
                SlidingPanel.AwaryjnaStrona();
                Application.Exit();
            }
            conn.Close();

            SlidingAlbums.BazaUaktualnionaV();
        }
    }
}
