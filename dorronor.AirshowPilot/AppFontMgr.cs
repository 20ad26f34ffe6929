/*
 * Binds nine font slots to application settings. readFromProperties loads each slot from its
 * setting, setDefaultFonts fills a second dictionary with fixed fallback fonts, and
 * saveToProperties writes every slot back and persists the settings. The base class owns both
 * dictionaries, and nothing here calls these overrides.
 */
using System.Drawing;

using sz.UI;

namespace dorronor.AirshowPilot
{
    class AppFontMgr : AppFontMgrBase
    {
        override protected void readFromProperties()
        {
            // Clearing first drops any slot not listed below, so afterwards the dictionary holds
            // exactly these nine entries.
            _appFontDict.Clear();
            _appFontDict[FontType.Data] = Properties.Settings.Default.FontData;
            _appFontDict[FontType.Menu] = Properties.Settings.Default.FontMenu;
            _appFontDict[FontType.OnForm] = Properties.Settings.Default.FontOnForm;
            _appFontDict[FontType.Grid] = Properties.Settings.Default.FontGrid;
            _appFontDict[FontType.Button] = Properties.Settings.Default.FontButton;
            _appFontDict[FontType.Headers] = Properties.Settings.Default.FontHeaders;
            _appFontDict[FontType.SubHeaders] = Properties.Settings.Default.FontSubHeaders;
            _appFontDict[FontType.AwardList] = Properties.Settings.Default.FontAwardList;
            _appFontDict[FontType.Print] = Properties.Settings.Default.FontPrint;
        }

        override protected void setDefaultFonts()
        {
            // Sizes are in points, the default unit of the Font constructor; at 96 dpi, 8.25 and
            // 9.75 points are 11 and 13 pixels.
            _appDefaultFontDict.Clear();
            _appDefaultFontDict[FontType.Data] = new Font("Microsoft Sans Serif", 8.25f);
            _appDefaultFontDict[FontType.Menu] = new Font("Tahoma", 8.25f);
            _appDefaultFontDict[FontType.OnForm] = new Font("Microsoft Sans Serif", 9.75f);
            _appDefaultFontDict[FontType.Grid] = new Font("Microsoft Sans Serif", 8.25f);
            _appDefaultFontDict[FontType.Button] = new Font("Microsoft Sans Serif", 8.25f);
            _appDefaultFontDict[FontType.Headers] = new Font("Arial", 12, FontStyle.Bold);
            _appDefaultFontDict[FontType.SubHeaders] = new Font("Arial", 9, FontStyle.Bold);
            _appDefaultFontDict[FontType.AwardList] = new Font("Microsoft Sans Serif", 8.25f);
            _appDefaultFontDict[FontType.Print] = new Font("Microsoft Sans Serif", 11.25f);
        }
        override protected void saveToProperties()
        {
            // Reads all nine slots, so it depends on each one having been filled, as
            // readFromProperties does.
            Properties.Settings.Default.FontData = _appFontDict[FontType.Data];
            Properties.Settings.Default.FontMenu = _appFontDict[FontType.Menu];
            Properties.Settings.Default.FontOnForm = _appFontDict[FontType.OnForm];
            Properties.Settings.Default.FontGrid = _appFontDict[FontType.Grid];
            Properties.Settings.Default.FontButton = _appFontDict[FontType.Button];
            Properties.Settings.Default.FontHeaders = _appFontDict[FontType.Headers];
            Properties.Settings.Default.FontSubHeaders = _appFontDict[FontType.SubHeaders];
            Properties.Settings.Default.FontAwardList = _appFontDict[FontType.AwardList];
            Properties.Settings.Default.FontPrint = _appFontDict[FontType.Print];
            // Without Save, these assignments would last only until the process exits.
            Properties.Settings.Default.Save();
        }

        public AppFontMgr() : base() { }
    }


 }
