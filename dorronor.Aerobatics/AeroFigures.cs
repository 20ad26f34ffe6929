/*
 * Builds a table of aerobatic figure descriptors from text resources embedded in the assembly and
 * answers lookups and gate-passing tests against it. The static constructor scans the resource
 * names and parses each matching resource into an AeroFigureDescriptor. It stores each one under
 * its title in a single shared dictionary that is only read afterwards. The property getters
 * return 0 or false for unknown titles. GatePassed compares an aircraft position with a gate using
 * the tolerances from that gate's descriptor, and its two-position overload repeats the test along
 * the segment between two fixes.
 */
using System;using System.Collections.Generic;using sz.SimObjects;using sz.Utils;using System.Globalization;using System.IO;using System.Reflection;

namespace dorronor.Aerobatics {
    public static class AeroFigures {
        /// <summary>
        /// Parsed case-insensitively from the fourth dot-separated segment of a resource name; the
        /// explicit StallTurns = 5 leaves the value 4 unused.
        /// </summary>
        public enum Family {
            Configuration,
            Lines,
            Turns,
            CombiLines,
            StallTurns = 5,
            Tailslides,
            Loops,
            LinesAndLoops
        }

        /// <summary>
        /// Parsed case-insensitively from the fifth dot-separated segment of a resource name; the
        /// values are explicit and not contiguous.
        /// </summary>
        public enum Category {
            Sportsman = 1,
            Advanced = 2,
            Display = 5
        }

        /// <summary>
        /// Compared exactly, and so case-sensitively, by IsAeroFigureEndGate.
        /// </summary>
        internal const string GateEndTitle = "szgate_fin";

        /// <summary>
        /// Keyed by descriptor title; an exception from Add on a duplicate title escapes the static
        /// constructor, so the first use of the class then fails with a
        /// TypeInitializationException.
        /// </summary>
        static Dictionary<string, AeroFigureDescriptor> _AeroFigures;

        #region Construction

        static AeroFigures() {
            _AeroFigures = new Dictionary<string, AeroFigureDescriptor>(20);
            InitializeAeroFigures();
        }

        private static void InitializeAeroFigures() {
            var thisAssembly = Assembly.GetExecutingAssembly();
            var resources = thisAssembly.GetManifestResourceNames();
            foreach (var resource in resources) {
                // A name such as "dorronor.Aerobatics.AerobaticFigures.Loops.Advanced.Loop1.txt"
                // splits into parts[3] "Loops" (family), parts[4] "Advanced" (category) and
                // parts[5] "Loop1" (title); matching names with fewer than seven parts are skipped
                // without error.
                if (resource.StartsWith("dorronor.Aerobatics.AerobaticFigures")) {
                    var parts = resource.Split(new Char[] { '.' });
                    if (parts.Length >= 7) {
                        var aeroFigure = ReadAeroFigureFromStream(thisAssembly.GetManifestResourceStream(resource), parts[5], parts[3], parts[4]);
                        _AeroFigures.Add(aeroFigure.Title, aeroFigure);
                    }
                }
            }
        }

