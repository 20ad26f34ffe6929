/*
 * Describes a training flight program that is stored by file name in the training program
 * directory, and loads its XML text on first request.
 */
using System;

using System.IO;
using System.Xml.Schema;
using System.Diagnostics;

using dorronor.Aerobatics;
using static dorronor.Aerobatics.AeroFigures;
using sz.Utils;


namespace dorronor.AirshowPilotDataLib
{
    [Serializable]
    [DebuggerDisplay("Cat = {FigureCategory}, FltProg = {FlightProgFilename}")]
    public class FlightProgramInfoTraining : FlightProgramInfoBase
    {
        [NonSerialized]
        string flightProgDef = null;

        #region ctor:
        public FlightProgramInfoTraining(
                                  Category pFigureCategory,
                                  string pFlightProgFilename
                                  )
            : base(pFigureCategory, pFlightProgFilename)
        {
        }
        #endregion

        #region public properties:
        string FlightProgFullFilename
        {
            get
            {
                // The file name is resolved only against the training directory, with no category
                // subfolder.
                string filename = Path.Combine(FileMgrData.TrainingsFlightProgramDirectory, FlightProgFilename);
                return filename;
            }
        }
        public override string FlightProgXmlString
        {
            get
            {
                // Cached like the event programs: a read error is swallowed and null is returned,
                // and the next access tries again. The non-serialized cache is rebuilt after
                // deserialization.
                if (flightProgDef == null)
                {
                    try
                    {
                        flightProgDef = File.ReadAllText(FlightProgFullFilename);
                    }
                    catch
                    {
                        // ignore
                    }
                }
                return flightProgDef;
            }
        }
        #endregion

    }
}
