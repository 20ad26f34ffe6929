/*
 * Reads the name table of a BGL file and stores, keyed by ICAO code, the region, country, state,
 * city and airport names. NamelistRecord reads five string lists from offsets in its header, then
 * resolves each ICAO entry's indexes into them. DirAirportData merges a second record for an
 * existing ICAO into the first, applying its delete entries before adding its runways and
 * parkings. The file also holds the parking collection, and both collections carry their tagged
 * binary dump and load code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace dorronor.BglAnalyser
{
    class NamelistRecord
    {
        /// <summary>
        /// The size of each value array, also used by combineAirportData; the index order is
        /// region, country, state, city, airport.
        /// </summary>
        public const int NrValueStrings = 5;
        protected BinaryReader _reader = null;

        public NamelistRecord(BinaryReader reader)
        {
            _reader = reader;
        }

        public void extractNamelist(DirNamelist namelist)
        {
            // sequence of regions, country, state, city and airport names
            List<string> regionStringList = new List<string>();
            List<string> countryStringList = new List<string>();
            List<string> stateStringList = new List<string>();
            List<string> cityStringList = new List<string>();
            List<string> airportStringList = new List<string>();

            // All offsets in the header are relative to this start, so the reader must sit on the
            // record when extractNamelist is called.
            long posStartRecord = _reader.BaseStream.Position;

            NamelistRecordHeader namescheader = new NamelistRecordHeader(_reader);

            // regions string list
            _reader.BaseStream.Seek(posStartRecord + namescheader.offsetRegions, SeekOrigin.Begin);
            decompileStringList(regionStringList, _reader, namescheader.nrRegions);

            // countries string list
            _reader.BaseStream.Seek(posStartRecord + namescheader.offsetContries, SeekOrigin.Begin);
            decompileStringList(countryStringList, _reader, namescheader.nrContries);

            // states string list
            _reader.BaseStream.Seek(posStartRecord + namescheader.offsetStates, SeekOrigin.Begin);
            decompileStringList(stateStringList, _reader, namescheader.nrStates);

            // cities string list
            _reader.BaseStream.Seek(posStartRecord + namescheader.offsetCities, SeekOrigin.Begin);
            decompileStringList(cityStringList, _reader, namescheader.nrCities);

            // airports string list
            _reader.BaseStream.Seek(posStartRecord + namescheader.offsetAiports, SeekOrigin.Begin);
            decompileStringList(airportStringList, _reader, namescheader.nrAiports);

            _reader.BaseStream.Seek(posStartRecord + namescheader.offsetIcaos, SeekOrigin.Begin);
            for (int i = 0; i < namescheader.nrIcaos; ++i)
            {
                // A fresh array for each entry, so no two ICAO codes share one array.
                string[] values = new string[NrValueStrings];

                NamelistRecordICAO icaoRecord = new NamelistRecordICAO(_reader);
                // Indexes come straight from the entry; an index past the end of its list throws
                // ArgumentOutOfRangeException from the List indexer.
                string region = regionStringList[icaoRecord.indexRegion];
                string country = countryStringList[icaoRecord.indexCountry];
                string state = stateStringList[icaoRecord.indexState];
                string city = cityStringList[icaoRecord.indexCity];
                string airport = airportStringList[icaoRecord.indexAirport];
                string icao = icaoRecord.icao;

                values[0] = region;
                values[1] = country;
                values[2] = state;
                values[3] = city;
                values[4] = airport;

                namelist.Add(icao, values);
            }
        }

        /// <summary>
        /// Layout: nrStrings 32-bit offsets, followed directly by the string block, with each
        /// offset relative to the block start. Example: three strings read at position P leave the
        /// block starting at P + 12, and offset 5 starts a string at P + 17. Each string ends at a
        /// zero character and is decoded with the reader's encoding.
        /// </summary>
        private void decompileStringList(List<string> listToFill, BinaryReader reader, ushort nrStrings)
        {
            // size of offset block
            List<uint> offsetList = new List<uint>();
            for (ushort i = 0; i < nrStrings; ++i)
            {
                offsetList.Add(reader.ReadUInt32());
            }

            // size of stringblock
            long posStartString = reader.BaseStream.Position;
            foreach (uint offset in offsetList)
            {
                reader.BaseStream.Seek(posStartString + offset, SeekOrigin.Begin);
                StringBuilder sb = new StringBuilder();
                char c;
                while ((c = reader.ReadChar()) != 0)
                {
                    sb.Append(c);
                }

                listToFill.Add(sb.ToString());
            }
        }
    }

    public class DirAirportData : SortedDictionary<string, BglAirportData>
    {
        const Int16 _id = 0x51;

        /// <summary>
        /// Layout: Int16 tag 0x51, Int32 count, then each key string followed by the airport's own
        /// data.
        /// </summary>
        internal void dump(BinaryWriter stream)
        {
            stream.Write(_id);

            int nrRecords = Count;
            stream.Write(nrRecords);
            foreach (KeyValuePair<string, BglAirportData> kvp in this)
            {
                stream.Write(kvp.Key);
                kvp.Value.dump(stream);
            }
        }
        internal void load(BinaryReader stream)
        {
            Int16 id = stream.ReadInt16();
            if (id != _id)
            {
                string e = BglFile.getExceptionStrExpectedFound(this, "ID", "0x" + _id.ToString("X02"), "0x" + id.ToString("X02"));
                throw new System.IO.FileLoadException(e);
            }

            int nrRecords = stream.ReadInt32();
            for (int i = 0; i < nrRecords; ++i)
            {
                string key = stream.ReadString();
                BglAirportData airportData = new BglAirportData(stream);
                // Uses the merging Add, so repeated keys in the stream are combined into one
                // entry.
                Add(key, airportData);
            }
        }

        /// <summary>
        /// Hides the base Add just as DirRunwayData.Add does; through a SortedDictionary reference,
        /// a duplicate key throws instead of merging. The existing entry keeps its position,
        /// elevation and names; only delete, runway and parking data are taken from the new one.
        /// </summary>
        public new void Add(string key, BglAirportData value)
        {
            if (ContainsKey(key))
            {
                mergeData(this[key], value);
                return;
            }
            base.Add(key, value);
        }

        // auxillary functions
        private static void mergeData(BglAirportData oldValue, BglAirportData newValue)
        {
            // Deletes are applied before the new runways and parkings are added, so they remove
            // only data merged in earlier, never the new value's own data.
            foreach (BglDeleteData deleteData in newValue.delIx)
            {
                if (deleteData.deleteAllRunways)
                    oldValue.runwayList.Clear();
                else
                    foreach (string rwyDes in deleteData.runwaysToDelete)
                        oldValue.runwayList.Remove(rwyDes);

                if (deleteData.deleteAllTaxiways)
                    oldValue.ParkIx.Clear();

                // add after removal done (* fix "as3-8.zip")
                oldValue.delIx.Add(deleteData);
            }

            // Runway additions go through DirRunwayData.Add, so a designation already present is
            // kept or replaced by the heading and length rule.
            foreach (KeyValuePair<string, BglRunwayData> kvpRunway in newValue.runwayList)
                oldValue.runwayList.Add(kvpRunway.Key, kvpRunway.Value);

            // parking
            foreach (BglParkingData p in newValue.ParkIx)
                oldValue.ParkIx.Add(p);
        }
    }

    /// <summary>
    /// Parking list with the same tagged layout as the dictionaries but without keys: Int16 tag
    /// 0x57, Int32 count, then each parking's data.
    /// </summary>
    class DirParkingData : List<BglParkingData>
    {
        const Int16 _id = 0x57;

        internal void dump(BinaryWriter stream)
        {
            stream.Write(_id);

            int nrRecords = Count;
            stream.Write(nrRecords);
            foreach (BglParkingData p in this)
                p.dump(stream);
        }
        internal void load(BinaryReader stream)
        {
            Int16 id = stream.ReadInt16();
            if (id != _id)
            {
                string e = BglFile.getExceptionStrExpectedFound(this, "ID", "0x" + _id.ToString("X02"), "0x" + id.ToString("X02"));
                throw new System.IO.FileLoadException(e);
            }

            int nrRecords = stream.ReadInt32();
            for (int i = 0; i < nrRecords; ++i)
            {
                BglParkingData parkData = new BglParkingData(stream);
                // Parkings are only appended, so any duplicates in the stream are kept.
                Add(parkData);
            }
        }
    }
}
