using System;
using System.Collections.Generic;
using System.IO;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// Delete-airport subrecord (id 0x33) of an add-on: id, size, WORD flags (0x20 all runways,
    /// 0x80 all taxiways, ...), BYTE number of runways, BYTE starts, BYTE frequencies, BYTE unused,
    /// then per runway: surface, primary number, secondary number, designators (primary in bits
    /// 0-3, secondary in bits 4-7).
    /// </summary>
    class AirportDeleteRecord
    {
        public AirportDeleteRecord(BinaryReader reader)
        {
            reader.ReadUInt16();    // id
            reader.ReadUInt32();    // size
            UInt16 flags = reader.ReadUInt16();
            deleteAllRunways = (flags & 0x20) != 0;
            deleteAllTaxiways = (flags & 0x80) != 0;
            byte nrRunways = reader.ReadByte();
            reader.ReadBytes(3);    // starts, frequencies, unused
            for (int i = 0; i < nrRunways; ++i)
            {
                reader.ReadByte();  // surface
                byte primNumber = reader.ReadByte();
                byte secNumber = reader.ReadByte();
                byte designators = reader.ReadByte();
                runwaysToDelete.Add(BglConverter.runwayDesignator(primNumber, (byte)(designators & 0x0F)));
                runwaysToDelete.Add(BglConverter.runwayDesignator(secNumber, (byte)(designators >> 4)));
            }
        }

        public readonly bool deleteAllRunways;
        public readonly bool deleteAllTaxiways;
        public readonly List<string> runwaysToDelete = new List<string>();
    }

    /// <summary>
    /// What an add-on airport removes from the airport loaded before it (see DirAirportData.Add).
    /// </summary>
    public class BglDeleteData
    {
        private bool _deleteAllRunways;
        private bool _deleteAllTaxiways;
        private List<string> _runwaysToDelete;

        internal BglDeleteData(AirportDeleteRecord record)
        {
            _deleteAllRunways = record.deleteAllRunways;
            _deleteAllTaxiways = record.deleteAllTaxiways;
            _runwaysToDelete = record.runwaysToDelete;
        }

        public bool deleteAllRunways { get { return _deleteAllRunways; } }

        /// <summary>taxiways with their parkings</summary>
        public bool deleteAllTaxiways { get { return _deleteAllTaxiways; } }

        /// <summary>designators of both runway ends, e.g. "06", "24"</summary>
        public IEnumerable<string> runwaysToDelete { get { return _runwaysToDelete; } }

        #region Backup and restore
        internal void dump(BinaryWriter stream)
        {
            stream.Write(_deleteAllRunways);
            stream.Write(_deleteAllTaxiways);
            stream.Write(_runwaysToDelete.Count);
            foreach (string rwy in _runwaysToDelete)
                stream.Write(rwy);
        }

        internal BglDeleteData(BinaryReader stream)
        {
            _deleteAllRunways = stream.ReadBoolean();
            _deleteAllTaxiways = stream.ReadBoolean();
            int nrRunways = stream.ReadInt32();
            _runwaysToDelete = new List<string>();
            for (int i = 0; i < nrRunways; ++i)
                _runwaysToDelete.Add(stream.ReadString());
        }
        #endregion
    }

    /// <summary>
    /// Delete records of an airport, with its own id word like the other cache lists.
    /// </summary>
    class DirDeleteData : List<BglDeleteData>
    {
        const Int16 _id = 0x55;

        internal void dump(BinaryWriter stream)
        {
            stream.Write(_id);

            int nrRecords = Count;
            stream.Write(nrRecords);
            foreach (BglDeleteData d in this)
                d.dump(stream);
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
                Add(new BglDeleteData(stream));
        }
    }
}
