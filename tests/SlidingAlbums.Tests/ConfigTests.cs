/*
 * These tests drive CHome\config.exe through reflection. lista lists the panels from the Plugins
 * value and stores the chosen order in config.Program's static fields. config.Update's constructor
 * writes the registry and the files for the phone kind. The constructor seeds Plugins without
 * SlidingAlbums. The tests then choose Professional by deleting Security\CHome, or Standard by
 * dropping DefaultXML and creating Security\CHome\DefaultSettings.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xunit;

/// <summary>CHome\config.exe: the panel list and adding the panel to the home screen.</summary>
public class ConfigTests
{
    // Loaded from the device, so that it finds its logo.plg and the installer beside itself.
    static readonly Assembly Config = Assembly.LoadFrom(Path.Combine(Device.Install, "CHome", "config.exe"));
    /// <summary>
    /// The seeded list with SlidingAlbums inserted after Phone, the panel at index 1. Both lista
    /// and Update(2) place it there.
    /// </summary>
    const string Order = "Home;Phone;SlidingAlbums;Messaging;Music";

    public ConfigTests()
    {
        Device.Reset();
        using (RegistryKey chome = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\CHome"))
        {
            chome.SetValue("Plugins", "Home;Phone;Messaging;Music");
            chome.SetValue("DefaultXML", @"Windows\Titanium_480x800.cpr");
        }
    }

    /// <summary>
    /// Reads a public static field of config.Program by name, which is where lista leaves its
    /// result.
    /// </summary>
    static object Program(string field)
    {
        return Config.GetType("config.Program").GetField(field).GetValue(null);
    }

    static string Value(string key, string name)
    {
        using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key)) return (string)k.GetValue(name);
    }

    /// <summary>
    /// The constructor does all the work, so the instance is not kept. It runs on a window thread
    /// because it may show a message box.
    /// </summary>
    static void Update(int chosen)
    {
        Device.OnUiThread(() => Activator.CreateInstance(Config.GetType("config.Update"), 409, Order, chosen));
    }

    [Fact]
    public void ListaListsThePanelsAndOkPutsSlidingAlbumsAfterTheChosenOne()
    {
        Device.OnUiThread(() =>
        {
            Form lista = (Form)Activator.CreateInstance(Config.GetType("config.lista"), 409);
            ListView panels = lista.Controls.OfType<ListView>().Single();
            Assert.Equal(new[] { "Home", "Phone", "Messaging", "Music" }, panels.Items.Cast<ListViewItem>().Select(i => i.Text));
            // With no item focused, OK leaves the form open. Once Phone, item 1, is focused, OK
            // closes it.
            lista.Menu.MenuItems[0].PerformClick();
            Assert.False(lista.IsDisposed);
            panels.Items[1].Focused = true;
            lista.Menu.MenuItems[0].PerformClick();
            Assert.True(lista.IsDisposed);
        });
        Assert.Equal(Order, Program("PełnaŚcieżka"));
        // Focused index 1 plus one gives 2, the index SlidingAlbums takes in Order.
        Assert.Equal(2, Program("IndeksWyboru"));
    }

    [Fact]
    public void UpdateOnProfessionalRegistersThePanelAndInstallsIt()
    {
        File.WriteAllText(Path.Combine(Device.Install, "Addons", "junk.file"), "");
        // A Professional phone has no Standard's Security\CHome\DefaultSettings key.
        Registry.LocalMachine.DeleteSubKeyTree(@"Security\CHome", false);
        Update(3);
        Assert.Equal(Order, Value(@"Software\Microsoft\CHome", "Plugins"));
        Assert.Null(Registry.LocalMachine.OpenSubKey(@"Security\CHome\DefaultSettings"));
        // This GUID differs from the one the Standard test expects.
        Assert.Equal("{F0A1B246-6E64-40cd-8E15-347D29FF6F18}", Value(@"Software\Microsoft\CHome\SlidingAlbums", "GUID"));
        Assert.Equal("Page1", Value(@"Software\Microsoft\CHome\SlidingAlbums", "Pages"));
        Assert.Equal("Configuration", Value(@"Software\Microsoft\CHome\SlidingAlbums\Page1", "TEXT1"));
        Assert.Equal(@"Program Files\SlidingAlbums\SlidingAlbums.exe", Value(@"Software\Microsoft\CHome\SlidingAlbums\Page1", "ACTIONURL"));
        Assert.Equal("SlidingAlbums", Value(@"Software\Microsoft\CHome\SlidingAlbums\CondensedPage", "PluginLabel"));
        XmlDocument plg = new XmlDocument();
        plg.Load(Path.Combine(Device.Install, "CHome", "logo.plg"));
        // The position in logo.plg is the index passed to Update.
        Assert.Equal("3", plg.GetElementsByTagName("position")[0].InnerText);
        // SlidingAddons.exe ran and registered the add-on files; junk.file is gone.
        using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"SlidingAlbumsAddon\Shell\Open\Command"))
            Assert.Equal("\"" + Device.Install + "\\SlidingAddons.exe\" \"%1\"", command.GetValue(""));
        Assert.False(File.Exists(Path.Combine(Device.Install, "Addons", "junk.file")));
        Assert.Equal(new[] { "SlidingAlbums was added to Sliding Panel." }, Device.Shown());
    }

    [Fact]
    public void UpdateOnStandardRewritesTheSchemesOrder()
    {
        // Without DefaultXML and with DefaultSettings present, the phone is taken as Standard.
        using (RegistryKey chome = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true))
            chome.DeleteValue("DefaultXML");
        Registry.LocalMachine.CreateSubKey(@"Security\CHome\DefaultSettings").Close();
        string scheme = Path.Combine(Device.Root, "Windows", "test.scheme");
        // The first plugin has no Plugins child, and a comment node comes before the one that has
        // it. The rewrite therefore has to pass over both to reach the Order attribute.
        File.WriteAllText(scheme, "<home><plugin clsid=\"{1}\" /><!-- clock --><plugin clsid=\"{E9267CAB-02EE-4f37-8216-6BF6A8FF5A71}\"><Plugins Order=\"Home;Phone\" /></plugin></home>");
        using (RegistryKey home = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Home"))
            home.SetValue("Scheme", scheme);
        Update(2);
        XmlDocument doc = new XmlDocument();
        doc.Load(scheme);
        // The order is written in three places: the scheme file and both Plugins registry values.
        Assert.Equal(Order, ((XmlElement)doc.SelectSingleNode("home/plugin/Plugins")).GetAttribute("Order"));
        Assert.Equal(Order, Value(@"Software\Microsoft\CHome", "Plugins"));
        Assert.Equal(Order, Value(@"Security\CHome\DefaultSettings", "Plugins"));
        Assert.Equal("{C5A51777-B837-447d-8947-FAF3FF9D570B}", Value(@"Software\Microsoft\CHome\SlidingAlbums", "GUID"));
    }
}
