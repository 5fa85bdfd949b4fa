/*
 * Keeps the English texts for the main window's buttons, progress messages and update results as
 * static strings behind static read/write properties. The values are shared across the whole
 * process, so replacing one through its setter affects every form that reads it afterwards.
 */
namespace SlidingAlbums.Language
{
    public static class MainWindow
    {
        private static string next = "Next";
        private static string previous = "Previous";
        private static string updateDBProgress = "Updating database...";
        /// <summary>
        /// #N and #T are literal tokens kept in the text. Nothing here substitutes them, so code
        /// that shows the text has to replace them itself, for example to give Album 3 of 12.
        /// </summary>
        private static string creatingplaylistsalbum = "Album #N of #T";
        private static string creatingplaylists = "Creating playlists...";
        private static string createlists = "Create lists";
        private static string more = "More";
        private static string checkupdate = "Check update";
        private static string updatedb = "Update database";
        private static string settings = "Settings";
        private static string close = "Close";
        /// <summary>
        /// Both update messages end with the word version and no trailing space, so a caller that
        /// appends a version number has to add its own separator.
        /// </summary>
        private static string successfullupdate = "SlidingAlbums was successfully updated to version";
        private static string unsuccessfullupdate = "SlidingAlbums was unsuccessfully updated to version";
        /// <summary>
        /// Exposes creatingplaylistsalbum, not a field named after the property.
        /// </summary>
        public static string AlbumStatus
        {
            get { return MainWindow.creatingplaylistsalbum; }
            set { MainWindow.creatingplaylistsalbum = value; }
        }
        public static string CreateLists
        {
            get { return createlists; }
            set { createlists = value; }
        }
        public static string More
        {
            get { return MainWindow.more; }
            set { MainWindow.more = value; }
        }
        public static string CheckUpdate
        {
            get { return MainWindow.checkupdate; }
            set { MainWindow.checkupdate = value; }
        }
        public static string UpdateDB
        {
            get { return MainWindow.updatedb; }
            set { MainWindow.updatedb = value; }
        }
        public static string Settings
        {
            get { return MainWindow.settings; }
            set { MainWindow.settings = value; }
        }
        public static string Close
        {
            get { return MainWindow.close; }
            set { MainWindow.close = value; }      
        }
        public static string SuccessfullUpdate
        {
            get { return successfullupdate; }
            set { successfullupdate = value; }
        }
        public static string UnSuccessfullUpdate
        {
            get { return unsuccessfullupdate; }
            set { unsuccessfullupdate = value; }
        }
        public static string CreatingPlaylists
        {
            get { return creatingplaylists; }
            set { creatingplaylists = value; }
        }
        /// <summary>
        /// Kept separate from UpdateDB, so the short label and the progress wording can be
        /// translated independently.
        /// </summary>
        public static string UpdateDBProgress
        {
            get { return updateDBProgress; }
            set { updateDBProgress = value; }
        }
        public static string Next
        {
            get { return next; }
            set { next = value; }
        }
        public static string Previous
        {
            get { return previous; }
            set { previous = value; }
        }
    }
}
