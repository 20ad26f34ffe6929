using System;
using System.Collections.Generic;
using sz.UI;
using sz.SimObjects;
using sz.Utils;
using sz.FDRLib;
using dorronor.Aerobatics;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;

namespace dorronor.FDRLibFP
{
    [Serializable]
    public abstract class FdrInputDataBase {}

    [Serializable]
    public class FdrInputDataRecording : FdrInputDataBase
    {
        string _flightProgName;
        string _flightProgXmlString;
        SzRefPointRunway _refPoint;
        string[] _populationFileNames;
        bool _isTraining;
        bool _showFreezeFlightProg;
        bool _showExampleFlight;
        string _outputDir;

        public FdrInputDataRecording(string pFlightProgName, string pFlightProgXmlString, SzRefPointRunway pRefPoint,
         string[] pPopulationFileNames, bool pIsTraining,
         bool pShowFreezeFlightProg, bool pShowFreezeDemo, string pOutputDir)
        {
            // The flight program name may be empty but not null. The XML string must be non-empty,
            // and the output directory must already exist when this object is built. The
            // population file names are not checked and may be null.
            if (pFlightProgName == null) { throw new ArgumentNullException("pFlightProgName"); }
            if (String.IsNullOrEmpty(pFlightProgXmlString)) { throw new ArgumentNullException("pFlightProgXmlString"); }
            if (pRefPoint == null) { throw new ArgumentNullException("pRefPoint"); }
            if (pOutputDir == null) { throw new ArgumentNullException("pOutputDir"); }
            if (!Directory.Exists(pOutputDir)) { throw new DirectoryNotFoundException("Output directory not found: \"" + pOutputDir + "\""); }
            _flightProgName = pFlightProgName;
            _flightProgXmlString = pFlightProgXmlString;
            _refPoint = pRefPoint;
            _populationFileNames = pPopulationFileNames;
            _isTraining = pIsTraining;
            _showFreezeFlightProg = pShowFreezeFlightProg;
            // The pShowFreezeDemo argument is stored as the example-flight flag.
            _showExampleFlight = pShowFreezeDemo;
            _outputDir = pOutputDir;
        }

        public string FlightProgName { get { return _flightProgName; } }
        public string FlightProgXmlString { get { return _flightProgXmlString; } }
        public SzRefPointRunway RefPoint { get { return _refPoint; } }
        public string[] PopulationFullFileNames { get { return _populationFileNames; } }
        public bool IsTraining { get { return _isTraining; } }
        public bool ShowFreezeFlightProg { get { return _showFreezeFlightProg; } }
        public bool ShowExampleFlight { get { return _showExampleFlight; } }
        public string OutputDir { get { return _outputDir; } }
    }

    [Serializable]
    public class FdrInputDataPlaying : FdrInputDataBase
    {
        string _flightLogName;
        bool _saveFltLogEditInfo;
        string _outputDirImports;

        public FdrInputDataPlaying(string pFltLogName, bool pSaveFltLogEditInfo, string pOutputDirImports)
        { _flightLogName = pFltLogName; _saveFltLogEditInfo = pSaveFltLogEditInfo; _outputDirImports = pOutputDirImports; }
        public string FlightLogName { get { return _flightLogName; } }
        public bool SaveFltLogEditInfo { get { return _saveFltLogEditInfo; } }
        public string OutputDirImports { get { return _outputDirImports; } }
    }

