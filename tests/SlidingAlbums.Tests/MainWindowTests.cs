/*
 * These tests build SlidingAlbums windows on a window thread and drive them through their menus.
 * They also check the update.slid handling that runs when a window is built. Static state outlives
 * each window: the BazaUaktualniona handlers and the loaded language. NewWindow clears the
 * handlers first, and a test that changes the language loads English again at its end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SlidingAlbums;
using Xunit;

public class MainWindowTests
{
    /// <summary>
    /// Each test starts with the settings and the message log that a new user has.
    /// </summary>
    public MainWindowTests() { Device.Reset(); }

    /// <summary>A new window, with the event that ends the jobs handled by it alone.</summary>
    internal static SlidingAlbums.SlidingAlbums NewWindow()
    {
        // Must come before the constructor, or handlers of windows from earlier tests stay
        // attached to the static event.
        ForgetWindows();
        SlidingAlbums.SlidingAlbums window = new SlidingAlbums.SlidingAlbums();
        window.Show();
        // Handles the messages that Show queued, so the window has been laid out and drawn before
        // the test looks at it.
        Application.DoEvents();
        return window;
    }

    /// <summary>Drops the handlers of the windows that earlier tests closed.</summary>
    internal static void ForgetWindows()
    {
        typeof(SlidingAlbums.SlidingAlbums).GetField("BazaUaktualniona", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Each number picks a submenu by index: Item(window, 1, 0) is the first entry under the second
    /// top menu, which opens About. Item(window, 1, 4) is the fifth, which closes the program.
    /// </summary>
    internal static MenuItem Item(Form window, params int[] path)
    {
        Menu m = window.Menu;
        foreach (int i in path) m = m.MenuItems[i];
        return (MenuItem)m;
    }

    [Fact]
    public void StartsWithWallpaperPanelAndLogoAndMenusInTheStoredLanguage()
    {
        Directory.CreateDirectory(Path.Combine(Device.Install, "Lang", "Polski"));
        File.WriteAllText(Path.Combine(Device.Install, "Lang", "Polski", "Polski.ini"), "[MainWindow]\nCreateLists=Stwórz listy\nMore=Więcej\n");
        Device.SetUser("Lang", "Polski");
        Device.OnUiThread(() =>
        {
            // The language was loaded when Device started, before Lang was set, so it is loaded
            // again here. It is reset to English at the end so later tests get English texts.
            SlidingAlbums.Language.Language.LoadLang();
            SlidingAlbums.SlidingAlbums window = NewWindow();
            Assert.Equal("Stwórz listy", Item(window, 0).Text);
            Assert.Equal("Więcej", Item(window, 1).Text);
            Bitmap shown = (Bitmap)window.Tło.Image;
            // The window manager maximizes the window to the working area: the first picture has its size.
            Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, shown.Size);
            Color wallpaper = shown.GetPixel(2, 2);
            Assert.True(wallpaper.B > wallpaper.R, "the wallpaper's blue is drawn");
            // The panel band starts at offsetPanelu; the logo lies over it.
            Assert.NotEqual(wallpaper, shown.GetPixel(2, SlidingAlbums.SlidingAlbums.offsetPanelu + 20));
            Assert.NotNull(SlidingAlbums.SlidingAlbums.TapetaIPanel);
        });
        SlidingAlbums.Language.Language.LoadLang("English");
    }

    [Fact]
    public void AboutOpensAndOkClosesIt()
    {
        Device.OnUiThread(() =>
        {
            SlidingAlbums.SlidingAlbums window = NewWindow();
            Item(window, 1, 0).PerformClick();
            Form about = Application.OpenForms.OfType<About>().Single();
            string texts = string.Join("\n", about.Controls.Cast<Control>().Select(c => c.Text));
            Assert.Contains("SlidingAlbums version " + typeof(SlidingAlbums.SlidingAlbums).Assembly.GetName().Version, texts);
            Assert.Contains("Thanks to", texts);
            about.Menu.MenuItems[0].PerformClick();
            Application.DoEvents();
            Assert.True(about.IsDisposed);
        });
    }

    [Fact]
    public void CloseEndsTheProgram()
    {
        Device.OnUiThread(() =>
        {
            SlidingAlbums.SlidingAlbums window = NewWindow();
            Item(window, 1, 4).PerformClick();
            Application.DoEvents();
            Assert.Empty(Application.OpenForms.Cast<Form>());
        });
    }

    [Fact]
    public void ZaokrąglijRozdziałkęRoundsASideUpToASupportedOne()
    {
        Assert.Equal(240, Helpers.ZaokrąglijRozdziałkę(240));
        // Worked cases: 268 rounds to 320 and 696 rounds to 800. Sizes outside the range are
        // clamped: 100 gives 240 and 1024 gives 800. For panel widths, 400 gives 240, 460 gives
        // 480 and 800 stays at 480.
        Assert.Equal(320, Helpers.ZaokrąglijRozdziałkę(268));
        Assert.Equal(800, Helpers.ZaokrąglijRozdziałkę(696));
        Assert.Equal(240, Helpers.ZaokrąglijRozdziałkę(100));
        Assert.Equal(800, Helpers.ZaokrąglijRozdziałkę(1024));
        Assert.Equal(240, Helpers.ZaokrąglijSzerokośćPanelu(400));
        Assert.Equal(480, Helpers.ZaokrąglijSzerokośćPanelu(460));
        Assert.Equal(480, Helpers.ZaokrąglijSzerokośćPanelu(800));
    }

    static void WriteUpdateSlid(string version)
    {
        // The first line is the version, followed by one [Language] section of changelog text per
        // language.
        File.WriteAllText(Path.Combine(Device.Install, "update.slid"),
            version + "\n[English]\nFaster lists.\n[Deutsch]\nSchneller.\n[Polski]\nSzybsze listy.\n");
        File.WriteAllText(Path.Combine(Device.Install, "update.slidaddon"), "package");
    }

    [Fact]
    public void UpdateSlidGivesTheMessageAndChangelogOfTheLanguageAndEnglishOnce()
    {
        string version = typeof(SlidingAlbums.SlidingAlbums).Assembly.GetName().Version.ToString();
        Device.SetUser("Lang", "Polski");
        WriteUpdateSlid(version);
        Device.OnUiThread(() => NewWindow());
        // For a matching version, the success message comes first, then one changelog with the
        // English text, CRLF, and the Polski text. The Deutsch section is left out.
        Assert.Equal(new[] { "SlidingAlbums was successfully updated to version " + version, "Faster lists.\r\nSzybsze listy." }, Device.Shown());
        Assert.False(File.Exists(Path.Combine(Device.Install, "update.slid")));
        Assert.False(File.Exists(Path.Combine(Device.Install, "update.slidaddon")));
        // update.slid and update.slidaddon were deleted, so a second window shows nothing more and
        // the count stays at 2.
        Device.OnUiThread(() => NewWindow());
        Assert.Equal(2, Device.Shown().Length);
    }

    [Fact]
    public void UpdateSlidOfAnotherVersionGivesTheFailureMessage()
    {
        WriteUpdateSlid("9.9.9.9");
        Device.OnUiThread(() => NewWindow());
        // A version other than the assembly's gives only the failure message with no changelog,
        // and update.slid is still deleted.
        Assert.Equal(new[] { "SlidingAlbums was unsuccessfully updated to version 9.9.9.9" }, Device.Shown());
        Assert.False(File.Exists(Path.Combine(Device.Install, "update.slid")));
    }
}
