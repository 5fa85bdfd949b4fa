/*
 * Drives the program's two menu jobs through its main window, the database update on menu path 1,
 * 2 and list creation on item 0, then checks what they left in the SQLite file, in the playlist
 * files in the music folder and in the panel's registry pages. xUnit builds a new instance for
 * each test, and the constructor's EmptyDevice call means no test sees another's music, database
 * or pages. The helpers build tagged MPEG tracks and JPEG covers, run a job on the UI thread and
 * wait for it, and read back rows and page values. Every test that checks lists runs the update
 * job first in the same window, so list creation has rows to work from.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using SlidingAlbums;
using Xunit;

/// <summary>Update database and Create lists with the sliding panel's pages.</summary>
public class PanelTests
{
    /// <summary>
    /// Key under HKLM whose Pages value names the panel's pages and whose subkeys hold each page's
    /// values; the tests read it directly instead of through the program.
    /// </summary>
    const string PanelKey = @"Software\Microsoft\CHome\SlidingAlbums";

    public PanelTests() { EmptyDevice(); }

    /// <summary>
    /// Brings the device back to an empty state; SettingsTests' constructor calls it too.
    /// File.Delete does not throw when the database is absent, and the false argument keeps
    /// DeleteSubKeyTree from throwing when the key is absent, so it works on a device that is
    /// already empty.
    /// </summary>
    internal static void EmptyDevice()
    {
        Device.Reset();
        if (Directory.Exists(Device.Music)) Directory.Delete(Device.Music, true);
        Directory.CreateDirectory(Device.Music);
        File.Delete(Path.Combine(Device.Install, "Albums.sdf"));
        Registry.LocalMachine.DeleteSubKeyTree(PanelKey, false);
        // The panel key is rebuilt holding only the CondensedPage subkey, which
        // RemovePagesRemovesTheListedPagesOnly expects to survive a page removal.
        using (RegistryKey k = Registry.LocalMachine.CreateSubKey(PanelKey)) k.CreateSubKey("CondensedPage").Close();
    }

    /// <summary>A short MPEG audio file with the given tags.</summary>
    internal static void Track(string folder, string file, string artist, string album, byte[] picture = null)
    {
        // The folder under the music folder is created first because File.Create does not create
        // missing directories.
        string path = Path.Combine(Device.Music, folder, file);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // Ten copies of one 417-byte frame, all zero after its first four bytes, give TagLib a
        // file it opens as MPEG audio and can tag.
        byte[] frame = new byte[417];
        frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x64;
        using (FileStream f = File.Create(path))
            for (int i = 0; i < 10; i++) f.Write(frame, 0, frame.Length);
        // TagLib picks the file type from the .mp3 extension; a picture is written only when one
        // is given, so most tracks carry no embedded cover.
        using (TagLib.File t = TagLib.File.Create(path))
        {
            t.Tag.Performers = new[] { artist };
            t.Tag.Album = album;
            if (picture != null) t.Tag.Pictures = new TagLib.IPicture[] { new TagLib.Picture(new TagLib.ByteVector(picture)) };
            t.Save();
        }
    }

    /// <summary>
    /// Encodes a solid red bitmap as JPEG bytes, used both as a folder image and as an embedded tag
    /// picture; the tests check the cover's size and colours against it.
    /// </summary>
    static byte[] Jpeg(int width, int height)
    {
        using (Bitmap b = new Bitmap(width, height))
        using (MemoryStream m = new MemoryStream())
        {
            using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
            b.Save(m, ImageFormat.Jpeg);
            return m.ToArray();
        }
    }

    /// <summary>Two albums: Queen's with a cover in its folder, Abba's with a quote in its title.</summary>
    internal static void TwoAlbums()
    {
        Track("Queen", "01.mp3", "Queen", "Greatest Hits");
        Track("Queen", "02.mp3", "Queen", "Greatest Hits");
        // The folder cover is 300x150, wider than it is high, so the update test can see whether
        // resizing keeps the picture's shape.
        File.WriteAllBytes(Path.Combine(Device.Music, "Queen", "cover.jpg"), Jpeg(300, 150));
        Track("Abba", "01.mp3", "Abba", "Don't Stop");
    }

    /// <summary>Runs a menu job of the window and waits until it has given the menus back.</summary>
    internal static void Job(SlidingAlbums.SlidingAlbums window, params int[] item)
    {
        // MainWindowTests.Item finds the menu item by its index path. After the click, Device.Pump
        // waits until item 0 is enabled again, taken here as the job having given the menus back,
        // and then pumps for a further 800 ms, the deadline held in fade, before the caller goes
        // on.
        MenuItem menu = MainWindowTests.Item(window, item);
        menu.PerformClick();
        Device.Pump(() => MainWindowTests.Item(window, 0).Enabled);
        DateTime fade = DateTime.Now.AddMilliseconds(800);
        Device.Pump(() => DateTime.Now > fade);
    }

    static List<string[]> Rows(string sql)
    {
        List<string[]> rows = new List<string[]>();
        // A new connection is opened for each query, so every call sees what the job last stored;
        // each column is turned into a string with ToString, in the reader's column order.
        using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(Device.Install, "Albums.sdf")))
        {
            c.Open();
            using (SqliteCommand cmd = new SqliteCommand(sql, c))
            using (SqliteDataReader r = cmd.ExecuteReader())
                while (r.Read()) rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => r[i].ToString()).ToArray());
        }
        return rows;
    }

    internal static string Page(string page, string value)
    {
        // Returns null both when the page's subkey is missing and when the value is missing, so
        // the soft-key asserts below can expect null for a key that is absent.
        using (RegistryKey k = Registry.LocalMachine.OpenSubKey(PanelKey + "\\" + page))
            return k == null ? null : (string)k.GetValue(value);
    }

    [Fact]
    public void UpdateDatabaseStoresARowPerTrackAndTheCovers()
    {
        TwoAlbums();
        // The window is made and the update job is run on the UI thread, because the menus belong
        // to the form.
        Device.OnUiThread(() => Job(MainWindowTests.NewWindow(), 1, 2));
        // One row per track, ordered by FilePath; the album title is stored with its apostrophe
        // doubled, as in the Don''t Stop row, and paths are relative to the device root.
        Assert.Equal(new[]
        {
            "Abba|Don''t Stop|Storage Card\\Music\\Abba\\01.mp3",
            "Queen|Greatest Hits|Storage Card\\Music\\Queen\\01.mp3",
            "Queen|Greatest Hits|Storage Card\\Music\\Queen\\02.mp3",
        }, Rows("SELECT Artist, Album, FilePath FROM Albums ORDER BY FilePath").Select(r => string.Join("|", r)));
        // Single also asserts that there is exactly one cover row: Abba's album has neither an
        // image in its folder nor a picture in its tags.
        string[] cover = Rows("SELECT Artist, Album, CoverPath FROM Covers").Single();
        Assert.Equal(new[] { "Queen", "Greatest Hits" }, cover.Take(2));
        using (Bitmap picture = new Bitmap(File.OpenRead(cover[2])))
        {
            Assert.Equal(new Size(200, 200), picture.Size);
            // The 300x150 picture keeps its shape: 200x100 at the top, white below.
            Assert.True(picture.GetPixel(100, 90).G < 60 && picture.GetPixel(100, 120).G > 200);
        }
    }

    [Fact]
    public void AlbumWithoutAnImageInItsFolderTakesThePictureInItsTags()
    {
        Track("Abba", "01.mp3", "Abba", "Gold");
        // Only the second track carries a picture, and the Covers row takes it; its 50x50 size is
        // kept, whereas the 300x150 folder image came out as 200x200.
        Track("Abba", "02.mp3", "Abba", "Gold", Jpeg(50, 50));
        Device.OnUiThread(() => Job(MainWindowTests.NewWindow(), 1, 2));
        using (Image picture = Image.FromStream(File.OpenRead(Rows("SELECT CoverPath FROM Covers").Single()[0])))
            Assert.Equal(new Size(50, 50), picture.Size);
    }

    [Fact]
    public void CreateListsWritesAnAsxListAndAPagePerAlbum()
    {
        TwoAlbums();
        // 04 is written before 03, so the order in which the files were created differs from the
        // order of their names.
        Track("Queen", "04.mp3", "Queen", "Greatest Hits");
        Track("Queen", "03.mp3", "Queen", "Greatest Hits");
        Device.OnUiThread(() =>
        {
            SlidingAlbums.SlidingAlbums window = MainWindowTests.NewWindow();
            Job(window, 1, 2);
            Job(window, 0);
        });
        string asx = File.ReadAllText(Path.Combine(Device.Music, "1.asx"));
        // 1.asx holds Abba's album and 2.asx holds Queen's, matching Page1 and Page2 below.
        Assert.Contains("<Ref href = \"\\Storage Card\\Music\\Abba\\01.mp3\"/>", asx);
        // The album's tracks in the order of their names, not of the file system.
        Assert.Equal(new[] { "01", "02", "03", "04" }, Regex.Matches(File.ReadAllText(Path.Combine(Device.Music, "2.asx")), @"<Entry>\s*<Ref href = ""\\Storage Card\\Music\\Queen\\(\d+)\.mp3""").Cast<Match>().Select(m => m.Groups[1].Value));

        // Pages lists the page subkeys separated by semicolons, one per album.
        Assert.Equal("Page1;Page2", Registry.LocalMachine.OpenSubKey(PanelKey).GetValue("Pages"));
        // SlidingTracks holds the album's track count, which is one for Abba.
        Assert.Equal(new[] { "1", "Abba", "Don't Stop" }, new[] { "SlidingTracks", "SlidingArtist", "SlidingAlbum" }.Select(v => Page("Page1", v)));
        Assert.Equal("\\Windows\\wmplayer.exe \"\\Storage Card\\Music\\1.asx\"", Page("Page1", "ACTIONURL"));
        // Abba has no Covers row, so its page takes the current skin's default cover; the case
        // image also comes from that skin's folder.
        Assert.Equal(Device.Install + @"\Skin\Opened CD Case\DefaultCover.jpg", Page("Page1", "SlidingCover"));
        Assert.Equal(Device.Install + @"\Skin\Opened CD Case\Case.png", Page("Page1", "SlidingCase"));
        Assert.Equal(Rows("SELECT CoverPath FROM Covers").Single()[0], Page("Page2", "SlidingCover"));
        // The pages are linked in a chain: the first page has no Previous soft key, the last has
        // no Next, and each soft key's URL names the neighbouring page.
        Assert.Equal(new[] { null, null, "Next", "Page2" }, new[] { "SK1TEXT", "SK1URL", "SK2TEXT", "SK2URL" }.Select(v => Page("Page1", v)));
        Assert.Equal(new[] { "Previous", "Page1", null, null }, new[] { "SK1TEXT", "SK1URL", "SK2TEXT", "SK2URL" }.Select(v => Page("Page2", v)));
    }

    [Fact]
    public void AsxListOfATitleAndPathWithAnAmpersandIsWellFormed()
    {
        Track("Simon & Garfunkel", "01.mp3", "Simon & Garfunkel", "Bridge <Live>");
        Device.OnUiThread(() =>
        {
            SlidingAlbums.SlidingAlbums window = MainWindowTests.NewWindow();
            Job(window, 1, 2);
            Job(window, 0);
        });
        XmlDocument asx = new XmlDocument();
        // XmlDocument.Load throws on a bare ampersand or angle bracket, so loading the list
        // already checks that the title and path were escaped.
        asx.Load(Path.Combine(Device.Music, "1.asx"));
        // The title text begins with a space, as the job writes it.
        Assert.Equal(" Bridge <Live>", asx.SelectSingleNode("Asx/Title").InnerText);
        Assert.Equal("\\Storage Card\\Music\\Simon & Garfunkel\\01.mp3", asx.SelectSingleNode("Asx/Entry/Ref/@href").Value);
    }

    [Fact]
    public void CreateListsWithTheM3uPluginsPlayerWritesM3uLists()
    {
        TwoAlbums();
        Device.SetUser("Player", "CorePlayer");
        // Player and Format are stored under HKCU before the window reads its settings.
        Device.SetUser("Format", "m3u");
        Device.OnUiThread(() =>
        {
            SlidingAlbums.SlidingAlbums window = MainWindowTests.NewWindow();
            Job(window, 1, 2);
            Job(window, 0);
        });
        // The lines are sorted before comparing, so only the set of paths is checked and not their
        // order in the file.
        Assert.Equal(new[] { "\\Storage Card\\Music\\Queen\\01.mp3", "\\Storage Card\\Music\\Queen\\02.mp3" },
            File.ReadAllLines(Path.Combine(Device.Music, "2.m3u")).OrderBy(l => l));
        // The launch command uses the plugin player's fixed executable path; no .asx list is
        // written when the format is m3u.
        Assert.Equal("\\Program Files\\CorePlayer\\PLAYER.EXE \"\\Storage Card\\Music\\2.m3u\"", Page("Page2", "ACTIONURL"));
        Assert.False(File.Exists(Path.Combine(Device.Music, "1.asx")));
    }

    [Fact]
    public void CreateListsWithAPlayersIniPlayerUsesItsPathAndFormat()
    {
        TwoAlbums();
        Device.SetUser("Player", "The Core Portable Media Player");
        // PluginPlayer 0 makes Player a name looked up among the players.ini players and not among
        // the plugin players.
        Device.SetUser("PluginPlayer", 0);
        Device.SetUser("Format", "m3u");
        // Its player is not on the device: Create lists does nothing.
        Device.OnUiThread(() => Job(MainWindowTests.NewWindow(), 0));
        Assert.False(File.Exists(Path.Combine(Device.Music, "1.m3u")));
        // The player's folder and an empty executable under the device root are enough for Create
        // lists to find it.
        string player = Path.Combine(Device.Root, "Program Files", "TCPMP");
        Directory.CreateDirectory(player);
        File.WriteAllText(Path.Combine(player, "player.exe"), "");
        try
        {
            Device.OnUiThread(() =>
            {
                SlidingAlbums.SlidingAlbums window = MainWindowTests.NewWindow();
                Job(window, 1, 2);
                Job(window, 0);
            });
        }
        finally { Directory.Delete(player, true); }
        Assert.True(File.Exists(Path.Combine(Device.Music, "1.m3u")));
        Assert.Equal("\\Program Files\\TCPMP\\player.exe \"\\Storage Card\\Music\\1.m3u\"", Page("Page1", "ACTIONURL"));
    }

    [Fact]
    public void EmptyMusicFolderLeavesTheDatabaseEmptyAndCreateListsShowsItsError()
    {
        // The folder holds a file, but nothing the update job stores as a track.
        File.WriteAllText(Path.Combine(Device.Music, "notes.txt"), "no music");
        Device.OnUiThread(() => Job(MainWindowTests.NewWindow(), 1, 2));
        Assert.Empty(Rows("SELECT * FROM Albums"));

        bool ended = false;
        Device.OnUiThread(() =>
        {
            // Działaj is called directly here and not through a menu; the handler records that
            // BazaUaktualniona was raised and is removed again afterwards, because the event is
            // static and would otherwise outlive this test.
            MainWindowTests.ForgetWindows();
            SlidingAlbums.SlidingAlbums.BazaUaktualnionaD end = () => ended = true;
            SlidingAlbums.SlidingAlbums.BazaUaktualniona += end;
            new SlidingAlbums.Wtyczki.Pluginy().Działaj(@"Windows\wmplayer.exe", "asx", false, true);
            SlidingAlbums.SlidingAlbums.BazaUaktualniona -= end;
        });
        Assert.True(ended);
        // With no rows the job shows this single message and leaves a lone Page1 whose ACTIONURL
        // starts the program itself and not a player.
        Assert.Equal("Wystąpił błąd odczytu z bazy danych.", Device.Shown().Single());
        Assert.Equal("Page1", Registry.LocalMachine.OpenSubKey(PanelKey).GetValue("Pages"));
        Assert.Equal(Device.Install + @"\SlidingAlbums.exe", Page("Page1", "ACTIONURL"));
    }

    [Fact]
    public void RemovePagesRemovesTheListedPagesOnly()
    {
        // Two pages written straight through SlidingPanel, with no job or database involved.
        SlidingPanel.AddPage("A", 1, "B", 2, "3", 3, "", 0, "1.asx", "p.exe", 1);
        SlidingPanel.AddPage("C", 1, "D", 2, "3", 3, "", 1, "2.asx", "p.exe", 2);
        SlidingPanel.RemovePages();
        using (RegistryKey k = Registry.LocalMachine.OpenSubKey(PanelKey))
        {
            Assert.Equal("", k.GetValue("Pages"));
            // Key names are compared in lower case because registry names are case-insensitive;
            // only the CondensedPage subkey remains.
            Assert.Equal(new[] { "condensedpage" }, k.GetSubKeyNames().Select(n => n.ToLower()));
        }
    }

    [Fact]
    public void AddPageFillsTheLinesByTheOrderSettings()
    {
        // The texts are not placed on the lines in argument order: with these order numbers
        // SlidingTracks gets Album, SlidingArtist gets 7, and SlidingAlbum is left empty.
        SlidingPanel.AddPage("Artist", 2, "Album", 3, "7", 0, "cover.jpg", 0, "1.asx", "p.exe", 1);
        Assert.Equal(new[] { "Album", "7", "" }, new[] { "SlidingTracks", "SlidingArtist", "SlidingAlbum" }.Select(v => Page("Page1", v)));
        Assert.Equal("cover.jpg", Page("Page1", "SlidingCover"));
    }

    [Fact]
    public void DefaultCoverFallsBackFromTheSkinsToTheProgramsToNone()
    {
        // The fallback goes from the skin's own DefaultCover.jpg, to the program's Images copy,
        // and then to an empty string.
        string images = Path.Combine(Device.Install, "Images", "DefaultCover.jpg");
        Assert.Equal(Device.Install + @"\Skin\Opened CD Case\DefaultCover.jpg", SlidingPanel.DefaultCoverForSkin("Opened CD Case"));
        Assert.Equal(Device.Install + @"\Images\DefaultCover.jpg", SlidingPanel.DefaultCoverForSkin("No Such Skin"));
        // The program's copy is moved aside only for the last assert and put back in finally, so
        // other tests still find it.
        File.Move(images, images + ".away");
        try { Assert.Equal("", SlidingPanel.DefaultCoverForSkin("No Such Skin")); }
        finally { File.Move(images + ".away", images); }
    }
}
