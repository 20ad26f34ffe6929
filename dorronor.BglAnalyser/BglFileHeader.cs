using System;
using System.IO;

namespace dorronor.BglAnalyser
{
    /// <summary>
    /// The 0x38-byte file header: two magic numbers, a file time, the number of section pointers
    /// and the QMID bounds; the section pointers follow it.
    /// </summary>
    class BglFileHeader
    {
        private const UInt32 _magic1 = 0x19920201;
        private const UInt32 _magic2 = 0x08051803;

        protected BinaryReader _reader;
        protected long _posStart;
        private UInt32 _id1;
        private UInt32 _headerSize;
        private UInt32 _id2;
        private UInt32 _nrSections;

        public BglFileHeader(BinaryReader reader)
        {
            _reader = reader;
            _posStart = reader.BaseStream.Position;
            _id1 = reader.ReadUInt32();
            _headerSize = reader.ReadUInt32();
            reader.ReadUInt64();    // file time
            _id2 = reader.ReadUInt32();
            _nrSections = reader.ReadUInt32();
        }

        public bool isValid { get { return _id1 == _magic1 && _id2 == _magic2; } }

        /// <summary>
        /// Skips the rest of the header (QMID bounds) by its size field, so the reader stands at the
        /// first section pointer.
        /// </summary>
        public void decompile()
        {
            _reader.BaseStream.Seek(_posStart + _headerSize, SeekOrigin.Begin);
        }

        public UInt32 nrSectionPointers { get { return _nrSections; } }
    }
}
