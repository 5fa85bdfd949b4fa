/*
 * Holds the English captions for the About screen in static fields and exposes each one through a
 * static read/write property. Because the state is static, assigning a property changes the text
 * for every later reader in the process. Nothing here restores the English default once it has
 * been overwritten.
 */
namespace SlidingAlbums.Language
{
    public static class About_
    {
        private static string ok = "OK";
        private static string thanks = "Thanks to";
        private static string about = "About";
        private static string more = "More";
        private static string authorshomepage = "Authors homepage";
        private static string contactauthor = "Contact author";
        private static string donate = "Donate";
        private static string acknowledgment = "Acknowledgment";
        /// <summary>
        /// Each field keeps its English default until the matching property's setter is called. No
        /// validation is done, so assigning null makes the getter return null.
        /// </summary>
        private static string version = "version";        


        public static string OK
        {
            get { return ok; }
            set { ok = value; }
        }
        public static string About
        {
            get { return About_.about; }
            set { About_.about = value; }
        }
        public static string More
        {
            get { return About_.more; }
            set { About_.more = value; }
        }
        public static string AuthorsHomepage
        {
            get { return About_.authorshomepage; }
            set { About_.authorshomepage = value; }
        }
        public static string ContactAuthor
        {
            get { return About_.contactauthor; }
            set { About_.contactauthor = value; }
        }
        public static string Donate
        {
            get { return About_.donate; }
            set { About_.donate = value; }
        }
        public static string Acknowledgment
        {
            get { return About_.acknowledgment; }
            set { About_.acknowledgment = value; }
        }
        public static string Version
        {
            get { return version; }
            set { version = value; }
        }
        public static string Thanks
        {
            get { return thanks; }
            set { thanks = value; }
        }
    }
}
