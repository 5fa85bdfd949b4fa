/*
 * These tests run SlidingAddons.exe in this process through reflection. Each test builds a
 * .slidaddon zip in the temp folder and invokes the program's Main on a window thread. The Device
 * helper clicks each message box and records its text, so tests assert on the shown messages and
 * on the files left in the device's install folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

/// <summary>SlidingAddons.exe: the .slidaddon association and installing packages.</summary>
public class AddonsTests : IDisposable
{
    // Loaded from the device, as the association's command line runs it there.
    static readonly Assembly Addons = Assembly.LoadFrom(Path.Combine(Device.Install, "SlidingAddons.exe"));
    /// <summary>
    /// A fresh file name for each test, since xUnit builds a new instance per test; Dispose deletes
    /// it even when the test never wrote it.
    /// </summary>
    readonly string package = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".slidaddon");

    public AddonsTests() { Device.Reset(); }

    /// <summary>
    /// These files land in the install folder that all tests share, so they are removed to keep
    /// later tests from seeing them.
    /// </summary>
    public void Dispose()
    {
        File.Delete(package);
        File.Delete(Path.Combine(Device.Install, "update.slid"));
        File.Delete(Path.Combine(Device.Install, "Addons", "junk.file"));
    }

    /// <summary>
    /// Arguments go in pairs, an entry name then its text: Zip("a.txt", "x") makes one entry a.txt
    /// holding "x". An odd count throws on the last name, because namesAndTexts[i + 1] is past the
    /// end.
    /// </summary>
    void Zip(params string[] namesAndTexts)
    {
        using (ZipArchive zip = ZipFile.Open(package, ZipArchiveMode.Create))
            for (int i = 0; i < namesAndTexts.Length; i += 2)
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(namesAndTexts[i]).Open()))
                    w.Write(namesAndTexts[i + 1]);
    }

    /// <summary>Runs SlidingAddons.exe with the package, as "…\SlidingAddons.exe" "%1" does.</summary>
    void Install()
    {
        Type program = Addons.GetType("SlidingAddons.Program");
        // trybCichy is static, so it is set before every run to keep one test's value from
        // reaching the next.
        program.GetField("trybCichy").SetValue(null, false);
        Device.OnUiThread(() => program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { package } }));
        // The installer must have removed its temp folder by the time Main returns.
        Assert.False(Directory.Exists(Path.Combine(Device.Install, "temp")));
    }

    [Fact]
    public void PlainRunRegistersTheSlidaddonFileType()
    {
        // Run without a package as its argument, the program only writes the three file type keys
        // checked below.
        Device.Run("SlidingAddons.exe");
        using (RegistryKey type = Registry.ClassesRoot.OpenSubKey(".slidaddon"))
            Assert.Equal("SlidingAlbumsAddon", type.GetValue(""));
        using (RegistryKey icon = Registry.ClassesRoot.OpenSubKey(@"SlidingAlbumsAddon\DefaultIcon"))
            Assert.Equal(Device.Install + "\\SlidingAddons.exe,0", icon.GetValue(""));
        using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"SlidingAlbumsAddon\Shell\Open\Command"))
            Assert.Equal("\"" + Device.Install + "\\SlidingAddons.exe\" \"%1\"", command.GetValue(""));
    }

    [Fact]
    public void AddonPackageAddsItsSkinAndLanguageReplacingFilesOfTheSameName()
    {
        Directory.CreateDirectory(Path.Combine(Device.Install, "Skin", "Green"));
        File.WriteAllText(Path.Combine(Device.Install, "Skin", "Green", "Skin.ini"), "old");
        Directory.CreateDirectory(Path.Combine(Device.Install, "Lang", "Polski"));
        File.WriteAllText(Path.Combine(Device.Install, "Lang", "Polski", "Polski.ini"), "[AddonInstaller]\nAddonInstalled=Dodatek zainstalowany.\n");
        Device.SetUser("Lang", "Polski");
        // Skin.ini already exists with "old", so the check below shows that a package file
        // replaces a file of the same name. The Polski.ini above makes the success message come
        // from the stored language.
        Zip("Skin/Green/Skin.ini", "[Info]\nName=Green\n", "Skin/Green/Case.png", "png", "Lang/Deutsch/Deutsch.ini", "[MainWindow]\n");
        Install();
        Assert.Equal("[Info]\nName=Green\n", File.ReadAllText(Path.Combine(Device.Install, "Skin", "Green", "Skin.ini")));
        Assert.True(File.Exists(Path.Combine(Device.Install, "Skin", "Green", "Case.png")));
        Assert.True(File.Exists(Path.Combine(Device.Install, "Lang", "Deutsch", "Deutsch.ini")));
        Assert.Equal(new[] { "Dodatek zainstalowany." }, Device.Shown());
    }

    [Fact]
    public void UpdatePackageMovesItsFilesAndUpdateSlidIntoTheProgramFolder()
    {
        File.WriteAllText(Path.Combine(Device.Install, "Addons", "junk.file"), "");
        Zip("update.slid", "2.0.0.0\n[English]\nNew.\n", "Images/New.png", "png", "Notes.txt", "notes");
        Install();
        Assert.Equal("2.0.0.0\n[English]\nNew.\n", File.ReadAllText(Path.Combine(Device.Install, "update.slid")));
        Assert.True(File.Exists(Path.Combine(Device.Install, "Images", "New.png")));
        Assert.True(File.Exists(Path.Combine(Device.Install, "Notes.txt")));
        // An update package shows no message.
        Assert.Empty(Device.Shown());
    }

    [Fact]
    public void FileThatIsNotAZipGivesTheNotInstalledMessage()
    {
        // With the settings reset by the constructor, the failure message comes in English.
        File.WriteAllText(package, "not a zip");
        Install();
        Assert.Equal(new[] { "Addon could not be installed." }, Device.Shown());
    }
}
