using System;

namespace Calranex.Utility
{
    // PLACEHOLDER: replaced by the silent run work.
    public static class CompressedFiles
    {
        public static bool CompressFilesToZip(string pZipFilePath, bool pAppend, string pFolderInZip, params string[] pFiles) { throw new NotImplementedException(); }
    }
}
