/*
 * Describes a population file by name and source, and resolves its full path by choosing the
 * directory that FileMgrData gives for that source.
 */
using System;

namespace dorronor.AirshowPilotDataLib
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay(
        "Population = {PopulationFileName}, Source = {Source}")]
    public class PopulationInfo
    {
        public enum SourceType { installed, download, myDefined };

        private string populationFileName;
        private SourceType source;

        // ---------------------------------------------------------------------

        public PopulationInfo(string pPopulationFileName, SourceType pSource)
        {
            this.populationFileName = pPopulationFileName;
            this.source = pSource;
        }

        // ---------------------------------------------------------------------

        public string PopulationFileName { get { return this.populationFileName; } }
        /// <summary>
        /// Example: a download source with file name p.xml yields DownloadPopulationDirectory
        /// combined with p.xml.
        /// </summary>
        public string PopulationFullFileName {
            get
            {
                string lDir = string.Empty;
                switch (this.Source)
                {
                    case SourceType.installed:
                        lDir = FileMgrData.InstalledPopulationDirectory;
                        break;
                    case SourceType.download:
                        lDir = FileMgrData.DownloadPopulationDirectory;
                        break;
                    case SourceType.myDefined:
                        lDir = FileMgrData.MyEventsPopulationDirectory;
                        break;
                    default:
                        // Reached only for a SourceType value outside the three named members,
                        // such as one cast from an integer.
                        throw new ArgumentOutOfRangeException(
                            "PopulationInfo.Source");
                }

                // Path.Combine returns the file name unchanged if it is already rooted, and throws
                // if it is null.
                return System.IO.Path.Combine(lDir, this.PopulationFileName);
            }
        }
        public SourceType Source { get { return this.source; } }
    }
}