    /// <summary>
    /// Binds the recorder's input data to its own types only; any other type in the stream is
    /// refused.
    /// </summary>
    public sealed class FdrInputDataBinder : SerializationBinder
    {
        static readonly Type[] InputTypes = { typeof(FdrInputDataRecording), typeof(FdrInputDataPlaying), typeof(SzRefPointRunway) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type t in InputTypes)
            {
                if (t.FullName == typeName) { return t; }
            }
            throw new SerializationException("Unexpected type in the input data: " + typeName);
        }
    }

    [Serializable]
    public class FdrOutputDataRecording
    {
        string _fltlogName;
        DateTime _startDateTime;
        TimeSpan _duration;
        string _aircraftTitle;
        string _aircraftDisplayName;

        public FdrOutputDataRecording(string pFltlogName, DateTime pDateTime, TimeSpan pDuration,
          string pAircraftTitle, string pAircraftDisplayName)
        { _fltlogName = pFltlogName; _startDateTime = pDateTime; _duration = pDuration;
          _aircraftTitle = pAircraftTitle; _aircraftDisplayName = pAircraftDisplayName; }

        public string FltlogName { get { return _fltlogName; } }
        public DateTime StartDateTime { get { return _startDateTime; } }
        public TimeSpan Duration { get { return _duration; } }
        public string AircraftTitle { get { return _aircraftTitle; } }
        public string AircraftDisplayName { get { return _aircraftDisplayName; } }
    }

    /// <summary>
    /// An object of this class is used to import/export FDR objects in text format.
    /// Each element of a FDR object is converted to and from a string with a key.
    /// This class defines the keys for FDR flight programming records.
    /// These records are sent from the simulator to the FDR.
    /// The keys are defined in so-called properties.
    /// Import functions of the classes derived from this class accepts both upper and lowercase keys.
    /// </summary>
    public abstract class ExpImportOptionsBaseFP : ExpImportOptionsBase
    {
        /// <summary>
        /// The key corresponding to the record type RecItemFlightFigures
        /// </summary>
        public string TagFlightFigures { get { return TagPrefix + "Figures"; } }
        /// <summary>
        /// The key corresponding to the record type RecItemFigureStart
        /// </summary>
        public string TagFlightFigureStarts { get { return TagPrefix + "FigureStarts"; } }
        /// <summary>
        /// The key corresponding to the record type RecItemFigureEnd
        /// </summary>
        public string TagFlightFigureEnds { get { return TagPrefix + "FigureEnds"; } }


    }

    /// <summary>
    /// An object of this class stores the recording of the fact that a figure ended.
    /// This item is stored only when employing the flight programming feature.
    /// </summary>
    [Serializable]
    public class RecItemFigureEnd : RecItemUAPos
    {
        private const string TagFigureIndex = "index";

        /// <summary>
        /// Zero based index of the corresponding RecItemFigureStart record in the list of recording items.
        /// </summary>
        private int _figureIdx;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pSpanSinceStart">Time elapsed since the beginning of the recording.</param>
        /// <param name="pFigureIdx">index of the corresponding RecItemFigureStart record in the list of recording items</param>
        /// <param name="pData">position, velocity, etc of the FDR</param>
        public RecItemFigureEnd(TimeSpan pSpanSinceStart, int pFigureIdx, FSDataFDR pData)
            : base(pSpanSinceStart, pData) { _figureIdx = pFigureIdx; }

        /// <summary>
        /// Index of the figure that has just ended.
        /// The index is zero based and refers to the index in the list of RecItem's.
        /// </summary>
        public int FigureIdx { get { return _figureIdx; } }

        /// <summary>
        /// This function returns a string representing the header of a RecItem object.
        /// The returned string is exactly the one output by the default exporter.
        /// For help on the exact format, see ExportOptions.FormatForImportExport.
        /// </summary>
        /// <returns>A string representing a RecItem object</returns>
        protected override string GetExportStringHeader()
        {
            return String.Format(FormatString, base.GetExportStringHeader(),
              TagFigureIndex);
        }

        /// <summary>
        /// This function returns a string representing the data of a RecItem object.
        /// The returned string is exactly the one output by the default exporter.
        /// For help on the exact format, see ExportOptions.FormatForImportExport.
        /// </summary>
        /// <returns>A string representing a RecItem object</returns>
        protected override string GetExportStringData()
        {
            CultureInfo ci = ExpOptions.ExpCultureInfo;
            return String.Format(ci, FormatString, base.GetExportStringData(),
              FigureIdx);
        }

        /// <summary>
        /// This function converts a string that represents a RecItemFigureEnd object to its 
        /// object representation.
        /// </summary>
        /// <param name="pHeaderTags">A string array containing the headers in string dat</param>
        /// <param name="pDataStrings">A string array containing the string data</param>
        /// <exception cref="System.Exception">Thrown if the object cannot be restored</exception>
        /// <returns>An object of type RecItemFigureEnd.</returns>
        public new static RecItemFigureEnd Parse(string[] pHeaderTags, string[] pDataStrings)
        {
            // The base columns are parsed first, so a row missing position data fails there before
            // the index is looked at.
            RecItemUAPos riuap = RecItemUAPos.Parse(pHeaderTags, pDataStrings);

            int? figureIdx = null;

            int i;
            // The loop bound is the data count while it indexes the header array too, so the
            // headers must be at least as many as the data fields. If the index column appears
            // twice, the last one wins.
            for (i = 0; i < pDataStrings.Length; i++)
            {
                if (pHeaderTags[i].Equals(TagFigureIndex, StringComparison.InvariantCultureIgnoreCase)) // Zero based !
                {
                    figureIdx = ExpOptions.ParseInt(pHeaderTags[i], pDataStrings[i], 0, Int32.MaxValue);
                }
            }

            // This must run before the cast below, because an absent index leaves the nullable
            // empty and the cast would fail.
            ExpOptions.CheckImportValueSpecified(TagFigureIndex, figureIdx);

            return new RecItemFigureEnd(riuap.SpanSinceStart, (int)figureIdx, riuap.DataFDR);
        }

        /// <summary>
        /// Simplifies type conversion of the export options
        /// </summary>
        public static new ExpImportOptionsBaseFP ExpOptionsFP
        {
            // This cast succeeds only while the shared export options are an
            // ExpImportOptionsBaseFP instance. Otherwise every FP key lookup throws.
            get { return (ExpImportOptionsBaseFP)ExpOptions; }
        }

        /// <summary>
        /// This returns the key used in the import/export file.
        /// </summary>
        protected override string ExportKey { get { return ExpOptionsFP.TagFlightFigureEnds; } }

        #region Private methods

        private string FormatString
        {
            get
            {
                // The header and the data rows use the same format string, so their columns stay
                // aligned in either separator mode.
                if (ExpOptions.ExpUseTabSeparator)
                {
                    return FormatTabs;
                }
                else
                {
                    return FormatBlanks;
                }
            }
        }

        /// <summary>
        /// The default format string we use to convert an object to/from a string.
        /// See RecItem.ExpOptions.FormatForImportExport.
        /// </summary>
        private string FormatTabs
        {
            get
            {
                // Tab mode pads nothing, so the field widths do not matter there.
                return "{0}\t{1}";
            }
        }


        /// <summary>
        /// The default format string we use to convert an object to/from a string when the user
        /// specifies blanks (no tabs) between the data items to be exported.
        /// See RecItem.ExpOptions.FormatForImportExport.
        /// </summary>
        private string FormatBlanks
        {
            get
            {
                // The index is right-aligned in five characters and followed by a trailing blank.
                // For example, 7 is written as "    7 ".
                return "{0} {1,5} ";
            }
        }

        #endregion
    }

    /// <summary>
    /// An object of this class stores the recording of the fact that a figure was started.
    /// </summary>
    [Serializable]
    public class RecItemFigureStart : RecItemUAPos
    {
        private const string TagFigureIndex = "index";

        private int _figureIdx;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pSpanSinceStart">Time elapsed since the beginning of the recording.</param>
        /// <param name="pFigureIdx">Specifies which of the simulator objects that are programming figures belongs to this RecItem</param>
        /// <param name="pData">Position, altitude, heading etc. of the FDR</param>
        public RecItemFigureStart(TimeSpan pSpanSinceStart, int pFigureIdx, FSDataFDR pData)
            : base(pSpanSinceStart, pData) { _figureIdx = pFigureIdx; }

        /// <summary>
        /// Index of the figure that has just started.
        /// The index is zero based and refers to the index in the list of RecItem's.
        /// </summary>
        public int FigureIdx { get { return _figureIdx; } }

        /// <summary>
        /// This function returns a string representing the header of a RecItem object.
        /// The returned string is exactly the one output by the default exporter.
        /// For help on the exact format, see ExportOptions.FormatForImportExport.
        /// </summary>
        /// <returns>A string representing a RecItem object</returns>
        protected override string GetExportStringHeader()
        {
            return String.Format(FormatString, base.GetExportStringHeader(),
              TagFigureIndex);
        }

        /// <summary>
        /// This function returns a string representing the data of a RecItem object.
        /// The returned string is exactly the one output by the default exporter.
        /// For help on the exact format, see ExportOptions.FormatForImportExport.
        /// </summary>
        /// <returns>A string representing a RecItem object</returns>
        protected override string GetExportStringData()
        {
            CultureInfo ci = ExpOptions.ExpCultureInfo;
            return String.Format(ci, FormatString, base.GetExportStringData(),
              FigureIdx);
        }


        /// <summary>
        /// This function converts a string that represents a RecItemFigureStart object to its 
        /// object representation.
        /// </summary>
        /// <param name="pHeaderTags">A string array containing the headers in string dat</param>
        /// <param name="pDataStrings">A string array containing the string data</param>
        /// <exception cref="System.Exception">Thrown if the object cannot be restored</exception>
        /// <returns>An object of type RecItemFigureStart.</returns>
        public new static RecItemFigureStart Parse(string[] pHeaderTags, string[] pDataStrings)
        {
            // Same layout as RecItemFigureEnd: base columns first, then a required zero-based
            // index.
            RecItemUAPos riuap = RecItemUAPos.Parse(pHeaderTags, pDataStrings);

            int? figureIdx = null;

            int i;
            for (i = 0; i < pDataStrings.Length; i++)
            {
                // Keys match case-insensitively, so "INDEX" is accepted as well.
                if (pHeaderTags[i].Equals(TagFigureIndex, StringComparison.InvariantCultureIgnoreCase)) // Zero based !
                {
                    figureIdx = ExpOptions.ParseInt(pHeaderTags[i], pDataStrings[i], 0, Int32.MaxValue);
                }
            }

            // A missing index is rejected here, before the nullable is cast.
            ExpOptions.CheckImportValueSpecified(TagFigureIndex, figureIdx);

            return new RecItemFigureStart(riuap.SpanSinceStart, (int)figureIdx, riuap.DataFDR);
        }

        /// <summary>
        /// Simplifies type conversion of the export options
        /// </summary>
        public static new ExpImportOptionsBaseFP ExpOptionsFP
        {
            // This requires the export options to be the FP variant.
            get { return (ExpImportOptionsBaseFP)ExpOptions; }
        }

        /// <summary>
        /// This returns the key used in the import/export file.
        /// </summary>
        protected override string ExportKey { get { return ExpOptionsFP.TagFlightFigureStarts; } }

        #region Private methods

        private string FormatString
        {
            get
            {
                if (ExpOptions.ExpUseTabSeparator)
                {
                    return FormatTabs;
                }
                else
                {
                    return FormatBlanks;
                }
            }
        }

        /// <summary>
        /// The default format string we use to convert an object to/from a string.
        /// See RecItem.ExpOptions.FormatForImportExport.
        /// </summary>
        private string FormatTabs
        {
            get
            {
                return "{0}\t{1}";
            }
        }


        /// <summary>
        /// The default format string we use to convert an object to/from a string when the user
        /// specifies blanks (no tabs) between the data items to be exported.
        /// See RecItem.ExpOptions.FormatForImportExport.
        /// </summary>
        private string FormatBlanks
        {
            get
            {
                // The index is five characters wide, right-aligned, with a trailing blank, like
                // the figure-end record.
                return "{0} {1,5} ";
            }
        }

        #endregion
    }

    /// <summary>
    /// An object of this class represents population of the scenery with simulator objects.
    /// This happens when the contents of the scenery has changed due to a __Go_to command
    /// of SzSwitches.
    /// This item is only stored when flight programming is used.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("TimeSpan = {SpanSinceStart}, Name = {Name}, Count = {Count}")]
    public class RecItemSceneryPop : RecItem
    {
        /// <summary>
        /// Null and empty names mean different things here: empty means the training scenery, and
        /// null means a freeze program.
        /// </summary>
        private string _name;
        /// <summary>
        /// The caller's list is stored by reference, so later changes to that list show up in this
        /// record.
        /// </summary>
        private List<SimObjCrea> _simObjects;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pSpanSinceStart">Time elapsed since the beginning of the recording.</param>
        /// <param name="pName">Name of RefPointFlightProg. Can be "" for the training scenery
        /// or null for a freeze (demonstration) program.</param>
        /// <param name="pSimObjList">A list of all simulator objects in the current scenery</param>
        public RecItemSceneryPop(TimeSpan pSpanSinceStart, string pName, List<SimObjCrea> pSimObjList)
            : base(pSpanSinceStart) { _name = pName; _simObjects = pSimObjList; }

        /// <summary>
        /// Name of the category or freeze in which this subprogram is.
        /// Can be "" for the training area
        /// or null for a freeze (demonstration) collection.
        /// </summary>
        public string Name { get { return _name; } }

        /// <summary>
        /// Represents a list of objects source of this recording element.
        /// </summary>
        public List<SimObjCrea> SimObjects { get { return _simObjects; } }

        /// <summary>
        /// Only for DebuggerDisplay
        /// </summary>
        private int Count { get { return this.SimObjects.Count; } }

    }

    /// <summary>
    /// An object of this class represents a 4DFlighLog file..
    /// </summary>
    [DebuggerDisplay("Key = {Key}")]
    public class FDRFlightLogFP : FDRFlightLogBase
    {
        #region Constructors

        // Outside processes can decide whether they want to create a generic flight log
        // or 4D one (this class).

        // ** Constructors

        /// <summary>
        /// Constructor. Objects of this class are normally created with one of the factory methods.
        /// The constructor is public so that XML serialization can access it.
        /// </summary>
        public FDRFlightLogFP()
        {
            // Intentionally left empty
        }

        /// <summary>
        /// A factory method. Returns an object constructed from the full name of a flight log file.
        /// </summary>
        /// <param name="pFileName">The full name of the flight log file</param>
        /// <param name="throwException">True to throw an exception if the flight log
        /// cannot be built.
        /// </param>
        public static FDRFlightLogFP CreateFromFullFileName(string pFileName, bool throwException)
        {
            // The object is built empty first and then initialized, because the public constructor
            // must stay parameterless for XML serialization.
            FDRFlightLogFP r = new FDRFlightLogFP();
            r._afterCreateFromFullFileName(pFileName, throwException);
            return r;
        }

        /// <summary>
        /// A factory method. Returns an object constructed in a special way
        /// from the directory where the 4D flight log is stored. This saves reading
        /// in all single files of the flight log.
        /// This constructor also acquires a new Key and Directory.
        /// </summary>
        /// <param name="pDir">The directory that contains the flight log</param>
        /// <param name="throwException">True to throw an exception if the flight log
        /// cannot be built. This flag is necessary to allow for cleanup code when the directory does not exit.
        /// </param>
        public static FDRFlightLogFP CreateFromLogDirectory(string pDir, bool throwException)
        {
            // The throwException flag lets the caller choose between an exception and a returned
            // object when the directory cannot be used.
            FDRFlightLogFP r = new FDRFlightLogFP();
            r._afterCreateFromLogDirectory(pDir, throwException);
            return r;
        }


        /// <summary>
        /// A factory method. Returns a new instance of FDRFlightLogFP.
        /// Note, that the log files and edit info files do not exist. Therefore
        /// the flags, e.g. IsLogFileOpen, will be false and the LogSummary is not available.
        /// The key for this object will be a new unique one (even when the FDR program had been ended
        /// and rerun).
        /// </summary>
        public static FDRFlightLogFP CreateNew()
        {
            FDRFlightLogFP r = new FDRFlightLogFP();
            r._afterCreateNew();
            return r;
        }


        #endregion

        // ** Overrides

        /// <summary>
        /// Returns the full name of a new directory to contain the flight log files.
        /// </summary>
        protected override string GetNewLogDirectory()
        {
            // Each log gets its own folder under a subfolder named after the seconds part of the
            // current time. For example, a log created at 14:05:09 lands in
            // LogDirectoryRoot\09\<date>_14-05-09. Two logs created within the same second get the
            // same path.
            DateTime dt = DateTime.Now;
            string logDir = dt.ToString("yyyy-MM-dd_HH-mm-ss");
            string dirSec = dt.ToString("ss");
            return Path.Combine(Path.Combine(LogDirectoryRoot, dirSec), logDir);
        }

        
        // For every flight log type change these values

        private const string _fileId = "AirshowPilot";
 
        /// <summary>
        /// To override the default method of locating the log files in the FDR.
        /// </summary>
        protected override string LogFileBaseName { get { return _fileId; } }

        /// <summary>
        /// To override the default method of locating the log files in the FDR.
        /// </summary>
        protected override string LogSumBaseName { get { return _fileId; } }

        /// <summary>
        /// To override the default method of locating the log files in the FDR.
        /// </summary>
        protected override string FSFlightFileBaseName { get { return _fileId; } }

        /// <summary>
        /// To override the default method of locating the log files in the FDR.
        /// </summary>
        protected override string EditInfoFileBaseName { get { return _fileId; } }
    }

    /// <summary>
    /// This class holds those parameters that are specific to a recording with FDR Flight Programming.
    /// These values are stored only at the creation of a log. We keep it here to have them in the
    /// log summary.
    /// </summary>
    [Serializable]
    public class RecItemStartFP : RecItemStart
    {
        // ** Keys in import/export files

        private const string TagFlightProg = "flightProgram";
        /// <summary>
        /// These keys are written in the header and matched case-insensitively on import. Renaming
        /// one means older text logs with the previous name are no longer recognized.
        /// </summary>
        private const string TagRefPointLatitude = "RefPtLat";
        private const string TagRefPointLongitude = "RefPtLon";
        private const string TagRefPointAltitudeInFt = "RefPtAltFt";
        private const string TagRefPointAltitudeInM = "RefPtAltM";
        private const string TagRefPointHeading = "RefPtHead";
        private const string TagRefPointAirportICAO = "RefPtIcao";
        private const string TagRefPointRunwayID = "RefPtRunw";

        /// <summary>
        /// Name of the flight program used.
        /// Null if this is a freeze (demonstration) program
        /// </summary>
        private string _flightProgShortName;

        /// <summary>
        /// The runway and the reference point used for the flight program.
        /// </summary>
        private SzRefPointRunway _refPointRunway;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pRecFrequency">
        /// Constant used to reduce the frequency of recording sample points.
        /// The recording of the FlightLog starts at the very moment this object is created.
        /// </param>
        /// <param name="pFlightProgShortName">
        /// Name of the flight program to be displayed.
        /// Is null for a freeze (demonstration) program.
        /// </param>
        /// <param name="pRefPoint">
        /// The point where the flight program starts and it's alignment
        /// </param>
        public RecItemStartFP(float pRecFrequency, string pFlightProgShortName, SzRefPointRunway pRefPoint)
            : base(pRecFrequency)
        {
            // A null reference point is allowed and is handled at export time.
            _flightProgShortName = pFlightProgShortName;
            _refPointRunway = pRefPoint;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pRecFrequency">
        /// Constant used to reduce the frequency of recording sample points.
        /// The recording of the FlightLog starts at the very moment this object is created.
        /// </param>
        /// <param name="pFlightProgShortName">
        /// Name of the flight program to be displayed.
        /// Is null for a freeze (demonstration) program.
        /// </param>
        /// <param name="pRefPoint">
        /// The point where the flight program starts and it's alignment
        /// </param>
        /// <param name="pStartTime">Specify this parameter if this is an
        /// object that was reconstructed from a flight log text file.
        /// </param>
        public RecItemStartFP(float pRecFrequency, string pFlightProgShortName, SzRefPointRunway pRefPoint, DateTime pStartTime)
            : base(pRecFrequency, pStartTime)
        {
            _flightProgShortName = pFlightProgShortName;
            _refPointRunway = pRefPoint;
        }

        /// <summary>
        /// Name of the flight program used.
        /// </summary>
        public string FlightProgShortName { get { return _flightProgShortName; } }

        /// <summary>
        /// The start position and heading of the flight program.
        /// </summary>
        public SzRefPointRunway RefPointRunway { get { return _refPointRunway; } }

        /// <summary>
        /// This function returns a string representing the header of a RecItem object.
        /// The returned string is exactly the one output by the default exporter.
        /// For help on the exact format, see ExportOptions.FormatForImportExport.
        /// </summary>
        /// <returns>A string representing a RecItem object</returns>
        protected override string GetExportStringHeader()
        {
            // Only one altitude column is written, in meters or feet depending on the options. The
            // import accepts either one.
            return String.Format(FormatString, base.GetExportStringHeader(),
              TagFlightProg, TagRefPointLatitude, TagRefPointLongitude,
              ExpOptions.ExpUseMetricUnitsForAltitude ? TagRefPointAltitudeInM : TagRefPointAltitudeInFt,
              TagRefPointHeading, TagRefPointAirportICAO, TagRefPointRunwayID);
        }

        /// <summary>
        /// This function returns a string representing the data of a RecItem object.
        /// The returned string is exactly the one output by the default exporter.
        /// For help on the exact format, see ExportOptions.FormatForImportExport.
        /// </summary>
        /// <returns>A string representing a RecItem object</returns>
        protected override string GetExportStringData()
        {
            // When there is no reference point, zero coordinates and blank names are written so
            // that every row has the same columns as the header.
            SzRefPointRunway pr = 
                RefPointRunway != null ? RefPointRunway : new SzRefPointRunway(0, 0, 0, 0, "", "");

            CultureInfo ci = ExpOptions.ExpCultureInfo;
            return String.Format(ci, FormatString, base.GetExportStringData(),
              ExpOptions.QuoteString(FlightProgShortName), pr.Latitude, pr.Longitude,
                ExpOptions.ExpUseMetricUnitsForAltitude ? SzUtils.feetToMeters(pr.AltitudeInFt) : pr.AltitudeInFt,
                pr.Heading, ExpOptions.QuoteString(pr.Icao), ExpOptions.QuoteString(pr.RunwayId));
        }


        /// <summary>
        /// This function converts a string that represents a RecItemStart object to its 
        /// object representation.
        /// </summary>
        /// <param name="pHeaderTags">A string array containing the headers in string dat</param>
        /// <param name="pDataStrings">A string array containing the string data</param>
        /// <exception cref="System.Exception">Thrown if the object cannot be restored</exception>
        /// <returns>An object of type RecItemStart.</returns>
        public new static RecItemStartFP Parse(string[] pHeaderTags, string[] pDataStrings)
        {
            RecItemStart ris =
              RecItemStart.Parse(pHeaderTags, pDataStrings);

            // An empty name marks a log without a flight program. A freeze program recorded with a
            // null name therefore comes back as empty, not null.
            string flightProgShortName = String.Empty; // Shows that no FP is used 
            double? refPointLatitude = null;
            double? refPointLongitude = null;
            int? refPointAltitudeInFt = null;
            double? refPointHeading = null;
            string airportICAO = null;
            string runwayID = null;

            int i;
            for (i = 0; i < pDataStrings.Length; i++)
            {
                if (pHeaderTags[i].Equals(TagFlightProg, StringComparison.InvariantCultureIgnoreCase))
                {
                    flightProgShortName = pDataStrings[i];
                }
                else if (pHeaderTags[i].Equals(TagRefPointLatitude, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Latitude stops short of the poles at plus or minus 89.999999 degrees.
                    refPointLatitude =
                      ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i],
                      -89.999999, 89.999999);
                }
                else if (pHeaderTags[i].Equals(TagRefPointLongitude, StringComparison.InvariantCultureIgnoreCase))
                {
                    refPointLongitude =
                      ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i],
                      -180.000000, 180.0);
                }
                else if (pHeaderTags[i].Equals(TagRefPointAltitudeInFt, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Feet are truncated to a whole number. For example, 1234.9 becomes 1234.
                    refPointAltitudeInFt =
                      (int)ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i],
                      -1000, 50000);
                }
                else if (pHeaderTags[i].Equals(TagRefPointAltitudeInM, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The meter bounds are the foot limits of -1000 to 50000 converted, so both
                    // units accept the same physical range. The result is truncated to whole feet.
                    double altitudeInM = ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i],
                      SzUtils.feetToMeters(-1000), SzUtils.feetToMeters(50000));
                    refPointAltitudeInFt = (int)SzUtils.metersToFeet(altitudeInM);
                }
                else if (pHeaderTags[i].Equals(TagRefPointHeading, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The heading must lie in the range from 0 up to but not including 360.
                    refPointHeading =
                      ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i],
                      0.0, 359.999999);
                }
                else if (pHeaderTags[i].Equals(TagRefPointAirportICAO, StringComparison.InvariantCultureIgnoreCase))
                {
                    airportICAO = pDataStrings[i];
                }
                else if (pHeaderTags[i].Equals(TagRefPointRunwayID, StringComparison.InvariantCultureIgnoreCase))
                {
                    runwayID = pDataStrings[i];
                }
            }

            SzRefPointRunway refPointRunway = null;
            // The reference point is restored only if all six of its columns are present. With any
            // one missing it stays null, and no error is raised.
            if (refPointLatitude.HasValue && refPointLongitude.HasValue && refPointAltitudeInFt.HasValue 
                && refPointHeading.HasValue && airportICAO != null && runwayID != null)
            {
                refPointRunway = new SzRefPointRunway(refPointLatitude.Value, refPointLongitude.Value,
                    refPointAltitudeInFt.Value, refPointHeading.Value, airportICAO, runwayID);
            }

            RecItemStartFP r = new RecItemStartFP(
              ris.RecordingFrequency, flightProgShortName, refPointRunway, ris.StartTime);
            // This marks the record as restored from text rather than recorded live.
            r.WasImported = true;
            return r;
        }

        #region Private methods

        private string FormatString
        {
            get
            {
                if (ExpOptions.ExpUseTabSeparator)
                {
                    return FormatTabs;
                }
                else
                {
                    return FormatBlanks;
                }
            }
        }

        /// <summary>
        /// The default format string we use to convert an object to/from a string.
        /// See RecItem.ExpOptions.FormatForImportExport.
        /// </summary>
        private string FormatTabs
        {
            get
            {
                // The placeholders follow the header order: name, latitude, longitude, altitude,
                // heading, ICAO, runway. Latitude and longitude get 7 decimals, altitude and
                // heading get 4.
                return "{0}\t{1}" +
                  "\t{2:F7}" +
                  "\t{3:F7}" +
                  "\t{4:F4}" +
                  "\t{5:F4}" +
                  "\t{6}\t{7}";
            }
        }


        /// <summary>
        /// The default format string we use to convert an object to/from a string when the user
        /// specifies blanks (no tabs) between the data items to be exported.
        /// See RecItem.ExpOptions.FormatForImportExport.
        /// </summary>
        private string FormatBlanks
        {
            get
            {
                // In blank mode the name is left-aligned in 40 characters. Longer names are not
                // cut and push the later columns right.
                return "{0} {1,-40}  {2,12:F" +
                  "7}  {3,12:F" +
                  "7}  {4,12:F" +
                  "4}  {5,10:F" +
                  "4}  {6,10}  {7,10} ";
            }
        }

        #endregion
    }

    [Serializable]
    public class RecItemFigureShown : RecItem
    {
        private const string TagTimeStamp = "timestamp(sec)";
        private const string TagFigureTitle = "figure";
        private const string TagLatitude = "latitude";
        private const string TagLongitude = "longitude";
        private const string TagHeading = "heading";
        private const string TagAltitudeFt = "altitude(ft)";
        private const string TagAltitudeM = "altitude(m)";
        private const string TagExampleTitle = "example";
        private const string TagFigureIndex = "index";

        private int _figureIdx;
        private SimObjAeroFigure _shownFigure;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pSpanSinceStart">Time elapsed since the beginning of the recording.</param>
        /// <param name="pFigureIdx">Index of the figure object in the list of recording items</param>
        public RecItemFigureShown(TimeSpan pSpanSinceStart, int pFigureIdx, SimObjAeroFigure pFigure)
            : base(pSpanSinceStart) { _figureIdx = pFigureIdx;
              // The figure is cloned so that later changes to the caller's object do not alter
              // what was recorded.
              _shownFigure = pFigure == null ? null : (SimObjAeroFigure)pFigure.Clone(); }

        /// <summary>
        /// Index of the figure object in the list of recording items.
        /// </summary>
        public int FigureIdx { get { return _figureIdx; } }

        /// <summary>
        /// The figure object
        /// </summary>
        public SimObjAeroFigure ShownFigure { get { return _shownFigure; } }

        /// <summary>
        /// This function returns a string representing the header of a RecItem object.
        /// The returned string is exactly the one output by the default exporter.
        /// For help on the exact format, see ExportOptions.FormatForImportExport.
        /// </summary>
        /// <returns>A string representing a RecItem object</returns>
        protected override string GetExportStringHeader()
        {
            return String.Format(FormatString, base.GetExportStringHeader(),
              TagTimeStamp, TagFigureTitle, TagLatitude, TagLongitude, TagHeading,
                ExpOptions.ExpUseMetricUnitsForAltitude ? TagAltitudeM : TagAltitudeFt,
              TagExampleTitle, TagFigureIndex);
        }

        /// <summary>
        /// This function returns a string representing the data of a RecItem object.
        /// The returned string is exactly the one output by the default exporter.
        /// For help on the exact format, see ExportOptions.FormatForImportExport.
        /// </summary>
        /// <returns>A string representing a RecItem object</returns>
        protected override string GetExportStringData()
        {
            CultureInfo ci = ExpOptions.ExpCultureInfo;
            // The timestamp column repeats the elapsed time in seconds, and this record's parser
            // reads its time from it.
            return String.Format(ci, FormatString, base.GetExportStringData(),
              SpanSinceStart.TotalSeconds,
              ExpOptions.QuoteString(ShownFigure.title),
              ShownFigure.latitude, ShownFigure.longitude,
              ShownFigure.heading,
                ExpOptions.ExpUseMetricUnitsForAltitude ? 
                SzUtils.feetToMeters((double)ShownFigure.altitude) : ShownFigure.altitude,
              ExpOptions.QuoteString(ShownFigure.ExampleAcftTitle),
              FigureIdx);
        }

        /// <summary>
        /// This function converts a string that represents a RecItemFigureShown object to its 
        /// object representation.
        /// </summary>
        /// <param name="pHeaderTags">A string array containing the headers in string dat</param>
        /// <param name="pDataStrings">A string array containing the string data</param>
        /// <exception cref="System.Exception">Thrown if the object cannot be restored</exception>
        /// <returns>An object of type RecItemFigureShown.</returns>
        public static new RecItemFigureShown Parse(string[] pHeaderTags, string[] pDataStrings)
        {
            // This record does not use a base parser. It validates the arrays itself and reads all
            // of its fields from its own columns.
            ExpOptions.CheckParseParameters(pHeaderTags, pDataStrings);

            TimeSpan? spanSinceStart = null;
            string title = null;
            double? latitude = null;
            double? longitude = null;
            double? heading = null;
            double? altitudeInFt = null;
            int? figureIdx = null;
            string exampleTitle = null;

            int i;
            for (i = 0; i < pDataStrings.Length; i++)
            {
                if (pHeaderTags[i].Equals(TagTimeStamp, StringComparison.InvariantCultureIgnoreCase))
                {
                    spanSinceStart =
                      ExpOptions.ParseTimeSpanFromSeconds(pHeaderTags[i], pDataStrings[i]);
                }
                else if (pHeaderTags[i].Equals(TagFigureTitle, StringComparison.InvariantCultureIgnoreCase))
                {
                    title = pDataStrings[i];
                }
                else if (pHeaderTags[i].Equals(TagLatitude, StringComparison.InvariantCultureIgnoreCase))
                {
                    latitude =
                      ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i],
                      -89.999999, 89.999999);
                }
                else if (pHeaderTags[i].Equals(TagLongitude, StringComparison.InvariantCultureIgnoreCase))
                {
                    longitude =
                      ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i], -180.000000, 180.0);
                }
                else if (pHeaderTags[i].Equals(TagHeading, StringComparison.InvariantCultureIgnoreCase))
                {
                    heading =
                      ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i], 0.0, 359.999999);
                }
                else if (pHeaderTags[i].Equals(TagAltitudeFt, StringComparison.InvariantCultureIgnoreCase))
                {
                    altitudeInFt =
                      ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i], -1000, 50000);
                }
                else if (pHeaderTags[i].Equals(TagAltitudeM, StringComparison.InvariantCultureIgnoreCase))
                {
                    double altitudeInM = ExpOptions.ParseDouble(pHeaderTags[i], pDataStrings[i],
                      SzUtils.feetToMeters(-1000), SzUtils.feetToMeters(50000));
                    // Both altitude columns fill altitudeInFt, so either unit satisfies the single
                    // required check below. If both columns appear, the later one wins.
                    altitudeInFt = SzUtils.metersToFeet(altitudeInM);
                }
                else if (pHeaderTags[i].Equals(TagFigureIndex, StringComparison.InvariantCultureIgnoreCase))
                {
                    figureIdx = ExpOptions.ParseInt(pHeaderTags[i], pDataStrings[i], 0, Int32.MaxValue);
                }
                else if (pHeaderTags[i].Equals(TagExampleTitle, StringComparison.InvariantCultureIgnoreCase))
                {
                    exampleTitle = pDataStrings[i];
                }
            }

            // All eight values are required, and an example title must also be present.
            ExpOptions.CheckImportValueSpecified(TagTimeStamp, spanSinceStart);
            ExpOptions.CheckImportValueSpecified(TagFigureTitle, title);
            ExpOptions.CheckImportValueSpecified(TagLatitude, latitude);
            ExpOptions.CheckImportValueSpecified(TagLongitude, longitude);
            ExpOptions.CheckImportValueSpecified(TagHeading, heading);
            ExpOptions.CheckImportValueSpecified(TagAltitudeFt, altitudeInFt);
            ExpOptions.CheckImportValueSpecified(TagFigureIndex, figureIdx);
            ExpOptions.CheckImportValueSpecified(TagExampleTitle, exampleTitle);

            // The casts are valid only because every nullable was checked above.
            SimObjAeroFigure f = new SimObjAeroFigure(title,
                (double)latitude, (double)longitude, (double)heading, (double)altitudeInFt, exampleTitle);
            return new RecItemFigureShown(
              (TimeSpan)spanSinceStart, (int)figureIdx, f);
        }

        /// <summary>
        /// Simplifies type conversion of the export options
        /// </summary>
        public static new ExpImportOptionsBaseFP ExpOptionsFP
        {
            get { return (ExpImportOptionsBaseFP)ExpOptions; }
        }

        /// <summary>
        /// This returns the key used in the import/export file.
        /// </summary>
        protected override string ExportKey { get { return ExpOptionsFP.TagFlightFigures; } }

        #region Private methods

        private string FormatString
        {
            get
            {
                if (ExpOptions.ExpUseTabSeparator)
                {
                    return FormatTabs;
                }
                else
                {
                    return FormatBlanks;
                }
            }
        }

        /// <summary>
        /// The default format string we use to convert an object to/from a string.
        /// See RecItem.ExpOptions.FormatForImportExport.
        /// </summary>
        private string FormatTabs
        {
            get
            {
                // The timestamp uses 3 decimals, which is millisecond resolution. Coordinates use
                // 7 decimals, and heading and altitude use 4.
                return "{0}" +
                  "\t{1:F3}" +
                  "\t{2}" +
                  "\t{3:F7}" +
                  "\t{4:F7}" +
                  "\t{5:F4}" +
                  "\t{6:F4}" +
                  "\t{7}\t{8}";
            }
        }


        /// <summary>
        /// The default format string we use to convert an object to/from a string when the user
        /// specifies blanks (no tabs) between the data items to be exported.
        /// See RecItem.ExpOptions.FormatForImportExport.
        /// </summary>
        private string FormatBlanks
        {
            get
            {
                // The title and example columns are left-aligned in 30 characters, and the numbers
                // are right-aligned in 14 or 15. For example, 12.5 s becomes "        12.500".
                return "{0} {1,14:F" +
                  "3}" +
                  "  {2,-30}" +
                  "  {3,15:F" +
                  "7}" +
                  "  {4,15:F7}" +
                  "  {5,15:F" +
                  "4}" +
                  "  {6,15:F4}" +
                  "  {7,-30} {8,5} ";
            }
        }

        #endregion

    }
}