        /// <summary>
        /// The expected layout is a header line, a flag and end-gate line, then tab-indented
        /// example position lines, then an optional "Points" block, then any number of
        /// "FlightCoordinate" blocks; blank lines may separate the sections, and a malformed number
        /// throws.
        /// </summary>
        private static AeroFigureDescriptor ReadAeroFigureFromStream(Stream pStream, string pFigureTitle, string pFamiliyName, string pCategoryName) {
            int pointsMax = 0;
            int altAboveGroundFtMin = 0;
            int altAboveGroundFtMax = 0;
            int speedKtsMin = 0;
            int speedKtsMax = 0;
            bool isFlyBy = false;
            List<PosAbsRelative> examplePositions = new List<PosAbsRelative>();
            List<FlightCoordinate[]> flightCoordinateList = new List<FlightCoordinate[]>();
            // German number format uses a comma as the decimal separator, so "1,5" reads as 1.5;
            // with Double.Parse's default styles a period is a group separator, so "1.5" reads as
            // 15.
            var numberFormat = CultureInfo.GetCultureInfo("de-DE").NumberFormat;
            using var sr = new StreamReader(pStream);
            // The first line is read and never examined.
            var line = sr.ReadLine();
            
            var title = pFigureTitle.Trim();
            // An unknown name throws ArgumentException; a numeric string is also accepted as an
            // enum value.
            var family = (AeroFigures.Family)Enum.Parse(typeof(AeroFigures.Family), pFamiliyName, true);
            var category = (AeroFigures.Category)Enum.Parse(typeof(AeroFigures.Category), pCategoryName, true);

            line = sr.ReadLine();
            var table = line.Split(new Char[] { '\t' });
            // The second line holds the starts-inverted and ends-inverted flags (only the exact
            // text "1" counts as true) followed by the four values of the end gate relative to the
            // start gate; any columns after the sixth are ignored.
            if (table.Length < 6) {
                throw new FileLoadException("Second line has less than six columns: " + table.Length);
            }
            var startsInverted = table[0].Trim() == "1";
            var endsInverted = table[1].Trim() == "1";
            var values = new Double[4];
            for (var i = 0; i < values.Length; i++) {
                values[i] = Double.Parse(table[i + 2].Trim(), numberFormat);
            }
            // The last two components are fixed at zero for the end gate.
            var gateEndRelPos = new PosAbsRelative(values[0], values[1], values[2], values[3], 0, 0);

            line = sr.ReadLine();
            // Each example line must begin with a tab; column 0 is then empty, column 1 is
            // ignored, and columns 2 to 7 give the six values; the loop ends at the first blank or
            // unindented line.
            while (line != null && line.StartsWith("\t") && line.Trim().Length > 0) {
                table = line.Split(new Char[] { '\t' });
                if (table.Length < 8) {
                    throw new FileLoadException("Line has less than eight columns: " + table.Length);
                }
                values = new Double[6];
                for (var i = 0; i < values.Length; i++) {
                    values[i] = Double.Parse(table[i + 2].Trim(), numberFormat);
                }
                var position = new PosAbsRelative(values[0], values[1], values[2], values[3], values[4], values[5]);
                examplePositions.Add(position);

                line = sr.ReadLine();
            }
            while (line != null && line.Trim().Length == 0) {
                line = sr.ReadLine();
            }

            // Each value column is optional and keeps its 0 or false default when absent; negative
            // integers are clamped, so "-50" becomes 0, and only the exact text "1" in the sixth
            // column sets fly-by.
            if (line != null && line.StartsWith("Points")) {
                line = sr.ReadLine();
                if (line != null) {
                    table = line.Split(new Char[] { '\t' });
                    if (table.Length >= 1) {
                        pointsMax = Math.Max(int.Parse(table[0].Trim(), numberFormat), 0);
                    }
                    if (table.Length >= 2) {
                        altAboveGroundFtMin = Math.Max(int.Parse(table[1].Trim(), numberFormat), 0);
                    }
                    if (table.Length >= 3) {
                        altAboveGroundFtMax = Math.Max(int.Parse(table[2].Trim(), numberFormat), 0);
                    }
                    if (table.Length >= 4) {
                        speedKtsMin = Math.Max(int.Parse(table[3].Trim(), numberFormat), 0);
                    }
                    if (table.Length >= 5) {
                        speedKtsMax = Math.Max(int.Parse(table[4].Trim(), numberFormat), 0);
                    }
                    if (table.Length >= 6) {
                        isFlyBy = table[5].Trim() == "1";
                    }

                    line = sr.ReadLine();
                } else {
                    // A "Points" header at end of stream leaves line null, and this read keeps it
                    // null.
                    line = sr.ReadLine();
                }
            }
            while (line != null && line.Trim().Length == 0) {
                line = sr.ReadLine();
            }

            // ReadFlightCoordinates passes the first line after its block back through ref, so
            // this loop sees the next header directly; anything that is neither blank nor a header
            // ends parsing without error.
            while (line != null && line.StartsWith("FlightCoordinate")) {
                var flightCoordinates = ReadFlightCoordinates(sr, ref line, numberFormat);
                flightCoordinateList.Add(flightCoordinates);
                
                while (line != null && line.Trim().Length == 0) {
                    line = sr.ReadLine();
                }
            }

            return new AeroFigureDescriptor(title, family, category, startsInverted, endsInverted, pointsMax, altAboveGroundFtMin, altAboveGroundFtMax, speedKtsMin, speedKtsMax, isFlyBy, gateEndRelPos, examplePositions.ToArray(), flightCoordinateList);
        }

