/*
 * Lets the user choose the player that the playlists are written for. The list holds the Players
 * of every loaded plugin and, when the check box is ticked, the names in Players.ListaOdtwarzaczy;
 * toggling the box rebuilds it. Save writes Player, PluginPlayer, Format and AdditionalPlayers
 * under HKCU Software\SlidingAlbums and closes the form. On Yes it then calls the open main
 * window's StworzenieList_Click to remake the lists.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using SlidingAlbums.Language;
using SlidingAlbums.Wtyczki;

namespace SlidingAlbums.Ustawienia
{
    /// <summary>
    /// Player settings: the players the plugins name and, with "Use additional players", those of
    /// Players.ini. Save stores the player and the playlist format that Create lists uses, and
    /// offers to make the lists anew.
    /// </summary>
    public class Odtwarzacz : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private Pluginy pluginy;
        /// <summary>
        /// The stored player name given by the caller, used to preselect the list; Save replaces it
        /// with the chosen name.
        /// </summary>
        private string odtwarzacz;

        public Odtwarzacz(string odtwarzacz)
        {
            InitializeComponent();
            this.odtwarzacz = odtwarzacz;
            pluginy = new Pluginy();
            DataSettings dane = new DataSettings();
            dane.ReadSettings();
            ZastosujJęzyk();
            // When this turns the box on, CheckStateChanged already fills the list, and the next
            // line fills it again.
            checkBox1.Checked = Convert.ToBoolean(dane.AdditionalPlayers);
            WczytajOdtwarzacze();
        }

        void ZastosujJęzyk()
        {
            Text = SettingsPlayer.Player;
            label1.Text = SettingsPlayer.Player;
            checkBox1.Text = SettingsPlayer.UseAdditionalPlayer;
            menuItem1.Text = SettingsPlayer.Save;
            menuItem2.Text = SettingsPlayer.Close;
        }

        /// <summary>
        /// Fills the list and selects the stored player if it is listed.
        /// </summary>
        void WczytajOdtwarzacze()
        {
            // The list is cleared first, so each rebuild on a toggle does not add the same players
            // twice.
            comboBox1.Items.Clear();
            foreach (IPlugin plugin in pluginy.plugins)
                comboBox1.Items.AddRange(plugin.Players);
            if (checkBox1.Checked)
            {
                Players.WczytajOdtwarzacze();
                foreach (Player p in Players.ListaOdtwarzaczy)
                    comboBox1.Items.Add(p.Name);
            }
            // A name that is not listed leaves nothing selected, and Save then returns without
            // writing anything.
            comboBox1.SelectedItem = odtwarzacz;
        }

        void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
            WczytajOdtwarzacze();
        }

        void menuItem2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A plugin's player is stored with PluginPlayer 1 and that plugin's Format, a Players.ini
        /// player with PluginPlayer 0 and its PlaylistFormat.
        /// </summary>
        void menuItem1_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedItem == null)
                return;
            odtwarzacz = comboBox1.SelectedItem.ToString();
            int pluginPlayer = 0;
            string format = "";
            foreach (IPlugin plugin in pluginy.plugins)
            {
                // Only the first plugin that lists the name sets the format. For example, if two
                // plugins both offer "X", the first one's Format is kept.
                if (pluginPlayer == 0 && Array.IndexOf(plugin.Players, odtwarzacz) >= 0)
                {
                    pluginPlayer = 1;
                    format = plugin.Format;
                }
            }
            if (pluginPlayer == 0)
            {
                // If several entries share the name, the last one's format is kept. With no match,
                // Format is stored as "".
                foreach (Player p in Players.ListaOdtwarzaczy)
                {
                    if (p.Name == odtwarzacz)
                        format = p.Format;
                }
            }
            RegistryKey rejestr = Registry.CurrentUser.OpenSubKey("Software\\SlidingAlbums", true);
            rejestr.SetValue("Player", odtwarzacz, RegistryValueKind.String);
            rejestr.SetValue("PluginPlayer", pluginPlayer, RegistryValueKind.DWord);
            rejestr.SetValue("Format", format, RegistryValueKind.String);
            // Stored as a DWORD, 1 or 0, which the constructor reads back with Convert.ToBoolean.
            rejestr.SetValue("AdditionalPlayers", checkBox1.Checked ? 1 : 0, RegistryValueKind.DWord);
            rejestr.Close();

            DialogResult odpowiedź = MessageBox.Show(SettingsPlayer.QuestionText, SettingsPlayer.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            // The form closes whatever the answer, before any lists are remade.
            Close();
            if (odpowiedź == DialogResult.Yes)
            {
                foreach (Form okno in Application.OpenForms)
                {
                    if (okno is SlidingAlbums)
                    {
                        ((SlidingAlbums)okno).StworzenieList_Click(this, EventArgs.Empty);
                        // Only the first main window found is asked to create the lists.
                        break;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.menuItem1.Text = "Zapisz";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.menuItem2.Text = "Zamknij";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 27);
            this.label1.Text = "Odtwarzacz";
            this.comboBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(4, 30);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(288, 30);
            this.comboBox1.TabIndex = 0;
            this.checkBox1.Location = new System.Drawing.Point(4, 70);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(288, 27);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "Użyj dodatkowych odtwarzaczy";
            this.checkBox1.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "Odtwarzacz";
            this.Text = "Odtwarzacz";
            this.ResumeLayout(false);
        }
    }
}
