using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using sz.Utils;

namespace sz.FSSimObjects
{
    /// <summary>
    /// An object installed in the simulator: read from &lt;folder&gt;/object.cfg (key=value lines:
    /// title, displayname, createdby, category) with &lt;folder&gt;/thumbnail.png beside it.
    /// Selectable by created-by (criterion 1) and category (criterion 2).
    /// </summary>
    public class FSSimObj : SzISelectable
    {
        public const string CfgFileName = "object.cfg";
        public const string ImgFileName = "thumbnail.png";

        /// <summary>Texts of the filter entries that select every creator or category.</summary>
        public static string strAllUICreators = "*";
        public static string strAllCategories = "*";

        private readonly string _title;
        private readonly string _displayName;
        private readonly string _createdBy;
        private readonly string _category;
        private readonly string _kind;
        private readonly string _imgFilename;
        private Image _image;

        public FSSimObj(string pTitle, string pDisplayName, string pCreatedBy, string pCategory, string pKind, string pImgFilename)
        {
            _title = pTitle;
            _displayName = string.IsNullOrEmpty(pDisplayName) ? pTitle : pDisplayName;
            _createdBy = pCreatedBy ?? "";
            _category = pCategory ?? "";
            _kind = pKind;
            _imgFilename = pImgFilename;
        }

        /// <summary>Reads the object of a folder; null if it has no object.cfg with a title.</summary>
        public static FSSimObj FromFolder(string pFolder, string pKind)
        {
            string cfg = Path.Combine(pFolder, CfgFileName);
            if (!File.Exists(cfg))
                return null;
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(cfg))
            {
                int i = line.IndexOf('=');
                if (i > 0 && !line.TrimStart().StartsWith(";"))
                    values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            string title;
            if (!values.TryGetValue("title", out title) || title.Length == 0)
                return null;
            string displayName, createdBy, category;
            values.TryGetValue("displayname", out displayName);
            values.TryGetValue("createdby", out createdBy);
            values.TryGetValue("category", out category);
            string img = Path.Combine(pFolder, ImgFileName);
            return new FSSimObj(title, displayName, createdBy, category, pKind, File.Exists(img) ? img : null);
        }

        public string title { get { return _title; } }
        public string DisplayName { get { return _displayName; } }
        public string CreatedBy { get { return _createdBy; } }
        public string Category { get { return _category; } }
        /// <summary>The SimObjects sub-folder the object lies in (Airplanes, Gates, Markers …).</summary>
        public string Kind { get { return _kind; } }
        /// <summary>Full name of the thumbnail, or null.</summary>
        public string ImgFilename { get { return _imgFilename; } }

        /// <summary>The thumbnail, read on first use; null without one.</summary>
        public Image Image
        {
            get
            {
                if (_image == null && _imgFilename != null)
                {
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(_imgFilename)))
                    using (Image img = Image.FromStream(ms))
                        _image = new Bitmap(img);
                }
                return _image;
            }
        }

        public string selCrit1 { get { return _createdBy; } }
        public string selCrit2 { get { return _category; } }
        public string strAllCrit1 { get { return strAllUICreators; } }
        public string strAllCrit2 { get { return strAllCategories; } }

        public override string ToString()
        {
            return _displayName;
        }
    }
}
