using System;

namespace sz.UI
{
    public static class FSPFileMgr
    {
        public enum DirType { DOCUMENTS_MY }

        /// <summary>
        /// pDirType is not read; this always returns the user's Documents folder.
        /// </summary>
        public static string getPath(DirType pDirType)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
