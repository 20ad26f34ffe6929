using System;
using System.IO;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// A section pointer (20 bytes: type, subsection-size flag, number of subsections, file offset
    /// of the first subsection header, total size). Each extractor acts only on its own section
    /// type and leaves the reader at the next section pointer.
    /// </summary>
    class BglSection
    {
        public enum SectionType : uint
        {
            Airport = 0x03,
            VorIls = 0x13,
            Namelist = 0x27,
        };

        protected BinaryReader _reader;
        protected long _posNextPointer;
        private SectionType _type;
        private UInt32 _subsectionSize;
        private UInt32 _nrSubsections;
        private UInt32 _offset;

        public BglSection(BinaryReader reader)
        {
            _reader = reader;
            _type = (SectionType)reader.ReadUInt32();
            // subsection header size: 16 or 20 bytes
            _subsectionSize = ((reader.ReadUInt32() & 0x10000) | 0x40000) >> 14;
            _nrSubsections = reader.ReadUInt32();
            _offset = reader.ReadUInt32();
            reader.ReadUInt32();    // total size of the subsection headers
            _posNextPointer = reader.BaseStream.Position;
        }

        public void extractNamelist(DirNamelist namelist)
        {
            forAllSubsections(SectionType.Namelist, s => s.extractNamelist(namelist));
        }

        public void extractIlsData(DirIls ilsData)
        {
            forAllSubsections(SectionType.VorIls, s => s.extractIls(ilsData));
        }

        public void extractAirportData(DirAirportData airports)
        {
            forAllSubsections(SectionType.Airport, s => s.extractAirportData(airports));
        }

        private void forAllSubsections(SectionType pType, Action<BglSubsection> pExtract)
        {
            if (_type != pType)
                return;
            for (uint i = 0; i < _nrSubsections; ++i)
            {
                _reader.BaseStream.Seek(_offset + i * _subsectionSize, SeekOrigin.Begin);
                pExtract(new BglSubsection(_reader));
            }
            _reader.BaseStream.Seek(_posNextPointer, SeekOrigin.Begin);
        }
    }

    /// <summary>
    /// A subsection header (16 bytes: QMID id, number of records, file offset of the records,
    /// size of the records).
    /// </summary>
    class BglSectionHeader
    {
        private UInt32 _nrRecords;
        private UInt32 _offset;

        public BglSectionHeader(BinaryReader reader)
        {
            reader.ReadUInt32();    // id
            _nrRecords = reader.ReadUInt32();
            _offset = reader.ReadUInt32();
            reader.ReadUInt32();    // size
        }

        public UInt32 nrRecords { get { return _nrRecords; } }
        public UInt32 offset { get { return _offset; } }
    }
}
