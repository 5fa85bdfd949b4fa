/*
 * Holds the captions for the language settings page as static strings with static read/write
 * properties, so any assigned value is seen by every later reader.
 */
namespace SlidingAlbums.Language
{
    public static class SettingsLanguage
    {
        private static string language = "Language";
        private static string translator = "Translator";
        /// <summary>
        /// Unlike the other entries, lang and author start empty. They show nothing until some code
        /// assigns them through Lang and Author.
        /// </summary>
        private static string lang = "";
        private static string save = "Save";
        private static string close = "Close";
        private static string author = "";
        public static string Language
        {
            get { return SettingsLanguage.language; }
            set { SettingsLanguage.language = value; }
        }
        public static string Translator
        {
            get { return SettingsLanguage.translator; }
            set { SettingsLanguage.translator = value; }
        }
        public static string Lang
        {
            get { return SettingsLanguage.lang; }
            set { SettingsLanguage.lang = value; }
        }
        public static string Save
        {
            get { return SettingsLanguage.save; }
            set { SettingsLanguage.save = value; }
        }
        public static string Close
        {
            get { return SettingsLanguage.close; }
            set { SettingsLanguage.close = value; }
        }
        public static string Author
        {
            get { return SettingsLanguage.author; }
            set { SettingsLanguage.author = value; }
        }
    }
}
