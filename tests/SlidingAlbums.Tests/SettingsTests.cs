/*
 * Opens the settings forms for player, skin, language and general options on the UI thread,
 * changes their controls, clicks menu item 0 to save or item 1 to close, and checks what reached
 * HKCU Software\SlidingAlbums, the layout files and the panel's registry pages. The constructor
 * reuses PanelTests.EmptyDevice, so each test starts from the same empty device. Device.Answer is
 * set before saves that ask a question, and Device.Shown gives the messages shown, in order, for
 * the asserts. Wycentrowanie is checked apart from any form, with plain numbers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SlidingAlbums;
using SlidingAlbums.Ustawienia;
using Xunit;

/// <summary>Settings: Player, Skin, Language and General.</summary>
public class SettingsTests
{
    public SettingsTests() { PanelTests.EmptyDevice(); }

    static object User(string name)
    {
        // Stored numbers come back as boxed ints and text as strings, so the asserts compare
        // against object arrays such as { "CorePlayer", 1, "m3u", 0 }.
        using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\SlidingAlbums")) return k.GetValue(name);
    }

    /// <summary>
    /// Each form tested here has exactly one combo box; Single would throw if one had more.
    /// </summary>
    static ComboBox List(Form form) { return form.Controls.OfType<ComboBox>().Single(); }

    [Fact]
    public void SavingAPluginsPlayerStoresItWithItsPluginsFormat()
    {
        Device.Answer = "No";
        Device.OnUiThread(() =>
        {
            Odtwarzacz form = new Odtwarzacz("Windows Media Player");
            form.Show();
            // OrderBy is stable, so it moves the two built-in players to the front and leaves the
            // plugin players in the order the form lists them.
            Assert.Equal(new[] { "Windows Media Player", "Pocket Player", "The Core Portable Media Player", "CorePlayer" },
                List(form).Items.Cast<string>().OrderBy(p => p == "Windows Media Player" || p == "Pocket Player" ? 0 : 1));
            Assert.Equal("Windows Media Player", List(form).SelectedItem);
            List(form).SelectedItem = "CorePlayer";
            form.Menu.MenuItems[0].PerformClick();
        });
        // Choosing a plugin player also stores PluginPlayer 1 and that plugin's Format, m3u here,
        // and AdditionalPlayers stays 0.
        Assert.Equal(new object[] { "CorePlayer", 1, "m3u", 0 }, new[] { "Player", "PluginPlayer", "Format", "AdditionalPlayers" }.Select(User));
        // Saving asks whether to make the lists anew; the No set above means no list job is
        // started.
        Assert.Contains(SlidingAlbums.Language.SettingsPlayer.QuestionText, Device.Shown());
    }

    [Fact]
    public void AdditionalPlayersAreThoseOfPlayersIniOnTheDeviceAndSaveAsPlayersIniPlayers()
    {
        // A players.ini player counts as installed only when its folder and executable exist under
        // Program Files.
        Directory.CreateDirectory(Path.Combine(Device.Root, "Program Files", "Nitrogen"));
        File.WriteAllText(Path.Combine(Device.Root, "Program Files", "Nitrogen", "Nitrogen.exe"), "");
        Device.Answer = "No";
        Device.OnUiThread(() =>
        {
            Odtwarzacz form = new Odtwarzacz("Windows Media Player");
            form.Show();
            // Clicking the form's single check box adds the installed players.ini players to the
            // list.
            Device.Click(form.Controls.OfType<CheckBox>().Single());
            Assert.Equal("CorePlayer,Nitrogen,Pocket Player,The Core Portable Media Player,Windows Media Player", string.Join(",", List(form).Items.Cast<string>().OrderBy(p => p)));
            List(form).SelectedItem = "Nitrogen";
            form.Menu.MenuItems[0].PerformClick();
        });
        // A players.ini player is stored with PluginPlayer 0 and AdditionalPlayers 1, and still
        // with the m3u format.
        Assert.Equal(new object[] { "Nitrogen", 0, "m3u", 1 }, new[] { "Player", "PluginPlayer", "Format", "AdditionalPlayers" }.Select(User));
    }

    [Fact]
    public void YesMakesTheListsAnewAndCloseLeavesTheSettings()
    {
        PanelTests.TwoAlbums();
        Device.OnUiThread(() =>
        {
            SlidingAlbums.SlidingAlbums window = MainWindowTests.NewWindow();
            PanelTests.Job(window, 1, 2);
            Odtwarzacz form = new Odtwarzacz("Windows Media Player");
            form.Show();
            List(form).SelectedItem = "Pocket Player";
            // Item 1 closes the form without storing anything, so Player is still unset.
            form.Menu.MenuItems[1].PerformClick();
            Assert.Null(User("Player"));

            form = new Odtwarzacz("Windows Media Player");
            form.Show();
            List(form).SelectedItem = "CorePlayer";
            // Saving a different player with Device.Answer left unset makes the lists again; 2.m3u
            // appearing shows Queen's list was rewritten in the new player's format.
            form.Menu.MenuItems[0].PerformClick();
            Device.Pump(() => MainWindowTests.Item(window, 0).Enabled);
            Device.Pump(() => File.Exists(Path.Combine(Device.Music, "2.m3u")));
        });
    }

    [Fact]
    public void WycentrowanieKeepsTheDesignMarginScaledFromTheLeftOrRightOrCentres()
    {
        // The design width is 240 and the screen width 480, which gives a scale of 2: Left gives
        // the margin 10 scaled to 20, Center gives (480 - 100) / 2 = 190, and Right gives 480 -
        // 100 - 20 = 360; the width of 100 is not scaled.
        Assert.Equal(20, Helpers.Wycentrowanie("Left", 240, 480, 100, 10));
        Assert.Equal(190, Helpers.Wycentrowanie("Center", 240, 480, 100, 10));
        Assert.Equal(360, Helpers.Wycentrowanie("Right", 240, 480, 100, 10));
        // At a screen width of 800 the scale is 800 / 240, so the margin 15 becomes 50.
        Assert.Equal(50, Helpers.Wycentrowanie("Left", 240, 800, 100, 15));
    }

    static void SecondSkin()
    {
        // Blue is a copy of every file of the Opened CD Case skin, differing only in name and
        // alignment.
        string blue = Path.Combine(Device.Install, "Skin", "Blue");
        Directory.CreateDirectory(blue);
        foreach (string f in Directory.GetFiles(Path.Combine(Device.Install, "Skin", "Opened CD Case")))
            File.Copy(f, Path.Combine(blue, Path.GetFileName(f)), true);
        // Replace changes every Z-Order=0 section aligned Left to Center; the match relies on the
        // ini using \n line endings.
        File.WriteAllText(Path.Combine(blue, "Skin.ini"), File.ReadAllText(Path.Combine(blue, "Skin.ini"))
            .Replace("Name=Opened CD Case", "Name=Blue").Replace("Z-Order=0\nAlign=Left", "Z-Order=0\nAlign=Center"));
    }

    static void SaveSkin(string name)
    {
        Device.OnUiThread(() =>
        {
            SlidingAlbums.SlidingAlbums window = MainWindowTests.NewWindow();
            // The skin form gets the main window's size, which sets the screen the layouts are
            // worked out for.
            Skórki form = new Skórki(window.Bounds.Width, window.Bounds.Height);
            form.Show();
            List(form).SelectedItem = name;
            form.Menu.MenuItems[0].PerformClick();
            // The save closes the form; waiting until it is disposed makes sure the files are
            // written before the asserts run.
            Device.Pump(() => form.IsDisposed);
        });
    }

    [Fact]
    public void SavingASkinWritesItsLayoutsPointsThePagesAtItAndInjectsTheLayoutOnce()
    {
        SecondSkin();
        string ini = Path.Combine(Device.Install, "Skin", "Blue", "Skin.ini");
        // Decimal margin and height values let the second save, made under a comma-separator
        // culture, show whether they are still read the same.
        File.WriteAllText(ini, File.ReadAllText(ini).Replace("Margin=84\nAlign=Left\nTop=20\nWidth=150\nHeight=28", "Margin=84.5\nAlign=Left\nTop=20\nWidth=150\nHeight=28.5"));
        SlidingPanel.AddPage("A", 1, "B", 2, "1", 3, "", 0, "1.asx", "p.exe", 1);
        SlidingPanel.AddPage("C", 1, "D", 2, "1", 3, "covers\\x.jpg", 1, "2.asx", "p.exe", 2);
        string form = Path.Combine(Device.Root, "Windows", "Titanium_480x800.cpr");
        // Two marked copies of each layer are added in front of the form's content, so the save
        // must leave a single layer of each kind and no markers.
        string layers = "<!-- SlidingAlbums --><Layer ID=\"SlidingAlbumsExpanded\" /><!-- SlidingAlbums --><Layer ID=\"SlidingAlbumsCondensed\" /><!-- other -->";
        File.WriteAllText(form, File.ReadAllText(form).Replace("<Form>", "<Form>" + layers + layers));
        SaveSkin("Blue");
        // A skin's decimals read the same where the decimal separator is a comma.
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("pl-PL");
        try { SaveSkin("Blue"); }
        finally { CultureInfo.DefaultThreadCurrentCulture = null; }
        Assert.Equal("Blue", User("Skin"));
        string portrait = File.ReadAllText(Path.Combine(Device.Install, "CHome", "skinPortrait.xml"));
        Assert.Contains("<layout screenWidth=\"480\" screenHeight=\"800\">", portrait);
        // The case is centred (480 - 148) / 2; the cover keeps its margin 8, scaled to 16.
        Assert.Contains("<Image ID=\"SlidingCase\" Left=\"166\" Top=\"8\" Width=\"148\" Height=\"132\"", portrait);
        Assert.Contains("<Image ID=\"SlidingCover\" Left=\"16\" Top=\"14\" Width=\"120\" Height=\"120\"", portrait);
        // This is the section given decimals above: margin 84.5, top 20, width 150 and height
        // 28.5, each scaled by 2, give 169, 40, 300 and 57.
        Assert.Contains("<Text ID=\"SlidingArtist\" Left=\"169\" Top=\"40\" Width=\"300\" Height=\"57\"", portrait);
        Assert.Contains("<layout screenWidth=\"800\" screenHeight=\"480\">", File.ReadAllText(Path.Combine(Device.Install, "CHome", "skinLandscape.xml")));
        string cpr = File.ReadAllText(Path.Combine(Device.Root, "Windows", "Titanium_480x800.cpr"));
        // Splitting on the ID and skipping the first piece leaves one piece per occurrence, so
        // Single asserts exactly one layer of each, even after two saves.
        Assert.Single(cpr.Split(new[] { "ID=\"SlidingAlbumsExpanded\"" }, StringSplitOptions.None).Skip(1));
        Assert.Single(cpr.Split(new[] { "ID=\"SlidingAlbumsCondensed\"" }, StringSplitOptions.None).Skip(1));
        Assert.DoesNotContain("<!-- SlidingAlbums -->", cpr);
        // The form's other layers are kept.
        Assert.Contains("ID=\"HomeExpanded\"", cpr);
        // Existing pages are pointed at the saved skin's case and default cover, while a page with
        // its own cover keeps it.
        Assert.Equal(Device.Install + @"\Skin\Blue\Case.png", PanelTests.Page("Page2", "SlidingCase"));
        Assert.Equal(Device.Install + @"\Skin\Blue\DefaultCover.jpg", PanelTests.Page("Page1", "SlidingCover"));
        Assert.Equal("covers\\x.jpg", PanelTests.Page("Page2", "SlidingCover"));
    }

    [Fact]
    public void SkinListShowsTheSkinsAndSkinInfoTheirInfo()
    {
        SecondSkin();
        string broken = Path.Combine(Device.Install, "Skin", "Broken");
        Directory.CreateDirectory(broken);
        // Top=x is not a number, so this skin is listed but cannot be drawn.
        File.WriteAllText(Path.Combine(broken, "Skin.ini"), "[Case]\nTop=x\n");
        Device.OnUiThread(() =>
        {
            SlidingAlbums.SlidingAlbums window = MainWindowTests.NewWindow();
            Skórki form = new Skórki(window.Bounds.Width, window.Bounds.Height);
            form.Show();
            Assert.Contains("Blue", List(form).Items.Cast<string>());
            Assert.Contains("Opened CD Case", List(form).Items.Cast<string>());
            List(form).SelectedItem = "Blue";
            // Menu path 1, 0 shows the selected skin's info from its Skin.ini.
            form.Menu.MenuItems[1].MenuItems[0].PerformClick();
            // Live preview: a skin that cannot be drawn gives the list back.
            form.Menu.MenuItems[1].MenuItems[1].PerformClick();
            Device.Pump(() => List(form).Enabled);
            List(form).SelectedItem = "Broken";
            Device.Pump(() => List(form).Enabled, 10);
        });
        // Single also shows that neither the preview nor the broken skin put up a message of its
        // own.
        Assert.Contains("Skin name: Blue\nDescription: An opened CD case", Device.Shown().Single());
    }

    [Fact]
    public void LanguageChoiceLoadsItsTextsSaveStoresItAndCloseRestoresTheStoredOne()
    {
        Directory.CreateDirectory(Path.Combine(Device.Install, "Lang", "Polski"));
        // The language file sets a single text, so any other text keeps its English value.
        File.WriteAllText(Path.Combine(Device.Install, "Lang", "Polski", "Polski.ini"), "[MainWindow]\nCreateLists=Stwórz listy\n");
        Device.OnUiThread(() =>
        {
            MainWindowTests.NewWindow();
            ChooseLang form = new ChooseLang();
            form.Show();
            Assert.Contains("Polski", List(form).Items.Cast<string>());
            List(form).SelectedItem = "Polski";
            // Selecting a language loads its texts at once, before saving.
            Assert.Equal("Stwórz listy", SlidingAlbums.Language.MainWindow.CreateLists);
            form.Menu.MenuItems[1].PerformClick();
            Assert.Equal("Create lists", SlidingAlbums.Language.MainWindow.CreateLists);

            form = new ChooseLang();
            form.Show();
            List(form).SelectedItem = "Polski";
            form.Menu.MenuItems[0].PerformClick();
        });
        Assert.Equal("Polski", User("Lang"));
        // The texts are static and shared by all tests, so English is reloaded for the tests that
        // follow.
        SlidingAlbums.Language.Language.LoadLang("English");
    }

    /// <summary>
    /// Both the form and the caller's checks run inside the same UI thread call.
    /// </summary>
    static void General(Action<OpcjeOgólne> use)
    {
        Device.OnUiThread(() =>
        {
            OpcjeOgólne form = new OpcjeOgólne();
            form.Show();
            use(form);
        });
    }

    [Fact]
    public void GeneralShowsTheStoredValuesAndSavesAnExistingPathTrimmed()
    {
        Device.SetUser("Sort", 0);
        Device.SetUser("Updates", 1);
        General(form =>
        {
            Assert.Equal(0, form.ComboSortowanie.SelectedIndex);
            Assert.Equal("Storage Card\\Music", form.Controls.OfType<TextBox>().Single().Text);
            // The check boxes are ordered by TabIndex; the stored Updates 1 shows as the first one
            // checked.
            Assert.Equal(new[] { true, false }, form.Controls.OfType<CheckBox>().OrderBy(c => c.TabIndex).Select(c => c.Checked));
            form.ComboSortowanie.SelectedIndex = 1;
            form.Controls.OfType<TextBox>().Single().Text = "\\Storage Card\\Music\\";
            form.Menu.MenuItems[0].PerformClick();
        });
        // Leading and trailing backslashes are trimmed before MusicPath is stored, and the
        // unchecked box is saved as 0.
        Assert.Equal(new object[] { 1, "Storage Card\\Music", 1, 0 }, new[] { "Sort", "MusicPath", "Updates", "TestingVersions" }.Select(User));
    }

    [Fact]
    public void GeneralRefusesAMissingPathAndWarnsOfTestingVersions()
    {
        General(form =>
        {
            form.Controls.OfType<TextBox>().Single().Text = "Storage Card\\Nowhere";
            form.Menu.MenuItems[0].PerformClick();
            // \ is refused like the missing folder, with the same message.
            form.Controls.OfType<TextBox>().Single().Text = "\\";
            form.Menu.MenuItems[0].PerformClick();
            Device.Click(form.Controls.OfType<CheckBox>().Single(c => c.Name == "CheckTesting"));
        });
        Assert.Null(User("MusicPath"));
        // Nothing is stored when the path is refused; the warning appears as the testing-versions
        // box is clicked.
        Assert.Equal(new[] { "This path doesn't exist!", "This path doesn't exist!", SlidingAlbums.Language.SettingsOther.WarningText }, Device.Shown());
    }
}
