/*
 * Stores the English captions for the player settings page, including a yes/no question about
 * creating a new playlist. They are static strings behind static read/write properties shared
 * across the process.
 */
namespace SlidingAlbums.Language
{
    public static class SettingsPlayer
    {
        private static string save = "Save";
        private static string close = "Close";
        private static string player = "Player";
        /// <summary>
        /// Exposed through UseAdditionalPlayer, in the singular, although the text is plural.
        /// </summary>
        private static string useadditional = "Use additional players";
        private static string question = "Question";
        /// <summary>
        /// QuestionText holds the prompt and Question its title. The text is only stored here; this
        /// class does not create any playlist.
        /// </summary>
        private static string questiontext = "To change player, SlidingAlbums needs to create a new playlist. Without them choosing album from Sliding Panel may not work. Do you wan't to do it now?";

        public static string Save
        {
            get { return SettingsPlayer.save; }
            set { SettingsPlayer.save = value; }
        }
        public static string Close
        {
            get { return SettingsPlayer.close; }
            set { SettingsPlayer.close = value; }
        }
        public static string Player
        {
            get { return SettingsPlayer.player; }
            set { SettingsPlayer.player = value; }
        }
        public static string UseAdditionalPlayer
        {
            get { return SettingsPlayer.useadditional; }
            set { SettingsPlayer.useadditional = value; }
        }
        public static string Question
        {
            get { return question; }
            set { question = value; }
        }
        public static string QuestionText
        {
            get { return questiontext; }
            set { questiontext = value; }
        }
    }
}
