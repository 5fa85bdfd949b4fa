/*
 * Loads user preferences from the current user's registry into plain properties, putting a fixed
 * default in place of each value that is missing, unreadable or not a number. ReadSettings must be
 * called after construction; until then strings are null and numbers zero. Each value is read in
 * its own try block, so one bad entry does not disturb the others. The wallpaper path is then
 * resolved from the home screen settings, an XML colour scheme file, or the today screen, in that
 * order.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Xml;

namespace SlidingAddons {
    public class DataSettings {
        /// <summary>
        /// Fields behind the properties below; ReadSettings fills them through those properties.
        /// </summary>
        private string odtwarzacz;
        private int tytułstrony;
        private int tekstgłówny;
        private int mniejszytekst;
        private int sortowanie;
        private string skórka;
        private string lang;
        private string musicpath;
        private string tapeta;
        private int nextAlbum;
        private int additionalplayers;
        private string format;
        private int pluginplayer;
        private int updatebase;
        private int checkupdates;
        private int testingversions;

        public string Player {
            get {
                return odtwarzacz;
            }
            set {
                odtwarzacz = value;
            }
        }

        public int TitleText {
            get {
                return tytułstrony;
            }
            set {
                tytułstrony = value;
            }
        }

        public int MainText {
            get {
                return tekstgłówny;
            }
            set {
                tekstgłówny = value;
            }
        }

        public int SmallerText {
            get {
                return mniejszytekst;
            }
            set {
                mniejszytekst = value;
            }
        }

        public int Sort {
            get {
                return sortowanie;
            }
            set {
                sortowanie = value;
            }
        }

        public string Skin {
            get {
                return skórka;
            }
            set {
                skórka = value;
            }
        }

        public string Lang {
            get {
                return lang;
            }
            set {
                lang = value;
            }
        }

        public string MusicPath {
            get {
                return musicpath;
            }
            set {
                musicpath = value;
            }
        }

        public string Wallpaper {
            get {
                return tapeta;
            }
            set {
                tapeta = value;
            }
        }

        public int NextAlbum {
            get {
                return nextAlbum;
            }
            set {
                nextAlbum = value;
            }
        }

        public int AdditionalPlayers {
            get {
                return additionalplayers;
            }
            set {
                additionalplayers = value;
            }
        }

        public string Format {
            get {
                return format;
            }
            set {
                format = value;
            }
        }

        public int PluginPlayer {
            get {
                return pluginplayer;
            }
            set {
                pluginplayer = value;
            }
        }

        public int UpdateBase {
            get {
                return updatebase;
            }
            set {
                updatebase = value;
            }
        }

        public int CheckUpdates {
            get {
                return checkupdates;
            }
            set {
                checkupdates = value;
            }
        }

        public int TestingVersions {
            get {
                return testingversions;
            }
            set {
                testingversions = value;
            }
        }

        /// <summary>
        /// OpenSubKey returns null when the key is absent; each GetValue then throws, so every
        /// inner catch assigns its default, and the final Close throws too, sending control to the
        /// outer catch.
        /// </summary>
        public void ReadSettings() {
            try {
                RegistryKey ustawienia = Registry.CurrentUser.OpenSubKey("Software\\SlidingAlbums");

                try {
                    // A missing value makes GetValue return null, and calling ToString on it
                    // throws, which is how the default in the catch gets chosen.
                    Player = ustawienia.GetValue("Player").ToString();
                } catch {
                    Player = "Windows Media Player";
                }

                try {
                    // Numbers are stored as text and parsed with Convert.ToInt16, so they must fit
                    // in a short: "3" gives 3, while "abc" or "40000" throws and falls back to 0.
                    TestingVersions = Convert.ToInt16(ustawienia.GetValue("TestingVersions").ToString());
                } catch {
                    TestingVersions = 0;
                }
                try {
                    CheckUpdates = Convert.ToInt16(ustawienia.GetValue("Updates").ToString());
                } catch {
                    CheckUpdates = 0;
                }
                try {
                    UpdateBase = Convert.ToInt16(ustawienia.GetValue("UpdateBase").ToString());
                } catch {
                    UpdateBase = 0;
                }
                try {
                    Format = ustawienia.GetValue("Format").ToString();
                } catch {
                    Format = "asx";
                }
                try {
                    PluginPlayer = Convert.ToInt16(ustawienia.GetValue("PluginPlayer").ToString());
                } catch {
                    PluginPlayer = 1;
                }
                try {
                    // The registry value names for the text sizes differ from the property names,
                    // so renaming a property does not change where it is read from.
                    TitleText = Convert.ToInt16(ustawienia.GetValue("TytulStrony").ToString());
                } catch {
                    TitleText = 3;
                }
                try {
                    MainText = Convert.ToInt16(ustawienia.GetValue("TekstGlowny").ToString());
                } catch {
                    MainText = 1;
                }
                try {
                    SmallerText = Convert.ToInt16(ustawienia.GetValue("SmallerText").ToString());
                } catch {
                    SmallerText = 2;
                }
                try {
                    Sort = Convert.ToInt16(ustawienia.GetValue("Sort").ToString());
                } catch {
                    Sort = 1;
                }
                try {
                    Skin = ustawienia.GetValue("Skin").ToString();
                } catch {
                    Skin = "Opened CD Case";
                }
                try {
                    Lang = ustawienia.GetValue("Lang").ToString();
                } catch {
                    Lang = "English";
                }
                try {
                    AdditionalPlayers = Convert.ToInt16(ustawienia.GetValue("AdditionalPlayers").ToString());
                } catch {
                    AdditionalPlayers = 0;
                }
                try {
                    MusicPath = ustawienia.GetValue("MusicPath").ToString();
                } catch {
                    MusicPath = "Storage Card\\Music";
                }
                try {
                    NextAlbum = Convert.ToInt16(ustawienia.GetValue("NextAlbum").ToString());
                } catch {
                    NextAlbum = 1;
                }
                ustawienia.Close();
            } catch {
                // Reached when the key cannot be opened or closed. Only eight values are reset
                // here; TitleText, Format, PluginPlayer, UpdateBase, CheckUpdates,
                // TestingVersions, AdditionalPlayers and NextAlbum keep what the inner catches
                // gave them, or zero or null if the failure came before those catches ran.
                Wallpaper = "";
                Lang = "English";
                MusicPath = "Storage Card\\Music";
                Skin = "Opened CD Case";
                Sort = 1;
                SmallerText = 2;
                MainText = 1;
                Player = "Windows Media Player";
            }

            //Obrazek tła
            try {
                // The wallpaper lookup runs whatever happened above, and a non-empty home screen
                // background value is used as it is.
                RegistryKey pulpit = Registry.CurrentUser.OpenSubKey("ControlPanel\\Home");
                Wallpaper = pulpit.GetValue("BgImage").ToString();
                if (Wallpaper == "") {
                    // An empty background means the image may come from the colour scheme: its
                    // file path is read, and the first background element under the colorscheme
                    // root supplies a bgimage attribute.
                    string cs = pulpit.GetValue("ColorScheme").ToString();
                    if (File.Exists(cs)) {
                        XmlDocument kolorysystemu = new XmlDocument();
                        kolorysystemu.Load(cs);
                        XmlNode Root;
                        Root = kolorysystemu.SelectSingleNode("/colorscheme");
                        XmlNodeList Childs2;
                        Childs2 = Root.SelectNodes("background");
                        string obrazek = Childs2[0].Attributes["bgimage"].Value;
                        // The attribute may be a full path or a name relative to the home data
                        // folder; a name found in neither place leaves Wallpaper empty.
                        if (File.Exists(obrazek)) {
                            Wallpaper = obrazek;
                        } else if (File.Exists("Application Data\\Home\\" + obrazek)) {
                            Wallpaper = "Application Data\\Home\\" + obrazek;
                        }
                    }
                }
                pulpit.Close();
            } catch {
                // Any exception above, such as a missing key, value, element or attribute, or
                // unreadable XML, falls back to the today screen wallpaper, and failing that to an
                // empty path. A scheme file that does not exist throws nothing, so it leaves
                // Wallpaper empty without trying this fallback.
                try {
                    RegistryKey dziś = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Today");
                    Wallpaper = dziś.GetValue("Wall").ToString();
                    dziś.Close();
                } catch {
                    Wallpaper = "";
                }
            }
        }
    }
}
