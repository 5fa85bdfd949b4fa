/*
 * Lets the user pick a skin from the folders under Program.ProgramPath\Skin and applies it on
 * save. The preview shows either the folder's Preview.png or a live composite of the wallpaper
 * with the skin's case and, where one is found, a cover. Section readers parse Skin.ini into one
 * SKIN struct, sharing the odczyt reader and the tmp line, and PoprawParametry scales it to the
 * screen. Saving writes the registry and layout XML for both orientations, passes them to
 * xml.InjectXML, calls SlidingPanel.updateHomeScreen and closes the form. Live preview and saving
 * run on worker threads that reach controls through Control.Invoke.
 */
namespace SlidingAlbums.Ustawienia
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Drawing;
    using Microsoft.Win32;

    #endregion

    /// <summary>
    /// ZainicjalizujSkórki must fill skin before any Skin.ini load, because a load only overwrites
    /// the keys the file contains. The section readers, GenerujPodgląd and WygenerujXMLSkórki all
    /// work on the same skin, odczyt and tmp fields, so only one load may run at a time. For that
    /// reason the combo box or the menus are disabled while a worker thread uses these fields.
    /// </summary>
    public class Skórki : System.Windows.Forms.Form
    {
        #region Właściwości (Form)

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.ComboBox ComboSkin;
        private System.Windows.Forms.PictureBox SkinPreview;
        /// <summary>
        /// Its Checked state is the live-preview switch. PodglądNaŻywo_Click flips it, and both
        /// that handler and ComboSkin_SelectedIndexChanged branch on it.
        /// </summary>
        private System.Windows.Forms.MenuItem PrzyciskPodglądNaŻywo;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;

        #endregion

        #region Deklaracje

        /// <summary>
        /// Built in the constructor at the form's bounds. It supplies the progress frames drawn
        /// during a save and the three fade frames shown before the form closes.
        /// </summary>
        private PanelAddons panelAddons;
        /// <summary>
        /// Open only while WczytajDaneSkórki runs, and set back to null in its finally block. Every
        /// section reader pulls its lines from this same reader, so nested readers continue where
        /// the caller stopped.
        /// </summary>
        private StreamReader odczyt;
        /// <summary>
        /// The line last read. It is shared so that when a nested section reader hits end of file
        /// and returns, each reader up the chain sees null and stops too.
        /// </summary>
        private string tmp;
        /// <summary>
        /// Set from the preselected skin in the constructor and again after each successful live
        /// preview.
        /// </summary>
        private string wybrany = "";
        /// <summary>
        /// The only parsed skin. It is reset to defaults only in the constructor, so later loads
        /// layer their keys over whatever the previous load or scaling left behind.
        /// </summary>
        private SKIN skin = new SKIN();
        /// <summary>
        /// Written by the save thread before each progress step and copied into the Invoke argument
        /// array. It is cleared to an empty string when the run ends.
        /// </summary>
        private static string statusPanelu;
        /// <summary>
        /// The progress value for the current save step. The save thread resets it to 0 after the
        /// form has been closed.
        /// </summary>
        private static int procentPanelu;
        /// <summary>
        /// Set by PrzyciskZapisz_Click before the worker thread starts. WygenerujXMLSkórki reloads
        /// the skin from this name, and the registry writes use it for the Case.png path.
        /// </summary>
        private static string wybranaSkórka;
        /// <summary>
        /// These private fields hide the inherited Form.Width and Form.Height. Assigning them in
        /// the constructor stores the numbers without resizing the form.
        /// </summary>
        private int Width;
        private int Height;
        /// <summary>
        /// Receives each image that SlidingAlbums.factory creates while GenerujPodgląd draws. It is
        /// overwritten for every element.
        /// </summary>
        public OpenNETCF.Drawing.Imaging.IImage ii;
        private enum Rozdziałki { QVGA = 1, WQVGA, VGA, WVGA }

        #endregion

        #region Delegaty

        //Trochę chamskie, ale działa! :D
        private delegate void OdświeżPodglądD(int procent, string status);
        /// <summary>
        /// Control.Invoke needs a delegate. These types let worker threads run the methods below on
        /// the UI thread, and Invoke blocks until each call has finished.
        /// </summary>
        private delegate void ZanikanieDelegate();
        private delegate void UstawStanZmieniarkiD(bool ustawstan);
        private delegate void ZmieńObrazekPodgląduD(System.Drawing.Bitmap bmp);

        /// <summary>
        /// Called through Invoke once a live preview ends, whether it succeeded or failed. Enabling
        /// also moves focus back to the combo box so the user can pick again at once.
        /// </summary>
        private void UstawStanZmieniarki(bool ustawstan)
        {
            ComboSkin.Enabled = ustawstan;
            if (ustawstan)
                ComboSkin.Focus();
        }

        private void ZmieńObrazekPodglądu(Bitmap bmp)
        {
            this.SkinPreview.Image = bmp;
        }

        /// <summary>
        /// Runs on the UI thread, called through Invoke by the save thread. It shows the frames
        /// from panelAddons.Zanikanie(0), (1) and (2), 100 ms apart, so the UI thread is blocked
        /// for about 300 ms before the form closes.
        /// </summary>
        private void Zanikanie()
        {
            for (int i = 0; i < 3; i++)
            {
                SkinPreview.Image = panelAddons.Zanikanie(i);
                System.Threading.Thread.Sleep(100);
            }
            this.Close();
        }

        /// <summary>
        /// Replaces the preview with the panelAddons frame for the given progress value and status
        /// text. The save thread passes its two static fields through the param array.
        /// </summary>
        private void OdświeżPodglądDelegat(int procent, string status)
        {
            this.SkinPreview.Image = panelAddons.progress(procent, status);
        }

        #endregion

        #region KONSTRUKTOR

        /// <summary>
        /// The order matters. ZainicjalizujSkórki fills skin defaults, and ZastosujJęzyk must
        /// follow InitializeComponent to override the designer texts. The combo box is filled
        /// before the saved skin name is selected in it.
        /// </summary>
        public Skórki(int Width, int Height)
        {
            InitializeComponent();
            ZainicjalizujSkórki();
            // this.Width and this.Height are the private fields declared above, not the form's
            // size.
            this.Width = Width;
            this.Height = Height;

            // Uses Bounds as they stand after InitializeComponent, since the Width and Height
            // fields set above hold the constructor arguments instead.
            panelAddons = new PanelAddons(this.Bounds.Width, this.Bounds.Height);

            // Each subfolder name becomes one skin entry. Later code expects Skin.ini and Case.png
            // inside it and looks for Preview.png and DefaultCover.jpg. Directory.GetDirectories
            // throws if the Skin folder itself is missing.
            string[] files = System.IO.Directory.GetDirectories(Program.ProgramPath + @"\Skin");
            foreach (string file in files)
            {
                this.ComboSkin.Items.Add(Path.GetFileName(file));
            }

            DataSettings asActual = new DataSettings();
            asActual.ReadSettings();

            ZastosujJęzyk();
            // This is only the fallback image. Selecting the saved skin below raises
            // SelectedIndexChanged, which replaces it with Preview.png when that file exists.
            SkinPreview.Image = SlidingAlbums.TapetaIPanel;

            // Selects the entry equal to the stored name. If no folder matches, nothing is
            // selected, SelectedItem stays null and the ToString call on the next line throws.
            ComboSkin.SelectedItem = asActual.Skin;
            wybrany = ComboSkin.SelectedItem.ToString();
            // Scales the combo height by the current SlidingAlbums.mnożnikDPI value. For example,
            // a value of 2 turns a height of 21 into 42.
            ComboSkin.Height = ComboSkin.Height * SlidingAlbums.mnożnikDPI;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-item menu bar: a save item, and a "More" submenu holding skin info, the
        /// live-preview toggle and close. ComboSkin and SkinPreview both sit at (0,0). ComboSkin is
        /// added to Controls first, so it stays in front of the stretched preview. ZastosujJęzyk
        /// later replaces the menu texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.PrzyciskPodglądNaŻywo = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.ComboSkin = new System.Windows.Forms.ComboBox();
            this.SkinPreview = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Zapisz";
            this.menuItem1.Click += new System.EventHandler(this.PrzyciskZapisz_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.MenuItems.Add(this.PrzyciskPodglądNaŻywo);
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.Text = "More";
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Skin info";
            this.menuItem5.Click += new System.EventHandler(this.PrzyciskInformacjaSkórki_Click);
            // 
            // PrzyciskPodglądNaŻywo
            // 
            this.PrzyciskPodglądNaŻywo.Text = "Live preview";
            this.PrzyciskPodglądNaŻywo.Click += new System.EventHandler(this.PodglądNaŻywo_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Close";
            this.menuItem4.Click += new System.EventHandler(this.PrzyciskZamknij_Click);
            // 
            // ComboSkin
            // 
            this.ComboSkin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboSkin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.ComboSkin.Location = new System.Drawing.Point(0, 0);
            this.ComboSkin.Name = "ComboSkin";
            this.ComboSkin.Size = new System.Drawing.Size(176, 21);
            this.ComboSkin.TabIndex = 0;
            this.ComboSkin.SelectedIndexChanged += new System.EventHandler(this.ComboSkin_SelectedIndexChanged);
            // 
            // SkinPreview
            // 
            this.SkinPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SkinPreview.Location = new System.Drawing.Point(0, 0);
            this.SkinPreview.Name = "SkinPreview";
            this.SkinPreview.Size = new System.Drawing.Size(176, 180);
            this.SkinPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Skórki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.ComboSkin);
            this.Controls.Add(this.SkinPreview);
            this.Menu = this.mainMenu1;
            this.Name = "Skórki";
            this.Text = "Skórki";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        #endregion

        #region MenuItemEvents
		
        /// <summary>
        /// Applies the selected skin in eight progress steps on a worker thread. Each step updates
        /// the static status fields and draws a progress frame through Invoke. The run ends by
        /// fading out and closing the form.
        /// </summary>
        private void PrzyciskZapisz_Click(object sender, EventArgs e)
        {
            // Blocks a second save, or any other menu action, while the worker thread runs. The
            // menus are never re-enabled here because the run finishes by closing the form.
            menuItem1.Enabled = false;
            menuItem2.Enabled = false;
            // Parses Skin.ini on the UI thread before the thread starts. A malformed file throws
            // here, and no registry or file writes happen.
            WczytajDaneSkórki(ComboSkin.SelectedItem.ToString(), false);
            // Must be set before thr.Start, because the XML generation on the worker thread
            // reloads the skin from this static field.
            wybranaSkórka = ComboSkin.SelectedItem.ToString();
            //Chamska wyręczalnia
            System.Threading.Thread thr = new Thread(
                delegate()
                {
                    // One argument array is reused for every step. Each later step overwrites both
                    // slots before calling Invoke, because the array holds copies of the values,
                    // not the fields themselves.
                    object[] param = new object[] { procentPanelu, statusPanelu };
                    OdświeżPodglądD dlgt = OdświeżPodglądDelegat;
                    // There are eight progress steps in total. Each step adds one eighth of the
                    // value returned by Helpers.ZaokrąglijRozdziałkę for the screen width.
                    int wielkość_listy = 8;
                    int i = 0;
                    // The multiplication happens before the integer division. If the helper
                    // returns 480, the steps give 60, 120, and so on up to 480 at the eighth step.
                    // If it returns 250, the first step gives 31.
                    procentPanelu = ((++i * Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width) / wielkość_listy));
                    statusPanelu = Language.SettingsSkins.Wait;
                    // Invoke runs the drawing on the UI thread and waits for it, so the next step
                    // cannot start until the frame is shown.
                    SkinPreview.Invoke(dlgt, param);
                    //Wpisaine nazwy skórki w rejestr
                    DataSettings asActual = new DataSettings();
                    // Read before the new name is written to the registry below. Its Skin value is
                    // later compared with existing cover paths to spot the previous skin's default
                    // cover.
                    asActual.ReadSettings();
                    Microsoft.Win32.RegistryKey rkskindane;
                    // Opens the key for writing, and creates it when it does not exist yet.
                    rkskindane = Registry.CurrentUser.OpenSubKey("Software\\SlidingAlbums", true);
                    if (rkskindane == null)
                    {
                        rkskindane = Registry.CurrentUser.CreateSubKey("Software\\SlidingAlbums");
                    }
                    rkskindane.SetValue("Skin", wybranaSkórka, RegistryValueKind.String);
                    rkskindane.Close();

                    procentPanelu = ((++i * Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width) / wielkość_listy));
                    statusPanelu = Language.SettingsSkins.GeneratingXML;
                    param[0] = procentPanelu;
                    param[1] = statusPanelu;
                    SkinPreview.Invoke(dlgt, param);

                    // The first call passes width and height, the second passes them swapped, so
                    // both layout files are written. For example, 240 by 320 gives
                    // skinPortrait.xml and then skinLandscape.xml. A square area makes both calls
                    // write skinPortrait.xml.
                    WygenerujXMLSkórki(Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width), Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Height));

                    // This step leaves statusPanelu at the GeneratingXML text and only advances
                    // the progress value.
                    procentPanelu = ((++i * Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width) / wielkość_listy));
                    param[0] = procentPanelu;
                    param[1] = statusPanelu;
                    SkinPreview.Invoke(dlgt, param);
                    WygenerujXMLSkórki(Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Height), Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width));

                    procentPanelu = ((++i * Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width) / wielkość_listy));
                    statusPanelu = Language.SettingsSkins.ModifyingRegistry;
                    param[0] = procentPanelu;
                    param[1] = statusPanelu;
                    SkinPreview.Invoke(dlgt, param);
                    Microsoft.Win32.RegistryKey xKey = null;
                    // Each subkey here except CondensedPage receives the new case image. A missing
                    // key skips the registry step entirely.
                    Microsoft.Win32.RegistryKey kluczPanelu = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Chome" + "\\" + "SlidingAlbums", true);
                    if (kluczPanelu != null)
                    {
                        string[] subkeyNames;
                        subkeyNames = kluczPanelu.GetSubKeyNames();
                        foreach (string subKeyName in subkeyNames)
                        {
                            if (subKeyName != "CondensedPage")
                            {
                                xKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Chome" + @"\" + @"SlidingAlbums" + @"\" + subKeyName, true);
                                // Points SlidingCase at Case.png in the new skin's folder,
                                // whatever value it held before.
                                xKey.SetValue("SlidingCase", Program.ProgramPath + @"\Skin\" + wybranaSkórka + @"\Case.png");
                                try
                                {
                                    // The cover is replaced only when it is still the previous
                                    // skin's DefaultCover.jpg or the shared
                                    // Images\DefaultCover.jpg; any other cover is kept. If
                                    // SlidingCover is absent, ToString on the null throws, and the
                                    // empty catch leaves that subkey's cover as it is.
                                    string okładka = xKey.GetValue("SlidingCover").ToString();
                                    if (okładka == Program.ProgramPath + "\\Skin\\" + asActual.Skin + "\\DefaultCover.jpg" | okładka == Program.ProgramPath + @"\Images\DefaultCover.jpg")
                                    {
                                        xKey.SetValue("SlidingCover", SlidingPanel.DefaultCoverForSkin(wybranaSkórka), RegistryValueKind.String);
                                    }
                                }
                                catch { }
                                xKey.Close();
                            }
                        }
                    }

                    procentPanelu = ((++i * Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width) / wielkość_listy));
                    statusPanelu = Language.SettingsSkins.InjectingXML;
                    param[0] = procentPanelu;
                    param[1] = statusPanelu;
                    SkinPreview.Invoke(dlgt, param);
                    // Called with the same two width and height orders used for WygenerujXMLSkórki
                    // above.
                    xml.InjectXML.Inject(Program.ProgramPath + @"\CHome\", Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width), Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Height));
                    // This step keeps the InjectingXML status and only advances the progress
                    // value.
                    procentPanelu = ((++i * Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width) / wielkość_listy));
                    param[0] = procentPanelu;
                    param[1] = statusPanelu;
                    SkinPreview.Invoke(dlgt, param);
                    xml.InjectXML.Inject(Program.ProgramPath + @"\CHome\", Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Height), Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width));

                    // The panel key stays open through the injection step and is closed only here.
                    if (kluczPanelu != null) kluczPanelu.Close();

                    procentPanelu = ((++i * Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width) / wielkość_listy));
                    statusPanelu = Language.SettingsSkins.RefreshingHS;
                    param[0] = procentPanelu;
                    param[1] = statusPanelu;
                    SkinPreview.Invoke(dlgt, param);
                    // Runs after the registry values and XML files are in place.
                    SlidingPanel.updateHomeScreen();

                    // This is the eighth step, so the value equals the full helper result, and the
                    // status text is cleared.
                    procentPanelu = ((++i * Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width) / wielkość_listy));
                    statusPanelu = "";
                    param[0] = procentPanelu;
                    param[1] = statusPanelu;
                    SkinPreview.Invoke(dlgt, param);
                    ZanikanieDelegate dlgt1 = Zanikanie;
                    // Zanikanie closes the form. Because Invoke waits, the statics below are reset
                    // only after the close has run.
                    SkinPreview.Invoke(dlgt1);
                    statusPanelu = "";
                    procentPanelu = 0;
                });
            thr.Start();
        }

        /// <summary>
        /// Returns a path to a cover image for the preview, or "" when none exists. It prefers a
        /// SlidingCover from the panel registry subkeys. Otherwise it falls back to the skin's
        /// DefaultCover.jpg and then to Images\DefaultCover.jpg.
        /// </summary>
        private string LosujOkładke(string nazwaSkórki)
        {
            Microsoft.Win32.RegistryKey klucz = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\SlidingAlbums");
            if (klucz != null)
            {
                string[] subkeyNames;
                subkeyNames = klucz.GetSubKeyNames();
                Random randomgen = new Random();
                Microsoft.Win32.RegistryKey xKey = null;
                String okładka = null;
                // Next(n) returns 0 to n-1, so los runs from 0 to Length-2. With five subkeys los
                // is 0 to 3. An empty subkey list makes Next(-1) throw, and the caller's catch
                // handles that.
                int los = randomgen.Next(subkeyNames.Length - 1);
                // Only with three or more subkeys is a random cover used. Two or fewer go straight
                // to the default-cover fallback.
                if (subkeyNames.Length > 2)
                {
                    // If the random pick lands on CondensedPage, okładka stays null.
                    // File.Exists(null) returns false, so the method returns "".
                    if (subkeyNames[los] != "CondensedPage")
                    {
                        // The subkey opened is the one named by SlidingPanel.Numeracja at the same
                        // random index.
                        xKey = klucz.OpenSubKey(SlidingPanel.Numeracja[los]);
                        okładka = xKey.GetValue("SlidingCover").ToString();
                        xKey.Close();
                    }
                }
                else
                {
                    klucz.Close();
                    // The skin's own default cover wins over the shared one. If neither file
                    // exists, an empty string tells the caller to draw no cover.
                    if(System.IO.File.Exists(Program.ProgramPath + @"\Skin\" + nazwaSkórki + @"\DefaultCover.jpg"))
                        return Program.ProgramPath + @"\Skin\" + nazwaSkórki + @"\DefaultCover.jpg";
                    if (System.IO.File.Exists(Program.ProgramPath + @"\Images\DefaultCover.jpg"))
                        return Program.ProgramPath + @"\Images\DefaultCover.jpg";
                    return "";
                }
                klucz.Close();
                // A cover from the registry is returned only if the file still exists on disk.
                if (okładka != "")
                {
                    if (System.IO.File.Exists(okładka)) return okładka;
                    return "";
                }
                else return "";
            }
            else
            {
                // Without the panel registry key, the same fallback order applies as in the branch
                // with two or fewer subkeys.
                if (System.IO.File.Exists(Program.ProgramPath + @"\Skin\" + nazwaSkórki + @"\DefaultCover.jpg"))
                    return Program.ProgramPath + @"\Skin\" + nazwaSkórki + @"\DefaultCover.jpg";
                if (System.IO.File.Exists(Program.ProgramPath + @"\Images\DefaultCover.jpg"))
                    return Program.ProgramPath + @"\Images\DefaultCover.jpg";
                return "";
            }
        }

        /// <summary>
        /// Runs on a worker thread. It loads and scales the named skin, then draws the case and
        /// cover over a copy of the wallpaper. It hands the bitmap to SkinPreview through Invoke
        /// and re-enables the combo box. Any exception leaves the old preview and only re-enables
        /// the combo box.
        /// </summary>
        private void GenerujPodgląd(string nazwaSkórki, System.Drawing.Size rozmiarTapety, System.Drawing.Size skinPreviewSize)
        {
            try
            {
                // Loading with scaling also updates SlidingAlbums.mnożnikDPI as a side effect of
                // PoprawParametry.
                WczytajDaneSkórki(nazwaSkórki, true);
                DataSettings asActual = new DataSettings();
                asActual.ReadSettings();
                // Draws on a new copy, so the shared SlidingAlbums.TapetaIPanel bitmap is never
                // modified.
                Bitmap mapa = new Bitmap(SlidingAlbums.TapetaIPanel);
                Graphics g = Graphics.FromImage(mapa);

                // Sorting ascending paints lower z-orders first, so higher ones end up on top. If
                // two elements share a value, the earlier if branch matches both entries. That
                // element is drawn twice and the other is not drawn at all.
                List<int> kolejność = new List<int>();
                kolejność.Add(skin.Tracks.ZOrder);
                kolejność.Add(skin.Artist.ZOrder);
                kolejność.Add(skin.Album.ZOrder);
                kolejność.Add(skin.Case.ZOrder);
                kolejność.Add(skin.Cover.ZOrder);
                kolejność.Sort();
                foreach(int zOrder in kolejność)
                {
                    // Only Cover and Case are drawn in the preview. The three text z-orders are in
                    // the list, but no branch draws them.
                    if(zOrder == skin.Cover.ZOrder)
                    {
                        string okładka = LosujOkładke(nazwaSkórki);
                        if (okładka != "")
                        {
                            SlidingAlbums.factory.CreateImageFromFile(okładka, out ii);
                            // Convert.ToInt16 rounds each double to the nearest integer, with
                            // halves going to the even number: a Top of 4.6 becomes 5 and 4.5
                            // becomes 4. The y position is offsetPanelu plus Top minus 1.
                            g.DrawImageAlphaChannel(ii, Convert.ToInt16(skin.Cover.Margin), SlidingAlbums.offsetPanelu + Convert.ToInt16(skin.Cover.Top) - 1, Convert.ToInt16(skin.Cover.Width), Convert.ToInt16(skin.Cover.Height));
                        }
                    }
                    else if (zOrder == skin.Case.ZOrder)
                    {
                        // Case.png has no existence check. A missing file ends up in the catch
                        // below, and the preview is not updated.
                        SlidingAlbums.factory.CreateImageFromFile(Program.ProgramPath + @"\Skin\" + nazwaSkórki + @"\Case.png", out ii);
                        g.DrawImageAlphaChannel(ii, Convert.ToInt16(skin.Case.Margin), SlidingAlbums.offsetPanelu + Convert.ToInt16(skin.Case.Top) - 1, Convert.ToInt16(skin.Case.Width), Convert.ToInt16(skin.Case.Height));
                    }
                }

                // Releases the Graphics object before the bitmap is handed to the UI thread.
                g.Dispose();

                //Chamskie wyręczało się tworzeniem wątku z delegatem
                //trochę chammerskie, ale działa
                ZmieńObrazekPodgląduD dlgt = ZmieńObrazekPodglądu;
                object[] tab = new object[] { mapa };
                SkinPreview.Invoke(dlgt, tab);
                UstawStanZmieniarkiD dlgt2 = new UstawStanZmieniarkiD(UstawStanZmieniarki);
                object[] tab2 = new object[] { true };
                ComboSkin.Invoke(dlgt2, tab2);
                // Recorded only after the new preview is shown. A failed preview leaves the
                // previous name in place.
                wybrany = nazwaSkórki;
            }
            catch 
            {
                // The form may be closed while the thread works. Calling Invoke on a disposed
                // control throws, so the combo box is re-enabled only while the form is alive.
                if (!IsDisposed)
                    ComboSkin.Invoke(new UstawStanZmieniarkiD(UstawStanZmieniarki), new object[] { true });
            }
        }

        /// <summary>
        /// Shows either the folder's Preview.png, or a live composite built on a worker thread,
        /// depending on the live-preview menu item. Without a Preview.png in the folder, the static
        /// mode leaves the current image unchanged.
        /// </summary>
        private void ComboSkin_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Read on the UI thread and captured by the thread delegate below. This way the worker
            // never reads the combo box itself.
            string tmp = ComboSkin.SelectedItem.ToString();
            if (!PrzyciskPodglądNaŻywo.Checked)
            {
                if (System.IO.File.Exists(Program.ProgramPath + @"\Skin\" + tmp + @"\Preview.png"))
                {
                    Bitmap podgląd = new Bitmap(File.OpenRead(Program.ProgramPath + @"\Skin\" + tmp + @"\Preview.png"));
                    this.SkinPreview.Image = podgląd;
                }
            }
            else if (PrzyciskPodglądNaŻywo.Checked)
            {
                // Stays disabled until GenerujPodgląd re-enables it. This stops a second selection
                // from starting another thread that would load into the same skin fields.
                ComboSkin.Enabled = false;
                // Captured on the UI thread, then passed into GenerujPodgląd through the thread
                // delegate.
                Size rozmiar = new Size(base.Bounds.Width, base.Bounds.Height);
                Size rozmiarPodglądu = new Size(SkinPreview.Width, SkinPreview.Height);
                Thread wątek = new Thread(delegate()
                                               {
                                                   GenerujPodgląd(tmp, rozmiar, rozmiarPodglądu);
                                               });
                wątek.Start();

            }
        }

        #endregion

        #region Generowanie XML

        /// <summary>
        /// Writes skinPortrait.xml or skinLandscape.xml under CHome for the given dimensions. The
        /// file has one expanded layer, with the five skin elements in z-order, and one condensed
        /// layer with a fixed label. It reloads and rescales the skin on every call, and
        /// wybranaSkórka must already be set.
        /// </summary>
        public void WygenerujXMLSkórki(int szerokośćEkranu, int wysokośćEkranu)
        {
            // The reload is needed because PoprawParametry multiplies skin values in place.
            // Without it, the second orientation would scale numbers that were already scaled.
            WczytajDaneSkórki(wybranaSkórka, false);
            // After this call, SlidingAlbums.mnożnikDPI holds the factor for these dimensions, and
            // the layer heights below use it.
            PoprawParametry(ref skin, szerokośćEkranu, wysokośćEkranu);
            string landScapeOrPortrait = String.Empty;
            if (szerokośćEkranu > wysokośćEkranu)
                landScapeOrPortrait = "Landscape";
            else landScapeOrPortrait = "Portrait";
            // Same ascending z-order rule as the preview. Here all five elements have branches,
            // and a shared z-order writes the element of the earlier branch twice.
            List<int> kolejność = new List<int>();
            kolejność.Add(skin.Tracks.ZOrder);
            kolejność.Add(skin.Artist.ZOrder);
            kolejność.Add(skin.Album.ZOrder);
            kolejność.Add(skin.Case.ZOrder);
            kolejność.Add(skin.Cover.ZOrder);
            kolejność.Sort();

            if (!Directory.Exists(Program.ProgramPath + @"\CHome"))
                Directory.CreateDirectory(Program.ProgramPath + @"\CHome");
            // This StreamWriter constructor replaces any existing file of the same name.
            StreamWriter sw = new StreamWriter(Program.ProgramPath + @"\CHome\skin" + landScapeOrPortrait + ".xml");

            sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sw.WriteLine("<plugin>");
            sw.WriteLine("<layout screenWidth=\"" + szerokośćEkranu + "\" screenHeight=\"" + wysokośćEkranu + "\">");
            // The height is 82 times the factor. A factor of 2 gives 164, and the condensed layer
            // below then gets 68.
            sw.WriteLine("<Layer ID=\"SlidingAlbumsExpanded\" Width=\"" + szerokośćEkranu + "\" Height=\"" + (82 * SlidingAlbums.mnożnikDPI) + "\" Visible=\"False\" Clip=\"False\">");
            sw.WriteLine("<Layer ID=\"Page\" Clip=\"False\">");


            foreach (int zOrder in kolejność)
            {
                if (zOrder == skin.Case.ZOrder)
                {
                    // Numbers are formatted with the current culture, and its decimal separator is
                    // then swapped for a dot. Under a culture using a comma, a Margin of 12.5
                    // prints as 12,5 and is written as 12.5. Margin is written as the Left
                    // attribute.
                    string prostokat = "	<Image ID=\"SlidingCase\" Left=\"" + skin.Case.Margin.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Top=\"" + skin.Case.Top.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Width=\"" + skin.Case.Width.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Height=\"" + skin.Case.Height.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Opacity=\"" + skin.Case.Opacity.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" />";
                    sw.WriteLine(prostokat);
                }
                else if (zOrder == skin.Cover.ZOrder)
                {
                    string okładka = "	<Image ID=\"SlidingCover\" Left=\"" + skin.Cover.Margin.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Top=\"" + skin.Cover.Top.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Width=\"" + skin.Cover.Width.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Height=\"" + skin.Cover.Height.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Opacity=\"" + skin.Cover.Opacity.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" />";
                    sw.WriteLine(okładka);
                }
                else if (zOrder == skin.Tracks.ZOrder)
                {
                    // Each text element becomes a Text node with two TextStage children. The first
                    // carries TextOffsetType1, Color1, TextOffset and BlurFactor; the second only
                    // TextOffsetType2 and Color2. FontStyle is written as its enum name, such as
                    // Bold.
                    string tekst = "	<Text ID=\"SlidingTracks\" Left=\"" + skin.Tracks.Margin.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Top=\"" + skin.Tracks.Top.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Width=\"" + skin.Tracks.Width.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Height=\"" + skin.Tracks.Height.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Opacity=\"" + skin.Tracks.Opacity.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" FontFamily=\"" + skin.Tracks.FontFamily + "\" FontSize=\"" + skin.Tracks.FontSize.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" FontStyle=\"" + skin.Tracks.FontStyle.ToString() + "\" Wrap=\"" + skin.Tracks.Wrap.ToString() + "\" Trimming=\"" + skin.Tracks.Trimming + "\" VerticalAlignment=\"" + skin.Tracks.VerticalAlignment +
                        "\" HorizontalAlignment=\"" + skin.Tracks.HorizontalAlignment + "\">";
                    sw.WriteLine(tekst);

                    tekst = "		<TextStage TextOffsetType=\"" + skin.Tracks.TextOffsetType1 + "\" Color=\"" + skin.Tracks.Color1 + "\" TextOffset=\"" + skin.Tracks.TextOffset.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" BlurFactor=\"" + skin.Tracks.BlurFactor.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") + "\" />";
                    sw.WriteLine(tekst);
                    tekst = "		<TextStage TextOffsetType=\"" + skin.Tracks.TextOffsetType2 + "\" Color=\"" + skin.Tracks.Color2 + "\" />";
                    sw.WriteLine(tekst);
                    tekst = "	</Text>";
                    sw.WriteLine(tekst);
                }
                else if (zOrder == skin.Artist.ZOrder)
                {
                    string tekst = "	<Text ID=\"SlidingArtist\" Left=\"" + skin.Artist.Margin.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Top=\"" + skin.Artist.Top.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Width=\"" + skin.Artist.Width.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Height=\"" + skin.Artist.Height.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Opacity=\"" + skin.Artist.Opacity.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" FontFamily=\"" + skin.Artist.FontFamily + "\" FontSize=\"" + skin.Artist.FontSize.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" FontStyle=\"" + skin.Artist.FontStyle.ToString() + "\" Wrap=\"" + skin.Artist.Wrap.ToString() + "\" Trimming=\"" + skin.Artist.Trimming + "\" VerticalAlignment=\"" + skin.Artist.VerticalAlignment +
                        "\" HorizontalAlignment=\"" + skin.Artist.HorizontalAlignment + "\">";
                    sw.WriteLine(tekst);

                    tekst = "		<TextStage TextOffsetType=\"" + skin.Artist.TextOffsetType1 + "\" Color=\"" + skin.Artist.Color1 + "\" TextOffset=\"" + skin.Artist.TextOffset.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" BlurFactor=\"" + skin.Artist.BlurFactor.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") + "\" />";
                    sw.WriteLine(tekst);
                    tekst = "		<TextStage TextOffsetType=\"" + skin.Artist.TextOffsetType2 + "\" Color=\"" + skin.Artist.Color2 + "\" />";
                    sw.WriteLine(tekst);
                    tekst = "	</Text>";
                    sw.WriteLine(tekst);
                }
                else if (zOrder == skin.Album.ZOrder)
                {
                    string tekst = "	<Text ID=\"SlidingAlbum\" Left=\"" + skin.Album.Margin.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Top=\"" + skin.Album.Top.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Width=\"" + skin.Album.Width.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Height=\"" + skin.Album.Height.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" Opacity=\"" + skin.Album.Opacity.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" FontFamily=\"" + skin.Album.FontFamily + "\" FontSize=\"" + skin.Album.FontSize.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" FontStyle=\"" + skin.Album.FontStyle.ToString() + "\" Wrap=\"" + skin.Album.Wrap.ToString() + "\" Trimming=\"" + skin.Album.Trimming + "\" VerticalAlignment=\"" + skin.Album.VerticalAlignment +
                        "\" HorizontalAlignment=\"" + skin.Album.HorizontalAlignment + "\">";
                    sw.WriteLine(tekst);

                    tekst = "		<TextStage TextOffsetType=\"" + skin.Album.TextOffsetType1 + "\" Color=\"" + skin.Album.Color1 + "\" TextOffset=\"" + skin.Album.TextOffset.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") +
                        "\" BlurFactor=\"" + skin.Album.BlurFactor.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator, ".") + "\" />";
                    sw.WriteLine(tekst);
                    tekst = "		<TextStage TextOffsetType=\"" + skin.Album.TextOffsetType2 + "\" Color=\"" + skin.Album.Color2 + "\" />";
                    sw.WriteLine(tekst);
                    tekst = "	</Text>";
                    sw.WriteLine(tekst);
                }
            }

            // Closes the Page layer and then the SlidingAlbumsExpanded layer opened above.
            sw.WriteLine("</Layer>\n</Layer>");
            // The condensed layer is 34 times the factor high. Its label geometry below is scaled
            // the same way: a factor of 2 gives Left 20, Top 8, Width 560 and Height 68.
            sw.WriteLine("<Layer ID=\"SlidingAlbumsCondensed\" Width=\"" + szerokośćEkranu + "\" Height=\"" + (34 * SlidingAlbums.mnożnikDPI) + "\" Visible=\"False\">");
            sw.WriteLine("<Layer ID=\"Page\">");
            // With AutoScaleMode.Dpi, CurrentAutoScaleDimensions follows the screen. Only a height
            // of exactly 192 selects font size 18; every other value keeps 10.
            int rozmiarCzcionki = 10;
            if (CurrentAutoScaleDimensions.Height == 192)
            rozmiarCzcionki = 18;
            sw.WriteLine("<Text ID=\"PluginLabel\" Left=\"" + (10 * SlidingAlbums.mnożnikDPI) + "\" Top=\"" + (4 * SlidingAlbums.mnożnikDPI) + "\" Width=\"" + (280 * SlidingAlbums.mnożnikDPI) + "\" Height=\"" + (34 * SlidingAlbums.mnożnikDPI) + "\" FontFamily=\"Segoe UI\" FontSize=\"" + rozmiarCzcionki + "\" FontStyle=\"Regular\" Wrap=\"False\" Trimming=\"EllipsisCharacter\" VerticalAlignment=\"Top\" InnerTextType=\"Resource\" Text=\"cmhomeres.dll,1025\">");
            sw.WriteLine("<TextStage TextOffsetType=\"TextOffsetDropBottomRight\" Color=\"#FFFFFFFF\" TextOffset=\"1\" BlurFactor=\"3\" />");
            sw.WriteLine("<TextStage TextOffsetType=\"TextOffsetNone\" Color=\"#FFFFFFFF\" />\n</Text>\n</Layer>\n</Layer>\n</layout>");
            sw.WriteLine("</plugin>");
            // Closing flushes the buffered lines to the file.
            sw.Close();
        }

        #endregion

        #region Wczytywanie

        /// <summary>
        /// Reads Skin.ini of the named folder into skin. It reads lines until the first section
        /// header, and Przełącznik then hands the rest of the file to that section's reader. Keys
        /// absent from the file keep their current values. Only poprawParametry set to true scales
        /// the result to the screen.
        /// </summary>
        public void WczytajDaneSkórki(string nazwa, bool poprawParametry)
        {
            // Encoding.Default is the system's ANSI code page, so non-ASCII text in Skin.ini must
            // be saved in that code page to read correctly.
            odczyt = new StreamReader(Program.ProgramPath + @"\Skin\" + nazwa + @"\Skin.ini", System.Text.Encoding.Default);
            tmp = "";
            try
            {
                // The section readers nest. For a file with [Info], Name=X, [Case] and Width=10,
                // Info reads Name=X and then meets [Case], so Przełącznik calls Case. Case reads
                // Width=10 and then null, and returns. Info sees null and ends, and this loop
                // breaks.
                while (tmp != null)
                {
                    tmp = odczyt.ReadLine();
                    Przełącznik();
                    // Lines seen here before any header only go through Przełącznik, so key lines
                    // above the first section are ignored.
                    if (tmp == null) break;
                }
            }
            finally
            {
                // Runs even when a value fails to parse, so the file is never left open. The
                // exception still propagates to the caller.
                odczyt.Close();
                odczyt = null;
            }
            if (poprawParametry)
            {
                PoprawParametry(ref skin, Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width), Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Height));
            }
        }

        /// <summary>
        /// Reads [Artist] keys into skin.Artist until end of file. A later header read here starts
        /// the matching reader nested inside this one. Lines without '=' are skipped, and unknown
        /// keys are ignored.
        /// </summary>
        private void ArtistReader()
        {
            tmp = odczyt.ReadLine();
            while (tmp != null)
            {
                if (tmp.Contains("="))
                {
                    // The key is the text before the first '=', matched case-sensitively with no
                    // trimming. For example, "Margin = 5" gives the key "Margin " and is ignored.
                    switch (tmp.Substring(0, tmp.IndexOf("=")))
                    {
                        case "Margin":
                            // A dot in the file becomes the current culture's separator before
                            // parsing. With a comma culture, Margin=4.5 becomes "4,5" and parses
                            // to 4.5. A non-numeric value throws FormatException.
                            skin.Artist.Margin = Convert.ToDouble(tmp.Replace("Margin=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Align":
                            // The value is the line with every "Align=" occurrence removed, so
                            // Align=Center gives "Center".
                            skin.Artist.Align = tmp.Replace("Align=", "");
                            break;
                        case "Top":
                            skin.Artist.Top = Convert.ToDouble(tmp.Replace("Top=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Width":
                            skin.Artist.Width = Convert.ToDouble(tmp.Replace("Width=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Height":
                            skin.Artist.Height = Convert.ToDouble(tmp.Replace("Height=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Opacity":
                            skin.Artist.Opacity = Convert.ToDouble(tmp.Replace("Opacity=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "FontFamily":
                            skin.Artist.FontFamily = tmp.Replace("FontFamily=", "");
                            break;
                        case "FontSize":
                            skin.Artist.FontSize = Convert.ToDouble(tmp.Replace("FontSize=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "FontStyle":
                            // Matching ignores case. A value outside these five names leaves the
                            // previous FontStyle unchanged.
                            string fStyle = tmp.Replace("FontStyle=", "");
                            switch (fStyle.ToLower())
                            {
                                case "bold":
                                    skin.Artist.FontStyle = FontStyle.Bold; break;
                                case "italic":
                                    skin.Artist.FontStyle = FontStyle.Italic; break;
                                case "regular":
                                    skin.Artist.FontStyle = FontStyle.Regular; break;
                                case "strikeout":
                                    skin.Artist.FontStyle = FontStyle.Strikeout; break;
                                case "underline":
                                    skin.Artist.FontStyle = FontStyle.Underline; break;
                            }
                            break;
                        case "Wrap":
                            // Convert.ToBoolean accepts True or False in any letter case. Any
                            // other text throws FormatException.
                            skin.Artist.Wrap = Convert.ToBoolean(tmp.Replace("Wrap=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Trimming":
                            skin.Artist.Trimming = tmp.Replace("Trimming=", "");
                            break;
                        case "VerticalAlignment":
                            skin.Artist.VerticalAlignment = tmp.Replace("VerticalAlignment=", "");
                            break;
                        case "HorizontalAlignment":
                            skin.Artist.HorizontalAlignment = tmp.Replace("HorizontalAlignment=", "");
                            break;
                        case "TextOffsetType1":
                            skin.Artist.TextOffsetType1 = tmp.Replace("TextOffsetType1=", "");
                            break;
                        case "Color1":
                            skin.Artist.Color1 = tmp.Replace("Color1=", "");
                            break;
                        case "TextOffset":
                            skin.Artist.TextOffset = Convert.ToDouble(tmp.Replace("TextOffset=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "BlurFactor":
                            skin.Artist.BlurFactor = Convert.ToDouble(tmp.Replace("BlurFactor=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "TextOffsetType2":
                            skin.Artist.TextOffsetType2 = tmp.Replace("TextOffsetType2=", "");
                            break;
                        case "Color2":
                            skin.Artist.Color2 = tmp.Replace("Color2=", "");
                            break;
                        case "Z-Order":
                            // Z-Order must be a whole number within the Int16 range. A fractional
                            // value throws FormatException.
                            skin.Artist.ZOrder = Convert.ToInt16(tmp.Replace("Z-Order=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                    }
                }
                // Each new line goes through Przełącznik first, so a section header is handled by
                // a nested reader before this loop checks tmp again.
                tmp = odczyt.ReadLine();
                Przełącznik();
            }
        }

        /// <summary>
        /// Same key set and parsing rules as ArtistReader, written into skin.Album. Z-Order is
        /// parsed without the separator swap.
        /// </summary>
        private void AlbumReader()
        {
            tmp = odczyt.ReadLine();
            while (tmp != null)
            {
                if (tmp.Contains("="))
                {
                    switch (tmp.Substring(0, tmp.IndexOf("=")))
                    {
                        case "Margin":
                            skin.Album.Margin = Convert.ToDouble(tmp.Replace("Margin=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Align":
                            skin.Album.Align = tmp.Replace("Align=", "");
                            break;
                        case "Top":
                            skin.Album.Top = Convert.ToDouble(tmp.Replace("Top=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Width":
                            skin.Album.Width = Convert.ToDouble(tmp.Replace("Width=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Height":
                            skin.Album.Height = Convert.ToDouble(tmp.Replace("Height=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Opacity":
                            skin.Album.Opacity = Convert.ToDouble(tmp.Replace("Opacity=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "FontFamily":
                            skin.Album.FontFamily = tmp.Replace("FontFamily=", "");
                            break;
                        case "FontSize":
                            skin.Album.FontSize = Convert.ToDouble(tmp.Replace("FontSize=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "FontStyle":
                            string fStyle = tmp.Replace("FontStyle=", "");
                            switch (fStyle.ToLower())
                            {
                                case "bold":
                                    skin.Album.FontStyle = FontStyle.Bold; break;
                                case "italic":
                                    skin.Album.FontStyle = FontStyle.Italic; break;
                                case "regular":
                                    skin.Album.FontStyle = FontStyle.Regular; break;
                                case "strikeout":
                                    skin.Album.FontStyle = FontStyle.Strikeout; break;
                                case "underline":
                                    skin.Album.FontStyle = FontStyle.Underline; break;
                            }
                            break;
                        case "Wrap":
                            skin.Album.Wrap = Convert.ToBoolean(tmp.Replace("Wrap=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Trimming":
                            skin.Album.Trimming = tmp.Replace("Trimming=", "");
                            break;
                        case "VerticalAlignment":
                            skin.Album.VerticalAlignment = tmp.Replace("VerticalAlignment=", "");
                            break;
                        case "HorizontalAlignment":
                            skin.Album.HorizontalAlignment = tmp.Replace("HorizontalAlignment=", "");
                            break;
                        case "TextOffsetType1":
                            skin.Album.TextOffsetType1 = tmp.Replace("TextOffsetType1=", "");
                            break;
                        case "Color1":
                            skin.Album.Color1 = tmp.Replace("Color1=", "");
                            break;
                        case "TextOffset":
                            skin.Album.TextOffset = Convert.ToDouble(tmp.Replace("TextOffset=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "BlurFactor":
                            skin.Album.BlurFactor = Convert.ToDouble(tmp.Replace("BlurFactor=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "TextOffsetType2":
                            skin.Album.TextOffsetType2 = tmp.Replace("TextOffsetType2=", "");
                            break;
                        case "Color2":
                            skin.Album.Color2 = tmp.Replace("Color2=", "");
                            break;
                        case "Z-Order":
                            skin.Album.ZOrder = Convert.ToInt16(tmp.Replace("Z-Order=", ""));
                            break;
                    }
                }
                tmp = odczyt.ReadLine();
                Przełącznik();
            }
        }

        /// <summary>
        /// Same key set and parsing rules as ArtistReader, written into skin.Tracks.
        /// </summary>
        private void TracksReader()
        {
            tmp = odczyt.ReadLine();
            while (tmp != null)
            {
                if (tmp.Contains("="))
                {
                    switch (tmp.Substring(0, tmp.IndexOf("=")))
                    {
                        case "Margin":
                            skin.Tracks.Margin = Convert.ToDouble(tmp.Replace("Margin=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Align":
                            skin.Tracks.Align = tmp.Replace("Align=", "");
                            break;
                        case "Top":
                            skin.Tracks.Top = Convert.ToDouble(tmp.Replace("Top=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Width":
                            skin.Tracks.Width = Convert.ToDouble(tmp.Replace("Width=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Height":
                            skin.Tracks.Height = Convert.ToDouble(tmp.Replace("Height=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Opacity":
                            skin.Tracks.Opacity = Convert.ToDouble(tmp.Replace("Opacity=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "FontFamily":
                            skin.Tracks.FontFamily = tmp.Replace("FontFamily=", "");
                            break;
                        case "FontSize":
                            skin.Tracks.FontSize = Convert.ToDouble(tmp.Replace("FontSize=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "FontStyle":
                            string fStyle = tmp.Replace("FontStyle=", "");
                            switch (fStyle.ToLower())
                            {
                                case "bold":
                                    skin.Tracks.FontStyle = FontStyle.Bold; break;
                                case "italic":
                                    skin.Tracks.FontStyle = FontStyle.Italic; break;
                                case "regular":
                                    skin.Tracks.FontStyle = FontStyle.Regular; break;
                                case "strikeout":
                                    skin.Tracks.FontStyle = FontStyle.Strikeout; break;
                                case "underline":
                                    skin.Tracks.FontStyle = FontStyle.Underline; break;
                            }
                            break;
                        case "Wrap":
                            // Unlike the other readers, no separator swap happens here. This makes
                            // no difference for the True and False texts that Convert.ToBoolean
                            // accepts.
                            skin.Tracks.Wrap = Convert.ToBoolean(tmp.Replace("Wrap=", ""));
                            break;
                        case "Trimming":
                            skin.Tracks.Trimming = tmp.Replace("Trimming=", "");
                            break;
                        case "VerticalAlignment":
                            skin.Tracks.VerticalAlignment = tmp.Replace("VerticalAlignment=", "");
                            break;
                        case "HorizontalAlignment":
                            skin.Tracks.HorizontalAlignment = tmp.Replace("HorizontalAlignment=", "");
                            break;
                        case "TextOffsetType1":
                            skin.Tracks.TextOffsetType1 = tmp.Replace("TextOffsetType1=", "");
                            break;
                        case "Color1":
                            skin.Tracks.Color1 = tmp.Replace("Color1=", "");
                            break;
                        case "TextOffset":
                            skin.Tracks.TextOffset = Convert.ToDouble(tmp.Replace("TextOffset=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "BlurFactor":
                            skin.Tracks.BlurFactor = Convert.ToDouble(tmp.Replace("BlurFactor=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "TextOffsetType2":
                            skin.Tracks.TextOffsetType2 = tmp.Replace("TextOffsetType2=", "");
                            break;
                        case "Color2":
                            skin.Tracks.Color2 = tmp.Replace("Color2=", "");
                            break;
                        case "Z-Order":
                            skin.Tracks.ZOrder = Convert.ToInt16(tmp.Replace("Z-Order=", ""));
                            break;
                    }
                }
                tmp = odczyt.ReadLine();
                Przełącznik();
            }
        }

        /// <summary>
        /// Reads only the geometry, opacity, alignment and z-order keys of [Cover]. Any text-style
        /// keys in this section are ignored.
        /// </summary>
        private void Cover()
        {
            tmp = odczyt.ReadLine();
            while (tmp != null)
            {
                if (tmp.Contains("="))
                {
                    switch (tmp.Substring(0, tmp.IndexOf("=")))
                    {
                        case "Margin":
                            skin.Cover.Margin = Convert.ToDouble(tmp.Replace("Margin=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Top":
                            skin.Cover.Top = Convert.ToDouble(tmp.Replace("Top=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Width":
                            skin.Cover.Width = Convert.ToDouble(tmp.Replace("Width=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Height":
                            skin.Cover.Height = Convert.ToDouble(tmp.Replace("Height=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Opacity":
                            skin.Cover.Opacity = Convert.ToDouble(tmp.Replace("Opacity=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Z-Order":
                            skin.Cover.ZOrder = Convert.ToInt16(tmp.Replace("Z-Order=", ""));
                            break;
                        case "Align":
                            skin.Cover.Align = tmp.Replace("Align=", "");
                            break;
                    }
                }
                tmp = odczyt.ReadLine();
                Przełącznik();
            }
        }

        /// <summary>
        /// Reads the same geometry keys as Cover, into skin.Case. Case.png itself is not read here;
        /// it is loaded by path when drawing or saving.
        /// </summary>
        private void Case()
        {
            tmp = odczyt.ReadLine();
            while (tmp != null)
            {
                if (tmp.Contains("="))
                {
                    switch (tmp.Substring(0, tmp.IndexOf("=")))
                    {
                        case "Margin":
                            skin.Case.Margin = Convert.ToDouble(tmp.Replace("Margin=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Top":
                            skin.Case.Top = Convert.ToDouble(tmp.Replace("Top=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Width":
                            skin.Case.Width = Convert.ToDouble(tmp.Replace("Width=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Height":
                            skin.Case.Height = Convert.ToDouble(tmp.Replace("Height=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Opacity":
                            skin.Case.Opacity = Convert.ToDouble(tmp.Replace("Opacity=", "").Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));
                            break;
                        case "Z-Order":
                            skin.Case.ZOrder = Convert.ToInt16(tmp.Replace("Z-Order=", ""));
                            break;
                        case "Align":
                            skin.Case.Align = tmp.Replace("Align=", "");
                            break;
                    }
                }
                tmp = odczyt.ReadLine();
                Przełącznik();
            }
        }

        /// <summary>
        /// Reads [Info]. Width and Height must be whole numbers. They form the design size that
        /// PoprawParametry scales from and that the info box shows.
        /// </summary>
        private void Info()
        {
            tmp = odczyt.ReadLine();
            while (tmp != null)
            {
                if (tmp.Contains("="))
                {
                    switch (tmp.Substring(0, tmp.IndexOf("=")))
                    {
                        case "Author":
                            skin.Info.Author = tmp.Replace("Author=", "");
                            break;
                        case "Name":
                            skin.Info.SkinName = tmp.Replace("Name=", "");
                            break;
                        case "Description":
                            skin.Info.Description = tmp.Replace("Description=", "");
                            break;
                        case "Width":
                            skin.Info.Width = Convert.ToInt16(tmp.Replace("Width=", ""));
                            break;
                        case "Height":
                            skin.Info.Height = Convert.ToInt16(tmp.Replace("Height=", ""));
                            break;
                    }
                }
                tmp = odczyt.ReadLine();
                Przełącznik();
            }
        }

        /// <summary>
        /// Starts the section reader only when the whole line equals a known header, so case and
        /// spacing must match exactly. An unknown header does nothing, and its keys are applied by
        /// whichever reader is still running.
        /// </summary>
        private void Przełącznik()
        {
            if (tmp != null)
            {
                switch (tmp)
                {
                    case "[Info]":
                        Info();
                        break;
                    case "[Case]":
                        Case();
                        break;
                    case "[Cover]":
                        Cover();
                        break;
                    case "[Artist]":
                        ArtistReader();
                        break;
                    case "[Album]":
                        AlbumReader();
                        break;
                    case "[Tracks]":
                        TracksReader();
                        break;
                }
            }
        }

        #endregion

        #region PrzyciskowiZY

        /// <summary>
        /// Toggles live preview and refreshes the preview for the selected skin in the new mode,
        /// following the same two paths as ComboSkin_SelectedIndexChanged.
        /// </summary>
        private void PodglądNaŻywo_Click(object sender, EventArgs e)
        {
            // Checked is flipped by hand, since this menu item does not toggle itself in the code
            // shown.
            if (PrzyciskPodglądNaŻywo.Checked == true)
                PrzyciskPodglądNaŻywo.Checked = false;
            else if (PrzyciskPodglądNaŻywo.Checked == false)
                PrzyciskPodglądNaŻywo.Checked = true;
            string tmp = ComboSkin.SelectedItem.ToString();

            if (!PrzyciskPodglądNaŻywo.Checked)
            {
                if (System.IO.File.Exists(Program.ProgramPath + @"\Skin\" + tmp + @"\Preview.png"))
                {
                    Bitmap podgląd = new Bitmap(File.OpenRead(Program.ProgramPath + @"\Skin\" + tmp + @"\Preview.png"));
                    this.SkinPreview.Image = podgląd;
                }
                // Forces a garbage collection, so preview bitmaps that are no longer referenced
                // are reclaimed right after the switch back.
                System.GC.Collect();
            }
            else if (PrzyciskPodglądNaŻywo.Checked)
            {
                // As in the selection handler, GenerujPodgląd re-enables the combo box when it
                // finishes or fails.
                ComboSkin.Enabled = false;
                Size rozmiar = new Size(base.Bounds.Width, base.Bounds.Height);
                Size rozmiarPodglądu = new Size(SkinPreview.Width, SkinPreview.Height);
                Thread wątek = new Thread(delegate()
                {
                    GenerujPodgląd(tmp, rozmiar, rozmiarPodglądu);
                });
                wątek.Start();

            }
        }


        private void PrzyciskZamknij_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loads the selected Skin.ini without scaling and shows its [Info] values. A file without
        /// some Info keys shows the values left from an earlier load or from the defaults.
        /// </summary>
        private void PrzyciskInformacjaSkórki_Click(object sender, EventArgs e)
        {
            WczytajDaneSkórki(ComboSkin.SelectedItem.ToString(), false);
            // The resolution line joins the design size with an x, for example 240x320.
            MessageBox.Show(Language.SettingsSkins.Author + ": " + skin.Info.Author + "\n" +
                Language.SettingsSkins.SkinName + ": " + skin.Info.SkinName + "\n" +
                Language.SettingsSkins.Description + ": " + skin.Info.Description + "\n" +
                Language.SettingsSkins.SkinRes + " " + skin.Info.Width + "x" + skin.Info.Height, Language.SettingsSkins.SkinInfo);
        }

        #endregion

        #region Pomocnicze

        /// <summary>
        /// Scales every element by one integer factor: the screen's smaller side divided by the
        /// skin design's smaller side. Margins are recomputed by Helpers.Wycentrowanie from each
        /// element's alignment. The body works on the skin field directly, and callers pass that
        /// same field by ref.
        /// </summary>
        private void PoprawParametry(ref SKIN skóreczka, int szerokośćEkranu, int wysokośćEkranu)
        {
            // Integer division truncates. A design of 240 by 320 on a 480 by 640 screen gives 480
            // / 240 = 2, while on a 400-wide screen it gives 400 / 240 = 1. A design side of 0
            // throws DivideByZeroException.
            int mniejszaSzerokość = 0;
            if (skin.Info.Width > skin.Info.Height) mniejszaSzerokość = skin.Info.Height;
            else mniejszaSzerokość = skin.Info.Width;
            int mniejszyBokEkranu = 0;
            if (szerokośćEkranu > wysokośćEkranu) mniejszyBokEkranu = wysokośćEkranu;
            else mniejszyBokEkranu = szerokośćEkranu;
            //178 / 240
            int mnożnik = mniejszyBokEkranu / mniejszaSzerokość;
            // This global factor also sets the layer heights in the generated XML and the combo
            // height in the constructor, so it always reflects the most recent scaling.
            SlidingAlbums.mnożnikDPI = mnożnik;
            // Only Width, Height and Top are multiplied. Margin is recomputed from the alignment,
            // the design width, the screen width, the already-scaled width and the old margin.
            skin.Case.Width *= mnożnik;
            skin.Case.Height *= mnożnik;
            skin.Case.Top *= mnożnik;
            skin.Case.Margin = Helpers.Wycentrowanie(skin.Case.Align, skin.Info.Width, szerokośćEkranu, skin.Case.Width, skin.Case.Margin);
            skin.Cover.Width *= mnożnik;
            skin.Cover.Height *= mnożnik;
            skin.Cover.Top *= mnożnik;
            skin.Cover.Margin = Helpers.Wycentrowanie(skin.Cover.Align, skin.Info.Width, szerokośćEkranu, skin.Cover.Width, skin.Cover.Margin);
            // Text elements get the same treatment. FontSize, TextOffset and BlurFactor stay
            // unscaled.
            skin.Artist.Height *= mnożnik;
            skin.Artist.Top *= mnożnik;
            skin.Artist.Width *= mnożnik;
            skin.Artist.Margin = Helpers.Wycentrowanie(skin.Artist.Align, skin.Info.Width, szerokośćEkranu, skin.Artist.Width, skin.Artist.Margin);
            skin.Album.Height *= mnożnik;
            skin.Album.Top *= mnożnik;
            skin.Album.Width *= mnożnik;
            skin.Album.Margin = Helpers.Wycentrowanie(skin.Album.Align, skin.Info.Width, szerokośćEkranu, skin.Album.Width, skin.Album.Margin);
            skin.Tracks.Height *= mnożnik;
            skin.Tracks.Top *= mnożnik;
            skin.Tracks.Width *= mnożnik;
            skin.Tracks.Margin = Helpers.Wycentrowanie(skin.Tracks.Align, skin.Info.Width, szerokośćEkranu, skin.Tracks.Width, skin.Tracks.Margin);
        }

        /// <summary>
        /// Default values, applied once in the constructor. Any key a Skin.ini lacks keeps these
        /// values, unless an earlier load or scaling has already changed them.
        /// </summary>
        private void ZainicjalizujSkórki()
        {
            // By default, case is at the back, then cover, tracks and artist, with album painted
            // last.
            skin.Case.ZOrder = 0;
            skin.Cover.ZOrder = 1;
            skin.Tracks.ZOrder = 2;
            skin.Artist.ZOrder = 3;
            skin.Album.ZOrder = 4;
            // The default design size, 240 by 320, is the base that PoprawParametry divides by.
            skin.Info.Width = 240;
            skin.Info.Height = 320;
            skin.Info.Author = "";
            skin.Info.Description = "";
            skin.Info.SkinName = "";
            skin.Case.Width = 0;
            skin.Case.Height = 0;
            skin.Case.Margin = 0;
            skin.Case.Top = 0;
            skin.Case.Opacity = 0;
            skin.Case.Align = "Left";
            skin.Cover.Width = 0;
            skin.Cover.Height = 0;
            skin.Cover.Margin = 0;
            skin.Cover.Top = 0;
            skin.Cover.Opacity = 1;
            skin.Cover.Align = "Left";
            skin.Tracks.Margin = 20;
            skin.Tracks.Align = "Left";
            skin.Tracks.Top = 4;
            skin.Tracks.Width = 300;
            skin.Tracks.Height = 34;
            skin.Tracks.Opacity = 1;
            skin.Tracks.FontFamily = "Tahoma";
            skin.Tracks.FontSize = 8;
            skin.Tracks.FontStyle = FontStyle.Regular;
            skin.Tracks.Wrap = false;
            skin.Tracks.Trimming = "EllipsisCharacter";
            skin.Tracks.VerticalAlignment = "Top";
            skin.Tracks.HorizontalAlignment = "Left";
            skin.Tracks.TextOffsetType1 = "TextOffsetDropBottomRight";
            skin.Tracks.Color1 = "#00000000";
            skin.Tracks.TextOffset = 1;
            skin.Tracks.BlurFactor = 3;
            skin.Tracks.TextOffsetType2 = "TextOffsetNone";
            skin.Tracks.Color2 = "#FFFFFFFF";
            skin.Artist.Margin = 24;
            skin.Artist.Align = "Left";
            skin.Artist.Top = 5;
            skin.Artist.Width = 294;
            skin.Artist.Height = 50;
            skin.Artist.Opacity = 0.4;
            skin.Artist.FontFamily = "Tahoma";
            skin.Artist.FontSize = 20;
            skin.Artist.FontStyle = FontStyle.Regular;
            skin.Artist.Wrap = false;
            skin.Artist.Trimming = "EllipsisCharacter";
            skin.Artist.VerticalAlignment = "Middle";
            skin.Artist.HorizontalAlignment = "Right";
            skin.Artist.TextOffsetType1 = "TextOffsetDropBottomRight";
            skin.Artist.Color1 = "#00000000";
            skin.Artist.TextOffset = 1;
            skin.Artist.BlurFactor = 3;
            skin.Artist.TextOffsetType2 = "TextOffsetNone";
            skin.Artist.Color2 = "#FFFFFFFF";
            skin.Album.Margin = 32;
            skin.Album.Align = "Left";
            skin.Album.Top = 46;
            skin.Album.Width = 286;
            skin.Album.Height = 16;
            skin.Album.Opacity = 1;
            skin.Album.FontFamily = "Tahoma";
            skin.Album.FontSize = 8;
            skin.Album.FontStyle = FontStyle.Regular;
            skin.Album.Wrap = false;
            skin.Album.Trimming = "EllipsisCharacter";
            skin.Album.VerticalAlignment = "Middle";
            skin.Album.HorizontalAlignment = "Right";
            skin.Album.TextOffsetType1 = "TextOffsetDropBottomRight";
            skin.Album.Color1 = "#00000000";
            skin.Album.TextOffset = 1;
            skin.Album.BlurFactor = 3;
            skin.Album.TextOffsetType2 = "TextOffsetNone";
            skin.Album.Color2 = "#FFFFFFFF";

        }

        /// <summary>
        /// Replaces the designer's fixed texts with the localized strings from
        /// Language.SettingsSkins.
        /// </summary>
        private void ZastosujJęzyk()
        {
            this.Text = Language.SettingsSkins.Skins;
            menuItem1.Text = Language.SettingsSkins.Save;
            menuItem4.Text = Language.SettingsSkins.Close;
            menuItem2.Text = Language.SettingsSkins.More;
            menuItem5.Text = Language.SettingsSkins.SkinInfo;
            PrzyciskPodglądNaŻywo.Text = Language.SettingsSkins.LivePreview;
        }

        /// <summary>
        /// SKIN and its members are structs, so assignments such as skin.Case.Width = 10 change the
        /// form's field in place. A local copy of skin would be a separate value.
        /// </summary>
        private struct SKIN
        {
            public TEXT Album;
            public TEXT Artist;
            public TEXT Tracks;
            public GRAPHIC Case;
            public GRAPHIC Cover;
            public INFO Info;
        }

        /// <summary>
        /// Margin is written to XML as Left and recomputed from Align in PoprawParametry.
        /// </summary>
        private struct GRAPHIC
        {
            public double Width;
            public double Height;
            public double Margin;
            public double Top;
            public double Opacity;
            public string Align;
            /// <summary>
            /// The z-order decides drawing and writing order: lower values come first and end up
            /// behind higher ones.
            /// </summary>
            public int ZOrder;
        }

        /// <summary>
        /// Align only feeds Helpers.Wycentrowanie during scaling. The XML gets HorizontalAlignment
        /// and VerticalAlignment instead.
        /// </summary>
        private struct TEXT
        {
            public FontStyle FontStyle;
            public double Margin;
            public double Top;
            public double Width;
            public double Height;
            public double Opacity;
            public double FontSize;
            public double TextOffset;
            public double BlurFactor;
            public string FontFamily;
            public string Trimming;
            public string VerticalAlignment;
            public string HorizontalAlignment;
            public string TextOffsetType1;
            public string Color1;
            public string TextOffsetType2;
            public string Color2;
            public string Align;
            public bool Wrap;
            public int ZOrder;
        }

        /// <summary>
        /// Width and Height are the design size the skin was laid out for. Author, SkinName and
        /// Description are shown only in the skin info box.
        /// </summary>
        private struct INFO
        {
            public string Author;
            public string SkinName;
            public string Description;
            public int Width;
            public int Height;
        }

        #endregion
    }
}
