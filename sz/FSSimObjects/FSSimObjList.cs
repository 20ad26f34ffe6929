using System;
using System.Collections.ObjectModel;
using System.IO;

namespace sz.FSSimObjects
{
    /// <summary>
    /// The objects installed in the simulator, keyed by title, read from
    /// &lt;content folder&gt;/SimObjects/&lt;Kind&gt;/&lt;folder&gt;/object.cfg. An IList of FSSimObj.
    /// </summary>
    public class FSSimObjList : KeyedCollection<string, FSSimObj>
    {
        public const string SimObjectsFolder = "SimObjects";

        public FSSimObjList()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Reads the objects of the given kinds (sub-folders of SimObjects, e.g. "Airplanes"), or of
        /// all kinds if none is given. A missing folder gives an empty list; of two objects with
        /// the same title the first is kept.
        /// </summary>
        public FSSimObjList(string pContentDirectory, params string[] pKinds)
            : this()
        {
            string root = Path.Combine(pContentDirectory ?? "", SimObjectsFolder);
            if (!Directory.Exists(root))
                return;
            string[] kindDirs = Directory.GetDirectories(root);
            Array.Sort(kindDirs, StringComparer.OrdinalIgnoreCase);
            foreach (string kindDir in kindDirs)
            {
                string kind = Path.GetFileName(kindDir);
                if (pKinds != null && pKinds.Length > 0 &&
                    Array.FindIndex(pKinds, k => string.Equals(k, kind, StringComparison.OrdinalIgnoreCase)) < 0)
                    continue;
                string[] objDirs = Directory.GetDirectories(kindDir);
                Array.Sort(objDirs, StringComparer.OrdinalIgnoreCase);
                foreach (string objDir in objDirs)
                {
                    FSSimObj obj = FSSimObj.FromFolder(objDir, kind);
                    if (obj != null && !Contains(obj.title))
                        Add(obj);
                }
            }
        }

        public bool ContainsKey(string pTitle)
        {
            return pTitle != null && Contains(pTitle);
        }

        protected override string GetKeyForItem(FSSimObj pItem)
        {
            return pItem.title;
        }
    }
}
