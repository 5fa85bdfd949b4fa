/*
 * Runs the full-screen main window. At start it makes sure its registry key exists, may start a
 * background update check, builds the background picture from wallpaper, panel strip and logo, and
 * reports the result of an installed update recorded in update.slid. Menu commands open settings
 * dialogs or start worker threads that build playlists or refresh the database, and the two top
 * menus stay disabled while a worker runs. When the static BazaUaktualniona event is raised,
 * WłączMenu returns to the UI thread to re-enable the menus, show three fade frames from
 * PanelAddons and draw the logo again over the stored TapetaIPanel bitmap.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SlidingAlbums.Ustawienia;
using System.Threading;
using System.IO;
using System.Reflection;

namespace SlidingAlbums
{
    public class SlidingAlbums : Form
    {
        public string str = "";
        /// <summary>
        /// Static handle to the Tło picture box, set in the constructor, so Zanikanie and other
        /// code can swap the displayed image without a form reference.
        /// </summary>
        public static PictureBox TłoP = null;
        public static MenuItem menuPrawe = null;
        public static MenuItem menuLewe = null;
        /// <summary>
        /// One imaging factory is shared by every image load in this window.
        /// </summary>
        public static OpenNETCF.Drawing.Imaging.ImagingFactory factory = new OpenNETCF.Drawing.Imaging.ImagingFactoryClass();
        /// <summary>
        /// TapetaIPanel holds the wallpaper plus panel strip without the logo, and LogoProgramu
        /// copies it to redraw the logo.
        /// </summary>
        public static Bitmap bitmap, TapetaIPanel;
        public static bool WłączyćMenu = false;
        public static string StatusPanelu;
        /// <summary>
        /// Set to 1 normally and to 2 at 192 DPI; pixel sizes such as the 240 by 100 logo and the
        /// 82-high panel are multiplied by it.
        /// </summary>
        public static int mnożnikDPI;
        /// <summary>
        /// -1 marks the wallpaper size as not yet measured, and OdświeżTło measures it only while
        /// both are -1.
        /// </summary>
        public static int TapetaW = -1, TapetaH = -1;
        /// <summary>
        /// offsetPanelu is the top edge of the panel strip; offset is the vertical shift applied to
        /// the wallpaper.
        /// </summary>
        public static int progressInt = 0, progresspoprzedni = 0, offsetPanelu = 0, offset = 0;
        private OpenNETCF.Drawing.Imaging.IImage ii, img;

        public static int TotalAlbums = -1;
        public static int ActualAlbum = -1;

        public static bool zatrzymajTimer = false;

        public PanelAddons panelAddons;

        public delegate void BazaUaktualnionaD();
        public delegate void WłączMenu2D();
        public delegate bool WłączMenuD(bool ustaw_stan);
        public delegate void LogoProgramuD();
        public delegate void ZanikanieD(int runda);
        /// <summary>
        /// Raised through BazaUaktualnionaV; each constructed window subscribes its WłączMenu.
        /// </summary>
        public static event BazaUaktualnionaD BazaUaktualniona;





        public SlidingAlbums()
        {


            // Opened writable so that, when it is missing, it can be created under HKCU\Software
            // before settings are read.
            Microsoft.Win32.RegistryKey Klucz = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\SlidingAlbums", true);

            if (Klucz == null)
            {

                Klucz = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software", true);
                Klucz.CreateSubKey("SlidingAlbums").Close();

            }

            Klucz.Close();

            DataSettings Ds = new DataSettings();
            Ds.ReadSettings();

            // Subscribed here, before any menu command can start a worker thread.
            BazaUaktualniona += new BazaUaktualnionaD(WłączMenu);

            if (Ds.CheckUpdates == 1)
            {

                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();


                String nazwaProgramu = assembly.GetName().ToString().Substring(0, assembly.GetName().ToString().IndexOf(','));
                String wersja = assembly.GetName().Version.ToString();
                String Rodzaj = "Stabilna";


                if (Ds.TestingVersions == 1)
                {
                    Rodzaj = "Testowa";
                }

                String[] language = { Language.Updater.Avalible, Language.Updater.Update, Language.Updater.NoNewVersion, Language.Updater.ServerError, Language.Updater.UnknownError, Language.Updater.UpdateError };


                // Runs on its own thread so the window opens without waiting for the server; the
                // true argument differs from the manual menu check, which passes false.
                Thread th = new Thread(new ThreadStart(() => { Updater.Aktualizuj(nazwaProgramu, wersja, Rodzaj, Program.ProgramPath, true, language); }));
                th.Start();
            }
            InitializeComponent();
            Bounds = Screen.PrimaryScreen.WorkingArea; // host: a maximized form has this size before it is shown

            // CurrentAutoScaleDimensions.Height is the device DPI, and only exactly 192 doubles
            // the multiplier; 96 or 131 both give 1.
            if (this.CurrentAutoScaleDimensions.Height != 192)
            {
                mnożnikDPI = 1;
            }
            else
            {
                mnożnikDPI = 2;
            }

            // Published before OdświeżTło and before any worker can run, so static callers reach
            // the live picture box.
            TłoP = Tło;

            ZastosujJęzyk();
            OdświeżTło();

            // The first line of update.slid is the version the update installed; the lines after
            // it form sections headed by a bracketed language name.
            if (System.IO.File.Exists(Program.ProgramPath + @"\update.slid"))
            {

                // Read with the device's default code page.
                StreamReader sr = new StreamReader(Program.ProgramPath + @"\update.slid", Encoding.Default);

                string wersjaupdatu = sr.ReadLine();

                String tresc = "";
                String nagłówek = null;


                // Keeps looping while lines remain or while a header, already read by an inner
                // loop, is still waiting; that header is processed next without reading a new
                // line.
                while (!sr.EndOfStream || nagłówek != null)
                {
                    String linia = nagłówek ?? sr.ReadLine();
                    nagłówek = null;
                    // Lines from the configured language's section and from the [English] section
                    // are both appended in file order, each preceded by CRLF. Any line containing
                    // '[' ends a section.
                    if (linia == "[" + Ds.Lang + "]")
                    {
                        while (!sr.EndOfStream)
                        {
                            String linia2 = sr.ReadLine();
                            if (linia2.Contains("["))
                            {
                                nagłówek = linia2;
                                break;
                            }
                            else
                            {
                                tresc += ("\r\n" + linia2);
                            }
                        }
                    }
                    else if (linia == "[English]")
                    {
                        while (!sr.EndOfStream)
                        {
                            String linia3 = sr.ReadLine();
                            if (linia3.Contains("["))
                            {
                                nagłówek = linia3;
                                break;
                            }
                            else
                            {
                                tresc += ("\r\n" + linia3);
                            }
                        }
                    }

                }

                sr.Close();

                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                string wersja = assembly.GetName().Version.ToString();


                // Equal versions mean the running build is the installed update, so success and
                // the changelog are shown; otherwise the message names the version the file
                // expected.
                if (wersjaupdatu == wersja)
                {

                    MessageBox.Show(Language.MainWindow.SuccessfullUpdate + " " + wersja);

                    Changelog log = new Changelog(tresc);
                    log.ShowDialog();

                }
                else
                {
                    MessageBox.Show(Language.MainWindow.UnSuccessfullUpdate + " " + wersjaupdatu);
                }

                // Deleted in both cases so the report appears only once; update.slidaddon is
                // removed along with it if present.
                File.Delete(Program.ProgramPath + @"\update.slid");

                if (File.Exists(Program.ProgramPath + @"\update.slidaddon"))
                {
                    File.Delete(Program.ProgramPath + @"\update.slidaddon");
                }

            }

        }


        /// <summary>
        /// Replaces the designer texts with strings from Language, and runs again after the
        /// language dialog closes.
        /// </summary>
        private void ZastosujJęzyk()
        {

            menuItem13.Text = Language.SettingsPlayer.Player;
            menuItem14.Text = Language.SettingsSkins.Skins;
            menuItem15.Text = Language.SettingsOther.OtherSettings;
            menuItem10.Text = Language.About_.About;
            menuItem6.Text = Language.MainWindow.CreateLists;
            menuItem7.Text = Language.MainWindow.More;
            menuItem9.Text = Language.MainWindow.Close;
            menuItem11.Text = Language.MainWindow.Settings;
            menuItem16.Text = Language.MainWindow.UpdateDB;
            menuItem8.Text = Language.MainWindow.CheckUpdate;
            menuItem17.Text = Language.SettingsLanguage.Language;

        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        private void menuItem4_Click(object sender, EventArgs e)
        {
            About ab = new About();
            ab.Show();
        }


        /// <summary>
        /// The Pluginy constructor loads the plugin DLLs here on the UI thread; only Działaj runs
        /// on the worker.
        /// </summary>
        internal void StworzenieList_Click(object sender, EventArgs e)
        {
            Thread Wątek = null;
            // Created before the worker starts so that Zanikanie can use it once BazaUaktualniona
            // fires.
            panelAddons = new PanelAddons(Bounds.Width, Bounds.Height);
            Wtyczki.Pluginy pluginy = new Wtyczki.Pluginy();

            pluginy.Height = this.Bounds.Height;
            pluginy.Width = this.Bounds.Width;
            DataSettings dane = new DataSettings();
            dane.ReadSettings();

            // With PluginPlayer 0 the path comes from the Players list, and the loop keeps the
            // last player whose Name matches. Otherwise a loaded plugin maps the player name to
            // its path.
            if (dane.PluginPlayer == 0)
            {
                Players.WczytajOdtwarzacze();

                foreach (Player p in Players.ListaOdtwarzaczy)
                {
                    if (p.Name == dane.Player)
                    {
                        ThreadStart threadStart = new ThreadStart(delegate
                        {
                            // false and true ask for all lists, not only playlists, and for
                            // existing pages to be removed first.
                            pluginy.Działaj(p.Path, dane.Format, false, true);
                        });
                        Wątek = new System.Threading.Thread(threadStart);

                    }
                }

            }
            else
            {
                ThreadStart threadStart = new ThreadStart(delegate { pluginy.Działaj(pluginy.plugins.FindPlayerPath(dane.Player), dane.Format, false, true); });
                Wątek = new System.Threading.Thread(threadStart);

            }
            // Wątek stays null when no player matches the configured name; then nothing is built.
            if (Wątek == null)
                return;
            Wątek.Start();

            // Stays disabled until BazaUaktualniona reaches WłączMenu2.
            menuItem6.Enabled = false;
            menuItem7.Enabled = false;





        }
        private void OknoAbout_Click(object sender, EventArgs e)
        {
            About ab = new About();
            ab.Show();
            GC.Collect();
        }
        private void ZamknięcieProgramu_Click(object sender, EventArgs e)
        {

            System.Windows.Forms.Application.Exit();

        }
        private void ZmianaUstawieńOdtwarzacza_Click(object sender, EventArgs e)
        {
            DataSettings dane = new DataSettings();
            dane.ReadSettings();
            Ustawienia.Odtwarzacz sp = new Ustawienia.Odtwarzacz(dane.Player);

            sp.Show();
            GC.Collect();
        }
        /// <summary>
        /// Invoked on the UI thread by WłączMenu after the fade frames; it draws on a copy so
        /// TapetaIPanel stays logo-free for later calls.
        /// </summary>
        public void LogoProgramu()
        {


            Bitmap TapetaTło = new Bitmap(TapetaIPanel);
            Graphics OknoTła = Graphics.FromImage(TapetaTło);

            factory.CreateImageFromFile(Program.ProgramPath + @"\Images\Logo2.png", out ii);
            // Centres the logo when it fits: a width of 480 at multiplier 1 gives (480 - 240) / 2
            // = 120. A narrower screen keeps the negative difference unhalved, so 200 gives -40.
            int logoX = Bounds.Width - (240 * mnożnikDPI);
            if (logoX > 0)
            {
                logoX = logoX / 2;
            }
            OknoTła.DrawImageAlphaChannel(ii, logoX, offsetPanelu - 10, 240 * mnożnikDPI, 100 * mnożnikDPI);

            OknoTła.Dispose();
            // The previous image is disposed unless it is the shared TapetaIPanel, which later
            // redraws still need.
            if (Tło.Image != TapetaIPanel) Tło.Image.Dispose();
            Tło.Image = TapetaTło;
            TapetaTło = null;
        }


        /// <summary>
        /// Builds two bitmaps from current settings: the displayed one with wallpaper, panel and
        /// logo, and TapetaIPanel with wallpaper and panel only.
        /// </summary>
        private void OdświeżTło()
        {
            DataSettings dane = new DataSettings();
            dane.ReadSettings();
            bitmap = new Bitmap(Bounds.Width, Bounds.Height);
            Graphics OknoTła = Graphics.FromImage(bitmap);

            try
            {
                factory.CreateImageFromFile(dane.Wallpaper, out ii);

                // The wallpaper is measured once, and only then is offset set to -26 when the
                // wallpaper is taller than the window.
                if (TapetaH == -1 & TapetaW == -1)
                {
                    Bitmap mapaBitowa = new Bitmap(File.OpenRead(dane.Wallpaper));
                    TapetaW = mapaBitowa.Width;
                    TapetaH = mapaBitowa.Height;
                    if (mapaBitowa.Height > Bounds.Height)
                    {
                        offset = -26;
                    }

                    mapaBitowa.Dispose();
                    mapaBitowa = null;
                }

                OknoTła.DrawImageAlphaChannel(ii, 0, offset);

                // The panel file name embeds ZaokrąglijSzerokośćPanelu of this rounded width, and
                // a panel image is loaded only when that file exists.
                int rozdzialkT = Helpers.ZaokrąglijRozdziałkę(Tło.Width);

                if (File.Exists(Program.ProgramPath + @"\Images\panel" + Helpers.ZaokrąglijSzerokośćPanelu(rozdzialkT) + ".png"))
                {
                    factory.CreateImageFromFile(Program.ProgramPath + @"\Images\panel" + Helpers.ZaokrąglijSzerokośćPanelu(rozdzialkT) + ".png", out ii);
                }
                // At a height of 320 and multiplier 1, the strip starts at 160 - 21 = 139 and is
                // 82 high, with the logo drawn 10 pixels above it.
                offsetPanelu = Bounds.Height / 2 - (21 * mnożnikDPI);
                OknoTła.DrawImageAlphaChannel(ii, 0, offsetPanelu, rozdzialkT, 82 * mnożnikDPI);

                factory.CreateImageFromFile(Program.ProgramPath + @"\Images\Logo2.png", out ii);

                int logoX = Bounds.Width - (240 * mnożnikDPI);
                if (logoX > 0)
                {
                    logoX = logoX / 2;
                }
                OknoTła.DrawImageAlphaChannel(ii, logoX, offsetPanelu - 10, 240 * mnożnikDPI, 100 * mnożnikDPI);

                //TapetaIPanel
                Bitmap TapetaTło = new Bitmap(Bounds.Width, Bounds.Height);
                Graphics OknoTła2 = Graphics.FromImage(TapetaTło);

                // The wallpaper is loaded again into img so the second bitmap is composed
                // independently of ii.
                factory.CreateImageFromFile(dane.Wallpaper, out img);
                OknoTła2.DrawImageAlphaChannel(img, 0, offset);

                if (File.Exists(Program.ProgramPath + @"\Images\panel" + Helpers.ZaokrąglijSzerokośćPanelu(rozdzialkT) + ".png"))
                {
                    factory.CreateImageFromFile(Program.ProgramPath + @"\Images\panel" + Helpers.ZaokrąglijSzerokośćPanelu(rozdzialkT) + ".png", out img);
                }
                OknoTła2.DrawImageAlphaChannel(img, 0, offsetPanelu, rozdzialkT, 82 * mnożnikDPI);

                OknoTła2.Dispose();
                TapetaIPanel = TapetaTło;
                TapetaTło = null;


                OknoTła.Dispose();

            }
            catch
            {
                // Any failure while loading or drawing is swallowed: the bitmap is still shown
                // with whatever was drawn before the failure, and TapetaIPanel keeps its earlier
                // value.
                OknoTła.Dispose();
            }

            Tło.Image = bitmap;
            bitmap = null;
        }
        /// <summary>
        /// The background is rebuilt after the skin dialog closes so the chosen skin appears at
        /// once.
        /// </summary>
        private void menuItem14_Click(object sender, EventArgs e)
        {
            Ustawienia.Skórki skóra = new Ustawienia.Skórki(Bounds.Width, Bounds.Height);
            skóra.ShowDialog();
            skóra.Dispose();
            OdświeżTło();
            GC.Collect();
        }

        private void menuItem15_Click(object sender, EventArgs e)
        {
            OpcjeOgólne ogólne = new Ustawienia.OpcjeOgólne();
            ogólne.ShowDialog();
            ogólne.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Runs the same check as the constructor, but synchronously on the UI thread and with
        /// false as the flag.
        /// </summary>
        private void menuItem8_Click_1(object sender, EventArgs e)
        {

            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();


            String nazwaProgramu = assembly.GetName().ToString().Substring(0, assembly.GetName().ToString().IndexOf(','));
            String wersja = assembly.GetName().Version.ToString();
            DataSettings dane = new DataSettings();
            dane.ReadSettings();
            String Rodzaj = "Stabilna";


            if (dane.TestingVersions == 1)
            {
                Rodzaj = "Testowa";
            }

            String[] language = { Language.Updater.Avalible, Language.Updater.Update, Language.Updater.NoNewVersion, Language.Updater.ServerError, Language.Updater.UnknownError, Language.Updater.UpdateError };


            Updater.Aktualizuj(nazwaProgramu, wersja, Rodzaj, Program.ProgramPath, false, language);

            GC.Collect();
        }

        /// <summary>
        /// Runs on whichever thread raised BazaUaktualniona, so each UI step goes through Invoke.
        /// The order is: enable the menus, show fade rounds 0, 1 and 2 with 100 ms sleeps between
        /// them on the calling thread, then redraw the logo.
        /// </summary>
        private void WłączMenu()
        {
            WłączMenu2D w = new WłączMenu2D(WłączMenu2);
            this.Invoke(w);
            ZanikanieD k = new ZanikanieD(Zanikanie);
            for (int i = 0; i < 3; i++)
            {
                this.Invoke(k, new object[] { i });
                Thread.Sleep(100);
            }

            LogoProgramuD l = new LogoProgramuD(LogoProgramu);

            this.Invoke(l);



        }
        public void WłączMenu2()
        {
            menuItem6.Enabled = true;
            menuItem7.Enabled = true;
        }

        /// <summary>
        /// Relies on panelAddons, which both worker-starting handlers assign before starting their
        /// threads.
        /// </summary>
        public void Zanikanie(int runda)
        {
            TłoP.Image = panelAddons.Zanikanie(runda);
        }

        /// <summary>
        /// Mirrors list creation: a fresh PanelAddons for the fade, the refresh on its own thread,
        /// and the menus disabled until the event fires.
        /// </summary>
        private void menuItem16_Click_2(object sender, EventArgs e)
        {
            panelAddons = new PanelAddons(Bounds.Width, Bounds.Height);

            Thread Wątek = new System.Threading.Thread(new ThreadStart(() =>
            {
                SlidingPanel.OdświeżBazę();
            }
            ));
            Wątek.Start();
            menuItem6.Enabled = false;
            menuItem7.Enabled = false;


        }

        /// <summary>
        /// Raising a C# event with no subscribers throws NullReferenceException; the constructor
        /// adds one handler per window created.
        /// </summary>
        public static void BazaUaktualnionaV()
        {
            BazaUaktualniona();
        }

        /// <summary>
        /// Menu texts are re-applied after the dialog so a new language shows immediately.
        /// </summary>
        private void menuItem17_Click(object sender, EventArgs e)
        {
            ChooseLang lang = new Ustawienia.ChooseLang();

            lang.ShowDialog();
            lang.Dispose();
            ZastosujJęzyk();
            GC.Collect();
        }
        #region WygenerowaneKody

        private System.ComponentModel.IContainer components = null;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem4;
        private MenuItem menuItem3;
        private MenuItem menuItem5;
        private MainMenu mainMenu1;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem menuItem9;
        private MenuItem menuItem10;
        private MenuItem menuItem11;
        private MenuItem menuItem13;
        private MenuItem menuItem14;
        private MenuItem menuItem15;
        private MenuItem menuItem8;
        private MenuItem menuItem16;
        private MenuItem menuItem17;
        /// <summary>
        /// Anchored on all four sides, so it follows the window when Bounds is set to the working
        /// area.
        /// </summary>
        public PictureBox Tło;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the two top-level items of mainMenu1 hold the submenus. ZastosujJęzyk
        /// later overwrites these texts, and the form opens maximized.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.Tło = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Stwórz listy";
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.menuItem4);
            this.menuItem2.MenuItems.Add(this.menuItem5);
            this.menuItem2.MenuItems.Add(this.menuItem3);
            this.menuItem2.Text = "Więcej";
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "O programie";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Zamknij";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem6);
            this.mainMenu1.MenuItems.Add(this.menuItem7);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "Create lists";
            this.menuItem6.Click += new System.EventHandler(this.StworzenieList_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.MenuItems.Add(this.menuItem10);
            this.menuItem7.MenuItems.Add(this.menuItem8);
            this.menuItem7.MenuItems.Add(this.menuItem16);
            this.menuItem7.MenuItems.Add(this.menuItem11);
            this.menuItem7.MenuItems.Add(this.menuItem9);
            this.menuItem7.Text = "More";
            // 
            // menuItem10
            // 
            this.menuItem10.Text = "About";
            this.menuItem10.Click += new System.EventHandler(this.OknoAbout_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Text = "Sprawdź aktualizację";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click_1);
            // 
            // menuItem16
            // 
            this.menuItem16.Text = "Update Database";
            this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click_2);
            // 
            // menuItem11
            // 
            this.menuItem11.MenuItems.Add(this.menuItem14);
            this.menuItem11.MenuItems.Add(this.menuItem13);
            this.menuItem11.MenuItems.Add(this.menuItem17);
            this.menuItem11.MenuItems.Add(this.menuItem15);
            this.menuItem11.Text = "Ustawienia";
            // 
            // menuItem14
            // 
            this.menuItem14.Text = "Skórka";
            this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Text = "Odtwarzacz";
            this.menuItem13.Click += new System.EventHandler(this.ZmianaUstawieńOdtwarzacza_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Text = "Język";
            this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Text = "Ogólne";
            this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "Close";
            this.menuItem9.Click += new System.EventHandler(this.ZamknięcieProgramu_Click);
            // 
            // Tło
            // 
            this.Tło.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Tło.Location = new System.Drawing.Point(0, 0);
            this.Tło.Name = "Tło";
            this.Tło.Size = new System.Drawing.Size(176, 180);
            // 
            // SlidingAlbums
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.Tło);
            this.Menu = this.mainMenu1;
            this.Name = "SlidingAlbums";
            this.Text = "SlidingAlbums";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

        #endregion

    }
}
