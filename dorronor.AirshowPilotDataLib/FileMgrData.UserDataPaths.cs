/*
 * Builds the user-side folder and file paths by joining fixed subfolder names onto
 * UserDataDirectory, either directly, through DownloadDirectory from the other part of this class,
 * or through the private MyPrivateDirectory. Every getter recomputes its path on each read, so
 * changing UserDataDirectory moves all of these paths at once. None of them creates a folder.
 * DefaultUserDataDirectory is the fallback that UserDataDirectory returns when no override is
 * stored.
 */
namespace dorronor.AirshowPilotDataLib
{
    using sz.UI;
    using System.IO;

    public partial class FileMgrData
    {
        public static string BestFlightsDirectory
        {
            get
            {
                return Path.Combine(DownloadDirectory, "BestFlights");
            }
        }

        public static string DefaultUserDataDirectory
        {
            get
            {
                // Queried afresh on every read; UserDataDirectory returns this value whenever its
                // backing field is null.
                return FSPFileMgr.getPath(FSPFileMgr.DirType.DOCUMENTS_MY);
            }
        }

        public static string DownloadPopulationDirectory
        {
            get
            {
                return Path.Combine(DownloadDirectory, "Populations");
            }
        }

        public static string MyEventsDirectory
        {
            get
            {
                return Path.Combine(MyPrivateDirectory, "Events");
            }
        }

        public static string MyEventsFlightProgramDirectory
        {
            get
            {
                return Path.Combine(MyPrivateDirectory, "FlightPrograms");
            }
        }

        public static string MyEventsPopulationDirectory
        {
            get
            {
                return Path.Combine(MyPrivateDirectory, "Populations");
            }
        }

        public static string MyFlightsDirectory
        {
            get
            {
                return Path.Combine(UserDataDirectory, "MyFlights");
            }
        }

        /// <summary>
        /// Private, so outside code reaches the MyEvents folder only through the three MyEvents*
        /// properties above, each of which appends one more subfolder to it.
        /// </summary>
        private static string MyPrivateDirectory
        {
            get
            {
                return Path.Combine(UserDataDirectory, "MyEvents");
            }
        }

        public static string UserDataFile2
        {
            get
            {
                return Path.Combine(UserDataDirectory, "AirshowPilot2.dat");
            }
        }
    }
}
