/*
 * Reads a QVD file: it takes the metadata from QVDMetaData, skips the raw header bytes up to the
 * first byte valued 0 or 1, loads every field's symbol table into memory, and then decodes
 * fixed-size bit-packed records into string rows. Callers construct a reader, call
 * RetrieveQvdData, loop on hasNext and next, and finish with close. RetrieveQvdData drives
 * qvdHeaderOrg and then dataRetrieve, which leave the stream at the first record, and getRecord
 * reads one record per call from that position. Nearly all state is static, so every QVDReader
 * instance shares one stream and one set of tables. DynamicTypeBuilder separately emits a runtime
 * class with one property per QVD field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;

namespace GalsaVo.Core.Helpers
{

    class QVDReader
    {

        /// <summary>
        /// When true, add stores symbols in sortedMap by index; every shown path sets it false, so
        /// symbols go to fieldSymbols.
        /// </summary>
        static bool use_cache;
        static FileStream inputStream; //the current QVD file stream
        public static QVDMetaData qvdTableHeader; //XML meta data
        /// <summary>
        /// Running count of bytes consumed from the stream while the header and symbol tables are
        /// read.
        /// </summary>
        static Int64 valueCounter = 0;
        static Int64 qvdHeaderRecordCount; //Integer
        static int qvdHeaderRecordByteSize; //Byte size of the data record field (a row of data values in the table)
        static Int64 recordNumber; //Integer the current data record being read.
        static int qvdFieldHeaderSize; //the number of fields
        static int fieldListLength;
        static bool fieldListNotEmpty = false;
        static Int64 symbolCacheEntry; // Current symbol cache entry
        static bool FILE_NOT_EMPTY = false;
        static byte[] byteArray;
        static string[] fieldHeaderString;
        static string[] field_list;
        /// <summary>
        /// Index is the QVD header position; the value is the output column, or -1 for a field that
        /// is skipped.
        /// </summary>
        static int[] fieldHeaderInt; //maps  the qvdheader fields and the requested fields
        static Dictionary<long, string>[] sortedMap;
        /// <summary>
        /// Per field, the symbol values in file order, so list position equals the symbol index
        /// that records refer to.
        /// </summary>
        static List<string>[] fieldSymbols;
        /// <summary>
        /// Instance field, unlike most of the state; returned for any value whose symbol index
        /// comes out negative.
        /// </summary>
        String null_tag;

        char[] zeroPadding = new char[] { '0', '0', '0', '0', '0', '0', '0', '0' };

        public QVDReader()
        {
            // Clears the shared static state, including closing any stream left open by an earlier
            // read.
            resetQVDReader();
        }

        public void RetrieveQvdData(string qvdPath)
        {
            ArrayList headerBytes = new ArrayList();


            // Fields, record count, record size and bit layout come from QVDMetaData; the stream
            // opened below is used only for the binary part.
            qvdTableHeader = new QVDMetaData(qvdPath);

            
            Console.WriteLine("------------------------------------------------");
            Console.WriteLine("QVDReader processing file: " + qvdPath);
            // current column select
            //to read an entire table
            field_list = null;
            null_tag = "";
            use_cache = false;
            // FileShare.Read lets others open the file for reading while it is held; the stream
            // stays open until close or resetQVDReader.
            inputStream = new FileStream(qvdPath, FileMode.Open, FileAccess.Read, FileShare.Read);


            int headerByte = 0;
            valueCounter = 0;
            try
            {
                // Consumes the XML header byte by byte; the loop ends on the first byte valued 0
                // or 1, or at end of stream (-1), leaving the position just past that byte at the
                // first symbol table.
                while ((headerByte = inputStream.ReadByte()) > 1)
                {
                    valueCounter++;
                    headerBytes.Add((byte)headerByte);
                }
                // Counts the terminating byte, which ReadByte has already consumed.
                valueCounter++;
            }
            catch (IOException e)
            {
                Logger.LogError(e);
            }
            byteArray = new byte[headerBytes.Count];
            qvdHeaderOrg();
        }

        void qvdHeaderOrg()
        {
            qvdFieldHeaderSize = qvdTableHeader.QvdFields.Count;
            qvdHeaderRecordCount = qvdTableHeader.QvdNoOfRecords;
            qvdHeaderRecordByteSize = (int)(qvdTableHeader.RecordByteSize);
            // A zero-record file makes hasRecord false from the start.
            FILE_NOT_EMPTY = qvdHeaderRecordCount > 0;



            // RetrieveQvdData sets field_list to null, so on that path this branch is skipped and
            // every field maps to its own position.
            if (field_list != null && field_list.Length > 0)
            {
                fieldListNotEmpty = true;
                fieldListLength = field_list.Length;
            }
            else
            {
                fieldListLength = qvdFieldHeaderSize;
            }

            //copy field header list
            fieldHeaderString = new string[qvdFieldHeaderSize];
            fieldHeaderInt = new int[qvdFieldHeaderSize];
            // Example with a field_list: header fields A, B, C and field_list {C, A} give
            // fieldHeaderInt {1, -1, 0}, so B is skipped and C lands in output column 0.
            for (int i = 0; i < qvdFieldHeaderSize; i++)
            {
                QvdField field = qvdTableHeader.QvdFields.ElementAt(i);
                fieldHeaderString[i] = field.FieldName;
                fieldHeaderInt[i] = i;
                if (fieldListNotEmpty)
                {
                    fieldHeaderInt[i] = -1;
                    for (int j = 0; j < fieldListLength; j++)
                    {
                        if (field_list[j].Equals(fieldHeaderString[i]))
                        {
                            fieldHeaderInt[i] = j;
                            break;
                        }
                    }
                }
            }

            // Sized per header field; the lists inside fieldSymbols are created lazily by add.
            sortedMap = new Dictionary<long, string>[fieldHeaderString.Length];
            fieldSymbols = new List<string>[fieldHeaderString.Length];
            dataRetrieve();
        }

        void dataRetrieve()
        {
            byte[] int4 = new byte[4];
            byte[] double8 = new byte[8];

            bool isDate = false;
            bool isTimeStamp = false;

            //Initializing
            MemoryStream buffer_int4 = new MemoryStream(4);
            MemoryStream buffer_double8 = new MemoryStream(8);

            // enter data magic
            if (qvdTableHeader != null && symbolCacheEntry == 0)
            {
                long[] noOfSymbolsArr = new long[qvdFieldHeaderSize];
                long[] offsetSymbolArr = new long[qvdFieldHeaderSize];
                long[] lenSymbolArr = new long[qvdFieldHeaderSize];
                string[] typeSymbolArr = new string[qvdFieldHeaderSize];
                int z = 0;
                for (; z < qvdFieldHeaderSize; z++)
                {
                    QvdField fieldHeader = qvdTableHeader.QvdFields.ElementAt(z);
                    noOfSymbolsArr[z] = fieldHeader.NoOfSymbols;
                    offsetSymbolArr[z] = fieldHeader.Offset;
                    lenSymbolArr[z] = fieldHeader.Length;
                    // Only fields with a number format get a type name; others get an empty
                    // string, so the DATE and TIMESTAMP checks below are false for them.
                    if (fieldHeader.NumberFormat != null)
                    {
                        typeSymbolArr[z] = fieldHeader.fieldAttrType.ToString();
                    }
                    else
                    {
                        typeSymbolArr[z] = "";
                    }
                }
                z = 0;
                // Tables are read in header field order, back to back, so each one must start
                // exactly where the previous one ended.
                while (z < qvdFieldHeaderSize)
                {
                    // A skipped field's table is consumed as Length raw bytes so the next field
                    // starts at the right position.
                    if (fieldHeaderInt[z] < 0)
                    {
                        //if field not included in request
                        try
                        {
                            byte[] tmp_array = new byte[lenSymbolArr[z]];
                            inputStream.Read(tmp_array, 0, tmp_array.Length);
                        }
                        catch (IOException ex)
                        {
                            Logger.LogError(ex);
                        }
                        z++;
                        continue;
                    }


                    isDate = typeSymbolArr[z].Equals("DATE");
                    isTimeStamp = typeSymbolArr[z].Equals("TIMESTAMP");

                    long j = 0;
                    // Each symbol starts with a one-byte type tag that sets how many bytes follow,
                    // and every value is kept as a string so all fields are stored the same way.
                    while (j < noOfSymbolsArr[z])
                    {
                        ArrayList bufferBytes = new ArrayList();
                        string bufferString = "";
                        try
                        {
                            int inputValue;
                            if ((inputValue = inputStream.ReadByte()) >= 0)
                            {
                                valueCounter++;
                                // A tag other than 1, 2, 4, 5 or 6 reads nothing more and stores
                                // an empty string, which keeps list positions in step with symbol
                                // indexes.
                                switch (inputValue)
                                {
                                    case 1:
                                        // 4 byte signed integer
                                        inputStream.Read(int4, 0, int4.Length);
                                        buffer_int4.Write(int4, 0, int4.Length);
                                        buffer_int4.Position = 0;

                                        // With a DATE or TIMESTAMP format the integer is read as
                                        // an OLE Automation day number and shown as a short date.
                                        if (isTimeStamp || isDate)
                                        {
                                            bufferString = toDateString(BitConverter.ToInt32(int4, 0));
                                        }
                                        else
                                        {
                                            bufferString = BitConverter.ToInt32(int4, 0) + "";
                                        }

                                        buffer_int4.SetLength(0);
                                        valueCounter += 4;
                                        break;
                                    case 2:
                                        // 8 byte double
                                        inputStream.Read(double8, 0, double8.Length);
                                        buffer_double8.Write(double8, 0, double8.Length);
                                        buffer_double8.Position = 0;
                                        // Only TIMESTAMP turns a double into date and time; a DATE
                                        // field holding a double symbol keeps the plain number.
                                        if (isTimeStamp)
                                        {
                                            bufferString = toDateTimeString(BitConverter.ToDouble(double8, 0));
                                        }
                                        else
                                        {
                                            // String concatenation formats the double with the
                                            // current culture, so the decimal separator can differ
                                            // between machines.
                                            bufferString = (BitConverter.ToDouble(double8, 0)) + "";
                                        }
                                        buffer_double8.SetLength(0);
                                        valueCounter += 8;
                                        break;
                                    case 4:
                                        // string terminating with null byte
                                        while ((inputValue = inputStream.ReadByte()) >= 0)
                                        {
                                            valueCounter += 1;
                                            if (inputValue == 0)
                                            {
                                                break;
                                            }
                                            bufferBytes.Add((byte)inputValue);
                                        }


                                        
                                        bufferString = convertListToString(bufferBytes);
                                        break;
                                    case 5:
                                        // double prefixed by a 4 byte signed integer and a string terminating with a null byte
                                        int readBytes = inputStream.Read(int4, 0, int4.Length);
                                        valueCounter += readBytes;
                                        while ((inputValue = inputStream.ReadByte()) >= 0)
                                        {
                                            valueCounter++;
                                            if (inputValue == 0)
                                            {
                                                break;
                                            }
                                            bufferBytes.Add((byte)inputValue);
                                        }

                                        bufferString = convertListToString(bufferBytes);
                                        break;
                                    case 6:
                                        // double precedeed by double and string terminated by null byte
                                        readBytes = inputStream.Read(double8, 0, double8.Length);
                                        valueCounter += readBytes;
                                        while ((inputValue = inputStream.ReadByte()) >= 0)
                                        {
                                            valueCounter++;
                                            if (inputValue == 0)
                                            {
                                                break;
                                            }
                                            bufferBytes.Add((byte)inputValue);
                                        }

                                        bufferString = convertListToString(bufferBytes);
                                        break;
                                }
                                // Appended in read order, so the j-th symbol of field z sits at
                                // index j of fieldSymbols[z].
                                add(z, j, bufferString);
                                symbolCacheEntry++;
                            }
                            else
                            {
                                // End of stream stops this field's table early, and the outer loop
                                // moves on with whatever was read.
                                break;
                            }
                        }
                        catch (IOException e)
                        {
                            Logger.LogError(e);
                        }
                        j++;
                    }

                    z++;

                }
            }
        }

        /// <summary>
        /// Copies the boxed bytes into an array and decodes them as UTF-8; an empty list yields an
        /// empty string.
        /// </summary>
        string convertListToString(ArrayList byteList)
        {
            byte[] bytes = new byte[byteList.Count];
            int i = 0;
            foreach (byte item in byteList)
            {
                bytes[i++] = item;
            }
            return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Returns the next record's values in output-column order and clears hasRecord after the
        /// last record or a short read; once hasRecord is false, the array it returns holds only
        /// nulls.
        /// </summary>
        public string[] getRecord()
        {
            string[] recordBits = new string[1];
            string[] qvdFieldValues = new string[fieldListLength];
            string[] lastIndexValues = new string[qvdFieldHeaderSize];
            // These caches are locals, so they start empty on every call.
            long[] lastIndex = new long[qvdFieldHeaderSize];
            for (int i = 0; i < qvdFieldHeaderSize; i++) lastIndex[i] = -1;

            if (qvdTableHeader == null)
            {
                try
                {
                    qvdHeaderOrg();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }

            if (FILE_NOT_EMPTY)
            {
                recordNumber++;
                qvdFieldValues = new string[fieldListLength];
                recordBits[0] = "";
                int num_read = 0;

                try
                {
                    num_read = readRecordBits(recordBits, qvdHeaderRecordByteSize);
                }
                catch (IOException ex)
                {
                    Logger.LogError(ex);
                }

                // A short read means the file ended early; the row comes back with null entries
                // and reading stops.
                if (num_read == qvdHeaderRecordByteSize)
                {
                    for (int i = 0; i < qvdFieldHeaderSize; i++)
                    {
                        if (fieldHeaderInt[i] < 0)
                        {
                            continue;
                        }
                        long symbolIndex = 0L;
                        // Each field occupies BitWidth bits starting at BitOffset in the record's
                        // bit string; width 0 gives index 0 with no bias added.
                        int bitOffset = qvdTableHeader.QvdFields.ElementAt(i).BitOffset;
                        int bitWidth = qvdTableHeader.QvdFields.ElementAt(i).BitWidth;
                        short bias = (short)qvdTableHeader.QvdFields.ElementAt(i).Bias;
                        if (bitWidth == 0)
                        {
                            symbolIndex = 0L;
                        }
                        else
                        {
                            // The bit string holds each byte least significant bit first, so the
                            // slice is reversed before parsing base 2. Example: byte 0x06 becomes
                            // 01100000; BitOffset 1 and BitWidth 2 take 11, reversed 11, which is
                            // 3, and a Bias of -2 gives symbol index 1.
                            symbolIndex = System.Convert.ToInt64(reverseString(recordBits[0].Substring(bitOffset, bitWidth)), 2);
                            symbolIndex += bias;
                        }

                        // A negative index after bias marks a null value, which becomes null_tag.
                        if (symbolIndex < 0L)
                        {
                            qvdFieldValues[fieldHeaderInt[i]] = null_tag;
                            continue;
                        }
                        else if (symbolIndex == lastIndex[i])
                        {
                            qvdFieldValues[fieldHeaderInt[i]] = lastIndexValues[i];
                        }
                        else
                        {
                            qvdFieldValues[fieldHeaderInt[i]] = getSymbol(i, symbolIndex);
                            lastIndexValues[i] = qvdFieldValues[fieldHeaderInt[i]];
                            lastIndex[i] = symbolIndex;
                        }

                    }
                    // Reading stops at the header's record count even if more bytes follow.
                    if (recordNumber == qvdHeaderRecordCount)
                        FILE_NOT_EMPTY = false;
                }
                else
                {
                    FILE_NOT_EMPTY = false;
                }

            }
            return qvdFieldValues;
        }

        /// <summary>
        /// Reads byteCount bytes and writes their bits into recordBits[0], which serves as an out
        /// parameter; it returns byteCount on a full read, and otherwise returns 0 and clears
        /// FILE_NOT_EMPTY.
        /// </summary>
        private int readRecordBits(string[] recordBits, int byteCount)
        {
            int i = 0;
            byte[] recordBytes = new byte[byteCount];
            StringBuilder bitString = new StringBuilder(byteCount * 8);
            if (inputStream.Read(recordBytes, 0, recordBytes.Length) == byteCount)
            {
                for (int j = 0; j < byteCount; j++)
                {
                    // Example: 5 gives 00000101 after PadLeft and 10100000 after reversal, so bit
                    // 0 of each byte comes first.
                    var k = (byte)(recordBytes[j] & 0xFF);
                    i++;
                    bitString.Append(reverseByteString(System.Convert.ToString(k, 2).PadLeft(8, '0')));
                }
                recordBits[0] = bitString.ToString();
            }
            else
            {
                FILE_NOT_EMPTY = false;
            }

            return i;
        }

        private string reverseString(string bits)
        {
            return new string(bits.Reverse().ToArray());
        }

        /// <summary>
        /// Called only with eight-character strings, so the appended slice has length zero and the
        /// result is the reversed input.
        /// </summary>
        private string reverseByteString(string bits)
        {
            string transformStr = new string(bits.Reverse().ToArray());
            return transformStr + zeroPadding.ToString().Substring(bits.Length, 8 - bits.Length);
        }

        /// <summary>
        /// The index comes from the record bits; an index past the loaded table makes ElementAt
        /// throw.
        /// </summary>
        private string getSymbol(int fieldIndex, long symbolIndex)
        {
            //consume stuff from the buffer
            return fieldSymbols[fieldIndex].ElementAt((int)symbolIndex);
        }

        /// <summary>
        /// fieldIndex is the header position, not the output column.
        /// </summary>
        private void add(int fieldIndex, long symbolIndex, string symbol)
        {
            //add value to the collection
            if (use_cache)
            {
                sortedMap[fieldIndex].Add(symbolIndex, symbol);
            }
            else
            {
                if (fieldSymbols[fieldIndex] != null)
                    fieldSymbols[fieldIndex].Add(symbol);
                else
                {
                    fieldSymbols[fieldIndex] = new List<string>();
                    fieldSymbols[fieldIndex].Add(symbol);
                }
            }
        }

        private string toDateString(double oaDate)
        {
            // Uses the current culture's short date pattern and drops the time.
            return toDateTime(oaDate).ToShortDateString();
        }

        private string toDateTimeString(double oaDate)
        {
            return toDateTime(oaDate).ToString();

        }

        /// <summary>
        /// The whole part counts days from the OLE Automation base and the fraction is the time of
        /// day, so 0.5 adds twelve hours; values outside the supported range make FromOADate throw
        /// ArgumentException.
        /// </summary>
        private DateTime toDateTime(double oaDate)
        {
            return DateTime.FromOADate(oaDate);
        }

        /// <summary>
        /// Requires the stream opened by RetrieveQvdData; resetQVDReader also closes it.
        /// </summary>
        public void close()
        {
            inputStream.Close();
        }

        public bool hasRecord()
        {
            return FILE_NOT_EMPTY;
        }


        /// <summary>
        /// Counts the records returned so far; it is 1 after the first call to next.
        /// </summary>
        public long getRecordNumber()
        {
            return recordNumber;
        }

        public long getNoOfRecords()
        {
            return qvdHeaderRecordCount;
        }

        public long getNoOfFields()
        {
            return qvdFieldHeaderSize;
        }


        public QVDMetaData getHeaderInfo()
        {
            return qvdTableHeader;
        }


        /// <summary>
        /// hasNext and next are iterator-style aliases for hasRecord and getRecord.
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
        /// Also run by the constructor; because the fields are static, this clears a read in
        /// progress in any other instance. null_tag and zeroPadding belong to the instance and are
        /// left as they are.
        /// </summary>
        public void resetQVDReader()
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

    /// <summary>
    /// Builds a class at runtime whose properties mirror the names of the QVD fields.
    /// </summary>
    public static class DynamicTypeBuilder
    {
        public static object CreateNewObject(List<QvdField> qvdFields)
        {
            var myType = CompileResultType(qvdFields);
            return Activator.CreateInstance(myType);
        }

        /// <summary>
        /// Each property's type is the runtime type of the field's Tags value, so a field whose
        /// Tags is null makes GetType throw.
        /// </summary>
        public static Type CompileResultType(List<QvdField> qvdFields)
        {
            TypeBuilder tb = GetTypeBuilder();
            tb.DefineDefaultConstructor(MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName);

            foreach (var field in qvdFields)
                CreateProperty(tb, field.FieldName, field.Tags.GetType());

            return tb.CreateType();
        }

        /// <summary>
        /// Every call defines a new run-only dynamic assembly, so repeated calls produce separate
        /// types that share the name MyDynamicType.
        /// </summary>
        private static TypeBuilder GetTypeBuilder()
        {
            var typeSignature = "MyDynamicType";
            var an = new AssemblyName(typeSignature);
            AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(an, AssemblyBuilderAccess.Run);
            ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule("MainModule");
            return moduleBuilder.DefineType(typeSignature,
                    TypeAttributes.Public |
                    TypeAttributes.Class |
                    TypeAttributes.AutoClass |
                    TypeAttributes.AnsiClass |
                    TypeAttributes.BeforeFieldInit |
                    TypeAttributes.AutoLayout,
                    null);
        }

        /// <summary>
        /// Emits a private backing field named with a leading underscore, plus get_ and set_
        /// methods that load and store it, and attaches both to the property.
        /// </summary>
        private static void CreateProperty(TypeBuilder tb, string propertyName, Type propertyType)
        {
            FieldBuilder fieldBuilder = tb.DefineField("_" + propertyName, propertyType, FieldAttributes.Private);

            PropertyBuilder propertyBuilder = tb.DefineProperty(propertyName, System.Reflection.PropertyAttributes.HasDefault, propertyType, null);
            MethodBuilder getPropMthdBldr = tb.DefineMethod("get_" + propertyName, MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig, propertyType, Type.EmptyTypes);
            ILGenerator getIl = getPropMthdBldr.GetILGenerator();

            getIl.Emit(OpCodes.Ldarg_0);
            getIl.Emit(OpCodes.Ldfld, fieldBuilder);
            getIl.Emit(OpCodes.Ret);

            MethodBuilder setPropMthdBldr =
                tb.DefineMethod("set_" + propertyName,
                  MethodAttributes.Public |
                  MethodAttributes.SpecialName |
                  MethodAttributes.HideBySig,
                  null, new[] { propertyType });

            ILGenerator setIl = setPropMthdBldr.GetILGenerator();
            Label modifyProperty = setIl.DefineLabel();
            Label exitSet = setIl.DefineLabel();

            // The setter stores argument 1 into the backing field of this instance and returns.
            setIl.MarkLabel(modifyProperty);
            setIl.Emit(OpCodes.Ldarg_0);
            setIl.Emit(OpCodes.Ldarg_1);
            setIl.Emit(OpCodes.Stfld, fieldBuilder);
            setIl.Emit(OpCodes.Nop);
            setIl.MarkLabel(exitSet);
            setIl.Emit(OpCodes.Ret);

            propertyBuilder.SetGetMethod(getPropMthdBldr);
            propertyBuilder.SetSetMethod(setPropMthdBldr);
        }
    }
}
