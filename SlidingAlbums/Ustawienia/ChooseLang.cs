/*
 * Lets the user pick an interface language from the subfolders of Lang. The constructor fills the
 * combo box with the folder names and selects the saved one, which triggers the selection handler
 * when that name is found. Each selection loads that language file at once, so the form's own
 * texts and the preview panel show the new language; the panel is the wallpaper bitmap with the
 * folder's Flag.png and the translator line drawn on it. Save writes the chosen name to the
 * registry, while Close reloads the saved language to undo the preview.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using OpenNETCF.Drawing.Imaging;
using SlidingAlbums;
using SlidingAlbums.Language;

namespace SlidingAlbums.Ustawienia
{
	/// <summary>
	/// Language settings: the folders under Lang, the chosen one previewed on the panel; Save stores it.
	/// </summary>
	public class ChooseLang : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.PictureBox pictureBox1;
		
		/// <summary>
		/// Flag image created through SlidingAlbums.factory and drawn with its alpha channel; it is
		/// replaced on each panel redraw.
		/// </summary>
		private IImage ii2;
		private DataSettings data;
		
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
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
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
			// comboBox1
			// 
			this.comboBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBox1.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.comboBox1.Location = new System.Drawing.Point(0, 0);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(320, 28);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(320, 186);
			// 
			// ChooseLang
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(320, 186);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.pictureBox1);
			this.Menu = this.mainMenu1;
			this.Name = "ChooseLang";
			this.Text = "Język";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}
		
		public ChooseLang()
		{
			InitializeComponent();
			
			data = new DataSettings();
			data.ReadSettings();
			WczytajJęzyki();
			
			ZastosujJęzyk();
			
			// The wallpaper is shown first, and GenerujPanel then replaces it with a copy that
			// carries the flag and texts.
			pictureBox1.Image = SlidingAlbums.TapetaIPanel;
			GenerujPanel(SlidingAlbums.TapetaIPanel,data.Lang);
		}
		
		void ZastosujJęzyk ()
		{
			Text = SettingsLanguage.Language;
			
			menuItem1.Text = SettingsLanguage.Save;
			menuItem2.Text = SettingsLanguage.Close;
		}
		
		/// <summary>
		/// Draws onto a copy of b so the bitmap passed in stays unchanged. The texts come from
		/// SettingsLanguage, so LoadLang for the same language must run first, or the panel shows
		/// the previous language's names. Positions scale with mnożnikDPI.
		/// </summary>
		void GenerujPanel (System.Drawing.Bitmap b, string język)
		{
			Bitmap panel = new Bitmap(b);
			
			Graphics g = Graphics.FromImage(panel);
			
			if (File.Exists(Program.ProgramPath + "\\Lang\\" + język + "\\Flag.png"))
			{
				SlidingAlbums.factory.CreateImageFromFile (Program.ProgramPath + "\\Lang\\" + język + "\\Flag.png",out ii2);
				GraphicsExtension.DrawImageAlphaChannel(g, ii2, 0, SlidingAlbums.offsetPanelu + (8 * SlidingAlbums.mnożnikDPI), 114* SlidingAlbums.mnożnikDPI , 59* SlidingAlbums.mnożnikDPI+2);
			}

			System.Drawing.SolidBrush pędzel = new System.Drawing.SolidBrush(System.Drawing.Color.WhiteSmoke);
			
			System.Drawing.FontFamily fonty = System.Drawing.FontFamily.GenericSerif;
			
			System.Drawing.Font czcionka2 = new System.Drawing.Font(fonty,8,System.Drawing.FontStyle.Bold);
			System.Drawing.Font czcionka = new System.Drawing.Font(fonty,12,System.Drawing.FontStyle.Bold);
			
			g.DrawString(SettingsLanguage.Lang, czcionka, pędzel,Bounds.Width /2 - 30, SlidingAlbums.offsetPanelu + (16* SlidingAlbums.mnożnikDPI));
			g.DrawString(SettingsLanguage.Translator + ": " + SettingsLanguage.Author, czcionka2, pędzel,Bounds.Width /2-100, SlidingAlbums.offsetPanelu +  SlidingAlbums.mnożnikDPI*36);
			
			g.Dispose ();
			pędzel.Dispose ();
			czcionka.Dispose ();
			czcionka2.Dispose ();
			// Disposes the previous panel but never b, which is passed in again on every redraw.
			if (pictureBox1.Image != null && pictureBox1.Image != b)
				pictureBox1.Image.Dispose ();
			pictureBox1.Image= panel;
		}
		
		void WczytajJęzyki()
		{
			string [] foldery = Directory.GetDirectories (Program.ProgramPath + "\\Lang");
			
			foreach (string folder in foldery)
				comboBox1.Items.Add (Path.GetFileName (folder));
			
			// Selects by folder name; if the saved name has no folder, nothing is selected and no
			// language is loaded here.
			comboBox1.SelectedItem =data.Lang;
		}
	
		void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			Language.Language.LoadLang (comboBox1.SelectedItem.ToString ());
			ZastosujJęzyk();
			GenerujPanel(SlidingAlbums.TapetaIPanel, comboBox1.SelectedItem.ToString ());
		}
		
		void menuItem2_Click(object sender, EventArgs e)
		{
			// Reloads the saved language so that a language previewed from the combo box does not
			// stay active after closing without saving.
			Language.Language.LoadLang (data.Lang);
			Close ();
		}
		
		void menuItem1_Click(object sender, EventArgs e)
		{
			RegistryKey rejestr;
			rejestr = Registry.CurrentUser.OpenSubKey("Software\\SlidingAlbums",true);
			
			// Stores the selected folder name as the Lang value; the texts for it are already
			// loaded by the last selection.
			rejestr.SetValue("Lang", comboBox1.Text.ToString ());
			
			rejestr.Close ();

			Close ();
		}
	}
}
