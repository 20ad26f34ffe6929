/*
 * Reads one navaid record and turns it into ILS data only when its type is ILS; every other type
 * yields null.
 */
using System.IO;

namespace dorronor.BglAnalyser
{
    class IlsRecord
    {
        public enum IlsType : byte
        {
            VOR_Terminal = 1,
            VOR_Low = 2,
            VOR_High = 3,
            ILS = 4,
            VOR_VOT = 5,
        };

        protected IlsRecordHeader header;

        public IlsRecord(BinaryReader reader)
        {
            // Seeking to the start plus the size leaves the reader at the next record, however
            // much the header consumed.
            long curpos = reader.BaseStream.Position;
            header = new IlsRecordHeader(reader);

            // skip rest of subrecord (unknown parameters)
            reader.BaseStream.Seek(curpos + header.size, SeekOrigin.Begin);
        }

        public IlsData extractIlsData()
        {
            IlsData ilsData = null;
            if (header.type == IlsRecord.IlsType.ILS)
                ilsData = new IlsData(header);

            return ilsData;
        }
    }
}
