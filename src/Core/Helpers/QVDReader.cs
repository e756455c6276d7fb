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

        static bool use_cache;
        static FileStream inputStream; //the current QVD file stream
        public static QVDMetaData qvdTableHeader; //XML meta data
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
        static int[] fieldHeaderInt; //maps  the qvdheader fields and the requested fields
        static Dictionary<long, string>[] sortedMap;
        static List<string>[] fieldSymbols;
        String null_tag;

        char[] zeroPadding = new char[] { '0', '0', '0', '0', '0', '0', '0', '0' };

        public QVDReader()
        {
            resetQVDReader();
        }

        public void RetrieveQvdData(string qvdPath)
        {
            ArrayList myByteArray = new ArrayList();


            qvdTableHeader = new QVDMetaData(qvdPath);

            
            Console.WriteLine("------------------------------------------------");
            Console.WriteLine("QVDReader processing file: " + qvdPath);
            // current column select
            //to read an entire table
            field_list = null;
            null_tag = "";
            use_cache = false;
            inputStream = new FileStream(qvdPath, FileMode.Open, FileAccess.Read, FileShare.Read);


            int myValue = 0;
            valueCounter = 0;
            try
            {
                while ((myValue = inputStream.ReadByte()) > 1)
                {
                    valueCounter++;
                    myByteArray.Add((byte)myValue);
                }
                valueCounter++;
            }
            catch (IOException e)
            {
                Logger.LogError(e);
            }
            byteArray = new byte[myByteArray.Count].ToArray();
            qvdHeaderOrg();
        }

        void qvdHeaderOrg()
        {
            qvdFieldHeaderSize = qvdTableHeader.QvdFields.Count;
            qvdHeaderRecordCount = qvdTableHeader.QvdNoOfRecords;
            qvdHeaderRecordByteSize = (int)(qvdTableHeader.RecordByteSize);
            FILE_NOT_EMPTY = qvdHeaderRecordCount > 0 ? true : false;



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

            sortedMap = new Dictionary<long, string>[fieldHeaderString.Length];
            fieldSymbols = new List<string>[fieldHeaderString.Length];
            dataRetrieve();
        }

        void dataRetrieve()
        {
            byte[] int4 = new byte[4];
            byte[] double8 = new byte[8];

            bool myDate = false;
            bool myTimeStamp = false;

            //Initializing
            MemoryStream buffer_int4 = new MemoryStream(4);
            MemoryStream buffer_double8 = new MemoryStream(8);

            // enter data magic
            if (qvdTableHeader != null && symbolCacheEntry == 0)
            {
                long[] noFieldsSymbolArr = new long[qvdFieldHeaderSize];
                long[] offsetSymbolArr = new long[qvdFieldHeaderSize];
                long[] lenSymbolArr = new long[qvdFieldHeaderSize];
                string[] typeSymbolArr = new string[qvdFieldHeaderSize];
                int z = 0;
                for (; z < qvdFieldHeaderSize; z++)
                {
                    QvdField header1 = qvdTableHeader.QvdFields.ElementAt(z);
                    noFieldsSymbolArr[z] = header1.NoOfSymbols;
                    offsetSymbolArr[z] = header1.Offset;
                    lenSymbolArr[z] = header1.Length;
                    if (header1.NumberFormat != null)
                    {
                        typeSymbolArr[z] = header1.fieldAttrType.ToString();
                    }
                    else
                    {
                        typeSymbolArr[z] = "";
                    }
                }
                z = 0;
                while (z < qvdFieldHeaderSize)
                {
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


                    myDate = typeSymbolArr[z].Equals("DATE");
                    myTimeStamp = typeSymbolArr[z].Equals("TIMESTAMP");

                    long j = 0;
                    while (j < noFieldsSymbolArr[z])
                    {
                        ArrayList bufferStringArray = new ArrayList();
                        string bufferString = "";
                        try
                        {
                            int myFlag;
                            if ((myFlag = inputStream.ReadByte()) >= 0)
                            {
                                valueCounter++;
                                switch (myFlag)
                                {
                                    case 1:
                                        // 4 byte signed integer
                                        inputStream.Read(int4, 0, int4.Length);
                                        buffer_int4.Write(int4, 0, int4.Length);
                                        buffer_int4.Position = 0;

                                        if (myTimeStamp || myDate)
                                        {
                                            bufferString = toDateString((double)BitConverter.ToInt32(int4, 0));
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
                                        if (myTimeStamp)
                                        {
                                            bufferString = toDateTimeString(BitConverter.ToDouble(double8, 0));
                                        }
                                        else
                                        {
                                            bufferString = (BitConverter.ToDouble(double8, 0)) + "";
                                        }
                                        buffer_double8.SetLength(0);
                                        valueCounter += 8;
                                        break;
                                    case 4:
                                        // string terminating with null byte
                                        while ((myFlag = inputStream.ReadByte()) >= 0)
                                        {
                                            valueCounter += 1;
                                            if (myFlag == 0)
                                            {
                                                break;
                                            }
                                            bufferStringArray.Add((byte)myFlag);
                                        }


                                        
                                        bufferString = convertListToString(bufferStringArray);
                                        break;
                                    case 5:
                                        // double prefixed by a 4 byte signed integer and a string terminating with a null byte
                                        int readBytes = inputStream.Read(int4, 0, int4.Length);
                                        valueCounter += readBytes;
                                        while ((myFlag = inputStream.ReadByte()) >= 0)
                                        {
                                            valueCounter++;
                                            if (myFlag == 0)
                                            {
                                                break;
                                            }
                                            bufferStringArray.Add((byte)myFlag);
                                        }

                                        bufferString = convertListToString(bufferStringArray);
                                        break;
                                    case 6:
                                        // double precedeed by double and string terminated by null byte
                                        readBytes = inputStream.Read(double8, 0, double8.Length);
                                        valueCounter += readBytes;
                                        while ((myFlag = inputStream.ReadByte()) >= 0)
                                        {
                                            valueCounter++;
                                            if (myFlag == 0)
                                            {
                                                break;
                                            }
                                            bufferStringArray.Add((byte)myFlag);
                                        }

                                        bufferString = convertListToString(bufferStringArray);
                                        break;
                                }
                                add(z, j, bufferString);
                                symbolCacheEntry++;
                            }
                            else
                            {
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

        string convertListToString(ArrayList paramArrayList)
        {
            byte[] arrayOfByte = new byte[paramArrayList.Count];
            int i = 0;
            foreach (byte item in paramArrayList)
            {
                arrayOfByte[i++] = item;
            }
            return System.Text.Encoding.UTF8.GetString(arrayOfByte, 0, arrayOfByte.Length);
        }

        public string[] getRecord()
        {
            string[] str = new string[1];
            string[] my_tmp_var = new string[fieldListLength];
            string[] tmpGetRecord = new string[qvdFieldHeaderSize];
            long[] portRn = new long[qvdFieldHeaderSize];
            for (int i = 0; i < qvdFieldHeaderSize; i++) portRn[i] = -1;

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
                my_tmp_var = new string[fieldListLength];
                str[0] = "";
                int num_read = 0;

                try
                {
                    num_read = readRecordBits(str, qvdHeaderRecordByteSize);
                }
                catch (IOException ex)
                {
                    Logger.LogError(ex);
                }

                if (num_read == qvdHeaderRecordByteSize)
                {
                    for (int i = 0; i < qvdFieldHeaderSize; i++)
                    {
                        if (fieldHeaderInt[i] < 0)
                        {
                            continue;
                        }
                        long rNo = 0L;
                        int bitOffset = qvdTableHeader.QvdFields.ElementAt(i).BitOffset;
                        int bitWidth = qvdTableHeader.QvdFields.ElementAt(i).BitWidth;
                        short bias = (short)qvdTableHeader.QvdFields.ElementAt(i).Bias;
                        if (bitWidth == 0)
                        {
                            rNo = 0L;
                        }
                        else
                        {
                            rNo = System.Convert.ToInt64(reverseString(str[0].Substring(bitOffset, bitWidth)), 2);
                            rNo += bias;
                        }

                        if (rNo < 0L)
                        {
                            my_tmp_var[fieldHeaderInt[i]] = null_tag;
                            continue;
                        }
                        else if (rNo == portRn[i])
                        {
                            my_tmp_var[fieldHeaderInt[i]] = tmpGetRecord[i];
                        }
                        else
                        {
                            my_tmp_var[fieldHeaderInt[i]] = getSymbol(i, rNo);
                            tmpGetRecord[i] = my_tmp_var[fieldHeaderInt[i]];
                            portRn[i] = rNo;
                        }

                    }
                    if (recordNumber == qvdHeaderRecordCount)
                        FILE_NOT_EMPTY = false;
                }
                else
                {
                    FILE_NOT_EMPTY = false;
                }

            }
            return my_tmp_var;
        }

        private int readRecordBits(string[] paramArrayOfString, int paramInt)
        {
            int i = 0;
            byte[] arrayOfByte = new byte[paramInt];
            StringBuilder localStringBuilder = new StringBuilder(paramInt * 8);
            if (inputStream.Read(arrayOfByte, 0, arrayOfByte.Length) == paramInt)
            {
                for (int j = 0; j < paramInt; j++)
                {
                    var k = (byte)(arrayOfByte[j] & 0xFF);
                    i++;
                    localStringBuilder.Append(reverseByteString(System.Convert.ToString(k, 2).PadLeft(8, '0')));
                }
                paramArrayOfString[0] = localStringBuilder.ToString();
            }
            else
            {
                FILE_NOT_EMPTY = false;
            }

            return i;
        }

        private string reverseString(string paramString)
        {
            string transformStr = new string(paramString.Reverse().ToArray());
            return transformStr;
        }

        private string reverseByteString(string paramString)
        {
            string transformStr = new string(paramString.Reverse().ToArray());
            return transformStr + zeroPadding.ToString().Substring(paramString.Length, 8 - paramString.Length);
        }

        private string getSymbol(int paramInt, long paramLong)
        {
            //consume stuff from the buffer
            return fieldSymbols[paramInt].ElementAt((int)paramLong);
        }

        private void add(int paramInt, long paramLong, string paramString)
        {
            //add value to the collection
            if (use_cache)
            {
                sortedMap[paramInt].Add(paramLong, paramString);
            }
            else
            {
                if (fieldSymbols[paramInt] != null)
                    fieldSymbols[paramInt].Add(paramString);
                else
                {
                    fieldSymbols[paramInt] = new List<string>();
                    fieldSymbols[paramInt].Add(paramString);
                }
            }
        }

        private string toDateString(double paramDouble)
        {
            DateTime pTmsRaw = toDateTime(paramDouble);
            return pTmsRaw.ToShortDateString();
        }

        private string toDateTimeString(double paramDouble)
        {
            DateTime pTmsRaw = toDateTime(paramDouble);
            return pTmsRaw.ToString();

        }

        private DateTime toDateTime(double paramDouble)
        {
            return DateTime.FromOADate(paramDouble);
        }

        public void close()
        {
            inputStream.Close();
        }

        public bool hasRecord()
        {
            return FILE_NOT_EMPTY;
        }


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

    public static class DynamicTypeBuilder
    {
        public static object CreateNewObject(List<QvdField> qvdFields)
        {
            var myType = CompileResultType(qvdFields);
            var myObject = Activator.CreateInstance(myType);
            return myObject;
        }

        public static Type CompileResultType(List<QvdField> qvdFields)
        {
            TypeBuilder tb = GetTypeBuilder();
            ConstructorBuilder constructor = tb.DefineDefaultConstructor(MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName);

            foreach (var field in qvdFields)
                CreateProperty(tb, field.FieldName, field.Tags.GetType());

            Type objectType = tb.CreateType();
            return objectType;
        }

        private static TypeBuilder GetTypeBuilder()
        {
            var typeSignature = "MyDynamicType";
            var an = new AssemblyName(typeSignature);
            AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(an, AssemblyBuilderAccess.Run);
            ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule("MainModule");
            TypeBuilder tb = moduleBuilder.DefineType(typeSignature,
                    TypeAttributes.Public |
                    TypeAttributes.Class |
                    TypeAttributes.AutoClass |
                    TypeAttributes.AnsiClass |
                    TypeAttributes.BeforeFieldInit |
                    TypeAttributes.AutoLayout,
                    null);
            return tb;
        }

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