        /// <summary>
        /// Consumes the indented lines after a header. "\t1,5\t2\t3\t7" splits into an empty column
        /// 0, doubles 1.5, 2 and 3 from columns 1 to 3, and color 7 from column 4. A header
        /// directly followed by an unindented line yields an empty array.
        /// </summary>
        private static FlightCoordinate[] ReadFlightCoordinates(StreamReader sr, ref string line, NumberFormatInfo numberFormat) {
            var result = new List<FlightCoordinate>();
            while ((line = sr.ReadLine()) != null && line.StartsWith("\t") && line.Trim().Length > 0) {
                var table = line.Split(new Char[] { '\t' });
                if (table.Length < 5) {
                    throw new FileLoadException("FlightCoordinate line has less than five columns: " + table.Length);
                }
                var values = new Double[3];
                for (var i = 0; i < values.Length; i++) {
                    values[i] = Double.Parse(table[i + 1].Trim(), numberFormat);
                }
                var color = Int32.Parse(table[4].Trim(), numberFormat);
                result.Add(new FlightCoordinate(values[0], values[1], values[2], color));
            }
            return result.ToArray();
        }

        #endregion

        #region helpers

        public static bool IsAeroFigure(string pTitle) {
            return _AeroFigures.ContainsKey(pTitle);
        }

        public static bool IsAeroFigureEndGate(string pTitle) {
            return pTitle == GateEndTitle;
        }

        /// <summary>
        /// Uses the sim object's title as the dictionary key.
        /// </summary>
        public static bool IsAeroFigure(SimObjBase simObj) {
            return _AeroFigures.ContainsKey(simObj.title);
        }

        #endregion

        #region Access to AeroFigure properties

        /// <summary>
        /// Returns 0 for an unknown title, so callers cannot tell an unknown figure from a stored
        /// zero; the sibling getters follow the same pattern.
        /// </summary>
        public static int GetPointsMaxForFigure(string pTitle) {
            int res = 0;
            if (IsAeroFigure(pTitle)) {
                res = _AeroFigures[pTitle].PointsMax;
            }
            return res;
        }

        public static int GetAltAboveGroundFtMinForFigure(string pTitle) {
            int res = 0;
            if (IsAeroFigure(pTitle)) {
                res = _AeroFigures[pTitle].AltAboveGroundFtMin;
            }
            return res;
        }

        public static int GetAltAboveGroundFtMaxForFigure(string pTitle) {
            int res = 0;
            if (IsAeroFigure(pTitle)) {
                res = _AeroFigures[pTitle].AltAboveGroundFtMax;
            }
            return res;
        }

        public static int GetSpeedKtsMinForFigure(string pTitle) {
            int res = 0;
            if (IsAeroFigure(pTitle)) {
                res = _AeroFigures[pTitle].SpeedKtsMin;
            }
            return res;
        }

        public static int GetSpeedKtsMaxForFigure(string pTitle) {
            int res = 0;
            if (IsAeroFigure(pTitle)) {
                res = _AeroFigures[pTitle].SpeedKtsMax;
            }
            return res;
        }

        public static bool GetIsFlyByForFigure(string pTitle) {
            bool res = false;
            if (IsAeroFigure(pTitle)) {
                res = _AeroFigures[pTitle].IsFlyBy;
            }
            return res;
        }

