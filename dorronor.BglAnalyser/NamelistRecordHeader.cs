using System;
using System.Collections.Generic;
using System.IO;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// Start of a name-list record: six WORD counts (regions, countries, states, cities, airport
    /// names, ICAO records), then six DWORD offsets of these lists, relative to the record start.
    /// </summary>
    class NamelistRecordHeader
    {
        public NamelistRecordHeader(BinaryReader reader)
        {
            nrRegions = reader.ReadUInt16();
            nrContries = reader.ReadUInt16();
            nrStates = reader.ReadUInt16();
            nrCities = reader.ReadUInt16();
            nrAiports = reader.ReadUInt16();
            nrIcaos = reader.ReadUInt16();
            offsetRegions = reader.ReadUInt32();
            offsetContries = reader.ReadUInt32();
            offsetStates = reader.ReadUInt32();
            offsetCities = reader.ReadUInt32();
            offsetAiports = reader.ReadUInt32();
            offsetIcaos = reader.ReadUInt32();
        }

        public readonly ushort nrRegions, nrContries, nrStates, nrCities, nrAiports, nrIcaos;
        public readonly UInt32 offsetRegions, offsetContries, offsetStates, offsetCities, offsetAiports, offsetIcaos;
    }

    /// <summary>
    /// key: airport ICAO; value: region, country, state, city and airport name
    /// </summary>
    public class DirNamelist : Dictionary<string, string[]>
    {
    }
}
