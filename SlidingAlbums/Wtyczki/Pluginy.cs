/*
 * Loads playlist plugins from the DLLs in Plugins\Playlists and runs the list-building pass. The
 * pass makes sure the CHome registry key exists and regenerates the skin and injects the CHome XML
 * when a Logo subkey is present. It can then clear existing pages, lets every plugin whose Format
 * matches create its lists, and finally updates the sliding panel and home screen. PlugList is the
 * typed collection that holds the loaded plugins and resolves a player name to its path.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using SlidingAlbums.Ustawienia;
using System.IO;
using Microsoft.Win32;
using System.Data.SqlServerCe;
using System.Reflection;

namespace SlidingAlbums.Wtyczki
{
    public class Pluginy : IPluginShare
    {
        public PlugList plugins;
        /// <summary>
        /// Both default to 0; the caller sets them before Działaj because they size the Skórki used
        /// for the Logo entry.
        /// </summary>
        public int Width = 0;
        public int Height = 0;
        public Pluginy()
        {
            plugins = new PlugList();
            LoadPlugins();


        }


        /// <summary>
        /// Each public non-abstract type in every DLL is created through Activator, so each such
        /// type must implement IPlugin and have a parameterless constructor.
        /// </summary>
        private void LoadPlugins()
        {
            foreach (string str in Directory.GetFiles(Program.ProgramPath + @"\Plugins\Playlists\", "*.dll"))
            {
                Assembly asm = Assembly.LoadFrom(str);
                foreach (Type type in asm.GetTypes())
                {
                    if (type.IsPublic && !type.IsAbstract)
                    {
                        IPlugin pi = (IPlugin)Activator.CreateInstance(asm.GetType(type.ToString()));
                        // Gives the plugin a reference back to this object.
                        pi.pluginShare = this;
                        plugins.Add(pi);
                        pi = null;
                    }
                }
                asm = null;
            }
        }

        public void Działaj(string PlayerPath, string format, bool tylkoPlaylisty, bool RemovePages)
        {
            //Tworzenie List SlidingAlbum
            RegistryKey Klucz = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\SlidingAlbums");

            // Creates the key under HKLM when it is missing, then reopens it read-only to list its
            // subkeys.
            if (Klucz == null)
            {
                Klucz = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);
                Klucz.CreateSubKey("SlidingAlbums").Close();
                Klucz.Close();

                Klucz = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\SlidingAlbums");

            }

            String[] Ścieżki = Klucz.GetSubKeyNames();
            Klucz.Close();

            if (Ścieżki.Length > 0)
            {
                DataSettings Ds = new DataSettings();
                Ds.ReadSettings();

                foreach (String Ścieżka in Ścieżki)
                {

                    if (Ścieżka == "Logo")
                    {


                        Skórki sk = new Skórki(Width, Height);
                        sk.WczytajDaneSkórki(Ds.Skin, false);
                        // Output is generated for both orientations by swapping width and height,
                        // for example 240 by 294 and then 294 by 240.
                        sk.WygenerujXMLSkórki(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                        sk.WygenerujXMLSkórki(Screen.PrimaryScreen.WorkingArea.Height, Screen.PrimaryScreen.WorkingArea.Width);

                        xml.InjectXML.Inject(Program.ProgramPath + @"\CHome\", Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                        xml.InjectXML.Inject(Program.ProgramPath + @"\CHome\", Screen.PrimaryScreen.WorkingArea.Height, Screen.PrimaryScreen.WorkingArea.Width);
                    }

                }
            }
            if (RemovePages)
            {
                SlidingPanel.RemovePages();
            }

            // Plugins run in load order, and every plugin with the matching Format runs, not just
            // the first.
            for (int i = 0; i < plugins.Count; i++)
            {
                if (plugins[i].Format == format)
                {
                    plugins[i].CreateLists(PlayerPath, tylkoPlaylisty);
                }
            }

            // Called only after every matching plugin has created its lists.
            SlidingPanel.ApplyPreviousNext();

            SlidingPanel.updateHomeScreen();

        }


        public void RegPlugin(IPlugin plug)
        {

        }
    }

    public class PlugList : CollectionBase
    {
        public PlugList()
        {
        }

        public void Add(IPlugin plugin)
        {
            List.Add(plugin);
        }

        public void Remove(IPlugin plugin)
        {
            List.Remove(plugin);
        }

        public IPlugin this[int index]
        {
            get
            {
                return (IPlugin)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns the first plugin whose Name matches, or null.
        /// </summary>
        public IPlugin Find(string plugin)
        {
            foreach (IPlugin plug in List)
            {
                if (plug.Name == plugin)
                    return plug;
            }

            return null;
        }

        /// <summary>
        /// Players and PlayerPaths are parallel arrays; this returns the path at the matching index
        /// from the first plugin listing the player, or an empty string when none does.
        /// </summary>
        public string FindPlayerPath(string player)
        {

            foreach (IPlugin plug in List)
            {
                for (int i = 0; i < plug.Players.Length; i++)
                {
                    if (plug.Players[i] == player)
                        return plug.PlayerPaths[i];
                }

            }

            return "";
        }

    }
}
