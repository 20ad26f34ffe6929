/*
 * Builds full paths to the application's files by joining fixed file and folder names onto
 * directory properties inherited from FileMgrData. Nothing is cached: each property recomputes its
 * path on every read.
 */
using System.IO;
using dorronor.AirshowPilotDataLib;

namespace dorronor.AirshowPilot
{
    class FileMgr : FileMgrData
    {
        public static string InstalledEventsMasterFile
        {
            get { return Path.Combine(InstalledEventsDirectory, "EventsMaster.xml"); }
        }

        public static string TrainingsMasterFile
        {
            get { return Path.Combine(TrainingsDirectory, "Trainings.xml"); }
        }

        public static string MsgDirectory
        {
            // The nested Combine yields ApplInstallDirectory/Messages/AirshowPilot, two levels
            // below the install directory.
            get { return Path.Combine(Path.Combine(ApplInstallDirectory, "Messages"), "AirshowPilot"); }
        }

        public static string UserDataFile
        {
            get { return Path.Combine(UserDataDirectory, "AirshowPilot.dat"); }
        }

        public static string BglCacheDirectory
        {
            get { return Path.Combine(UserDataDirectory, "BglCache"); }
        }

        public static string FDRExe
        {
            get { return Path.Combine(InstalledExeDirectory, "Dorronor-FlightDataRecorderFP.exe"); }
        }

        public static string FDRInputFileRec
        {
            // The recording and playback input files share MyFlightsDirectory and differ only in
            // file name.
            get { return Path.Combine(MyFlightsDirectory, "inRec.dat"); }
        }

        public static string FDRInputFilePlay
        {
            get { return Path.Combine(MyFlightsDirectory, "inPlay.dat"); }
        }
    }
}
