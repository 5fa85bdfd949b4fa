/*
 * Shows the given text read-only in a box that fills the maximized window and scrolls vertically.
 * The single menu item, labelled from MainWindow.Close, closes the window.
 */
using System;
using System.Windows.Forms;

namespace SlidingAlbums
{
    /// <summary>
    /// Shows the changelog of an installed update; Close closes it.
    /// </summary>
    public class Changelog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private TextBox textBox1;

        public Changelog(string tekst)
        {
            InitializeComponent();
            // Only leading CR and LF characters are removed, so "\r\n\r\nFixes" starts at the top
            // as "Fixes". A null text would throw here.
            textBox1.Text = tekst.TrimStart('\r', '\n');
            menuItem1.Text = Language.MainWindow.Close;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.menuItem1.Text = "Close";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 180);
            this.Controls.Add(this.textBox1);
            this.Menu = this.mainMenu1;
            this.Name = "Changelog";
            this.Text = "Changelog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
    }
}
