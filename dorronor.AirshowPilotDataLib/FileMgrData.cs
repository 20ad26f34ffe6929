/*
 * Keeps two overridable roots, the install directory and the user data directory, each as a static
 * field that replaces a computed default when it is non-null. Every other path here is joined onto
 * one of these roots at read time. The install-side folders (Events, Programs, Trainings and their
 * subfolders) hang off ApplInstallDirectory. DownloadDirectory hangs off UserDataDirectory and is
 * what the user-data part of this class builds on. Because the fields are static, a setter call
 * affects every path read afterwards anywhere in the process, and assigning null restores the
 * default.
 */
namespace dorronor.AirshowPilotDataLib
{
    using sz.UI;
    using System.IO;
    using System.Windows.Forms;

    public partial class FileMgrData
    {
        /// <summary>
        /// Null means no override, in which case ApplInstallDirectory falls back to
        /// DefaultApplInstallDirectory.
        /// </summary>
        private static string applInstallDirectory;
        /// <summary>
        /// Null means no override, in which case UserDataDirectory falls back to
        /// DefaultUserDataDirectory.
        /// </summary>
        private static string userDataDirectory;

        public static string ApplInstallDirectory
        {
            get
            {
                return (applInstallDirectory ?? DefaultApplInstallDirectory);
            }
            set
            {
                applInstallDirectory = value;
            }
        }

        public static string DefaultApplInstallDirectory
        {
            get
            {
                // Goes up two levels from the executable file: for C:\X\Programs\app.exe the first
                // call gives C:\X\Programs and the second gives C:\X.
                return Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath));
            }
        }

        public static string DemoFlightsDirectory
        {
            get
            {
                return Path.Combine(TrainingsDirectory, "DemoFlights");
            }
        }

        public static string DownloadDirectory
        {
            get
            {
                return Path.Combine(UserDataDirectory, "Downloads");
            }
        }

        /// <summary>
        /// Protected, so only derived classes read it directly; public callers use the Events
        /// subfolder properties built on it.
        /// </summary>
        protected static string InstalledEventsDirectory
        {
            get
            {
                return Path.Combine(ApplInstallDirectory, "Events");
            }
        }

        public static string InstalledEventsFlightProgramDirectory
        {
            get
            {
                return Path.Combine(InstalledEventsDirectory, "FlightPrograms");
            }
        }

        public static string InstalledExeDirectory
        {
            get
            {
                return Path.Combine(ApplInstallDirectory, "Programs");
            }
        }

        public static string InstalledPopulationDirectory
        {
            get
            {
                return Path.Combine(InstalledEventsDirectory, "Populations");
            }
        }

        protected static string TrainingsDirectory
        {
            get
            {
                return Path.Combine(ApplInstallDirectory, "Trainings");
            }
        }

        public static string TrainingsFlightProgramDirectory
        {
            get
            {
                return Path.Combine(TrainingsDirectory, "FlightPrograms");
            }
        }

        public static string UserDataDirectory
        {
            get
            {
                return (userDataDirectory ?? DefaultUserDataDirectory);
            }
            // Setting null reverts to DefaultUserDataDirectory on the next read, and
            // DownloadDirectory, MyFlightsDirectory and the other user paths follow at once.
            set
            {
                userDataDirectory = value;
            }
        }
    }
}
