/*
 * Renders progress and fade-out frames on top of a fresh copy of the shared
 * SlidingAlbums.TapetaIPanel image. Each progress overload copies that image, loads
 * progressbar.png through SlidingAlbums.factory, and stretches it to the requested width at a
 * DPI-scaled vertical offset. It then prints a percentage computed against Width, optionally with
 * one or two lines of text. Zanikanie returns successive fade frames by round and clears the
 * zanikanie flag when the fade ends, so a caller can step through the rounds until the flag is
 * false.
 */
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Drawing.Imaging;

namespace SlidingAlbums
{
    public class PanelAddons
    {
        /// <summary>
        /// Full panel width in pixels. It is the 100 percent reference and is also used to centre
        /// the text around Width / 2.
        /// </summary>
        public int Width;
        public int Height;
        /// <summary>
        /// Starts true; Zanikanie sets it to false once it is asked for round 3 or any round
        /// outside 0 to 2.
        /// </summary>
        public bool zanikanie = true;
        public int zanikanieRunda;
        /// <summary>
        /// Overwritten by every drawing call, because each one loads its bar image into this field
        /// again.
        /// </summary>
        private OpenNETCF.Drawing.Imaging.IImage ii;
        public PanelAddons(int w, int h)
        {
            Width = w;
            Height = h;
        }
        /// <summary>
        /// The bar length in pixels gives the percentage by integer division: 120 of a 240-wide
        /// panel is 50%, and 239 gives 99%. A Width of zero makes the division throw. The returned
        /// bitmap is new and belongs to the caller.
        /// </summary>
        public Image progress(int jakaszerokość)
        {
            Bitmap bm = new Bitmap(SlidingAlbums.TapetaIPanel);
            Graphics g = Graphics.FromImage(bm);
            SlidingAlbums.factory.CreateImageFromFile(Program.ProgramPath + "\\Images\\progressbar.png", out ii);
            // The bar's top is offsetPanelu plus 9 units of mnożnikDPI, and its height is 59 units
            // plus 2 pixels, so the bar scales with the DPI multiplier.
            g.DrawImageAlphaChannel(ii, 0, SlidingAlbums.offsetPanelu + 9 * SlidingAlbums.mnożnikDPI, jakaszerokość, 59 * SlidingAlbums.mnożnikDPI + 2);
            SolidBrush drawBrush = new SolidBrush(Color.WhiteSmoke);
            FontFamily fontFamily = FontFamily.GenericSerif;
            int procenty = (jakaszerokość * 100) / Width;
            Font font = new Font(fontFamily, 16, FontStyle.Bold);
            g.DrawString(procenty + "%", font, drawBrush, Width / 2 - 25, SlidingAlbums.offsetPanelu + 22 * SlidingAlbums.mnożnikDPI + 2);
            g.Dispose();
            drawBrush.Dispose();
            font.Dispose();
            return bm;
        }
        /// <summary>
        /// Draws the same bar and percentage, adds tekst in a smaller font below the percentage,
        /// and shifts the percentage slightly from the single-argument layout.
        /// </summary>
        public Image progress(int jakaszerokość, string tekst)
        {
            Bitmap bm = new Bitmap(SlidingAlbums.TapetaIPanel);
            Graphics g = Graphics.FromImage(bm);
            SlidingAlbums.factory.CreateImageFromFile(Program.ProgramPath + "\\Images\\progressbar.png", out ii);
            g.DrawImageAlphaChannel(ii, 0, SlidingAlbums.offsetPanelu + 9 * SlidingAlbums.mnożnikDPI, jakaszerokość, 59 * SlidingAlbums.mnożnikDPI + 2);
            SolidBrush drawBrush = new SolidBrush(Color.WhiteSmoke);
            FontFamily fontFamily = FontFamily.GenericSerif;
            int procenty = (jakaszerokość * 100) / Width;
            Font font = new Font(fontFamily, 16, FontStyle.Bold);
            Font font2 = new Font(fontFamily, 8, FontStyle.Regular);
            g.DrawString(procenty + "%", font, drawBrush, Width / 2 - 20, SlidingAlbums.offsetPanelu + 22 * SlidingAlbums.mnożnikDPI);
            g.DrawString(tekst, font2, drawBrush, Width / 2 - 60, SlidingAlbums.offsetPanelu + 50 * SlidingAlbums.mnożnikDPI);
            g.Dispose();
            drawBrush.Dispose();
            font.Dispose();
            font2.Dispose();
            return bm;
        }
        public Image progress(int jakaszerokość, string tekstDolny, string tekstGórny)
        {
            Bitmap bm = new Bitmap(SlidingAlbums.TapetaIPanel);
            Graphics g = Graphics.FromImage(bm);
            SlidingAlbums.factory.CreateImageFromFile(Program.ProgramPath + "\\Images\\progressbar.png", out ii);
            g.DrawImageAlphaChannel(ii, 0, SlidingAlbums.offsetPanelu + 9 * SlidingAlbums.mnożnikDPI, jakaszerokość, 59 * SlidingAlbums.mnożnikDPI + 2);
            SolidBrush drawBrush = new SolidBrush(Color.WhiteSmoke);
            FontFamily fontFamily = FontFamily.GenericSerif;
            int procenty = (jakaszerokość * 100) / Width;
            Font font = new Font(fontFamily, 16, FontStyle.Bold);
            Font font2 = new Font(fontFamily, 8, FontStyle.Regular);
            g.DrawString(procenty + "%", font, drawBrush, Width / 2 - 20, SlidingAlbums.offsetPanelu + 22 * SlidingAlbums.mnożnikDPI);
            g.DrawString(tekstDolny, font2, drawBrush, Width / 2 - 50, SlidingAlbums.offsetPanelu + 50 * SlidingAlbums.mnożnikDPI);
            // tekstGórny goes above the percentage at 8 DPI units, and tekstDolny goes below it at
            // 50.
            g.DrawString(tekstGórny, font2, drawBrush, Width / 2 - 40, SlidingAlbums.offsetPanelu + 8 * SlidingAlbums.mnożnikDPI);
            g.Dispose();
            drawBrush.Dispose();
            font.Dispose();
            font2.Dispose();
            return bm;
        }
        /// <summary>
        /// Rounds 0, 1 and 2 draw the progressbar_opacity70, _opacity50 and _opacity20 images
        /// across the width returned by Helpers.ZaokrąglijRozdziałkę for the screen's working-area
        /// width. Later rounds return the shared background itself rather than a copy, so the
        /// caller must not dispose it.
        /// </summary>
        public Image Zanikanie(int runda)
        {
            switch (runda)
            {
                case 0: Bitmap bm = new Bitmap(SlidingAlbums.TapetaIPanel); Graphics g = Graphics.FromImage(bm); SlidingAlbums.factory.CreateImageFromFile(Program.ProgramPath + "\\Images\\progressbar_opacity70.png", out ii); g.DrawImageAlphaChannel(ii, 0, SlidingAlbums.offsetPanelu + 9 * SlidingAlbums.mnożnikDPI, Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width), 59 * SlidingAlbums.mnożnikDPI + 2); g.Dispose(); return bm;
                case 1: Bitmap bm2 = new Bitmap(SlidingAlbums.TapetaIPanel); Graphics g2 = Graphics.FromImage(bm2); SlidingAlbums.factory.CreateImageFromFile(Program.ProgramPath + "\\Images\\progressbar_opacity50.png", out ii); g2.DrawImageAlphaChannel(ii, 0, SlidingAlbums.offsetPanelu + 9 * SlidingAlbums.mnożnikDPI, Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width), 59 * SlidingAlbums.mnożnikDPI + 2); g2.Dispose(); return bm2;
                case 2: Bitmap bm3 = new Bitmap(SlidingAlbums.TapetaIPanel); Graphics g3 = Graphics.FromImage(bm3); SlidingAlbums.factory.CreateImageFromFile(Program.ProgramPath + "\\Images\\progressbar_opacity20.png", out ii); g3.DrawImageAlphaChannel(ii, 0, SlidingAlbums.offsetPanelu + 9 * SlidingAlbums.mnożnikDPI, Helpers.ZaokrąglijRozdziałkę(Screen.PrimaryScreen.WorkingArea.Width), 59 * SlidingAlbums.mnożnikDPI + 2); g3.Dispose(); return bm3;
                case 3: zanikanie = false; return SlidingAlbums.TapetaIPanel;
                default: zanikanie = false; return SlidingAlbums.TapetaIPanel;
            }
        }
    }
}
