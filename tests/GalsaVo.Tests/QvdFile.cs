// Usage: QvdFile.Write(path, "People", new[] { "ID", "Name" }, new[] { "1", "A" }, new[] { "2", null }); // null = NULL, "Jan\01" = dual
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;

namespace GalsaVo.Tests
{
    /// <summary>
    /// Writes a small QVD file (layout in shared/QVD-FORMAT.md): XML header, 0x00, one symbol table per field,
    /// then bit-packed records. A value that round-trips as an int is an Int32 symbol, as a double (invariant
    /// culture) a double symbol, else text. A null value is NULL (Bias -1, stored index 0).
    /// </summary>
    public static class QvdFile
    {
        /// <summary>
        /// Passing null types lets each field's type be chosen from its values.
        /// </summary>
        public static string Write(string path, string tableName, string[] fields, params string[][] rows)
        {
            return WriteTyped(path, tableName, fields, null, rows);
        }

        /// <summary>types: NumberFormat Type per field (e.g. "INTEGER", "REAL", "DATE", "TIMESTAMP", "UNKNOWN");
        /// null or a null entry picks INTEGER / REAL / UNKNOWN from the values.</summary>
        public static string WriteTyped(string path, string tableName, string[] fields, string[] types, params string[][] rows)
        {
            // This stream collects the symbol tables of all fields one after another. Each field's
            // header gives its Offset and Length within it.
            var symbolBytes = new MemoryStream();
            var fieldXml = new StringBuilder();
            // This holds the symbol index of every row for each field, with -1 standing for null.
            var indexes = new int[fields.Length][];
            var bitOffsets = new int[fields.Length];
            var bitWidths = new int[fields.Length];
            var biases = new int[fields.Length];
            int bitOffset = 0;

            for (int f = 0; f < fields.Length; f++)
            {
                var symbols = new List<string>();
                bool hasNull = false;
                indexes[f] = new int[rows.Length];
                for (int r = 0; r < rows.Length; r++)
                {
                    string v = rows[r][f];
                    if (v == null) { hasNull = true; indexes[f][r] = -1; continue; }
                    // Symbols keep the order in which they are first seen, and equal strings share
                    // one index.
                    int i = symbols.IndexOf(v);
                    if (i < 0) { symbols.Add(v); i = symbols.Count - 1; }
                    indexes[f][r] = i;
                }
                biases[f] = hasNull ? -1 : 0;
                // Example: 3 distinct symbols with no null give bias 0 and a largest stored value
                // of 2, so 2 bits. With a null, bias -1 makes the largest stored value 3, still 2
                // bits. A field with only one value and no null takes 0 bits. A field that is all
                // null still gets 1 bit.
                bitWidths[f] = Math.Max(hasNull ? 1 : 0, BitsFor(symbols.Count - 1 - biases[f]));
                // Fields are packed one after another in each record, in field order.
                bitOffsets[f] = bitOffset;
                bitOffset += bitWidths[f];

                long start = symbolBytes.Length;
                // A field with no symbols is neither integer nor numeric, so its type is UNKNOWN.
                bool allInt = symbols.Count > 0, allNum = symbols.Count > 0;
                foreach (string s in symbols)
                {
                    int dual = s.IndexOf('\0');
                    if (dual >= 0)
                    {
                        // "text\0number": 05 Int32 or 06 double, then the text, which is the value
                        allInt = allNum = false;
                        // The number part is written as Int32 when it round-trips as an int, and
                        // otherwise parsed as an invariant double. double.Parse throws if that
                        // part is not a number.
                        bool isInt = IsInt(s.Substring(dual + 1), out int i);
                        byte[] number = isInt ? BitConverter.GetBytes(i) : BitConverter.GetBytes(double.Parse(s.Substring(dual + 1), CultureInfo.InvariantCulture));
                        byte[] text = Encoding.UTF8.GetBytes(s.Substring(0, dual) + "\0");
                        symbolBytes.WriteByte(isInt ? (byte)5 : (byte)6);
                        symbolBytes.Write(number, 0, number.Length);
                        symbolBytes.Write(text, 0, text.Length);
                    }
                    else if (IsInt(s, out int n))
                    {
                        // Type byte 1 is followed by the 4-byte int in the machine's byte order
                        // (BitConverter).
                        symbolBytes.WriteByte(1);
                        symbolBytes.Write(BitConverter.GetBytes(n), 0, 4);
                    }
                    else if (IsDouble(s, out double d))
                    {
                        allInt = false;
                        symbolBytes.WriteByte(2);
                        symbolBytes.Write(BitConverter.GetBytes(d), 0, 8);
                    }
                    else
                    {
                        // Text is written as type byte 4, then its UTF-8 bytes, then a terminating
                        // zero.
                        allInt = allNum = false;
                        symbolBytes.WriteByte(4);
                        byte[] text = Encoding.UTF8.GetBytes(s);
                        symbolBytes.Write(text, 0, text.Length);
                        symbolBytes.WriteByte(0);
                    }
                }
                // A type passed in wins over the inferred one, even when it disagrees with the
                // values.
                string type = types != null && types[f] != null ? types[f] : allInt ? "INTEGER" : allNum ? "REAL" : "UNKNOWN";
                string tags = allInt ? "<String>$numeric</String><String>$integer</String>"
                    : allNum ? "<String>$numeric</String>" : "<String>$ascii</String><String>$text</String>";
                // DATE and TIMESTAMP always get numeric tags plus their own tag, whatever the
                // values are.
                if (type == "DATE" || type == "TIMESTAMP")
                    tags = "<String>$numeric</String><String>$" + type.ToLowerInvariant() + "</String>";
                fieldXml.Append("<QvdFieldHeader><FieldName>").Append(SecurityElement.Escape(fields[f]))
                    .Append("</FieldName><BitOffset>").Append(bitOffsets[f]).Append("</BitOffset><BitWidth>")
                    .Append(bitWidths[f]).Append("</BitWidth><Bias>").Append(biases[f]).Append("</Bias><NumberFormat><Type>")
                    .Append(type).Append("</Type><nDec>0</nDec><UseThou>0</UseThou><Fmt>").Append(type == "INTEGER" ? "###0" : "")
                    .Append("</Fmt><Dec>.</Dec><Thou>,</Thou></NumberFormat><NoOfSymbols>").Append(symbols.Count)
                    .Append("</NoOfSymbols><Offset>").Append(start).Append("</Offset><Length>").Append(symbolBytes.Length - start)
                    .Append("</Length><Comment></Comment><Tags>").Append(tags).Append("</Tags></QvdFieldHeader>\r\n");
            }

            // The bit total is rounded up to whole bytes, so 5 bits need 1 byte and 9 bits need 2.
            int recordByteSize = (bitOffset + 7) / 8;
            var records = new byte[recordByteSize * rows.Length];
            for (int r = 0; r < rows.Length; r++)
                for (int f = 0; f < fields.Length; f++)
                {
                    // The stored value is the index minus the bias. A null (index -1, bias -1) is
                    // stored as 0.
                    long stored = indexes[f][r] - biases[f];
                    for (int b = 0; b < bitWidths[f]; b++)
                        if ((stored >> b & 1) == 1)
                        {
                            int bit = bitOffsets[f] + b;
                            // Bits are placed least significant first. For example, offset 6,
                            // width 3 and stored value 5 (binary 101) set bit 6 of byte 0 (0x40)
                            // and bit 0 of byte 1 (0x01).
                            records[r * recordByteSize + bit / 8] |= (byte)(1 << (bit % 8));
                        }
                }

            // The record block's Offset equals the size of the symbol tables, because the records
            // follow them directly after the header and its zero byte.
            string header = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n<QvdTableHeader>"
                + "<QvBuildNo>50699</QvBuildNo><CreatorDoc>test.qvw</CreatorDoc><CreateUtcTime>2024-01-01 00:00:00</CreateUtcTime>"
                + "<SourceFileSize>-1</SourceFileSize><TableName>" + SecurityElement.Escape(tableName) + "</TableName>\r\n<Fields>\r\n"
                + fieldXml + "</Fields><Compression></Compression><RecordByteSize>" + recordByteSize + "</RecordByteSize><NoOfRecords>"
                + rows.Length + "</NoOfRecords><Offset>" + symbolBytes.Length + "</Offset><Length>" + records.Length
                + "</Length><Comment></Comment></QvdTableHeader>\r\n";

            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                byte[] h = Encoding.UTF8.GetBytes(header);
                fs.Write(h, 0, h.Length);
                // A single zero byte ends the XML header.
                fs.WriteByte(0);
                // The stream is rewound first, because CopyTo starts at the current position,
                // which is at the end after writing.
                symbolBytes.Position = 0;
                symbolBytes.CopyTo(fs);
                fs.Write(records, 0, records.Length);
            }
            return path;
        }

        static int BitsFor(long maxValue)
        {
            int bits = 0;
            // This counts the bits needed to hold maxValue: 0 needs 0, 1 needs 1, 2 or 3 need 2,
            // and 4 needs 3.
            while (maxValue > 0) { bits++; maxValue >>= 1; }
            return bits;
        }

        static bool IsInt(string s, out int n)
        {
            // Only the canonical form counts as an int. "+5", "007" and "-1,234" parse but do not
            // print back the same, so they fall through to the double or text checks.
            return int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n)
                && n.ToString(CultureInfo.InvariantCulture) == s;
        }

        static bool IsDouble(string s, out double d)
        {
            // The "R" round-trip check keeps "1.5" as a double but makes "1.50" text.
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                && d.ToString("R", CultureInfo.InvariantCulture) == s;
        }
    }
}
