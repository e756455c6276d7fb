using System;
using System.Collections.Generic;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// NumberFormat/Type of a QVD field header.
    /// </summary>
    public enum QvdFieldType
    {
        UNKNOWN, ASCII, INTEGER, REAL, FIX, MONEY, DATE, TIME, TIMESTAMP, INTERVAL
    }

    /// <summary>
    /// One QvdFieldHeader of the QVD XML header.
    /// </summary>
    public class QvdField
    {
        public string FieldName { get; set; }
        public int BitOffset { get; set; }
        public int BitWidth { get; set; }
        public int Bias { get; set; }
        public long NoOfSymbols { get; set; }
        public long Offset { get; set; }
        public long Length { get; set; }
        public QvdNumberFormat NumberFormat { get; set; }
        public QvdFieldTags Tags { get; set; }

        public QvdFieldType fieldAttrType
        {
            get
            {
                return Enum.TryParse(NumberFormat.Type, true, out QvdFieldType type) ? type : QvdFieldType.UNKNOWN;
            }
        }
    }

    public class QvdNumberFormat
    {
        public string Type { get; set; }
        public string Fmt { get; set; }

        public override string ToString()
        {
            return Type + " " + Fmt;
        }
    }

    /// <summary>
    /// Tags/String* of a field: String is the first tag, String1 the second, values all of them.
    /// </summary>
    public class QvdFieldTags
    {
        public string String { get; set; }
        public string String1 { get; set; }
        public List<string> values { get; set; } = new List<string>();
    }
}
