/*
 * Persists the application's message language in the user settings, reading it into _appLanguage
 * and writing its key back with an immediate save.
 */
using sz.UI;

namespace dorronor.FlightDataRecorderFP
{
  class AppMsgMgr : AppMsgMgrBase
  {
    protected override void readFromProperties()
    {
      _appLanguage = new MsgLanguage(Properties.Settings.Default.Language);
    }
    protected override void saveToProperties()
    {
      Properties.Settings.Default.Language = _appLanguage.languageKey;
      Properties.Settings.Default.Save();
    }
  }
}
