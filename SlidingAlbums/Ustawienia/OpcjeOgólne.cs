/*
 * Form for general options: sort order, music folder and two update check boxes. The constructor
 * fills the controls from DataSettings and only then sets uruchomiono, so the testing-versions
 * warning appears only for user clicks. Save tidies the path and writes all four values to the
 * registry, closing only if the folder exists; otherwise it shows the WrongPath text and stays
 * open.
 */
#region Using directives

using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using SlidingAlbums.Language;

#endregion

namespace SlidingAlbums.Ustawienia
{
	public class OpcjeOgólne : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.MainMenu mainMenu1;

		public System.Windows.Forms.ComboBox ComboSortowanie;
		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;

		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private CheckBox checkBox1;
		private CheckBox CheckTesting;
		
		/// <summary>
		/// False while the constructor sets the initial values; guards
		/// CheckTesting_CheckStateChanged.
		/// </summary>
		private bool uruchomiono = false;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.ComboSortowanie = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.CheckTesting = new System.Windows.Forms.CheckBox();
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
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Zamknij";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // ComboSortowanie
            // 
            this.ComboSortowanie.Items.Add("wg Wykonawcy");
            this.ComboSortowanie.Items.Add("wg Albumu");
            this.ComboSortowanie.Location = new System.Drawing.Point(119, 0);
            this.ComboSortowanie.Name = "ComboSortowanie";
            this.ComboSortowanie.Size = new System.Drawing.Size(173, 30);
            this.ComboSortowanie.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(119, 27);
            this.label6.Text = "Sort:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(119, 40);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(173, 30);
            this.textBox1.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 27);
            this.label1.Text = "Music path:";
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(4, 76);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(288, 27);
            this.checkBox1.TabIndex = 14;
            this.checkBox1.Text = "Check updates at startup";
            // 
            // CheckTesting
            // 
            this.CheckTesting.Location = new System.Drawing.Point(5, 112);
            this.CheckTesting.Name = "CheckTesting";
            this.CheckTesting.Size = new System.Drawing.Size(287, 27);
            this.CheckTesting.TabIndex = 17;
            this.CheckTesting.Text = "Check for testing versions";
            this.CheckTesting.CheckStateChanged += new System.EventHandler(this.CheckTesting_CheckStateChanged);
            // 
            // OpcjeOgólne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Controls.Add(this.CheckTesting);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.ComboSortowanie);
            this.Controls.Add(this.label6);
            this.Menu = this.mainMenu1;
            this.Name = "OpcjeOgólne";
            this.Text = "Opcje ogólne";
            this.ResumeLayout(false);
        }
		
		public OpcjeOgólne()
		{
			this.InitializeComponent();
			
			DataSettings dane = new DataSettings ();
			dane.ReadSettings ();
			
			ZastosujJęzyk();
			
			// The index follows the item order, 0 by artist and 1 by album, the same value Save
			// writes as Sort.
			ComboSortowanie.SelectedIndex = dane.Sort;
			textBox1.Text = dane.MusicPath;
			checkBox1.Checked=Convert.ToBoolean (dane.CheckUpdates);
			CheckTesting.Checked = Convert.ToBoolean(dane.TestingVersions);
			
			uruchomiono = true;
		}
		
		void ZastosujJęzyk ()
		{
			// Replaces the items in place, so their indices stay aligned with the stored Sort
			// value.
			ComboSortowanie.Items[0] = SettingsOther.SortByArtist;
			ComboSortowanie.Items[1] = SettingsOther.SortByAlbum;
			
			label6.Text = SettingsOther.Sorting;
			label1.Text = SettingsOther.MusicPath;
			checkBox1.Text = SettingsOther.UpdateAtStartup;
			CheckTesting.Text = SettingsOther.TestingVersions;
			
			Text = SettingsOther.OtherSettings;
			menuItem1.Text = SettingsOther.Save;
			menuItem2.Text = SettingsOther.Close;
		}
		
		void menuItem2_Click(object sender, EventArgs e)
		{
			Close ();
		}
		
		void menuItem1_Click(object sender, EventArgs e)
		{
			string path = textBox1.Text;
			
			// Path tidy-up: every double backslash is removed, then one leading and one trailing
			// backslash; e.g. "\Storage Card\Music\" becomes "Storage Card\Music".
			if (path.Contains ("\\\\"))
				path = path.Replace ("\\\\", "");
			
			if (path.IndexOf ("\\") == 0)
				path = path.Remove (path.IndexOf ("\\"),1);
			
			if (path.EndsWith ("\\"))
				path = path.Remove (path.LastIndexOf ("\\"),1);
			
			// Check boxes are stored as DWORD 1 or 0, which the constructor reads back with
			// Convert.ToBoolean.
			int c = 0;
			
			if (checkBox1.Checked)
				c = 1;
			
			int n = 0;
			
			if (CheckTesting.Checked)
				n = 1;
			
			if (Directory.Exists(path.Replace('\\', Path.DirectorySeparatorChar)))
			{
				RegistryKey rejestr;
				// The key must already exist, since OpenSubKey returns null for a missing key.
				rejestr = Registry.CurrentUser.OpenSubKey("Software\\SlidingAlbums",true);
				rejestr.SetValue("Sort", ComboSortowanie.SelectedIndex, RegistryValueKind.DWord);
				rejestr.SetValue("MusicPath",path,RegistryValueKind.String);
				rejestr.SetValue("Updates",c,RegistryValueKind.DWord);
				rejestr.SetValue("TestingVersions",n,RegistryValueKind.DWord);
				rejestr.Close ();
				
				Close ();
			}
			else
				MessageBox.Show(SettingsOther.WrongPath);
		}

		void CheckTesting_CheckStateChanged(object sender, EventArgs e)
		{
			if (CheckTesting.Checked  && uruchomiono ) {
				
				MessageBox.Show (SettingsOther.WarningText, SettingsOther.Warning);
				
			}
		}
	}
}
