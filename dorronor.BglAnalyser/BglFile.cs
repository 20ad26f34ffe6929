/*
 * Drives the reading of one BGL file and the merging of its results. extractAirports makes three
 * passes over the file's sections, filling the name list, the ILS table and the airport dictionary
 * in turn. combineAirportData then copies names and ILS frequencies into the airports. The caller
 * passes in the dictionaries, so several files can be read into the same ones before combining.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace dorronor.BglAnalyser
{
    public class BglFile
    {
        #region Exception support
        private const string noValidBglFile = "invalid BGL file";
        #endregion

        #region Airport class extractors

        public static bool extractAirports(string bglFileName, DirAirportData airports, DirNamelist namelist, DirIls ilsData)
        {
            FileStream fs = null;
            BinaryReader reader = null;
            
            try
            {
                fs = new FileStream(bglFileName, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(fs);

                BglFileHeader fileHeader = new BglFileHeader(reader);
                // An invalid header returns false without reading any section; the finally block
                // still closes the reader and the stream.
                if (fileHeader.isValid == false)
                {
                    return false;
                }
                fileHeader.decompile();

                // Each pass rewinds to this position, because the section objects read their
                // headers from the current position.
                long posAfterFileHeader = reader.BaseStream.Position;

                // run over all sections and extract namelist data
                for (int i = 0; i < fileHeader.nrSectionPointers; ++i)
                {
                    BglSection bglSection = new BglSection(reader);
                    bglSection.extractNamelist(namelist);
                }

                reader.BaseStream.Seek(posAfterFileHeader, SeekOrigin.Begin);

                // run over all sections and extract ILS data
                for (int i = 0; i < fileHeader.nrSectionPointers; ++i)
                {
                    BglSection bglSection = new BglSection(reader);
                    bglSection.extractIlsData(ilsData);
                }

                reader.BaseStream.Seek(posAfterFileHeader, SeekOrigin.Begin);

                // run over all sections and extract airport data
                for (int i = 0; i < fileHeader.nrSectionPointers; ++i)
                {
                    BglSection bglSection = new BglSection(reader);
                    bglSection.extractAirportData(airports);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Runs on success, on the false return and on any exception, closing both the
                // reader and the file.
                if (reader != null)
                    reader.Close();
                if (fs != null)
                    fs.Close();
            }
            return true;
        }

        /// <summary>
        /// Call after all files are read: ILS frequencies are attached to runways, so the runways
        /// must already be in the airports. setIls runs for every airport, whether or not it has a
        /// name entry.
        /// </summary>
        public static void combineAirportData(DirAirportData airports, DirNamelist namelist, DirIls ilsData)
        {
            // set remaining namelist data (country, city etc.) for all imported airports
            string[] value = new string[NamelistRecord.NrValueStrings];
            foreach (KeyValuePair<string, BglAirportData> kvp in airports)
            {
                if (namelist.TryGetValue(kvp.Key, out value))
                {
                    kvp.Value.setNames(value);
                }
                // add ILS frequencies
                kvp.Value.setIls(ilsData);
            }
        }
        #endregion
        #region auxiliaries
        internal static string getExceptionStrExpectedFound(object o, string context, string expected, string found)
        {
            // Example: for a DirParkingData with expected "0x57" and found "0x12", the message is
            // dorronor.BglAnalyser.DirParkingData: invalid BGL file; expected ID "0x57", found
            // "0x12".
            return o.GetType() + ": invalid BGL file; expected " + context + " \"" + expected + "\", found \"" + found + "\"";
        }
        #endregion
    }
}
