/*
 * Keeps the recent-files list in the application settings and labels each menu entry with the Key
 * of the flight log built from that file name.
 */
using System.Windows.Forms;

using dorronor.FDRLibFP;
using sz.UI;

namespace dorronor.FlightDataRecorderFP
{
  class AppRecentFiles : AppRecentFilesBase
  {
    public AppRecentFiles(ToolStripMenuItem mnu, int nrFileNames)
      : base(mnu, nrFileNames)
    { }

    protected override void readFromProperties()
    {
      _recentFileList = Properties.Settings.Default.RecentFiles;
    }
    protected override void saveToProperties()
    {
      // Unlike the language setting, this only assigns the list and does not call Save itself.
      Properties.Settings.Default.RecentFiles = _recentFileList;
    }

    protected override string GetMenuItemTextCore(string pFileName)
    {
      // The log object is created only to read its Key for the menu text.
      FDRFlightLogFP fdrLog = FDRFlightLogFP.CreateFromFullFileName(pFileName, false);
      return fdrLog.Key;
    }
    public override void Add(string filePath)
    {
    }
  }
}
