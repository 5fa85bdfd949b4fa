/*
 * Loads the program's settings from the current user's registry into instance properties, and
 * falls back to a fixed default for each value that is missing or cannot be parsed. It then works
 * out a wallpaper image path from the device's home screen or Today screen settings. ReadSettings
 * must be called first, because until then the properties hold only type defaults (null strings
 * and zero integers). Nothing here writes back to the registry.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace SlidingAlbums
{
    public class DataSettings
    {
        #region WARTOSCI
        private string odtwarzacz;
        public string Player
        {
            set { odtwarzacz = value; }
            get { return odtwarzacz; }
        }
        /// <summary>
        /// The integer settings are stored in the registry as text and parsed with Convert.ToInt16,
        /// so only values from -32768 to 32767 load; any other value falls back to that setting's
        /// default.
        /// </summary>
        private int tytułstrony;
        public int TitleText
        {
            set { tytułstrony = value; }
            get { return tytułstrony; }
        }
        private int tekstgłówny;
        public int MainText
        {
            set { tekstgłówny = value; }
            get { return tekstgłówny; }
        }
        private int mniejszytekst;
        public int SmallerText
        {
            set { mniejszytekst = value; }
            get { return mniejszytekst; }
        }
        private int sortowanie;
        public int Sort
        {
            set { sortowanie = value; }
            get { return sortowanie; }
        }
        private string skórka;
        public string Skin
        {
            set { skórka = value; }
            get { return skórka; }
        }
        private string lang;
        public string Lang
        {
            set { lang = value; }
            get { return lang; }
        }
        private string musicpath;
        public string MusicPath
        {
            set { musicpath = value; }
            get { return musicpath; }
        }
        /// <summary>
        /// Not read from the program's own key: ReadSettings fills it from the home screen, the
        /// Today screen, or a stwater image that matches the screen size.
        /// </summary>
        private string tapeta;
        public string Wallpaper
        {
            get { return tapeta; }
            set { tapeta = value; }
        }
        private int nextAlbum;
        public int NextAlbum
        {
            get { return nextAlbum; }
            set { nextAlbum = value; }
        }
        private int additionalplayers;
        public int AdditionalPlayers
        {
            get { return additionalplayers; }
            set { additionalplayers = value; }
        }
        private string format;
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
        private int pluginplayer;
        public int PluginPlayer
        {
            get { return pluginplayer; }
            set { pluginplayer = value; }
        }
        private int updatebase;
        public int UpdateBase
        {
            set { updatebase = value; }
            get { return updatebase; }
        }
        private int checkupdates;
        public int CheckUpdates
        {
            set { checkupdates = value; }
            get { return checkupdates; }
        }
        private int testingversions;
        public int TestingVersions
        {
            set { testingversions = value; }
            get { return testingversions; }
        }

        #endregion

        /// <summary>
        /// Each value is read in its own try block, so one missing or malformed entry replaces only
        /// that entry with its default. For example, a Sort value of abc makes Convert.ToInt16
        /// throw, Sort becomes 1, and the other entries still load.
        /// </summary>
        public void ReadSettings()
        {
            RegistryKey klucz;
            try
            {
                // OpenSubKey returns null when the key does not exist. Every GetValue below then
                // throws inside its own try, so all properties receive their defaults, and the
                // exception is finally raised by Close.
                klucz = Registry.CurrentUser.OpenSubKey(@"Software\SlidingAlbums");
                // A missing value makes GetValue return null, so ToString throws and the catch
                // supplies the default.
                try { this.Player = klucz.GetValue("Player").ToString(); }
                catch { this.Player = "Windows Media Player"; }
                try { TestingVersions = (Convert.ToInt16(klucz.GetValue("TestingVersions").ToString())); }
                catch { TestingVersions = 0; }
                // Stored under the registry name Updates, not CheckUpdates.
                try { CheckUpdates = (Convert.ToInt16(klucz.GetValue("Updates").ToString())); }
                catch { CheckUpdates = 0; }
                try { UpdateBase = (Convert.ToInt16(klucz.GetValue("UpdateBase").ToString())); }
                catch { UpdateBase = 0; }
                try { Format = (klucz.GetValue("Format").ToString()); }
                catch { Format = "asx"; }
                try { PluginPlayer = (Convert.ToInt16(klucz.GetValue("PluginPlayer").ToString())); }
                catch { PluginPlayer = 1; }
                try { TitleText = Convert.ToInt16(klucz.GetValue("TitleText").ToString()); }
                catch { TitleText = 3; }
                try { MainText = Convert.ToInt16(klucz.GetValue("MainText").ToString()); }
                catch { MainText = 1; }
                try { SmallerText = Convert.ToInt16(klucz.GetValue("SmallerText").ToString()); }
                catch { SmallerText = 2; }
                try { Sort = Convert.ToInt16(klucz.GetValue("Sort").ToString()); }
                catch { Sort = 1; }
                try { Skin = klucz.GetValue("Skin").ToString(); }
                catch { Skin = "Opened CD Case"; }
                try { Lang = klucz.GetValue("Lang").ToString(); }
                catch { Lang = "English"; }
                try { AdditionalPlayers = Convert.ToInt16(klucz.GetValue("AdditionalPlayers").ToString()); }
                catch { AdditionalPlayers = 0; }
                try { MusicPath = klucz.GetValue("MusicPath").ToString(); }
                catch { MusicPath = "Storage Card\\Music"; }
                try { NextAlbum = Convert.ToInt16(klucz.GetValue("NextAlbum").ToString()); }
                catch { NextAlbum = 1; }
                klucz.Close();
            }
            catch
            {
                // Reached when Close fails, for example because the key was absent. By then the
                // inner catches have already set the defaults, and this block also clears
                // Wallpaper before it is resolved below.
                Wallpaper = ""; Lang = "English"; MusicPath = "Storage Card\\Music"; Skin = "Opened CD Case"; Sort = 1; SmallerText = 2; MainText = 1; this.Player = "Windows Media Player";
            }
            // Wallpaper lookup runs in this order: the home screen BgImage value; if that is
            // empty, the background image named in the home colour scheme file; and, if anything
            // on that path throws, the Today screen Wall value or a stwater image sized to the
            // screen.
            try
            {
                RegistryKey keylock;
                keylock = Registry.CurrentUser.OpenSubKey(@"ControlPanel\Home");
                Wallpaper = keylock.GetValue("BgImage").ToString();
                if (Wallpaper == "")
                {
                    string colorscheme = keylock.GetValue("ColorScheme").ToString();
                    if (File.Exists(colorscheme))
                    {
                        XmlDocument wallpaper = new XmlDocument();
                        // With no resolver set, Load does not fetch external resources referenced
                        // by the scheme file.
                        wallpaper.XmlResolver = null;
                        wallpaper.Load(colorscheme);
                        XmlNode tlo = wallpaper.SelectSingleNode("/colorscheme");
                        XmlNodeList z = tlo.SelectNodes("background");
                        // Takes the bgimage attribute of the first background element under the
                        // colorscheme root. A missing element or attribute throws and sends
                        // control to the Today screen fallback.
                        string s = z[0].Attributes["bgimage"].Value;
                        // The attribute may be a full path or a name relative to Application
                        // Data\Home, and it is tried as given first. If neither file exists,
                        // Wallpaper stays empty.
                        if (File.Exists(s))
                        {
                            Wallpaper = s;
                        }
                        else if (File.Exists("Application Data\\Home\\" + s))
                        {
                            Wallpaper = "Application Data\\Home\\" + s;
                        }
                    }
                }
                keylock.Close();
            }
            catch
            {
                try
                {
                    // Any failure in this block, including a missing Today key, ends with an empty
                    // Wallpaper.
                    RegistryKey keylock;
                    keylock = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Today");
                    bool error = false;
                    try
                    {
                        Wallpaper = keylock.GetValue("Wall").ToString();
                    }
                    catch { error = true; }
                    keylock.Close();
                    if (error)
                    {
                        // The path is built from the primary screen's pixel size, so a 240 by 320
                        // screen checks Windows\stwater_240_320.jpg. If that file is not there,
                        // Wallpaper keeps whatever value it already had.
                        if (File.Exists(@"Windows\stwater_" + Screen.PrimaryScreen.Bounds.Width + "_" + Screen.PrimaryScreen.Bounds.Height + ".jpg"))
                        {
                            Wallpaper = @"Windows\stwater_" + Screen.PrimaryScreen.Bounds.Width + "_" + Screen.PrimaryScreen.Bounds.Height + ".jpg";
                        }
                    }
                }
                catch { Wallpaper = ""; }
            }
        }
    }
}
