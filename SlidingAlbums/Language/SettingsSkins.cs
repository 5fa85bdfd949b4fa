/*
 * Keeps the English texts for the skins page: button captions, four progress messages for applying
 * a skin, and labels for skin information. Every entry is a static field with a static read/write
 * property, so one assignment changes the text wherever it is read later.
 */
namespace SlidingAlbums.Language
{
    public static class SettingsSkins
    {
        private static string livepreview = "Live preview";
        private static string more = "More";
        private static string wait = "Wait...";
        private static string skins = "Skins";
        private static string save = "Save";
        private static string close = "Close";
        /// <summary>
        /// Status texts for the stages of applying a skin. Each ends with an ellipsis, and nothing
        /// here fixes the order in which they appear.
        /// </summary>
        private static string generatingxml = "Generating XML...";
        private static string modifyingregistry = "Modificating registry...";
        private static string injectingxml = "Injecting XML...";
        private static string refreshinghs = "Refreshing homescreen...";
        /// <summary>
        /// The labels end with a colon and a space, and resourceinfo ends with a space, so a value
        /// can be appended directly. For example, Author: followed by the author's name needs no
        /// extra separator.
        /// </summary>
        private static string skinname = "Skin name: ";
        private static string author = "Author: ";
        private static string description = "Description: ";
        /// <summary>
        /// Exposed as SkinRes, not under the field's own name.
        /// </summary>
        private static string resourceinfo = "This skin was developed for ";
        private static string skininfo = "Skin information";

        public static string Skins
        {
            get { return skins; }
            set { skins = value; }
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
        public static string GeneratingXML
        {
            get { return generatingxml; }
            set { generatingxml = value; }
        }
        public static string ModifyingRegistry
        {
            get { return modifyingregistry; }
            set { modifyingregistry = value; }
        }
        public static string InjectingXML
        {
            get { return injectingxml; }
            set { injectingxml = value; }
        }
        public static string RefreshingHS
        {
            get { return refreshinghs; }
            set { refreshinghs = value; }
        }
        public static string Wait
        {
            get { return wait; }
            set { wait = value; }
        }
        public static string More
        {
            get { return SettingsSkins.more; }
            set { SettingsSkins.more = value; }
        }
        public static string LivePreview
        {
            get { return livepreview; }
            set { livepreview = value; }
        }
        public static string SkinName
        {
            get { return skinname; }
            set { skinname = value; }
        }
        public static string Author
        {
            get { return author; }
            set { author = value; }
        }
        public static string Description
        {
            get { return description; }
            set { description = value; }
        }
        public static string SkinRes
        {
            get { return resourceinfo; }
            set { resourceinfo = value; }
        }
        public static string SkinInfo
        {
            get { return skininfo; }
            set { skininfo = value; }
        }
    }
}
