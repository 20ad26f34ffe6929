using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

using sz.Utils;

namespace sz.UI
{
    /// <summary>
    /// The recently opened files as items below a menu item, newest first; the program keeps the
    /// list in its settings. A click on an item raises RecentFileClicked with the file name.
    /// </summary>
    public abstract class AppRecentFilesBase
    {
        protected StringCollection _recentFileList;
        private ToolStripMenuItem _menu;
        private int _maxFiles;

        public event EventHandler<EventArgsString> RecentFileClicked;

        protected AppRecentFilesBase(ToolStripMenuItem pMenu, int pMaxFiles)
        {
            _menu = pMenu;
            _maxFiles = pMaxFiles;
            readFromProperties();
            if (_recentFileList == null)
                _recentFileList = new StringCollection();
            UpdateMenu();
        }

        protected abstract void readFromProperties();

        protected abstract void saveToProperties();

        /// <summary>The text of a file's menu item.</summary>
        protected virtual string GetMenuItemTextCore(string pFileName)
        {
            return Path.GetFileName(pFileName);
        }

        /// <summary>Puts the file at the top of the list.</summary>
        public virtual void Add(string pFileName)
        {
            _recentFileList.Remove(pFileName);
            _recentFileList.Insert(0, pFileName);
            while (_recentFileList.Count > _maxFiles)
                _recentFileList.RemoveAt(_recentFileList.Count - 1);
            saveToProperties();
            UpdateMenu();
        }

        private void UpdateMenu()
        {
            _menu.DropDownItems.Clear();
            foreach (string fileName in _recentFileList)
            {
                string name = fileName;
                ToolStripMenuItem item = new SzToolStripMenuItem();
                item.Text = GetMenuItemTextCore(name);
                item.Click += (s, e) =>
                {
                    EventHandler<EventArgsString> h = RecentFileClicked;
                    if (h != null)
                        h(this, new EventArgsString(name));
                };
                _menu.DropDownItems.Add(item);
            }
            _menu.Enabled = _recentFileList.Count > 0;
        }
    }
}
