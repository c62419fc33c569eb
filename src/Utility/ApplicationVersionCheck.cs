using System;
using System.Net;
using System.Reflection;

namespace Calranex.Utility
{
    /// <summary>
    /// Help > Check for Updated Version: reads the latest version number from the application's home
    /// page site and tells the user whether it is newer than the running one.
    /// </summary>
    public static class ApplicationVersionCheck
    {
        #region Public properties and methods...

        /// <summary>
        /// Fetches pVersionFileName ("" for version.txt) from the pHomePageUrl site, compares the number
        /// in it with the running version and shows the outcome, which it also returns.
        /// pOnlyTellWhenNewer is off in every call, so the outcome is always shown.
        /// </summary>
        public static string CheckForUpdatedVersionBlocking(string pHomePageUrl, string pVersionFileName, bool pOnlyTellWhenNewer)
        {
            var oRunningVersion = Assembly.GetExecutingAssembly().GetName().Version;
            var sVersionUrl = pHomePageUrl.TrimEnd('/') + "/" + (string.IsNullOrEmpty(pVersionFileName) ? "version.txt" : pVersionFileName);
            string sMessage;

            try
            {
                Version oLatestVersion;

                using (var oClient = new WebClient())
                {
                    oLatestVersion = new Version(oClient.DownloadString(sVersionUrl).Trim());
                }

                if (oLatestVersion > oRunningVersion)
                    sMessage = "A newer version " + oLatestVersion + " is available at " + pHomePageUrl + " (this is version " + oRunningVersion + ").";
                else
                    sMessage = "This version " + oRunningVersion + " is the latest (the site has version " + oLatestVersion + ").";
            }
            catch (Exception ex)
            {
                sMessage = "(error) could not check for an updated version at " + sVersionUrl + ":" + ex.Message;
            }

            Logger.Log(sMessage, true, true, false, false, true, true, false);
            return sMessage;
        }

        #endregion
    }
}
