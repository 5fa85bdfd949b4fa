using System;

namespace SlidingAlbums
{
    /// <summary>
    /// Screen-size helpers for the supported resolutions (QVGA 240x320, WQVGA 240x400, VGA 480x640,
    /// WVGA 480x800).
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Every side of the supported resolutions, in either orientation, ascending.
        /// </summary>
        private static readonly int[] Boki = { 240, 320, 400, 480, 640, 800 };

        /// <summary>
        /// Rounds a screen side up to the side of the supported resolution it belongs to. A working
        /// area is the screen less its bars, so 696 of a WVGA screen gives 800 and 268 of a QVGA
        /// screen gives 320; a side past the largest gives the largest.
        /// </summary>
        public static int ZaokrąglijRozdziałkę(int bok)
        {
            foreach (int b in Boki)
            {
                if (bok <= b)
                    return b;
            }
            return Boki[Boki.Length - 1];
        }

        /// <summary>
        /// The panel image is drawn for one DPI: Images\panel240.png serves the widths of QVGA and
        /// WQVGA (240, 320, 400), Images\panel480.png those of VGA and WVGA (480, 640, 800).
        /// </summary>
        public static int ZaokrąglijSzerokośćPanelu(int szerokość)
        {
            if (ZaokrąglijRozdziałkę(szerokość) < 480)
                return 240;
            return 480;
        }

        /// <summary>
        /// The left margin of a skin element on this screen. "Center" centres the element,
        /// "Right" keeps the design margin from the right edge, anything else ("Left") from the
        /// left edge; a design margin is scaled by the screen width over the skin's design width.
        /// Example: a 240-wide skin on a 480-wide screen, element 100 wide with margin 10: Left 20,
        /// Center 190, Right 360.
        /// </summary>
        public static double Wycentrowanie(string align, int szerokośćSkórki, int szerokośćEkranu, double szerokośćElementu, double margines)
        {
            double margines_ekranu = margines * szerokośćEkranu / szerokośćSkórki;
            switch (align)
            {
                case "Center":
                    return (szerokośćEkranu - szerokośćElementu) / 2;
                case "Right":
                    return szerokośćEkranu - szerokośćElementu - margines_ekranu;
                default:
                    return margines_ekranu;
            }
        }
    }
}
