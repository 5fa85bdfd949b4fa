using System;
using System.Net;

namespace SlidingAlbums
{
    /// <summary>
    /// Downloads the update package for the updater.
    /// </summary>
    public static class FileDownloader
    {
        /// <summary>
        /// Saves the file at url to path; false when it could not be downloaded.
        /// </summary>
        public static bool DownloadFile(string url, string path)
        {
            try
            {
                using (WebClient klient = new WebClient())
                {
                    klient.DownloadFile(url, path);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
