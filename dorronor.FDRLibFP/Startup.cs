using System.Windows.Forms;
using sz.FDRLib;

namespace dorronor.FDRLibFP
{
    /// <summary>
    /// Startup mode values begin at 1, so a zero default does not map to any mode.
    /// </summary>
    static public class Startup
    {
        /// <summary>
        /// Indicates if the FDR is recording a flight log or playing back one.
        /// </summary>
        public enum FDRStartMode { Recording = 1, Playing, EditOptions }

    }
}
