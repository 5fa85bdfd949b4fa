using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace SlidingAlbums
{
    /// <summary>
    /// The sliding panel's data, under the key that config.exe registers
    /// (HKLM Software\Microsoft\CHome\SlidingAlbums): one subkey a page, listed in order in the
    /// "Pages" value, separated by ';'. CondensedPage is not a page. Also fills the album database
    /// that the plugins read.
    /// </summary>
    public static class SlidingPanel
    {
        private const string KluczPanelu = @"Software\Microsoft\CHome\SlidingAlbums";
        private const string GUIDHS = "{E9267CAB-02EE-4f37-8216-6BF6A8FF5A71}";
        private static readonly string[] RozszerzeniaMuzyki = { ".mp3", ".wma", ".ogg", ".flac", ".m4a", ".aac" };
        private static readonly string[] RozszerzeniaObrazków = { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

        [DllImport("aygshell.dll", EntryPoint = "SHOnPluginDataChange", SetLastError = true)]
        private static extern int SHOnPluginDataChange(ref Guid pclsidPlugin);

        private delegate void ZmieńTłoD(int procent, string status);

        /// <summary>
        /// The page subkeys in order, Page1 to Page50; album i gets page Numeracja[i], and albums
        /// past the last one get a playlist but no page.
        /// </summary>
        public static readonly string[] Numeracja = Enumerable.Range(1, 50).Select(n => "Page" + n).ToArray();

        private static string[] Strony(RegistryKey klucz)
        {
            return Convert.ToString(klucz.GetValue("Pages", "")).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Removes the pages that the "Pages" value lists, so new lists replace them.
        /// </summary>
        public static void RemovePages()
        {
            RegistryKey klucz = Registry.LocalMachine.OpenSubKey(KluczPanelu, true);
            if (klucz == null)
                return;
            foreach (string strona in Strony(klucz))
                klucz.DeleteSubKeyTree(strona, false);
            klucz.SetValue("Pages", "", RegistryValueKind.String);
            klucz.Close();
        }

        /// <summary>
        /// Writes page Numeracja[index]. The three settings pick which field fills which line of the
        /// layout, by the choices of Language.SettingsOrder: 0 None, 1 Artist, 2 Album, 3 No. of
        /// tracks. TitleText fills SlidingTracks, the small line at the top; MainText fills
        /// SlidingArtist, the large text; SmallerText fills SlidingAlbum, the small line under it.
        /// With the defaults (3, 1, 2) that gives the track count on top, the artist large and the
        /// album under it. The page opens the playlist with the player.
        /// </summary>
        public static void AddPage(string artist, int titleText, string album, int mainText, string tracks, int smallerText, string coverPath, int index, string playlistPath, string playerPath, int number)
        {
            DataSettings ds = new DataSettings();
            ds.ReadSettings();
            string[] pola = { "", artist, album, tracks };
            if (String.IsNullOrEmpty(coverPath))
                coverPath = DefaultCoverForSkin(ds.Skin);
            // Stored paths are relative to the device root; the phone's command line roots them.
            ZapiszStronę(index, Pole(pola, titleText), Pole(pola, mainText), Pole(pola, smallerText), coverPath, ds.Skin,
                "\\" + playerPath + " \"\\" + playlistPath + "\"");
        }

        private static string Pole(string[] pola, int wybór)
        {
            return (wybór > 0 && wybór < pola.Length) ? pola[wybór] : "";
        }

        private static void ZapiszStronę(int index, string tytuł, string tekstGłówny, string tekstMniejszy, string okładka, string skórka, string akcja)
        {
            RegistryKey klucz = Registry.LocalMachine.CreateSubKey(KluczPanelu);
            RegistryKey strona = klucz.CreateSubKey(Numeracja[index]);
            strona.SetValue("SlidingTracks", tytuł, RegistryValueKind.String);
            strona.SetValue("SlidingArtist", tekstGłówny, RegistryValueKind.String);
            strona.SetValue("SlidingAlbum", tekstMniejszy, RegistryValueKind.String);
            strona.SetValue("SlidingCover", okładka, RegistryValueKind.String);
            strona.SetValue("SlidingCase", Program.ProgramPath + @"\Skin\" + skórka + @"\Case.png", RegistryValueKind.String);
            strona.SetValue("ACTIONURL", akcja, RegistryValueKind.String);
            strona.Close();
            List<string> strony = Strony(klucz).ToList();
            if (!strony.Contains(Numeracja[index]))
                strony.Add(Numeracja[index]);
            klucz.SetValue("Pages", String.Join(";", strony.ToArray()), RegistryValueKind.String);
            klucz.Close();
        }

        /// <summary>
        /// Links every listed page with its neighbours: SK1 goes to the previous page, SK2 to the
        /// next one; the first page has no previous and the last no next.
        /// </summary>
        public static void ApplyPreviousNext()
        {
            RegistryKey klucz = Registry.LocalMachine.OpenSubKey(KluczPanelu, true);
            if (klucz == null)
                return;
            string[] strony = Strony(klucz);
            for (int i = 0; i < strony.Length; i++)
            {
                RegistryKey strona = klucz.OpenSubKey(strony[i], true);
                if (i > 0)
                {
                    strona.SetValue("SK1TEXT", Language.MainWindow.Previous, RegistryValueKind.String);
                    strona.SetValue("SK1URL", strony[i - 1], RegistryValueKind.String);
                }
                if (i < strony.Length - 1)
                {
                    strona.SetValue("SK2TEXT", Language.MainWindow.Next, RegistryValueKind.String);
                    strona.SetValue("SK2URL", strony[i + 1], RegistryValueKind.String);
                }
                strona.Close();
            }
            klucz.Close();
        }

        /// <summary>
        /// Tells the home screen that the plugin's data changed, as config.exe does.
        /// </summary>
        public static void updateHomeScreen()
        {
            Guid GuidElem = new Guid(GUIDHS);
            SHOnPluginDataChange(ref GuidElem);
        }

        /// <summary>
        /// The page written when the database holds no album: it names the program and opens it,
        /// so the database can be updated.
        /// </summary>
        public static void AwaryjnaStrona()
        {
            DataSettings ds = new DataSettings();
            ds.ReadSettings();
            ZapiszStronę(0, "", "SlidingAlbums", Language.MainWindow.UpdateDB, DefaultCoverForSkin(ds.Skin), ds.Skin,
                Program.ProgramPath + @"\SlidingAlbums.exe");
        }

        /// <summary>
        /// The skin's DefaultCover.jpg, else Images\DefaultCover.jpg, else "".
        /// </summary>
        public static string DefaultCoverForSkin(string skin)
        {
            if (File.Exists(Program.ProgramPath + @"\Skin\" + skin + @"\DefaultCover.jpg"))
                return Program.ProgramPath + @"\Skin\" + skin + @"\DefaultCover.jpg";
            if (File.Exists(Program.ProgramPath + @"\Images\DefaultCover.jpg"))
                return Program.ProgramPath + @"\Images\DefaultCover.jpg";
            return "";
        }

        private static void ZmieńTło(int procent, string status)
        {
            PanelAddons panel = new PanelAddons(SlidingAlbums.TłoP.Width, SlidingAlbums.TłoP.Height);
            SlidingAlbums.TłoP.Image = panel.progress(procent, status);
        }

        /// <summary>
        /// Reads the artist and album of every music file under the music folder into Albums.sdf:
        /// table Albums a row per track, table Covers a row per album with a cover (an image in
        /// the album's folder, else the picture in its tags), written out under Covers\. Text is
        /// stored with single quotes doubled, FilePath relative to the device root.
        /// </summary>
        public static void OdświeżBazę()
        {
            DataSettings ds = new DataSettings();
            ds.ReadSettings();
            string connectionString = "Data Source=" + Program.ProgramPath + "\\Albums.sdf";
            bool nowa = !File.Exists(Program.ProgramPath + "\\Albums.sdf");
            if (nowa)
                new SqlCeEngine(connectionString).CreateDatabase();
            SqlCeConnection conn = new SqlCeConnection(connectionString);
            conn.Open();
            if (nowa)
            {
                Wykonaj(conn, "CREATE TABLE Albums (Artist nvarchar(255), Album nvarchar(255), FilePath nvarchar(1000))");
                Wykonaj(conn, "CREATE TABLE Covers (Artist nvarchar(255), Album nvarchar(255), CoverPath nvarchar(1000))");
            }
            Wykonaj(conn, "DELETE FROM Albums");
            Wykonaj(conn, "DELETE FROM Covers");

            // The music path is relative to the device root, with the phone's separators.
            string muzyka = ds.MusicPath.Replace('\\', Path.DirectorySeparatorChar);
            string[] pliki = Directory.Exists(muzyka)
                ? Directory.GetFiles(muzyka, "*", SearchOption.AllDirectories).Where(p => RozszerzeniaMuzyki.Contains(Path.GetExtension(p).ToLower())).OrderBy(p => p, StringComparer.Ordinal).ToArray()
                : new string[0];
            HashSet<string> albumyZOkładką = new HashSet<string>();
            ZmieńTłoD progressD = new ZmieńTłoD(ZmieńTło);
            for (int i = 0; i < pliki.Length; i++)
            {
                SlidingAlbums.TłoP.Invoke(progressD, new object[] { (i + 1) * SlidingAlbums.TapetaW / pliki.Length, Language.MainWindow.UpdateDBProgress });
                string artist = "", album = "";
                TagLib.IPicture obrazek = null;
                try
                {
                    using (TagLib.File plik = TagLib.File.Create(pliki[i]))
                    {
                        artist = plik.Tag.FirstPerformer ?? plik.Tag.FirstAlbumArtist ?? "";
                        album = plik.Tag.Album ?? "";
                        if (plik.Tag.Pictures.Length > 0)
                            obrazek = plik.Tag.Pictures[0];
                    }
                }
                catch (Exception)
                {
                }
                artist = artist.Replace("'", "''");
                album = album.Replace("'", "''");
                Wykonaj(conn, "INSERT INTO Albums (Artist, Album, FilePath) VALUES (@artist, @album, @path)",
                    artist, album, pliki[i].Replace('/', '\\').TrimStart('\\').Replace("'", "''"));

                // An album's cover is looked for with each of its tracks until one is found.
                if (!albumyZOkładką.Contains(artist + "\n" + album))
                {
                    string okładka = ZapiszOkładkę(Path.GetDirectoryName(pliki[i]), obrazek, albumyZOkładką.Count + 1);
                    if (okładka != "")
                    {
                        albumyZOkładką.Add(artist + "\n" + album);
                        Wykonaj(conn, "INSERT INTO Covers (Artist, Album, CoverPath) VALUES (@artist, @album, @path)",
                            artist, album, okładka.Replace("'", "''"));
                    }
                }
            }
            conn.Close();
            SlidingAlbums.BazaUaktualnionaV();
        }

        private static void Wykonaj(SqlCeConnection conn, string sql, params string[] wartości)
        {
            SqlCeCommand cmd = new SqlCeCommand(sql, conn);
            string[] nazwy = { "@artist", "@album", "@path" };
            for (int i = 0; i < wartości.Length; i++)
                cmd.Parameters.AddWithValue(nazwy[i], wartości[i]);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes the album's cover, cut to 200x200 at most, to Covers\&lt;n&gt;.jpg; "" when the
        /// album has none.
        /// </summary>
        private static string ZapiszOkładkę(string folder, TagLib.IPicture obrazek, int numer)
        {
            Stream źródło = null;
            string wFolderze = Directory.GetFiles(folder).FirstOrDefault(p => RozszerzeniaObrazków.Contains(Path.GetExtension(p).ToLower()));
            if (wFolderze != null)
                źródło = File.OpenRead(wFolderze);
            else if (obrazek != null)
                źródło = new MemoryStream(obrazek.Data.Data);
            if (źródło == null)
                return "";
            string okładka = Program.ProgramPath + @"\Covers\" + numer + ".jpg";
            try
            {
                Directory.CreateDirectory(Program.ProgramPath + @"\Covers");
                using (Image img = Image.FromStream(źródło))
                using (Image mniejszy = Graphicss.ResizePicture(img, new Size(200, 200)))
                using (Stream cel = File.Create(okładka))
                    mniejszy.Save(cel, ImageFormat.Jpeg);
                return okładka;
            }
            catch (Exception)
            {
                return "";
            }
            finally
            {
                źródło.Close();
            }
        }
    }
}
