using System;
using System.Collections.Generic;
using System.Drawing;

using sz.UI;

namespace dorronor.FlightDataRecorderFP
{
    /// <summary>
    /// This class encapsulates fonts management for the app
    /// FontType is a member of FontMgr, the base of <see cref="AppFontMgrBase"/>.
    /// </summary>
    class AppFontMgr : AppFontMgrBase
    {
        // constructor is default for now

        #region Overriden members

        protected override void readFromProperties()
        {
        //
        // clear the dictionary and fill anew.
        //
        _appFontDict.Clear();

        // Note: the font keys names MUST be identical in Dictionary and in Settings

        _appFontDict[FontType.Dialog] = global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontData;
        // Dialog maps to FontData, not to a Dialog-named setting.
        _appFontDict[FontType.MenuItem] = global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontMenu;
        _appFontDict[FontType.Form] = global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontOnForm;
            
        _appFontDict[FontType.Grid] = global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontGrid;
        _appFontDict[FontType.Button] = global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontButtons;
            
        _appFontDict[FontType.Console] = global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontFixed ;
        }

        /// <summary>
        /// Every call creates six new Font objects, one per FontType, to match the keys
        /// readFromProperties fills.
        /// </summary>
        protected override void setDefaultFonts()
        {
        //
        // clear the dictionary anew.
        //
        _appDefaultFontDict.Clear();

        _appDefaultFontDict[FontType.Dialog] = new Font("Microsoft Sans Serif", 8.25F);
        _appDefaultFontDict[FontType.MenuItem] = new Font("Tahoma", 8.25F);
        _appDefaultFontDict[FontType.Form] = new Font("Microsoft Sans Serif", 8.25F);

        _appDefaultFontDict[FontType.Grid] = new Font("Microsoft Sans Serif", 8.25F);
        _appDefaultFontDict[FontType.Button] = new Font("Microsoft Sans Serif", 8.25F);
        // Console text needs a fixed-width face, hence Courier New instead of the proportional
        // fonts above.
        _appDefaultFontDict[FontType.Console] = new Font("Courier New", 8.25F);
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException if any of the six FontType keys is
        /// absent, so all six must have been filled before this runs.
        /// </summary>
        protected override void saveToProperties()
        {
        // this is an overriden version.
        // we need to write all the general fonts to the entries'corresponding properties
        global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontData
            = _appFontDict[FontType.Dialog];
        // Each setting here must pair with the same FontType as in readFromProperties, or a font
        // saved for one element would reload onto another.
        global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontMenu 
            = _appFontDict[FontType.MenuItem];
        global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontOnForm 
            = _appFontDict[FontType.Form];
        global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontGrid 
            = _appFontDict[FontType.Grid];
        global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontButtons
            = _appFontDict[FontType.Button];
        global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.FontFixed
            = _appFontDict[FontType.Console];

        // Settings assignments above only change the in-memory values; Save writes them to the
        // user's stored settings, so without it the choices are lost when the app exits.
        global::dorronor.FlightDataRecorderFP.Properties.Settings.Default.Save();
        }
        #endregion
    }
}
