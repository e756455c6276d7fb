/*
 * Reads a QVD file's XML header into record counts, creation and source details, and one QvdField
 * per field, then maps each field to a .NET type for SQL columns or Power BI datasets. The
 * constructor does all the parsing in one pass, and the other members only read its results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// The XML header of a QVD file: everything before the first byte of value 0 or 1.
    /// </summary>
    public class QVDMetaData
    {
        public List<QvdField> QvdFields { get; set; } = new List<QvdField>();
        public long QvdNoOfRecords { get; set; }
        public long RecordByteSize { get; set; }
        public int QvdNoOfFields { get; set; }
        public string QvdCreateTime { get; set; }
        public string CreatorDoc { get; set; }
        public long sourceFileSize { get; set; }

        public QVDMetaData(string path)
        {
            List<byte> header = new List<byte>();
            // FileShare.Read lets other readers keep the file open meanwhile, and only the header
            // bytes are read before the stream closes.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int value;
                // ReadByte returns -1 at end of file, so the loop also stops on a file that has no
                // 0 or 1 byte after its header.
                while ((value = stream.ReadByte()) > 1)
                {
                    header.Add((byte)value);
                }
            }
            // Trim drops whitespace around the XML, such as line breaks before the terminating
            // byte; a malformed header makes XDocument.Parse throw out of the constructor.
            XElement root = XDocument.Parse(Encoding.UTF8.GetString(header.ToArray()).Trim()).Root;

            // number yields 0 for a missing element, so an absent NoOfRecords or RecordByteSize
            // reads as 0 rather than failing.
            QvdNoOfRecords = number(root, "NoOfRecords");
            RecordByteSize = number(root, "RecordByteSize");
            QvdCreateTime = (string)root.Element("CreateUtcTime");
            CreatorDoc = (string)root.Element("CreatorDoc");
            sourceFileSize = number(root, "SourceFileSize");
            foreach (XElement fieldHeader in root.Element("Fields").Elements("QvdFieldHeader"))
            {
                XElement numberFormat = fieldHeader.Element("NumberFormat");
                QvdField field = new QvdField
                {
                    FieldName = (string)fieldHeader.Element("FieldName"),
                    BitOffset = (int)number(fieldHeader, "BitOffset"),
                    BitWidth = (int)number(fieldHeader, "BitWidth"),
                    Bias = (int)number(fieldHeader, "Bias"),
                    NoOfSymbols = number(fieldHeader, "NoOfSymbols"),
                    Offset = number(fieldHeader, "Offset"),
                    Length = number(fieldHeader, "Length"),
                    NumberFormat = numberFormat == null ? null : new QvdNumberFormat
                    {
                        Type = (string)numberFormat.Element("Type"),
                        Fmt = (string)numberFormat.Element("Fmt")
                    },
                    Tags = new QvdFieldTags()
                };
                XElement tags = fieldHeader.Element("Tags");
                if (tags != null)
                {
                    field.Tags.values = tags.Elements("String").Select(t => t.Value).ToList();
                }
                // String and String1 hold the first two tag strings, or null when there are fewer;
                // for example, tags $numeric and $integer give $numeric and $integer.
                field.Tags.String = field.Tags.values.ElementAtOrDefault(0);
                field.Tags.String1 = field.Tags.values.ElementAtOrDefault(1);
                QvdFields.Add(field);
            }
            QvdNoOfFields = QvdFields.Count;
        }

        private static long number(XElement parent, string name)
        {
            // TryParse leaves value at 0 when the text is null, empty, contains a decimal point or
            // does not fit in a long; for example, '12.5' gives 0.
            long.TryParse((string)parent.Element(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value);
            return value;
        }

        /// <summary>
        /// The SQL table name for a QVD file: its name without the extension, in the same form as
        /// the generated column names.
        /// </summary>
        public static string GetTableNameFromQVDFileName(string qvdFileName)
        {
            return LexicalFunctions.generateStandardMSSQLColumnName(Path.GetFileNameWithoutExtension(qvdFileName));
        }

        /// <summary>
        /// The .NET type of a field's values, from its number format and then its tags. The type's
        /// Name is also the Power BI data type (Int64, Double, Decimal, DateTime, String).
        /// </summary>
        public Type GetSQLColumnDataTypeForQVDField(QvdField field)
        {
            // A field with no NumberFormat counts as UNKNOWN, and UNKNOWN or any type without a
            // case here falls through to the tag checks below.
            switch (field.NumberFormat == null ? QvdFieldType.UNKNOWN : field.fieldAttrType)
            {
                case QvdFieldType.INTEGER:
                    return typeof(Int64);
                case QvdFieldType.REAL:
                    return typeof(Double);
                case QvdFieldType.FIX:
                case QvdFieldType.MONEY:
                    return typeof(Decimal);
                case QvdFieldType.DATE:
                case QvdFieldType.TIMESTAMP:
                    return typeof(DateTime);
            }
            List<string> tags = field.Tags.values;
            // The order of checks settles ties: a field tagged both $text and $date is String, and
            // $integer wins over $numeric, giving Int64.
            if (tags.Contains("$text"))
                return typeof(String);
            if (tags.Contains("$date") || tags.Contains("$timestamp"))
                return typeof(DateTime);
            if (tags.Contains("$integer"))
                return typeof(Int64);
            if (tags.Contains("$numeric"))
                return typeof(Double);
            return typeof(String);
        }
    }
}
