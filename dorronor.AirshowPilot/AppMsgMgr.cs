/*
 * Loads the message language from the Language setting and writes its key back, saving the
 * settings straight away.
 */
using System.Windows.Forms;

using sz.UI;

namespace dorronor.AirshowPilot
{
    class AppMsgMgr : AppMsgMgrBase
    {
        override protected void readFromProperties()
        {
            _appLanguage = new MsgLanguage(Properties.Settings.Default.Language);
        }

        override protected void saveToProperties()
        {
            Properties.Settings.Default.Language = _appLanguage.languageKey;
            Properties.Settings.Default.Save();
        }

        public AppMsgMgr() : base() { }
    }
}
