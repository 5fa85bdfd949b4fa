using System;
using System.IO;
using System.Windows.Forms;

namespace SlidingAlbums
{
    /// <summary>
    /// Start of the program: loads the stored language and runs the main window.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The folder that holds SlidingAlbums.exe; every path of the program is built on it.
        /// </summary>
        public static string ProgramPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

        [STAThread]
        static void Main()
        {
            Language.Language.LoadLang();
            Application.Run(new SlidingAlbums());
        }
    }
}