        /// <summary>
        /// Returns null when the title is not in the table.
        /// </summary>
        internal static AeroFigureDescriptor GetAeroFigureDescriptor(string pTitle) {
            AeroFigureDescriptor res = null;
            _AeroFigures.TryGetValue(pTitle, out res);
            return res;
        }

        #endregion

        #region public Interface

        /// <summary>
        /// Test whether a gate was passed between two user aircraft positions, i.e. the flight path was "orthogonal" to the gate
        /// </summary>
        public static bool GatePassed(SimObjBase pGate, PosAbs pUserAcftPos1, PosAbs pUserAcftPos2) {
            // Interpolates between the two fixes at fractions starting from 1.0 and stepping down
            // by 0.1, stopping at the first sample that passes; each sample repeats the null and
            // title checks of the single-position overload.
            var res = false;
            for (var fraction = 1.0; fraction >= 0.0; fraction -= 0.1) {
                PosAbs current = PosAbs.Interpolate(pUserAcftPos1, pUserAcftPos2, fraction);
                if (GatePassed(pGate, current)) {
                    res = true;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Test whether a gate was passed at given user aircraft position, i.e. the flight path was "orthogonal" to the gate
        /// </summary>
        public static bool GatePassed(SimObjBase pGate, PosAbs pUserAcftPos1) {
            // A gate without an FSPos value is rejected with the same exception as a null gate.
            if (pGate == null || !pGate.FSPos.HasValue) {
                throw new ArgumentNullException("pGate");
            }
            PassTolerance passTolerance; 
            // A gate whose title has no descriptor throws instead of returning false.
            if (IsAeroFigure(pGate.title)) {
                passTolerance = _AeroFigures[pGate.title].PassingTolerance;
            } else {
                throw new ArgumentOutOfRangeException("pGate");
            }

            // Altitude, distance and aircraft heading must each fall inside the tolerance before
            // the bearing test below is made.
            var diffAlt = Math.Abs(pUserAcftPos1.Altitude - pGate.altitude.Value);
            if (diffAlt > passTolerance.DiffAltInFt) {
                return false;
            }
            var gcDist = SzUtils.GCDistanceInFeet(pUserAcftPos1.Latitude, pUserAcftPos1.Longitude, pGate.latitude.Value, pGate.longitude.Value);
            if (gcDist > passTolerance.DistInFt) {
                return false;
            }
            var diffAcftHeading = SzDegreeHeading.GetAbsDiff(pUserAcftPos1.Heading, pGate.heading.Value);
            if (diffAcftHeading > passTolerance.DiffHeading) {
                return false;
            }
            var heading = SzUtils.GCHeading(pUserAcftPos1.Latitude, pUserAcftPos1.Longitude, pGate.latitude.Value, pGate.longitude.Value);
            var diffHeading = SzDegreeHeading.GetAbsDiff(heading, pGate.heading.Value);
            // Passed only when the bearing from the aircraft to the gate differs from the gate
            // heading by more than 90 degrees, meaning the gate is behind the aircraft. With gate
            // heading 090, an aircraft east of the gate has a bearing of about 270, a difference
            // of 180, so it counts as passed. An aircraft west of the gate has a bearing near 090,
            // a difference near 0, so it does not.
            if (diffHeading <= 90) {
                return false;
            }
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Holds the per-figure limits for GatePassed. Math.Abs turns negative limits positive, and an
    /// int.MinValue argument makes Math.Abs throw an OverflowException. The heading limit is
    /// normalized by SzDegreeHeading.Normalize.
    /// </summary>
    internal struct PassTolerance {
        public readonly int DistInFt;
        public readonly int DiffAltInFt;
        public readonly double DiffHeading;
        public PassTolerance(int pDistInFt, int pDiffAltInFt, double pDiffHeading) {
            this.DistInFt = Math.Abs(pDistInFt);
            this.DiffAltInFt = Math.Abs(pDiffAltInFt);
            this.DiffHeading = SzDegreeHeading.Normalize(pDiffHeading);
        }
    }
}
