/*
 * Reads one section entry and processes the records it points to, for airports, ILS data or the
 * name list. Each method reads a section header at the current position and jumps to the header's
 * offset, measured from the start of the stream. Afterwards it seeks back to just after the
 * header, so a caller can read consecutive section headers in a loop.
 */
using System.IO;

namespace dorronor.BglAnalyser
{
    class BglSubsection
    {
        protected BinaryReader _reader;

        public BglSubsection(BinaryReader r)
        {
            _reader = r;
        }

        public void extractAirportData(DirAirportData airports)
        {
            BglSectionHeader sectionHeader = new BglSectionHeader(_reader);

            long posAfterSectionHeader = _reader.BaseStream.Position;
            _reader.BaseStream.Seek(sectionHeader.offset, SeekOrigin.Begin);
            for (int i = 0; i < sectionHeader.nrRecords; ++i)
            {
                AirportRecord ai = new AirportRecord(_reader);
                BglAirportData newData = ai.extractAirportData();
                // Duplicate ICAO codes are merged by DirAirportData.Add rather than rejected.
                airports.Add(newData.ICAO, newData);
            }

            _reader.BaseStream.Seek(posAfterSectionHeader, SeekOrigin.Begin);
        }

        public void extractIls(DirIls ilsData)
        {
            BglSectionHeader sectionHeader = new BglSectionHeader(_reader);

            long posAfterSectionHeader = _reader.BaseStream.Position;
            _reader.BaseStream.Seek(sectionHeader.offset, SeekOrigin.Begin);
            for (int i = 0; i < sectionHeader.nrRecords; ++i)
            {
                IlsRecord ir = new IlsRecord(_reader);
                IlsData newIlsData = ir.extractIlsData();
                // Records whose type is not ILS come back null and are dropped here.
                if (newIlsData != null)
                    ilsData.Add(newIlsData.airport_ILS, newIlsData);
                // else: discard record without ILS
            }

            _reader.BaseStream.Seek(posAfterSectionHeader, SeekOrigin.Begin);
        }

        public void extractNamelist(DirNamelist namelist)
        {
            BglSectionHeader sectionHeader = new BglSectionHeader(_reader);

            long posAfterSectionHeader = _reader.BaseStream.Position;
            _reader.BaseStream.Seek(sectionHeader.offset, SeekOrigin.Begin);
            // A single name record is read, regardless of the header's record count.
            NamelistRecord nr = new NamelistRecord(_reader);
            nr.extractNamelist(namelist);

            _reader.BaseStream.Seek(posAfterSectionHeader, SeekOrigin.Begin);
        }
    }
}
