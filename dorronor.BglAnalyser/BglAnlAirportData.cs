/*
 * Holds decoded airport data and the collections that merge and persist it. BglAirportData carries
 * one airport's position, names, runways, parkings and delete entries. DirRunwayData keeps one
 * runway per designation and chooses between duplicates; both classes write and read a tagged
 * binary layout through dump and load or a stream constructor. SzAirportData is a lightweight view
 * that keeps only an ICAO key and looks each value up in a static dictionary shared by all
 * instances. That dictionary must be filled before its properties return anything but empty
 * defaults.
 */
using System;
using System.Collections.Generic;
using sz.Utils;
using System.IO;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// A class containing special airport data displayed in lists.
    /// </summary>
    public class SzAirportData : SzISelectable
    {
        /// <summary>
        /// Static text returned by strAllCrit1 and strAllCrit2 for every instance, set through
        /// strAllCountries and strAllStates.
        /// </summary>
        private static string _strAllUICountries = string.Empty;
        private static string _strAllStates = string.Empty;
        /// <summary>
        /// Shared lookup used by every property below; replacing it through AllAirportData changes
        /// what all existing instances report.
        /// </summary>
        protected static DirAirportData _AllAirportData = new DirAirportData();

        protected string _icao;

        public SzAirportData(string key)
        {
            // Only the shared dictionary is checked; the key is not, and a null key makes ICAO
            // report an empty string.
            if (AllAirportData == null)
            {
                throw new ArgumentNullException("AllAirportData");
            }
            _icao = key;
        }

        // SzISelectable implementation
        public string selCrit1 { get { return this.Country; } }
        public string selCrit2 { get { return this.State_Prov; } }
        public string strAllCrit1 { get { return _strAllUICountries; } }
        public string strAllCrit2 { get { return _strAllStates; } }

        // static members
        public static string strAllCountries 
            { get { return _strAllUICountries; } set { _strAllUICountries = value; } }
        public static string strAllStates 
            { get { return _strAllStates; } set { _strAllStates = value; } }
        public static DirAirportData AllAirportData {
            get { return _AllAirportData; }
            set { _AllAirportData = value; }
        }

        // business logic of this class
        public string ICAO { get { return _icao != null ? _icao : string.Empty; } }

        public string Name
        {
            get
            {
                BglAirportData data;
                // Each property repeats this lookup on every read; a key missing from the shared
                // dictionary leaves data null, giving an empty string here and empty strings or
                // zero in the other properties.
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.name : string.Empty;
            }
        }

        public string City
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.city : string.Empty;
            }
        }

        public string Country
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.country : string.Empty;
            }
        }

        public string State_Prov
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.state_Prov : string.Empty;
            }
        }

        public double Latitude
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.lat : 0.0;
            }
        }

        public string LatitudeString
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.LatitudeString : string.Empty;
            }
        }

        public string LatitudeStringSec
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.LatitudeStringSec : string.Empty;
            }
        }

        public double Longitude
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.lon : 0.0;
            }
        }

        public string LongitudeString
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.LongitudeString : string.Empty;
            }
        }

        public string LongitudeStringSec
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.LongitudeStringSec : string.Empty;
            }
        }

        public double AltitudeInMeters
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.elev : 0.0;
            }
        }

        public int AltitudeInFt
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                return data != null ? data.elevInFt : 0;
            }
        }

        public string NameDisplay
        {
            get
            {
                // Example: city "Springfield" and name "Municipal" give "Springfield Municipal";
                // when both are equal, including both empty for an unknown key, the city alone is
                // returned.
                return City != Name ? City + " " + Name : City;
            }
        }

        public SortedDictionary<string, BglRunwayData> RwyIx
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                // A known airport returns its live runway dictionary, so changes made through it
                // affect the shared data; an unknown key gets a fresh empty one.
                return data != null ? data.RwyIx : new SortedDictionary<string,BglRunwayData>();
            }
        }

        public List<BglRunwayData> Runways
        {
            get
            {
                // A new list of the values in key order, so callers can change the list without
                // touching the dictionary.
                return new List<BglRunwayData>(RwyIx.Values);
            }
        }

        public List<BglParkingData> Parkings
        {
            get
            {
                BglAirportData data;
                AllAirportData.TryGetValue(ICAO, out data);
                // As with RwyIx, the stored parking list itself is returned when the airport is
                // known.
                return data != null ? data.ParkIx : new List<BglParkingData>();
            }
        }
    }

    /// <summary>
    /// Runway dictionary keyed by designation; keys are compared case-insensitively under the
    /// current culture, so "18l" and "18L" are the same key.
    /// </summary>
    class DirRunwayData : SortedDictionary<string, BglRunwayData>
    {
        /// <summary>
        /// Older tag, still accepted by load; dump always writes _id.
        /// </summary>
        internal const Int16 _id_old1 = 0x159;
        internal const Int16 _id = 0x259;

        public DirRunwayData()
            : base(StringComparer.CurrentCultureIgnoreCase)
        {
        }

        /// <summary>
        /// Layout: Int16 tag, Int32 count, then for each entry the key string followed by the
        /// runway's own data.
        /// </summary>
        internal void dump(BinaryWriter stream)
        {
            stream.Write(_id);

            int nrRecords = Count;
            stream.Write(nrRecords);
            foreach (KeyValuePair<string, BglRunwayData> kvp in this)
            {
                stream.Write(kvp.Key);
                kvp.Value.dump(stream);
            }
        }
        internal void load(BinaryReader stream)
        {
            Int16 id = stream.ReadInt16();
            // Either tag is accepted and is passed on to the BglRunwayData reader, so it receives
            // the tag the stream was written with.
            if ((id != _id) && (id != _id_old1))
            {
                string e = BglFile.getExceptionStrExpectedFound(this, "ID", "0x" + _id.ToString("X02"), "0x" + id.ToString("X02"));
                throw new System.IO.FileLoadException(e);
            }

            int nrRecords = stream.ReadInt32();
            for (int i = 0; i < nrRecords; ++i)
            {
                string key = stream.ReadString();
                BglRunwayData runwayData = new BglRunwayData(stream, id);
                // Goes through the hiding Add below, so duplicate keys in the stream are resolved
                // instead of throwing.
                Add(key, runwayData);
            }
        }

        #region overrides
        /// <summary>
        /// Hides rather than overrides the base Add. Calls through a SortedDictionary reference
        /// such as RwyIx bind to the base method, which throws on a duplicate key instead of
        /// choosing. For a duplicate key, the runway whose heading best matches its number wins. If
        /// the match is equal, the longer runway wins, and a tie in length keeps the old entry.
        /// </summary>
        public new void Add(string key, BglRunwayData value)
        {
            // compare existing data
            if (this.ContainsKey(key))
            {
                // compare heading/designator
                BglRunwayData oldValue = this[key];
                // calc heading difference
                int oldValueHeadingDifference = diffNumberHeading(oldValue.number, oldValue.hdg);
                int newValueHeadingDifference = diffNumberHeading(value.number, value.hdg);
                if (newValueHeadingDifference < oldValueHeadingDifference)
                {
                    // new value fits better
                    this[key] = value;
                    return;
                }
                if (newValueHeadingDifference > oldValueHeadingDifference)
                {
                    // old value fits better
                    return;
                }

                // heading difference is equal: determine longer runway
                if (value.length > oldValue.length)
                {
                    // new value is longer
                    this[key] = value;
                    return;
                }
                return;
            }
            
            // new key
            base.Add(key, value);
        }
        #endregion overrides

        /// <summary> help function returns the diff between the number (0..36) and the heading.
        /// </summary>
        private static int diffNumberHeading(short number, double heading)
        {
            // Works on a 180-degree axis so that both runway ends match, with the heading
            // truncated to whole degrees before the modulo. Example: number 9 and heading 265.0
            // give n = 90 and h = 85, a difference of 5; number 36 and heading 2.0 give n = 0 and
            // h = 2, a difference of 2.
            int n = ((number * 10) % 180);
            int h = ((int)heading % 180);
            return Math.Min(Math.Abs(n - h), 180 - Math.Abs(n - h));
        }
    }

    public class BglAirportData
    {
        public BglAirportData()
        { }

        /// <summary>
        /// Takes only identity, position and elevation from the record header; names arrive later
        /// through setNames and ILS frequencies through setIls.
        /// </summary>
        internal BglAirportData(AirportRecordHeader head)
        {
            this._ICAO = head.ICAO;
            this._lat = head.latitude;
            this._lon = head.longitude;
            this._elev = head.altitude;
        }

        /// <summary>
        /// Expects at least five entries in the order NamelistRecord builds them (region, country,
        /// state, city, airport); the region at index 0 is not stored.
        /// </summary>
        internal void setNames(string[] names)
        {
            _country = names[1];
            _state_Prov = names[2];
            _city = names[3];
            _name = names[4];
        }

        /// <summary>
        /// Must run after the runways are filled. Each runway flagged with an ILS gets the
        /// frequency stored under the key made of the airport ICAO, an underscore and the runway's
        /// ILS ICAO. Any exception from the lookup is caught, leaving that runway's frequency as it
        /// was.
        /// </summary>
        internal void setIls(DirIls ilsData)
        {
            // for all runways with ILS
            foreach (KeyValuePair<string, BglRunwayData> runway in this.RwyIx)
            {
                if (runway.Value.hasILS)
                {
                    // get data
                    try
                    {
                        string key = this.ICAO + "_" + runway.Value.ilsICAO;
                        IlsData ils = ilsData[key];
                        double freq = ils.frequency;
                        // set data to runway data
                        runway.Value.ilsFrequency = freq;
                    }
                    catch { }
                }
            }
        }

        #region runways and taxiways
        /// <summary>
        /// These collections are never reassigned here, only cleared and refilled by the stream
        /// constructor, so references handed out through the properties stay valid.
        /// </summary>
        private DirDeleteData _delIx = new DirDeleteData();
        private DirRunwayData _rwyIx = new DirRunwayData();
        private DirParkingData _parkIx = new DirParkingData();

        /// <summary>
        /// key: runway designation (e.g. "18L" or "06")
        /// value: runway data
        /// </summary>
        public SortedDictionary<string, BglRunwayData> RwyIx { get { return _rwyIx; } }

        /// <summary>
        /// The same object as RwyIx but typed as DirRunwayData, so Add on it applies the best-fit
        /// rule.
        /// </summary>
        internal DirRunwayData runwayList { get { return _rwyIx; } }

        /// <summary>
        /// list of taxiway parking data
        /// </summary>
        public List<BglParkingData> ParkIx { get { return _parkIx; } }

        /// <summary>
        /// data used in add-ons (overwrite data from "official" files)
        /// </summary>
        public List<BglDeleteData> delIx { get { return _delIx; } }
        #endregion

        #region public members

        private string _ICAO = "";
        /// <summary>
        /// airport ICAO
        /// </summary>
        public string ICAO { get { return _ICAO; } }

        private string _name = "";
        /// <summary>
        /// local name
        /// </summary>
        public string name { get { return _name; } }

        public string city { get { return _city; } }
        private string _city = "";

        private string _country = "";
        /// <summary>
        /// e.g. Belgium
        /// </summary>
        public string country { get { return _country; } }

        private string _state_Prov = "";
        /// <summary>
        /// e.g. Oostvlaanderen
        /// </summary>
        public string state_Prov { get { return _state_Prov; } }

        private double _lat;
        /// <summary>
        /// decimal representation in deg.frac102 (ICAO airport->"getcustomloc airport elev" command.
        /// </summary>
        public double lat { get { return _lat; } }

        /// <summary>
        /// string representation in deg.frac102 (ICAO airport->"getcustomloc airport elev" command.
        /// </summary>
        public string LatitudeString { get { return SzUtils.latFltToStrDegMin(lat); } }

        /// <summary>
        /// string representation in deg.frac102 (ICAO airport->"getcustomloc airport elev" command.
        /// </summary>
        public string LatitudeStringSec { get { return SzUtils.latFltToStrDegMinSec(lat); } }

        private double _lon;
        /// <summary>
        /// decimal representation in deg.frac102 (ICAO airport->"getcustomloc airport elev" command.
        /// </summary>
        public double lon { get { return _lon; } }

        /// <summary>
        /// string representation in deg.frac102 (ICAO airport->"getcustomloc airport elev" command.
        /// </summary>
        public string LongitudeString { get { return SzUtils.lonFltToStrDegMin(lon); } }

        /// <summary>
        /// string representation in deg.frac102 (ICAO airport->"getcustomloc airport elev" command.
        /// </summary>
        public string LongitudeStringSec { get { return SzUtils.lonFltToStrDegMinSec(lon); } }

        /// <summary>
        /// Stored in meters; elevInFt converts it on each read and truncates toward zero through
        /// the int cast.
        /// </summary>
        private double _elev;
        /// <summary>
        /// value in meters
        /// </summary>
        public double elev { get { return _elev; } }

        /// <summary>
        /// value in feet; meters converted machinally
        /// </summary>
        public int elevInFt { get { return (int)SzUtils.metersToFeet( _elev); } }
        #endregion

        /// <summary>
        /// Write-only setters, internal to the assembly, for changing position and elevation after
        /// construction.
        /// </summary>
        internal double setLat { set { _lat = value; } }
        internal double setLon { set { _lon = value; } }
        internal double setElev { set { _elev = value; } }

        #region serializing support

        //****************************************************
        //*** for serialization (additional file)

        const Int16 _id = 0x53;

        /// <summary>
        /// Write order: tag 0x53, ICAO, name, city, country, state, latitude, longitude and
        /// elevation, then the delete, runway and parking collections. The stream constructor below
        /// must read in exactly this order.
        /// </summary>
        internal void dump(BinaryWriter stream)
        {
            stream.Write(_id);
            stream.Write(_ICAO);
            stream.Write(_name);
            stream.Write(_city);
            stream.Write(_country);
            stream.Write(_state_Prov);
            stream.Write(_lat);
            stream.Write(_lon);
            stream.Write(_elev);
            _delIx.dump(stream);
            _rwyIx.dump(stream);
            _parkIx.dump(stream);
        }
        
        internal BglAirportData(BinaryReader stream)
        {
            Int16 id = stream.ReadInt16();
            // A wrong tag means the stream is misaligned or of another kind, so reading stops with
            // a FileLoadException whose message names this class and both tags.
            if (id != _id)
            {
                string e = BglFile.getExceptionStrExpectedFound(this, "ID", "0x" + _id.ToString("X02"), "0x" + id.ToString("X02"));
                throw new System.IO.FileLoadException(e);
            }
            _ICAO = stream.ReadString();
            _name = stream.ReadString();
            _city = stream.ReadString();
            _country = stream.ReadString();
            _state_Prov = stream.ReadString();
            _lat = stream.ReadDouble();
            _lon = stream.ReadDouble();
            _elev = stream.ReadDouble();
            _delIx.Clear(); _delIx.load(stream);
            // The runway and parking loads check their own tags and throw FileLoadException on a
            // mismatch.
            _rwyIx.Clear(); _rwyIx.load(stream);
            _parkIx.Clear(); _parkIx.load(stream);
        }
        #endregion
    }
}
