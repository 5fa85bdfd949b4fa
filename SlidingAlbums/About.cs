/*
 * Shows a maximized window with the program name, version, thanks and acknowledgment, using the
 * About_ language strings in place of the designer's defaults. Choosing the single menu item
 * closes it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SlidingAlbums.Language;

namespace SlidingAlbums
{
    /// <summary>
    /// About: the program name and version, and the acknowledgment; OK closes it.
    /// </summary>
    public class About : Form
    {
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private Label label1;
        private Label label2;
        private Label label3;

        public About()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the labels and menu item exist only
            // from then on.
            ZastosujJęzyk();
        }

        private void ZastosujJęzyk()
        {
            this.Text = About_.About;
            menuItem1.Text = About_.OK;
            // The version number is read from the executing assembly, so it matches the running
            // build.
            label1.Text = "SlidingAlbums " + About_.Version + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            label2.Text = About_.Thanks;
            label3.Text = About_.Acknowledgment;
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.menuItem1.Text = "OK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Size = new System.Drawing.Size(230, 40);
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(4, 50);
            this.label2.Size = new System.Drawing.Size(230, 20);
            this.label3.Location = new System.Drawing.Point(4, 72);
            this.label3.Size = new System.Drawing.Size(230, 100);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 180);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "About";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
    }
}
