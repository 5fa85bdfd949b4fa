/*
 * Shows the current Sliding Panel plugin order as a list and builds a new order with SlidingAlbums
 * inserted after the entry the user picks. The constructor splits the CHome Plugins value on
 * semicolons into pocięte, the list view and listaB. Activating an entry, or pressing OK with one
 * focused, calls PełnaŚcieżka. The resulting order and the 1-based position are stored in
 * Program's static fields, and the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace config
{
    public class lista : Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private ListView listView1;
        private Label label1;
        private MenuItem menuItem1;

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
            this.listView1 = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.menuItem1.Text = "OK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.listView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(320, 131);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            this.label1.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(0, (131 + 3));
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(317, 51);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.Menu = this.mainMenu1;
            this.Name = "lista";
            this.ResumeLayout(false);
        }

        public List<string> listaB = new List<string>();
        public string[] pocięte;
        public lista(int lang)
        {
            InitializeComponent();
            if (lang != 415)
            {
                label1.Text = "This list contains all Sliding Panel plugins, grouped by columns. Choose panel under which will be added SlidingAlbums. ";
                this.Text = "Panel list";
            }
            else
            {
                label1.Text = "To jest lista wszystkich dostępnych paneli Sliding Panel, które są ułożone kolumnami. Wybierz panel, pod którym zostanie dodany SlidingAlbums.";
                this.Text = "Lista paneli";
            }
            RegistryKey rejestr_chome = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);
            string t = Convert.ToString(rejestr_chome.GetValue("Plugins"));
            string[] sub_keys = rejestr_chome.GetSubKeyNames();
            int a = 0;
            string suma = "";
            int licznik_znakow = 0;
            // Counting the semicolons first fixes the array size: A;B;C has two semicolons, so
            // pocięte gets three slots.
            for (int k = 0; k < t.Length; k++)
            {
                char x = t[k];
                if (x.ToString() == ";") //sprawdza, czy x jest znakiem średnika
                {
                    licznik_znakow++; //inkrementuje licznik znaków o 1
                }
            }
            pocięte = new string[licznik_znakow + 1]; //liczba pocięć = liczba znaków + 1
            // The loop runs one step past the end so that the text after the last semicolon is
            // stored. An empty or missing Plugins value (Convert.ToString gives an empty string
            // for null) yields one empty entry, and two adjacent semicolons yield an empty entry
            // between them.
            for (int i = 0; i < t.Length + 1; i++)
            {
                string p = "";
                if (i < t.Length) //jeżeli za bardzo się nie jest na końcu ciągu znaków
                {
                    p = t[i].ToString(); //i-ta pozycja
                    if (p == ";") //jeżeli wycinek p jest równy średnikowi
                    {
                        pocięte[a] = suma; //wpisuje wpis do tablicy
                        ListViewItem pozycja_lista2 = new ListViewItem();
                        pozycja_lista2.Text = suma;
                        listView1.Items.Add(pozycja_lista2);
                        listaB.Add(suma);
                        a++; //zmiana a na a+1
                        suma = ""; //resetuje sumę
                        p = ""; //resetuje końcówkę
                    }
                    suma += p;
                }
                else if (i == t.Length) //gdy koniec t
                {
                    pocięte[licznik_znakow] = suma;
                    ListViewItem pozycja_lista = new ListViewItem();
                    pozycja_lista.Text = suma;
                    listView1.Items.Add(pozycja_lista);
                    listaB.Add(suma);
                    break;
                }
            }
            rejestr_chome.Close();
        }
        /// <summary>
        /// Rejoins pocięte with semicolons, inserts SlidingAlbums right after the focused entry and
        /// appends the rest, e.g. A;B;C with B focused gives A;B;SlidingAlbums;C. It needs a
        /// focused item: with none, FocusedItem is null and reading its index throws.
        /// </summary>
        public string PełnaŚcieżka()
        {
            string a = ""; //łączy wszystkie słowa (pocięta tablica) w jedno, oddzielone średnikiem
            for (int i = 0; i < pocięte.Length; i++) //dla i w zakresie pocięte-1
            {
                if (i == 0)
                {
                    a += pocięte[i];
                }
                else
                {
                    a = a + ";" + pocięte[i];
                }
                if (i == listView1.FocusedItem.Index) //gdy będzie pozycja po pozycji wybrana
                {
                    a += ";" + "SlidingAlbums";
                    for (; i < pocięte.Length - 1; i++)
                    {
                        a = a + ";" + pocięte[i + 1];
                    }
                    return a;
                }
            }
            return "";
        }
        //wykrywa, co jest zaznaczone, i zapamiętuje wybór. W razie nie zaznaczenia, blokuje dodawanie
        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            Program.PełnaŚcieżka = PełnaŚcieżka();
            // Index plus one is the position that the Professional updater writes into logo.plg.
            Program.IndeksWyboru = listView1.FocusedItem.Index + 1;
            this.Close();
        }
        private void menuItem1_Click(object sender, EventArgs e)
        {
            // OK does nothing unless a focused item with non-empty text exists, so the form stays
            // open until such an entry is chosen.
            if ((listView1.FocusedItem != null) && (listView1.FocusedItem.Text != ""))
            {
                Program.PełnaŚcieżka = PełnaŚcieżka();
                Program.IndeksWyboru = listView1.FocusedItem.Index + 1;
                this.Close();
            }
        }
    }
}
