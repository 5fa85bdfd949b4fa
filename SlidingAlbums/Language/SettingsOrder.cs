/*
 * Stores the English captions for the text order settings page in static fields behind static
 * read/write properties. Besides the page's own labels, it holds the option names Artist, Album,
 * No. of tracks and None. Setting any property replaces that caption everywhere for the rest of
 * the process.
 */
namespace SlidingAlbums.Language
{
    public static class SettingsOrder
    {
        private static string save = "Save";
        private static string close = "Close";
        private static string pagetitle = "Page Title";
        private static string maintext = "Main text";
        private static string smallertext = "Smaller text";
        private static string order = "Text order";
        /// <summary>
        /// The field is named tracknumber but the property that exposes it is NoOfTracks. The text
        /// describes a count of tracks, not a track's position.
        /// </summary>
        private static string tracknumber = "No. of tracks";
        private static string artist = "Artist";
        private static string album = "Album";
        /// <summary>
        /// None is an ordinary caption like the others, not a null or empty marker.
        /// </summary>
        private static string none = "None";
        public static string Save
        {
            get { return SettingsOrder.save; }
            set { SettingsOrder.save = value; }            
        }
        public static string Close
        {
            get { return SettingsOrder.close; }
            set { SettingsOrder.close = value; }
        }
        public static string PageTitle
        {
            get { return SettingsOrder.pagetitle; }
            set { SettingsOrder.pagetitle = value; }
        }
        public static string MainText
        {
            get { return SettingsOrder.maintext; }
            set { SettingsOrder.maintext = value; }
        }
        public static string SmallerText
        {
            get { return SettingsOrder.smallertext; }
            set { SettingsOrder.smallertext = value; }
        }
        public static string Order
        {
            get { return SettingsOrder.order; }
            set { SettingsOrder.order = value; }
        }
        public static string NoOfTracks
        {
            get { return tracknumber; }
            set { tracknumber = value; }
        }
        public static string Artist
        {
            get { return artist; }
            set { artist = value; }
        }
        public static string Album
        {
            get { return album; }
            set { album = value; }
        }
        public static string None
        {
            get { return none; }
            set { none = value; }
        }
    }
}
