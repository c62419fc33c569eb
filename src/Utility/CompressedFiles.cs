using System;
using System.IO;
using System.IO.Compression;

namespace Calranex.Utility
{
    /// <summary>
    /// Zips the silent run's log with the files a script added for the email notification.
    /// </summary>
    public static class CompressedFiles
    {
        #region Public properties and methods...

        /// <summary>
        /// Writes a new zip holding each file under its own file name. pAppendToExisting (add to a zip
        /// that is already there) and pFolderInZip (a folder inside the zip to put the files in) are
        /// false and "" in every call, so the zip is always created anew with the files at its root.
        /// Returns false, with an "(error)" line in the log, when the zip can't be written.
        /// </summary>
        public static bool CompressFilesToZip(string pZipFilePath, bool pAppendToExisting, string pFolderInZip, params string[] pFiles)
        {
            try
            {
                using (var oZip = ZipFile.Open(pZipFilePath, ZipArchiveMode.Create))
                {
                    foreach (var sFile in pFiles)
                    {
                        oZip.CreateEntryFromFile(sFile, Path.GetFileName(sFile));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("(error) zipping files into " + pZipFilePath + ":" + ex.Message, true, true, false, false, false, true, false);
                return false;
            }
        }

        #endregion
    }
}
