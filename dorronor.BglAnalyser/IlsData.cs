using System.Collections.Generic;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// The ILS of one runway, keyed by airport ICAO + "_" + ILS ident, as BglAirportData.setIls
    /// looks it up.
    /// </summary>
    public class IlsData
    {
        private string _airport_ILS;
        private double _frequency;

        internal IlsData(IlsRecordHeader header)
        {
            _airport_ILS = header.airportIcao + "_" + header.ilsIcao;
            _frequency = header.frequency;
        }

        public string airport_ILS { get { return _airport_ILS; } }

        /// <summary>MHz</summary>
        public double frequency { get { return _frequency; } }
    }

    /// <summary>
    /// key: airport ICAO + "_" + ILS ident (e.g. "EDDH_HHW")
    /// </summary>
    public class DirIls : Dictionary<string, IlsData>
    {
    }
}
