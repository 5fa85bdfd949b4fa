/*
 * Holds the English messages for the update check as static strings with static read/write
 * properties. They cover the dialog title, an offer to install, a no-update notice, and failures
 * for download, server connection and unknown causes.
 */
namespace SlidingAlbums.Language
{
    public static class Updater
    {
        private static string update = "Update";
        /// <summary>
        /// #V is a literal token. A caller has to replace it with the new version number, or the
        /// token is shown as it is.
        /// </summary>
        private static string avalible = "There's an new update to version #V avalible. Do you want to install it now?";
        /// <summary>
        /// Download failure and server connection failure are separate texts, so a caller can tell
        /// the user which step failed.
        /// </summary>
        private static string updateerror = "Couldn't download an update.";
        private static string unknownError = "An unknown error occured.";
        private static string nonewversion = "There's no new update avalible. Try again later.";
        private static string servererror = "Couldn't connect to the update server.";

        public static string Update
        {
            get { return Updater.update; }
            set { Updater.update = value; }
        }
        public static string Avalible
        {
            get { return Updater.avalible; }
            set { Updater.avalible = value; }
        }
        public static string UnknownError
        {
            get { return Updater.unknownError; }
            set { Updater.unknownError = value; }
        }
        public static string UpdateError
        {
            get { return Updater.updateerror; }
            set { Updater.updateerror = value; }
        }
        public static string NoNewVersion
        {
            get { return Updater.nonewversion; }
            set { Updater.nonewversion = value; }
        }
        public static string ServerError
        {
            get { return Updater.servererror; }
            set { Updater.servererror = value; }
        }
    }
}
