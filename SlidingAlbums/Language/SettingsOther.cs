/*
 * Holds the English strings for the other settings page: the sorting options, the music path, the
 * startup update check, the testing version opt-in, and the messages tied to them. Each is a
 * static field behind a static read/write property, so translated text assigned once is used
 * everywhere afterwards.
 */
namespace SlidingAlbums.Language
{
    public static class SettingsOther
    {
        /// <summary>
        /// These two start in lower case, unlike the page captions.
        /// </summary>
        private static string sortbyartist = "by artist";
        private static string sortbyalbum = "by album";
        private static string othersettings = "Other settings";
        private static string save = "Save";
        private static string close = "Close";
        private static string sorting = "Sorting";
        private static string musicpath = "Music path";
        /// <summary>
        /// The field is named updatesatstartup, but the property that exposes it is
        /// UpdateAtStartup, in the singular.
        /// </summary>
        private static string updatesatstartup = "Check updates at startup";
        private static string testingversions = "Check for testing versions";
        /// <summary>
        /// Holds only the message text for a music path that does not exist; no path check happens
        /// in this class.
        /// </summary>
        private static string wrongpath = "This path doesen't exist!";
        /// <summary>
        /// Long body text; Warning holds the short heading that goes with it.
        /// </summary>
        private static string warningtext = "Testing verions are recommended only for advanced users. Testing versions could cause errors or lose of data. If you're not an advanced user, uncheck this option.";
        private static string warning = "Warning";

        public static string Sorting
        {
            get { return sorting; }
            set { sorting = value; }
        }
        public static string MusicPath
        {
            get { return musicpath; }
            set { musicpath = value; }
        }
        public static string UpdateAtStartup
        {
            get { return updatesatstartup; }
            set { updatesatstartup = value; }
        }
        public static string TestingVersions
        {
            get { return testingversions; }
            set { testingversions = value; }
        }
        public static string WrongPath
        {
            get { return wrongpath; }
            set { wrongpath = value; }
        }
        public static string WarningText
        {
            get { return warningtext; }
            set { warningtext = value; }
        }
        public static string Warning
        {
            get { return warning; }
            set { warning = value; }
        }
        public static string Save
        {
            get { return save; }
            set { save = value; }
        }
        public static string Close
        {
            get { return close; }
            set { close = value; }
        }
        public static string OtherSettings
        {
            get { return othersettings; }
            set { othersettings = value; }
        }
        public static string SortByArtist
        {
            get { return sortbyartist; }
            set { sortbyartist = value; }
        }
        public static string SortByAlbum
        {
            get { return sortbyalbum; }
            set { sortbyalbum = value; }
        }
    }
}
