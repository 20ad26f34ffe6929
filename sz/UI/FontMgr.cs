using System.Collections.Generic;
using System.Drawing;

namespace sz.UI
{
    /// <summary>
    /// The fonts of the screens: the font that the application's font manager holds for a type, else
    /// a fixed default. Not static, because AppFontMgrBase derives from it to see FontType.
    /// </summary>
    public class FontMgr
    {
        /// <summary>
        /// Font kinds. A kind that callers name two ways is one value under both names, so that a
        /// font read from the settings under one name reaches the controls that use the other.
        /// </summary>
        public enum FontType
        {
            Data,
            Dialog = Data,
            Menu,
            MenuItem = Menu,
            OnForm,
            Form = OnForm,
            Grid,
            Button,
            Headers,
            Header = Headers,
            SubHeaders,
            Header2 = SubHeaders,
            AwardList,
            Print,
            Console,
            Small,
            ListBoxHeader,
            SegoeUILarge,
        }

        private static readonly Dictionary<FontType, Font> _fixedFonts = new Dictionary<FontType, Font>
        {
            { FontType.Data, new Font("Microsoft Sans Serif", 8.25f) },
            { FontType.Menu, new Font("Tahoma", 8.25f) },
            { FontType.OnForm, new Font("Microsoft Sans Serif", 8.25f) },
            { FontType.Grid, new Font("Microsoft Sans Serif", 8.25f) },
            { FontType.Button, new Font("Microsoft Sans Serif", 8.25f) },
            { FontType.Headers, new Font("Arial", 12f, FontStyle.Bold) },
            { FontType.SubHeaders, new Font("Arial", 9f, FontStyle.Bold) },
            { FontType.AwardList, new Font("Microsoft Sans Serif", 8.25f) },
            { FontType.Print, new Font("Microsoft Sans Serif", 11.25f) },
            { FontType.Console, new Font("Courier New", 8.25f) },
            { FontType.Small, new Font("Microsoft Sans Serif", 7f) },
            { FontType.ListBoxHeader, new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold) },
            { FontType.SegoeUILarge, new Font("Segoe UI", 12f) },
        };

        /// <summary>The application's font manager; set by the AppFontMgrBase constructor.</summary>
        internal static AppFontMgrBase AppFontMgr { get; set; }

        protected FontMgr() { }

        public static Font getFont(FontType pType)
        {
            Font font;
            if (AppFontMgr != null && AppFontMgr.TryGetFont(pType, out font) && font != null)
            {
                return font;
            }
            return _fixedFonts[pType];
        }
    }

    /// <summary>
    /// Base of an application's font manager: the derived class reads and saves its fonts from its
    /// settings. The newest instance is the one that FontMgr.getFont asks.
    /// </summary>
    public abstract class AppFontMgrBase : FontMgr
    {
        protected Dictionary<FontType, Font> _appFontDict = new Dictionary<FontType, Font>();
        protected Dictionary<FontType, Font> _appDefaultFontDict = new Dictionary<FontType, Font>();

        protected AppFontMgrBase()
        {
            setDefaultFonts();
            readFromProperties();
            AppFontMgr = this;
        }

        protected virtual void readFromProperties() { }

        protected virtual void setDefaultFonts() { }

        protected virtual void saveToProperties() { }

        /// <summary>A copy of the current fonts.</summary>
        public Dictionary<FontType, Font> Fonts
        {
            get { return new Dictionary<FontType, Font>(_appFontDict); }
        }

        /// <summary>A copy of the default fonts.</summary>
        public Dictionary<FontType, Font> DefaultFonts
        {
            get { return new Dictionary<FontType, Font>(_appDefaultFontDict); }
        }

        /// <summary>Takes the given fonts and saves them to the settings.</summary>
        public void update(Dictionary<FontType, Font> pFonts)
        {
            foreach (KeyValuePair<FontType, Font> entry in pFonts)
            {
                _appFontDict[entry.Key] = entry.Value;
            }
            saveToProperties();
        }

        internal bool TryGetFont(FontType pType, out Font pFont)
        {
            return _appFontDict.TryGetValue(pType, out pFont);
        }
    }
}
