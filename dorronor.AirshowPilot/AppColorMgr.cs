/*
 * Maps seven color types between the application's user settings and the color dictionaries held
 * by AppColorMgrBase. readFromProperties fills the current colors from settings, setDefaultColors
 * fills a separate default table with fixed RGB values, and saveToProperties writes the current
 * colors back and persists them. All three are overrides, so the base class decides when each
 * runs.
 */
using System.Drawing;
using sz.UI;
using dorronor.AirshowPilot.Properties;

namespace dorronor.AirshowPilot
{
    class AppColorMgr : AppColorMgrBase
    {
        protected override void readFromProperties()
        {
            // Clearing first leaves only the seven entries assigned below after a reload.
            _appColorDict.Clear();
            _appColorDict[ColorMgr.ColorType.eventLis] = Settings.Default.ColorEventList;
            _appColorDict[ColorMgr.ColorType.currEvent] = Settings.Default.ColorCurrentEvent;
            _appColorDict[ColorMgr.ColorType.training] = Settings.Default.ColorTrainings;
            // The competition color is stored under the ColorAwards setting, and saveToProperties
            // writes it back to that same setting.
            _appColorDict[ColorMgr.ColorType.competition] = Settings.Default.ColorAwards;
            _appColorDict[ColorMgr.ColorType.options] = Settings.Default.ColorOptions;
            _appColorDict[ColorMgr.ColorType.background] = Settings.Default.ColorMainBackground;
            _appColorDict[ColorMgr.ColorType.paper] = Settings.Default.ColorPaper;
        }
        protected override void setDefaultColors()
        {
            _appDefaultColorDict.Clear();
            // FromArgb with three arguments sets alpha to 255, so every default is fully opaque.
            _appDefaultColorDict[ColorMgr.ColorType.eventLis] = Color.FromArgb(200, 101, 58);
            _appDefaultColorDict[ColorMgr.ColorType.currEvent] = Color.FromArgb(175, 58, 41);
            _appDefaultColorDict[ColorMgr.ColorType.training] = Color.FromArgb(108, 154, 146);
            _appDefaultColorDict[ColorMgr.ColorType.competition] = Color.FromArgb(204, 163, 74);
            _appDefaultColorDict[ColorMgr.ColorType.options] = Color.FromArgb(110, 85, 147);
            _appDefaultColorDict[ColorMgr.ColorType.background] = Color.FromArgb(135, 155, 196);
            _appDefaultColorDict[ColorMgr.ColorType.paper] = Color.WhiteSmoke;
        }
        protected override void saveToProperties()
        {
            // These seven keys match those assigned in readFromProperties, so a new color type
            // needs a setting plus an entry in all three methods.
            Settings.Default.ColorEventList = _appColorDict[ColorMgr.ColorType.eventLis];
            Settings.Default.ColorCurrentEvent = _appColorDict[ColorMgr.ColorType.currEvent];
            Settings.Default.ColorTrainings = _appColorDict[ColorMgr.ColorType.training];
            Settings.Default.ColorAwards = _appColorDict[ColorMgr.ColorType.competition];
            Settings.Default.ColorOptions = _appColorDict[ColorMgr.ColorType.options];
            Settings.Default.ColorMainBackground = _appColorDict[ColorMgr.ColorType.background];
            Settings.Default.ColorPaper = _appColorDict[ColorMgr.ColorType.paper];
            // Save persists the assigned values; without it they would last only for the running
            // process.
            Settings.Default.Save();
        }
    }
}
