using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using sz.Utils;

namespace sz.UI
{
    /// <summary>
    /// The recently opened files below a menu item; the program keeps the list in its settings.
    /// The recorder hides that menu item, so only what the program overrides and subscribes to is here.
    /// </summary>
    public abstract class AppRecentFilesBase
    {
        protected StringCollection _recentFileList;

        /// <summary>A click on a file's item; never raised, as the menu stays hidden.</summary>
        public event EventHandler<EventArgsString> RecentFileClicked { add { } remove { } }

        protected AppRecentFilesBase(ToolStripMenuItem pMenu, int pMaxFiles)
        {
        }

        protected abstract void readFromProperties();

        protected abstract void saveToProperties();

        /// <summary>The text of a file's menu item.</summary>
        protected abstract string GetMenuItemTextCore(string pFileName);

        /// <summary>Puts the file at the top of the list.</summary>
        public abstract void Add(string pFileName);
    }
}
