/*
 * Reads a QVD file into rows of strings. The header metadata comes from QVDMetaData, the symbol
 * table of each field is decoded up front into a list of display strings, and each record is then
 * a packed bit row whose per-field slices index into those lists. All state lives in static
 * fields, so every instance shares one open stream and one set of tables. Calls must follow this
 * order: construct, which resets state; RetrieveQvdData; hasNext and next, or hasRecord and
 * getRecord, until no row remains; then close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace GalsaVo.Core.Helpers
{

    class QVDPreProcessor
    {
        /// <summary>
        /// Chooses between the sortedMap store keyed by symbol index and the per-field lists in
        /// fieldSymbols; both the reset and RetrieveQvdData set it to false.
        /// </summary>
        static bool use_cache = false;
        static FileStream inputStream;
        public static QVDMetaData qvdTableHeader = null;
        static long valueCounter = 0;     // count the number of bytes that have been read from the file.
        static long qvdHeaderRecordCount = 0;       // counts the number of records contained in the file.
        static int qvdHeaderRecordByteSize = 0;      // length of each record in bytes.
        static long recordNumber = 0;         // counts the records that have been read from the file.
        static int qvdFieldHeaderSize = 0; // number of fields in the QVD header.
        static int fieldListLength = 0; // fieldlist size passed in call to "wanted" fields.
        static bool fieldListNotEmpty = false; // check if the fieldList list of "wanted" fields is empty.
        /// <summary>
        /// dataRetrieve loads symbols only while this is zero, so the constructor or
        /// resetQVDPreProcessor must run before another file is read.
        /// </summary>
        static long symbolCacheEntry = 0; // counts the cached symbol entries.
        static bool FILE_NOT_EMPTY = false;   // set to "true" if the QVD file is not empty.
        static byte[] byteArray = null;
        static string[] fieldHeaderString = null;// holds the field names from the QVD header.
        static string[] field_list = null;    // holds the user entered field list containings the specific fields they want.
        /// <summary>
        /// Maps each header field index to its slot in a returned row, or to -1 when the field is
        /// skipped; with no field list it is the identity, so slot y holds header field y.
        /// </summary>
        static int[] fieldHeaderInt = null; // used to read "user-wanted" fields from binary input file.
        static Dictionary<Int64, String>[] sortedMap = null; // if the "use-cache" parameter is set to "true", this field holds entry
        static List<String>[] fieldSymbols = null; // holds the symbol values of each field.


        char[] zeroPadding = { '0', '0', '0', '0', '0', '0', '0', '0' };
        /// <summary>
        /// Value placed in a row slot when a field's biased index is negative; RetrieveQvdData sets
        /// it.
        /// </summary>
        string null_tag;

        /// <summary>
        /// Because the state is static, resetting here also closes a stream left open by any
        /// earlier instance.
        /// </summary>
        public QVDPreProcessor()
        {
            resetQVDPreProcessor();
        }

        public void RetrieveQvdData(string qvdPath)
        {
            ArrayList fileByteList = new ArrayList();
            qvdTableHeader = new QVDMetaData(qvdPath);
            Console.WriteLine("------------------------------------------------");
            Console.WriteLine("QVDPreProcessor processing file: " + qvdPath);

            // There is no field list and no cache, so every header field is returned in header
            // order and symbols go into fieldSymbols.
            field_list = null;
            null_tag = "";
            use_cache = false;
            // The stream stays open across all later getRecord calls until close or the next
            // reset.
            inputStream = new FileStream(qvdPath, FileMode.Open, FileAccess.Read, FileShare.Read);

            int retValue = 0; // hold the byte value of the input byte stream right after a read.
            valueCounter = 0;
            try
            {
                // Stops at the first byte whose value is 0 or 1, or at end of file. That byte is
                // consumed too, so the stream is left on the byte where the symbol tables are then
                // read.
                while ((retValue = inputStream.ReadByte()) > 1)
                {
                    valueCounter++; // observant that the has byte already been read, before the loop checks.

                    fileByteList.Add((byte)retValue);
                }
                valueCounter++; // observant the "0" byte before the loop checks
            }
            catch (IOException ex)
            {
                Logger.LogError(ex);
            }

            byteArray = new byte[fileByteList.Count];
            qvdHeaderOrg();
        }

        void qvdHeaderOrg()
        {
            // FILE_NOT_EMPTY starts true only when the header reports at least one record, so an
            // empty table yields no rows.
            qvdFieldHeaderSize = qvdTableHeader.QvdFields.Count; // number of fields in the QVD header.
            qvdHeaderRecordCount = qvdTableHeader.QvdNoOfRecords;
            qvdHeaderRecordByteSize = (int)qvdTableHeader.RecordByteSize;
            FILE_NOT_EMPTY = qvdHeaderRecordCount > 0;

            // Each output row has fieldListLength slots: the field list's length when one is set,
            // otherwise the header's field count.
            if (field_list != null && field_list.Length > 0)
            {
                fieldListNotEmpty = true;
                fieldListLength = field_list.Length;
            }
            else
            {
                fieldListLength = qvdFieldHeaderSize;
            }

            fieldHeaderString = new string[qvdFieldHeaderSize];
            fieldHeaderInt = new int[qvdFieldHeaderSize];
            for (int y = 0; y < qvdFieldHeaderSize; y++)
            {
                QvdField tmpQVDField = qvdTableHeader.QvdFields.ElementAt(y);
                fieldHeaderString[y] = tmpQVDField.FieldName;
                fieldHeaderInt[y] = y;
                if (fieldListNotEmpty)
                {
                    fieldHeaderInt[y] = -1; // a -1 value in fieldHeaderInt[] indicates that the field is NOT wanted.
                    for (int z = 0; z < fieldListLength; z++)
                    {
                        // Names match by exact, case-sensitive comparison. A listed name not in
                        // the header leaves its slot null in every row, and when a name is listed
                        // twice only its first position is filled.
                        if (field_list[z].Equals(fieldHeaderString[y]))
                        {
                            fieldHeaderInt[y] = z; // provides the new STARTING index in new field list.
                            break;
                        }
                    }
                }
            }
            // Both stores have one entry per header field; the fieldSymbols lists themselves are
            // created on the first stored symbol.
            sortedMap = new Dictionary<long, string>[fieldHeaderString.Length];
            fieldSymbols = new List<string>[fieldHeaderString.Length];
            // The symbols are read at once, so this must be called while the stream still sits
            // right after the header.
            dataRetrieve();
        }

        void dataRetrieve()
        {
            byte[] byte4 = new byte[4]; // support for the TYPE 1 - dual integer
            byte[] byte8 = new byte[8]; // support for the TYPE 2 - double
            bool dateFormat = false;
            bool timestampFormat = false;
            MemoryStream tmpByte32Output = new MemoryStream(4);
            MemoryStream tmpByte64Output = new MemoryStream(8);

            // The tables are read strictly one after another in header field order, which leaves
            // the stream at the start of the record rows.
            if (qvdTableHeader != null && symbolCacheEntry == 0)
            {
                long[] NoOfSymbols = new long[qvdFieldHeaderSize];
                long[] Offset = new long[qvdFieldHeaderSize];
                long[] Length = new long[qvdFieldHeaderSize];
                string[] QVDFieldType = new string[qvdFieldHeaderSize];

                int s = 0; // holds the number of unique symbols for current field 
                for (; s < qvdFieldHeaderSize; s++)
                {
                    QvdField tmpQVDField = qvdTableHeader.QvdFields.ElementAt(s);
                    NoOfSymbols[s] = tmpQVDField.NoOfSymbols;
                    Offset[s] = tmpQVDField.Offset;
                    Length[s] = tmpQVDField.Length;
                    if (tmpQVDField.NumberFormat != null)
                    {
                        // Only fields that have a number format get a type name, which is matched
                        // against DATE and TIMESTAMP below; the others get a blank name that
                        // matches neither.
                        QVDFieldType[s] = tmpQVDField.fieldAttrType.ToString();
                    }
                    else
                    {
                        QVDFieldType[s] = "";
                    }
                }
                s = 0;
                for (; s < qvdFieldHeaderSize; s++)
                {
                    // skip the symbol table of a field that is not wanted
                    if (fieldHeaderInt[s] < 0)
                    {
                        try
                        {
                            // Length is the byte size of this field's symbol table; reading it
                            // into a throwaway buffer moves the stream past it.
                            byte[] byteArray = new byte[(int)Length[s]]; // skip BYTE_OFFSET fields - not a wanted field. 
                            inputStream.Read(byteArray, 0, byteArray.Length);
                        }
                        catch (IOException ex)
                        {
                            Logger.LogError(ex);
                        }
                    }
                    else
                    {
                        // DATE changes only how integer symbols are shown; TIMESTAMP changes both
                        // integer and double symbols.
                        dateFormat = QVDFieldType[s].Equals("DATE");
                        timestampFormat = QVDFieldType[s].Equals("TIMESTAMP");

                        // Each symbol starts with a type byte that sets how many bytes follow, so
                        // a single misread type would shift every later symbol and the row data.
                        for (long symbolIndex = 0; symbolIndex < NoOfSymbols[s]; symbolIndex++)
                        { // read each offset in each symbol table.
                            ArrayList byteArrayList = new ArrayList();
                            string writevalue = "";
                            try
                            {
                                int inputValue;
                                // End of file stops this field's table early; the outer loop still
                                // moves on to the next field.
                                if ((inputValue = inputStream.ReadByte()) >= 0)
                                {
                                    valueCounter++;
                                    switch (inputValue)
                                    {
                                        case 1: // TYPE 1 - next four bytes are dual integer
                                            inputStream.Read(byte4, 0, byte4.Length);
                                            tmpByte32Output.Write(byte4, 0, byte4.Length);
                                            tmpByte32Output.Position = 0;
                                            // For DATE and TIMESTAMP fields the integer is an OLE
                                            // Automation day count and is shown as a short date.
                                            if (timestampFormat || dateFormat)
                                            {
                                                // The integer becomes a whole OLE Automation day
                                                // count, so the short date has no time part.
                                                writevalue = toDateString(BitConverter.ToInt32(byte4, 0));
                                            }
                                            else
                                            {
                                                // BitConverter uses the machine's byte order; on a
                                                // little-endian machine the bytes 2A 00 00 00 give
                                                // "42".
                                                writevalue = BitConverter.ToInt32(byte4, 0).ToString();
                                            }
                                            tmpByte32Output.SetLength(0);
                                            valueCounter += 4;
                                            break;
                                        case 2: // TYPE 2 - next 8 bytes are double
                                            inputStream.Read(byte8, 0, byte8.Length);
                                            tmpByte64Output.Write(byte8, 0, byte8.Length);
                                            tmpByte64Output.Position = 0;
                                            if (timestampFormat)
                                            {
                                                // The fractional part of an OLE Automation date is
                                                // the time of day, so a day count plus 0.5 is noon
                                                // of that day.
                                                writevalue = toDateTimeString(BitConverter.ToDouble(byte8, 0));
                                            }
                                            else
                                            {
                                                writevalue = BitConverter.ToDouble(byte8, 0).ToString();
                                            }
                                            tmpByte64Output.SetLength(0);
                                            valueCounter += 8;
                                            break;
                                        // The bytes up to the zero terminator, without it, are
                                        // decoded as UTF-8.
                                        case 4: // TYPE 4 - zero-terminating string
                                            while ((inputValue = inputStream.ReadByte()) >= 0)
                                            {
                                                valueCounter++;
                                                if (inputValue == 0)
                                                {
                                                    break;
                                                }
                                                byteArrayList.Add((byte)inputValue);
                                            }
                                            writevalue = convertListToString(byteArrayList);
                                            break;
                                        // The four numeric bytes are read only to step past them;
                                        // the symbol keeps the text that follows.
                                        case 5: // next 4 bytes are integer, followed by zero-terminating string
                                            int readBytes4 = inputStream.Read(byte4, 0, byte4.Length);
                                            valueCounter += readBytes4;
                                            while ((inputValue = inputStream.ReadByte()) >= 0)
                                            {
                                                valueCounter++;
                                                if (inputValue == 0)
                                                {
                                                    break;
                                                }
                                                byteArrayList.Add((byte)inputValue);
                                            }
                                            writevalue = convertListToString(byteArrayList);
                                            break;
                                        // As with type 5, the eight numeric bytes are skipped and
                                        // only the text is kept.
                                        case 6: // next 8 bytes are double, followed by zero-terminating string
                                            int readBytes8 = inputStream.Read(byte8, 0, byte8.Length);
                                            valueCounter += readBytes8;
                                            while ((inputValue = inputStream.ReadByte()) >= 0)
                                            {
                                                valueCounter++;
                                                if (inputValue == 0)
                                                {
                                                    break;
                                                }
                                                byteArrayList.Add((byte)inputValue);
                                            }
                                            writevalue = convertListToString(byteArrayList);
                                            break;
                                    }
                                    // A type byte not handled above stores the initial blank value
                                    // without reading further. Storing in read order keeps each
                                    // list position equal to symbolIndex, which getRecord relies
                                    // on.
                                    storeValueToCache(s, symbolIndex, writevalue);
                                    symbolCacheEntry++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            catch (IOException ex)
                            {
                                Logger.LogError(ex);
                            }
                        }// all cached values loaded
                    }
                }
            }
        }


        /// <summary>
        /// Copies the boxed bytes of the ArrayList into an array and decodes them as UTF-8.
        /// </summary>
        string convertListToString(ArrayList byteList)
        {
            byte[] bytes = new byte[byteList.Count];
            int idx = 0;
            foreach (byte b in byteList)
            {
                bytes[idx++] = b;
            }
            return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }

        public string[] getRecord()
        {
            string[] recordBits = new string[1];
            // Slots are filled through fieldHeaderInt, so any slot not reached stays null; when no
            // row is left, every entry of the returned array is null.
            string[] qvdFieldValues = new string[fieldListLength];
            string[] lastIndexValues = new string[qvdFieldHeaderSize];
            long[] lastIndex = new long[qvdFieldHeaderSize];
            for (int i = 0; i < qvdFieldHeaderSize; i++) lastIndex[i] = -1;

            if (qvdTableHeader == null)
            {
                try
                {
                    qvdHeaderOrg();
                }
                catch (Exception e)
                {
                    Logger.LogError(e);
                }
            }
            if (FILE_NOT_EMPTY)
            {
                // Counts the rows handed out, starting at 1 for the first one; it is compared with
                // the header's record count below.
                recordNumber++;
                qvdFieldValues = new string[fieldListLength];

                recordBits[0] = "";
                int i = 0;
                try
                {
                    // recordBits[0] receives the row as a bit string, with the least significant
                    // bit of each byte first.
                    i = inputStreamRead(recordBits, qvdHeaderRecordByteSize);
                }
                catch (IOException ex)
                {
                    Logger.LogError(ex);
                }
                // A short read leaves i at 0, which ends the iteration through the else branch.
                if (i == qvdHeaderRecordByteSize)
                {
                    for (int fieldIndex = 0; fieldIndex < qvdFieldHeaderSize; fieldIndex++)
                    {
                        if (fieldHeaderInt[fieldIndex] >= 0)
                        {
                            long currentIndexSource = 0;
                            // A field's symbol index sits in bitWidth bits that start bitOffset
                            // bits into the row; the stored bias is then added.
                            int bitOffset = qvdTableHeader.QvdFields.ElementAt(fieldIndex).BitOffset;
                            int bitWidth = qvdTableHeader.QvdFields.ElementAt(fieldIndex).BitWidth;
                            short bias = (short)qvdTableHeader.QvdFields.ElementAt(fieldIndex).Bias;
                            // A zero-width field has no bits in the row and resolves to symbol 0,
                            // with no bias added.
                            if (bitWidth == 0)
                            {
                                currentIndexSource = 0;
                            }
                            else
                            {
                                // With first row byte 0x0D, the bit string starts "10110000". For
                                // bitOffset 1 and bitWidth 3 the slice is "011", reversed to
                                // "110", giving index 6.
                                currentIndexSource = Convert.ToInt64(ReverseString(recordBits[0].Substring(bitOffset, bitWidth)), 2);
                                currentIndexSource += bias;
                            }

                            // A biased index below zero marks a missing value; raw 1 with bias -2
                            // gives -1, and the slot gets null_tag.
                            if (currentIndexSource < 0)
                                qvdFieldValues[fieldHeaderInt[fieldIndex]] = null_tag;
                            else if (currentIndexSource == lastIndex[fieldIndex])
                            {
                                qvdFieldValues[fieldHeaderInt[fieldIndex]] = lastIndexValues[fieldIndex];
                            }
                            else
                            {
                                qvdFieldValues[fieldHeaderInt[fieldIndex]] = getValueFromCache(fieldIndex, currentIndexSource);
                                lastIndexValues[fieldIndex] = qvdFieldValues[fieldHeaderInt[fieldIndex]];
                                lastIndex[fieldIndex] = currentIndexSource;
                            }
                        }
                    }
                    // Iteration stops once the header's record count is reached, even if more
                    // bytes follow.
                    if (recordNumber == qvdHeaderRecordCount) FILE_NOT_EMPTY = false;
                }
                else
                {
                    FILE_NOT_EMPTY = false;
                }
            }
            return qvdFieldValues;
        }


        /// <summary>
        /// Reads byteCount bytes and writes them to recordBits[0] as 8 bit characters per
        /// byte. Returns the number of bytes converted, or 0 on a short read, which also ends the
        /// file.
        /// </summary>
        private int inputStreamRead(string[] recordBits, int byteCount)
        {
            int i = 0;
            byte[] recordBytes = new byte[byteCount];
            StringBuilder bitString = new StringBuilder(byteCount * 8);
            // The full record must arrive in a single Read call.
            if (inputStream.Read(recordBytes, 0, recordBytes.Length) == byteCount)
            {
                for (int ii = 0; ii < byteCount; ii++)
                {
                    byte unsignedByteValue = (byte)(recordBytes[ii] & 0xFF);
                    i++;
                    // Convert.ToString puts the most significant bit first, so 0x0D gives
                    // "00001101"; reversing it to "10110000" makes character k of each byte its
                    // bit k, so the whole row string can be addressed by bit offset.
                    bitString.Append(ReverseByteString((Convert.ToString(unsignedByteValue, 2)).PadLeft(8, '0')));
                }
                recordBits[0] = bitString.ToString();
            }
            else
            {
                FILE_NOT_EMPTY = false;
            }
            return i;
        }

        /// <summary>
        /// Turns a slice stored least significant bit first back into normal binary order for
        /// Convert.ToInt64 with base 2.
        /// </summary>
        private string ReverseString(string bits)
        {
            return new string(bits.Reverse().ToArray());
        }

        /// <summary>
        /// The only caller passes exactly eight characters, so the appended part is empty and the
        /// result is simply the reversed byte.
        /// </summary>
        private string ReverseByteString(string bits)
        {
            string initialString = new string(bits.Reverse().ToArray());
            return string.Concat(initialString, zeroPadding.ToString().Substring(bits.Length, 8 - bits.Length));
        }

        /// <summary>
        /// symbolIndex must be below the number of symbols stored for the field, or ElementAt
        /// throws.
        /// </summary>
        private string getValueFromCache(int fieldIndex, long symbolIndex)
        {
            return fieldSymbols[fieldIndex].ElementAt((int)symbolIndex);
        }

        /// <summary>
        /// With use_cache off, as RetrieveQvdData sets it, values are appended in order and
        /// symbolIndex is not used.
        /// </summary>
        private void storeValueToCache(int fieldIndex,long symbolIndex, string symbol)
        {
            if (use_cache)
            {
                sortedMap[fieldIndex].Add(symbolIndex, symbol);
            }
            else 
            {
                // The first symbol creates the list, so a field with no symbols keeps a null
                // entry.
                if (fieldSymbols[fieldIndex] != null) fieldSymbols[fieldIndex].Add(symbol);
                else
                {
                    fieldSymbols[fieldIndex] = new List<string>();
                    fieldSymbols[fieldIndex].Add(symbol);
                }
            }
        }

        /// <summary>
        /// OLE Automation dates count days from a fixed base day; the output uses the current
        /// culture's date format.
        /// </summary>
        private string toDateString(double oaDate)
        {
            return toDateTime(oaDate).ToShortDateString();
        }

        private string toDateTimeString(double oaDate)
        {
            return toDateTime(oaDate).ToString();
        }
        DateTime toDateTime(double oaDate)
        {
            return DateTime.FromOADate(oaDate);
        }

        /// <summary>
        /// Closes the shared static stream, which belongs to every instance at once.
        /// </summary>
        public void close()
        {
            inputStream.Close();
        }

        /// <summary>
        /// True while rows remain; it turns false at the record count, on a short read, or on
        /// reset.
        /// </summary>
        public bool hasRecord() { return FILE_NOT_EMPTY; }
        public long getRecordNumber() { return recordNumber; }
        public long getNoOfRecords() { return qvdHeaderRecordCount; }
        public long getNoOfFields() { return qvdFieldHeaderSize; }
        public QVDMetaData getHeaderInfo() { return qvdTableHeader; }

        /// <summary>
        /// Iterator-style aliases for hasRecord and getRecord.
        /// </summary>
        public bool hasNext()
        {
            return hasRecord();
        }

        public string[] next()
        {
            return getRecord();
        }

        public void remove()
        {
        }


        /// <summary>
        /// Clears the shared state and closes the stream; RetrieveQvdData does not call this.
        /// null_tag and zeroPadding are instance fields and keep their values.
        /// </summary>
        public void resetQVDPreProcessor()
        {
            fieldListNotEmpty = false;
            FILE_NOT_EMPTY = false;
            use_cache = false;

            byteArray = null;
            sortedMap = null;
            inputStream?.Close();
            inputStream = null;
            fieldListLength = 0;
            qvdFieldHeaderSize = 0;
            qvdHeaderRecordByteSize = 0;
            fieldHeaderString = null;
            fieldSymbols = null;
            qvdHeaderRecordCount = 0;
            recordNumber = 0;
            symbolCacheEntry = 0;
            qvdTableHeader = null;
            field_list = null;
            fieldHeaderInt = null;
            valueCounter = 0;
        }


    }
}
