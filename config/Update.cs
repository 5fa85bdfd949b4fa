/*
 * Registers SlidingAlbums as a Sliding Panel (CHome) plugin and refreshes the home screen, doing
 * all of its work inside the Update constructor. The constructor writes the panel's keys and
 * values under Software\Microsoft\CHome and stores the caller's semicolon-separated plugin order
 * in the Plugins value. It then picks a SystemWM subclass by whether CHome has a DefaultXML value.
 * The Professional branch edits logo.plg and runs the plugin installer and the add-on programs one
 * after another, waiting for each, while the Standard branch rewrites the Order attribute in the
 * home scheme XML. Both end by calling SHOnPluginDataChange through updateHomeScreen, and the form
 * then closes itself.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace config
{
    public class Update : Form
    {
        private MainMenu mainMenu1;
        private Label label1;
        private Label label2;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Several constants are value names (GUID, SK2TEXT, TITLETEXT, TEXT1, TEXT2, ACTIONURL,
        /// SK2URL, Default), and their data comes from a matching constant or field ending in 1,
        /// such as GUID1 or TEXT11.
        /// </summary>
        private const string CONDENSEDTITLE = "SlidingAlbums";
        /// <summary>
        /// GUIDHS is both the CLSID passed to SHOnPluginDataChange and the clsid attribute searched
        /// for in the Standard home scheme XML.
        /// </summary>
        private const string GUIDHS = "{E9267CAB-02EE-4f37-8216-6BF6A8FF5A71}";
        private const string ICONPATHS = "2508;2508";
        public const string LocName = "SlidingAlbums";
        private const string Pages = "Page1";
        private const int Disabled = 0;
        private const int DisablePageCounter = 0;
        private const string Default = "Default";
        private const string Default1 = "";
        private const string GUID = "GUID";
        private const string GUID1 = "{2F710F22-9F19-43fa-8F35-9927D246B078}";
        private const string PICTURES = "Logo";
        public static int lang;
        private const string SK2TEXT = "SK2TEXT";
        private const string SK2TEXT1 = "SlidingAlbums";
        private const string SK2URL = "SK2URL";
        private const string TEXT1 = "TEXT1";
        private const string TEXT2 = "TEXT2";
        private const string TITLETEXT = "TITLETEXT";
        private const string TITLETEXT1 = "SlidingAlbums";
        private const string ACTIONURL = "ACTIONURL";

        /// <summary>
        /// Platform call into aygshell.dll; updateHomeScreen passes it the GUIDHS CLSID by
        /// reference to signal that the plugin's data changed.
        /// </summary>
        [DllImport("aygshell.dll", EntryPoint = "SHOnPluginDataChange", SetLastError = true)]
        public static extern int SHOnPluginDataChange(ref Guid pclsidPlugin);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Directory of the running executable, taken from the first module of the executing
        /// assembly; it is the base for logo.plg, the installer, the add-on folder and the logo
        /// image path.
        /// </summary>
        public string ścieżka_programu = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

        /// <summary>
        /// Builds three step labels, an OK label beside each and a single Zamknij menu item; the
        /// constructor hides all of them and reveals them as the steps finish.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.menuItem1 = new MenuItem();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(210, 28);
            this.label1.Text = "Dodanie stron do rejestru:";
            this.label2.Location = new System.Drawing.Point(3, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 24);
            this.label2.Text = "Dodanie wtyczki do xml:";
            this.label3.Location = new System.Drawing.Point(3, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(183, 22);
            this.label3.Text = "Odświeżenie CHome:";
            this.label4.Location = new System.Drawing.Point(219, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 18);
            this.label4.Text = "OK";
            this.label5.Location = new System.Drawing.Point(219, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 20);
            this.label5.Text = "OK";
            this.label6.Location = new System.Drawing.Point(219, 84);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 17);
            this.label6.Text = "OK";
            this.menuItem1.Text = "Zamknij";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "Update";
            this.Text = "Trwa dodawanie wtyczki do CHome";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Looks for SlidingAlbums.exe first under Program Files, then under Storage Card,
        /// converting backslashes to the platform separator only for the existence test. The
        /// returned string keeps its backslashes, and when neither file exists an empty string is
        /// returned, so ACTIONURL and SK2URL are then written empty.
        /// </summary>
        public string określ_ścieżkę()
        {
            if (File.Exists(@"Program Files\SlidingAlbums\SlidingAlbums.exe".Replace('\\', Path.DirectorySeparatorChar)))
            {
                return @"Program Files\SlidingAlbums\SlidingAlbums.exe";
            }
            else if (File.Exists(@"Storage Card\Program Files\SlidingAlbums\SlidingAlbums.exe".Replace('\\', Path.DirectorySeparatorChar)))
            {
                return @"Storage Card\Program Files\SlidingAlbums\SlidingAlbums.exe";
            }
            else return "";
        }
        /// <summary>
        /// DefaultLCID from HKLM\nls is converted to a number: 1045 gives 415, and any other value,
        /// such as 1033, gives 409. A missing nls key leaves nls null, and the GetValue call
        /// throws.
        /// </summary>
        public static int Język()
        {
            int j;
            RegistryKey nls = Registry.LocalMachine.OpenSubKey(@"nls");
            j = Convert.ToInt16(nls.GetValue("DefaultLCID"));
            nls.Close();
            if (j == 1045)
            {
                return 415; //polski
            }
            else
            {
                return 409; //angielski
            }
        }
        /// <summary>
        /// Picks the GUID value for the panel key with the same test JakieOdświeżanie uses. It
        /// looks at the value names of Software\Microsoft\CHome (values, not subkeys, despite the
        /// array's name): if one is DefaultXML the first GUID is returned, otherwise the second.
        /// </summary>
        public static string GUIDMAIN()
        {
            RegistryKey chome = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome");
            string[] sub_keys = chome.GetValueNames();
            chome.Close();
            if (Array.Exists(sub_keys, element => element == "DefaultXML"))
            {
                return "{F0A1B246-6E64-40cd-8E15-347D29FF6F18}";
            }
            else
            {
                return "{C5A51777-B837-447d-8947-FAF3FF9D570B}";
            }
        }
        private MenuItem menuItem1;

        string PICTURES1 = "";
        string TEXT11 = "Konfiguracja";
        string TEXT21 = "Pierwsze uruchomienie";

        /// <summary>
        /// Runs the whole installation synchronously. ścieżka is the full semicolon-separated
        /// plugin order built by lista.PełnaŚcieżka, and indeks_wyboru is the chosen list index
        /// plus one.
        /// </summary>
        public Update(int lang, string ścieżka, int indeks_wyboru)
        {
            InitializeComponent();            
            // The lang argument is replaced here by the registry-derived value, so the language
            // always follows the device setting.
            lang = Język();
            // The labels and the close item start hidden or disabled; the labels appear step by
            // step below, and the close item is enabled only after every step has run.
            label1.Visible = false;
            label2.Visible = false;
            label3.Visible = false;
            label4.Visible = false;
            label5.Visible = false;
            label6.Visible = false;
            menuItem1.Enabled = false;

            if (lang == 415)
            {
                TEXT11 = "Konfiguracja";
                TEXT21 = "Pierwsze uruchomienie";
            }
            else
            {
                TEXT11 = "Configuration";
                TEXT21 = "First run";
            }

			label1.Visible = true;
			
			//Dodanie kluczy
            RegistryKey rejestr_chome = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);
            // Creates the panel key under CHome, or opens it if it already exists. The result of
            // CreateSubKey is discarded and the CHome handle is closed, so the key is reopened
            // writable on the next line.
            rejestr_chome.CreateSubKey(LocName);
			rejestr_chome.Close();
			RegistryKey rejestr_panelu = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\SlidingAlbums", true);
			// Page1 is created under the panel key and stays open until all of its values are
			// written further down.
			RegistryKey Page = rejestr_panelu.CreateSubKey(Pages);
			
			//Dodawanie wartości kluczom
			{
            rejestr_panelu.SetValue("CONDENSEDTITLE", CONDENSEDTITLE);
            // The panel key gets the platform-dependent GUID from GUIDMAIN, while the Page1 subkey
            // gets the fixed GUID1.
            rejestr_panelu.SetValue(GUID, GUIDMAIN(), RegistryValueKind.String);
            rejestr_panelu.SetValue("ICONPATHS", ICONPATHS, RegistryValueKind.String);
            rejestr_panelu.SetValue("LocName", LocName, RegistryValueKind.String);
            rejestr_panelu.SetValue("Pages", Pages, RegistryValueKind.String);
            rejestr_panelu.SetValue("Disabled", Disabled, RegistryValueKind.DWord);
            rejestr_panelu.SetValue("DisablePageCounter", DisablePageCounter, RegistryValueKind.DWord);
            rejestr_panelu.SetValue("DataSource", @"Software\Microsoft\CHome\SlidingAlbums", RegistryValueKind.String);
            rejestr_panelu.SetValue("Updated", 0, RegistryValueKind.DWord);
            rejestr_panelu.SetValue("Layout", LocName, RegistryValueKind.String);
			rejestr_panelu.Close();
            // The panel key is reopened because rejestr_panelu was closed just above;
            // CondensedPage then receives only PluginLabel.
            RegistryKey rejestr_panelu2 = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\SlidingAlbums", true);
            rejestr_panelu2.CreateSubKey("CondensedPage");
            rejestr_panelu2.Close();
            RegistryKey rejestr_condensed = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\SlidingAlbums\CondensedPage", true);
            rejestr_condensed.SetValue("PluginLabel", LocName);
            rejestr_condensed.Close();
			// ACTIONURL and SK2URL both point at the executable found by określ_ścieżkę, or are
			// empty when it is not found.
			Page.SetValue(ACTIONURL, określ_ścieżkę(), RegistryValueKind.String);
			Page.SetValue(Default, Default1, RegistryValueKind.String);
			Page.SetValue(GUID, GUID1, RegistryValueKind.String);
			// The logo path replaces every CHome in the program directory with Images, e.g.
			// \Program Files\SlidingAlbums\CHome becomes \Program
			// Files\SlidingAlbums\Images\Logo2.png.
			Page.SetValue(PICTURES, ścieżka_programu.Replace("CHome","Images")+@"\Logo2.png", RegistryValueKind.String);
			Page.SetValue(SK2TEXT, SK2TEXT1, RegistryValueKind.String);
			// TEXT2 gets the localized first-run text, and TEXT1 (below) gets TEXT11 as set by
			// language at the start of the constructor.
			if (lang == 415) //polski
			{
             Page.SetValue(TEXT2, "Pierwsze uruchomienie", RegistryValueKind.String);
			}
			else 
			{
			 Page.SetValue(TEXT2, "First run", RegistryValueKind.String);
			}
			Page.SetValue(TITLETEXT, TITLETEXT1, RegistryValueKind.String);
			Page.SetValue(SK2URL, określ_ścieżkę(), RegistryValueKind.String);
			Page.SetValue(TEXT1, TEXT11, RegistryValueKind.String);
			Page.Close();
			rejestr_panelu.Close();
			} //rejestrowanie kluczy

            RegistryKey rejestr_chome2 = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);
            // Plugins is overwritten with the complete new order, e.g. A;B;SlidingAlbums;C, so
            // ścieżka must already list every existing plugin.
            rejestr_chome2.SetValue("Plugins", ścieżka);
            rejestr_chome2.Close();
            // When this key is missing, OpenSubKey returns null and the default-settings copy of
            // the order is skipped.
            RegistryKey rejestr_domyślnych = Registry.LocalMachine.OpenSubKey(@"Security\CHome\DefaultSettings", true); //Windows Mobile Standard
            if (rejestr_domyślnych != null)
            {
                rejestr_domyślnych.SetValue("Plugins", ścieżka);
                rejestr_domyślnych.Close();
            }
            rejestr_chome2.Close();

			label4.Visible = true;
			label2.Visible = true;
            // The platform branch runs only after the registry is written, because both branches
            // finish by notifying the home screen about what is now stored.
            SystemWM która_wersja = JakieOdświeżanie();
            która_wersja.updateHomeScreenXML(ścieżka, ścieżka_programu, indeks_wyboru);
			label5.Visible = true;
			label3.Visible = true;
			label6.Visible = true;
			menuItem1.Enabled = true;
            // The message box blocks until it is dismissed, and then the form closes itself
            // without waiting for the close item.
            if (lang != 415)
            {
                MessageBox.Show("SlidingAlbums was added to Sliding Panel.");
            }
            else
            {
                MessageBox.Show("SlidingAlbums został dodany do Sliding Panel. Miłej zabawy ;)");
            }
			this.Close();
        }
        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Returns the Professional updater when CHome has a DefaultXML value and the Standard one
        /// otherwise. GUIDMAIN makes the same test, so the GUID written and the branch taken match.
        /// </summary>
        private SystemWM JakieOdświeżanie()
        {
            RegistryKey chome = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome");
            string[] sub_keys = chome.GetValueNames();
            chome.Close();
            if (Array.Exists(sub_keys, element => element == "DefaultXML"))
            {
                //WM Professional
                return new WindowsMobileProfessional();
            }
            else
            {
                //WM Standard
                return new WindowsMobileStandard();
            }
        }
        /// <summary>
        /// Base for the two platform updaters: each subclass updates its platform's plugin list,
        /// and the shared updateHomeScreen sends the change notification for GUIDHS.
        /// </summary>
        abstract class SystemWM
        {
            public abstract void updateHomeScreenXML(string ścieżka, string s, int indeks);
            public void updateHomeScreen()
            {
                Guid GuidElem = new Guid(GUIDHS);
                SHOnPluginDataChange(ref GuidElem);
            }
        }
        class WindowsMobileProfessional : SystemWM
        {
            /// <summary>
            /// ścieżkadopliku is the program directory; removing CHome from it gives the folder
            /// used for SlidingAddons.exe and the Addons folder.
            /// </summary>
            public override void updateHomeScreenXML(string ścieżka, string ścieżkadopliku, int indeks)
            {
                //do plg
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;

                xmldoc.Load(ścieżkadopliku+@"\logo.plg");
                // Only the first position element changes, and it is set to the 1-based index,
                // e.g. choosing the second entry in the list writes 2. If the file has no position
                // element, node[0] is null and the assignment throws.
                XmlNodeList node = xmldoc.GetElementsByTagName("position");
                string position = indeks.ToString();
                node[0].InnerText = position;
                xmldoc.Save(ścieżkadopliku+@"\logo.plg");

                // The installer is given logo.plg by name only; the file is saved first, so the
                // installer reads the new position.
                ProcessStartInfo start_rejestracji = new ProcessStartInfo(ścieżkadopliku + @"\ATPluginInstaller.exe", " -i logo.plg");
                Process ATPluginInstaller = Process.Start(start_rejestracji);
                // Polls every 50 ms until the installer exits, so the notification below is sent
                // only after registration has finished.
                while (true)
                {
                    if (!ATPluginInstaller.HasExited)
                        System.Threading.Thread.Sleep(50);
                    else
                        break;
                } //czeka w pętli na koniec programu
                updateHomeScreen();
                // Replace removes every CHome from the directory, e.g. \Program
                // Files\SlidingAlbums\CHome gives \Program Files\SlidingAlbums\, and the program
                // found there runs to completion before any add-on starts.
                ProcessStartInfo start_runonce = new ProcessStartInfo(ścieżkadopliku.Replace("CHome", "")+@"\SlidingAddons.exe", "");
			    Process runonce = new Process();
                runonce.StartInfo = start_runonce;
			    runonce.Start();
                runonce.WaitForExit();
                // Each *.slidaddon file in Addons is started in turn and waited for, so two
                // add-ons never run at once. GetFiles throws if the Addons folder does not exist.
                string[] AllFilesInDirectory = Directory.GetFiles(ścieżkadopliku.Replace("CHome", "") + @"\Addons", "*.slidaddon");
                foreach (var item in AllFilesInDirectory)
                {
                    ProcessStartInfo start_dodatku = new ProcessStartInfo(item, "");
			        Process dodatek = new Process();
                    dodatek.StartInfo = start_dodatku;
			        dodatek.Start();
			        dodatek.WaitForExit();
                }
                // junk.file is deleted only after every add-on has finished.
                if (File.Exists(ścieżkadopliku.Replace("CHome", "") + @"\Addons\junk.file"))
                {
                    File.Delete(ścieżkadopliku.Replace("CHome", "") + @"\Addons\junk.file");
                }
            }
        }
        class WindowsMobileStandard : SystemWM
        {
            /// <summary>
            /// Reads the home scheme file path from HKCU ControlPanel\Home, value Scheme. If the
            /// key is missing, the value is empty or the file does not exist, only the notification
            /// at the end is sent.
            /// </summary>
            public override void updateHomeScreenXML(string ścieżka, string s, int indeks)
            {
			    string scheme = "";
				bool useradded = false;
                RegistryKey hskey = Registry.CurrentUser.OpenSubKey("ControlPanel\\Home", false);
                if (hskey != null)
                {
                    scheme = hskey.GetValue("Scheme", "").ToString();
                    hskey.Close();
                }
                if (scheme.Length > 0 && File.Exists(scheme))
                {
                    try
                    {
                        XmlDocument document = new XmlDocument();
                        document.XmlResolver = null;
                        document.Load(scheme);
                        // Starts at home/plugin and steps through each following sibling element
                        // one at a time, looking for the element whose clsid equals GUIDHS.
                        for (XmlElement plugin = (XmlElement)document.SelectSingleNode("home/plugin"); plugin != null; plugin = (XmlElement)plugin.SelectSingleNode("following-sibling::*[1]"))
                        {
                            if (plugin.HasAttribute("clsid"))
                            {
                                XmlAttribute attr = plugin.GetAttributeNode("clsid");
                                if (attr != null && attr.Value == GUIDHS)
                                {
                                    XmlElement plugins = (XmlElement)plugin.SelectSingleNode("Plugins");
                                    if (plugins != null && plugins.HasAttribute("Order"))
                                    {
                                        attr = plugins.GetAttributeNode("Order");
                                        if (attr != null)
                                        {
                                            RegistryKey Software = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft", true);
                                            RegistryKey Softwarechome = Software.OpenSubKey("CHome", true);
                                            // A substring test on the whole Order string decides
                                            // the case. When SlidingAlbums is absent, the entire
                                            // order is replaced by ścieżka and the file is marked
                                            // for saving. Either way, the resulting order is
                                            // copied into the CHome Plugins value.
                                            if (attr.Value.IndexOf(LocName) < 0)
                                            {
                                                attr.Value = ścieżka;
                                                useradded = true;
                                            }
                                            Softwarechome.SetValue("Plugins", attr.Value, RegistryValueKind.String);
                                            Software.Close();
                                            Softwarechome.Close();
                                            Software = null;
                                            Softwarechome = null;
                                        }
                                    }
                                }
                            }
                        }
                        if (useradded)
                        {
                            // Attributes are cleared so that a read-only scheme file can be saved,
                            // and the original attributes are restored afterwards.
                            FileInfo info = new FileInfo(scheme);
                            FileAttributes attributes = info.Attributes;
                            info.Attributes = FileAttributes.Normal;
                            document.Save(scheme);
                            info.Attributes = attributes;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // The notification is sent even when the scheme could not be read or parsed,
                // because any exception above is swallowed.
                updateHomeScreen();
            }
        }
    }
}
