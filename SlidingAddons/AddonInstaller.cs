/*
 * Holds the four messages shown after an addon or update install, as static strings with English
 * defaults. The language loader overwrites them from a translation file, and the installer reads
 * them when it shows a message box, so the language must be loaded first for translated text.
 */
namespace SlidingAddons {
    public static class AddonInstaller {
        private static string addoninstalled = "Addon successfully installed.";
        /// <summary>
        /// Setters store the text unchecked, and because the class is static it stays for the rest
        /// of the process.
        /// </summary>
        public static string AddonInstalled {
            get {
                return addoninstalled;
            }
            set {
                addoninstalled = value;
            }
        }

        private static string addonnotinstalled = "Addon could not be installed";

        public static string AddonNotInstalled {
            get {
                return addonnotinstalled;
            }
            set {
                addonnotinstalled = value;
            }
        }

        private static string updateinstalled = "Update successfully installed.";

        public static string UpdateInstalled {
            get {
                return updateinstalled;
            }
            set {
                updateinstalled = value;
            }
        }

        private static string updateerror = "An update error occured.";

        public static string UpdateError {
            get {
                return updateerror;
            }
            set {
                updateerror = value;
            }
        }
    }
}
