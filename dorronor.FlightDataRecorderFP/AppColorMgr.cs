/*
 * Keeps the application's nine configurable display colors in step with the user settings store,
 * mapping each ColorMgr.ColorType key to one Settings.Default property. readFromProperties loads
 * all nine into _appColorDict, saveToProperties writes them back and persists them, and
 * setDefaultColors fills the separate default table. Key and setting names do not always match,
 * for example MarkerGate pairs with ColorInterval and PanelBack with ColorBackground, so a new
 * color type needs an entry in all three methods.
 */
using sz.UI;
using dorronor.FlightDataRecorderFP.Properties;

namespace dorronor.FlightDataRecorderFP
{
    class AppColorMgr : AppColorMgrBase
    {
        protected override void readFromProperties()
        {
            // Clearing first keeps any key outside these nine from staying in the dictionary after
            // a reload.
            _appColorDict.Clear();
            _appColorDict[ColorMgr.ColorType.MarkerGate] = Settings.Default.ColorInterval;
            _appColorDict[ColorMgr.ColorType.PositionMarker] = Settings.Default.ColorCurrPosition;
            _appColorDict[ColorMgr.ColorType.MarkerSignificant] = Settings.Default.ColorUserMarks;
            _appColorDict[ColorMgr.ColorType.PanelBack] = Settings.Default.ColorBackground;
            _appColorDict[ColorMgr.ColorType.CurveLine1] = Settings.Default.ColorLine1;
            _appColorDict[ColorMgr.ColorType.CurveLine2] = Settings.Default.ColorLine2;
            _appColorDict[ColorMgr.ColorType.Grid] = Settings.Default.ColorGrid;
            _appColorDict[ColorMgr.ColorType.AeroFigureBeg] = Settings.Default.ColorMarkAeroFigureBeg;
            _appColorDict[ColorMgr.ColorType.AeroFigureEnd] = Settings.Default.ColorMarkAeroFigureEnd;
        }

        protected override void setDefaultColors()
        {
            // The defaults live in their own dictionary, so filling them never overwrites the
            // colors loaded from settings.
            _appDefaultColorDict.Clear();
            _appDefaultColorDict[ColorMgr.ColorType.MarkerGate] = System.Drawing.Color.LightSteelBlue;
            _appDefaultColorDict[ColorMgr.ColorType.PositionMarker] = System.Drawing.Color.SteelBlue;
            _appDefaultColorDict[ColorMgr.ColorType.MarkerSignificant] = System.Drawing.Color.Orange;
            _appDefaultColorDict[ColorMgr.ColorType.PanelBack] = System.Drawing.Color.Gray;
            _appDefaultColorDict[ColorMgr.ColorType.CurveLine1] = System.Drawing.Color.White;
            _appDefaultColorDict[ColorMgr.ColorType.CurveLine2] = System.Drawing.Color.WhiteSmoke;
            _appDefaultColorDict[ColorMgr.ColorType.Grid] = System.Drawing.Color.Gainsboro;
            _appDefaultColorDict[ColorMgr.ColorType.AeroFigureBeg] = System.Drawing.Color.Crimson;
            _appDefaultColorDict[ColorMgr.ColorType.AeroFigureEnd] = System.Drawing.Color.LightCoral;

        }
        /// <summary>
        /// Every one of the nine keys is read here, so _appColorDict must already hold all of them
        /// before this runs.
        /// </summary>
        protected override void saveToProperties()
        {
            Settings.Default.ColorInterval = _appColorDict[ColorMgr.ColorType.MarkerGate];
            Settings.Default.ColorCurrPosition = _appColorDict[ColorMgr.ColorType.PositionMarker];
            Settings.Default.ColorUserMarks = _appColorDict[ColorMgr.ColorType.MarkerSignificant];
            Settings.Default.ColorBackground = _appColorDict[ColorMgr.ColorType.PanelBack];
            Settings.Default.ColorLine1 = _appColorDict[ColorMgr.ColorType.CurveLine1];
            Settings.Default.ColorLine2 = _appColorDict[ColorMgr.ColorType.CurveLine2];
            Settings.Default.ColorGrid = _appColorDict[ColorMgr.ColorType.Grid];
            Settings.Default.ColorMarkAeroFigureBeg = _appColorDict[ColorMgr.ColorType.AeroFigureBeg];
            Settings.Default.ColorMarkAeroFigureEnd = _appColorDict[ColorMgr.ColorType.AeroFigureEnd];
            // Assigning the properties only changes them in memory; this call is what stores them
            // for the next session.
            Settings.Default.Save();
        }
    }
}
