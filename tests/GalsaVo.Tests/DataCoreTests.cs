using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GalsaVo.Tests
{
    public class DataCoreTests : IDisposable
    {
        static readonly string[] Fields = { "ID", "Score", "Region", "Name", "Stamp", "Amount", "Month" };
        static readonly string[] Types = { null, null, null, null, "TIMESTAMP", null, null };
        static readonly string[] Names = { "Ann", "Bob", null, "Zoë", "Eve", "Fay", "Gus", "Hal", "Ivy", "Jon", "Kim", "Lea" };
        static readonly string[] Stamps = { "45000", "45000.5", null };
        static readonly string[] Amounts = { "12.5", "-0.25", "3" };
        // dual values, number and text, as QVD files store dates and formatted numbers: the text is read
        static readonly string[] Months = { "Jan\01", "1.5 kg\01.5", "03/15/2023\045000" };

        readonly string dir = Path.Combine(Path.GetTempPath(), "galsavo-core-" + Guid.NewGuid().ToString("N"));
        readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public DataCoreTests()
        {
            Directory.CreateDirectory(dir);
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Constants.CMD_LINE_EXECUTION = true;
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
            Directory.Delete(dir, true);
        }

        // 12 rows, 16 bits a record: a field of width 0 (Region), one crossing the byte boundary
        // (Name, bits 6-9), NULLs, UTF-8 text, negative ints, doubles and a TIMESTAMP field.
        string[][] SampleRows()
        {
            return Enumerable.Range(0, 12).Select(i => new[] {
                (i + 1).ToString(), new[] { "-5", "7", "100" }[i % 3], "EU", Names[i], Stamps[i % 3], Amounts[i % 3], Months[i % 3] }).ToArray();
        }

        string WriteSample()
        {
            return QvdFile.WriteTyped(Path.Combine(dir, "Sales.qvd"), "Sales", Fields, Types, SampleRows());
        }

        // 300 fields of 7 bits (65 values each): more than 255 fields and a record of 263 bytes
        string[][] WideRows()
        {
            return Enumerable.Range(0, 65).Select(r => Enumerable.Range(0, 300).Select(f => (r + f).ToString()).ToArray()).ToArray();
        }

        string WriteWide()
        {
            return QvdFile.Write(Path.Combine(dir, "Wide.qvd"), "Wide", Enumerable.Range(0, 300).Select(f => "F" + f).ToArray(), WideRows());
        }

        List<string[]> Expected()
        {
            var stampText = new Dictionary<string, string> { { "45000", "03/15/2023" }, { "45000.5", "03/15/2023 12:00:00" } };
            return SampleRows().Select(r => r.Select((v, c) => v == null ? "" : c == 4 ? stampText[v] : v.Split('\0')[0]).ToArray()).ToList();
        }

        /// <summary>Every record a reader gives, read to its end; the reader is closed.</summary>
        static List<string[]> ReadAll(Func<bool> hasRecord, Func<string[]> getRecord, Action close)
        {
            var rows = new List<string[]>();
            while (hasRecord())
                rows.Add(getRecord());
            close();
            return rows;
        }

        [Fact]
        public void QVDReader_ReadsEveryRowAndValue()
        {
            QVDReader reader = new QVDReader();
            reader.RetrieveQvdData(WriteSample());
            var rows = ReadAll(reader.hasRecord, reader.getRecord, reader.close);

            Assert.Equal(12, reader.getNoOfRecords());
            Assert.Equal(Expected(), rows);

            reader = new QVDReader();
            reader.RetrieveQvdData(WriteWide());
            Assert.Equal(WideRows(), ReadAll(reader.hasRecord, reader.getRecord, reader.close));
        }

        [Fact]
        public void QVDPreProcessor_ReadsEveryRowAndValue()
        {
            QVDPreProcessor reader = new QVDPreProcessor();
            reader.RetrieveQvdData(WriteSample());
            Assert.Equal(Expected(), ReadAll(reader.hasRecord, reader.getRecord, reader.close));

            reader = new QVDPreProcessor();
            reader.RetrieveQvdData(WriteWide());
            Assert.Equal(WideRows(), ReadAll(reader.hasRecord, reader.getRecord, reader.close));
        }

        [Fact]
        public void Readers_FileWithoutRecords_ReportNoRecord()
        {
            string path = QvdFile.Write(Path.Combine(dir, "Empty.qvd"), "Empty", new[] { "A" });
            QVDReader reader = new QVDReader();
            reader.RetrieveQvdData(path);
            Assert.False(reader.hasRecord());
            reader.close();
            QVDPreProcessor preProcessor = new QVDPreProcessor();
            preProcessor.RetrieveQvdData(path);
            Assert.False(preProcessor.hasRecord());
            preProcessor.close();
        }

        [Fact]
        public void QVDMetaData_PowerBIDataTypes_FromNumberFormatAndTags()
        {
            QVDMetaData header = new QVDMetaData(WriteSample());

            Assert.Equal(new[] { "Int64", "Int64", "String", "String", "DateTime", "Double", "String" },
                header.QvdFields.Select(f => header.GetSQLColumnDataTypeForQVDField(f).Name));
            // UNKNOWN number format: the tags decide.
            header.QvdFields[0].NumberFormat.Type = "UNKNOWN";
            Assert.Equal("Int64", header.GetSQLColumnDataTypeForQVDField(header.QvdFields[0]).Name);
        }

        [Fact]
        public void SettingsManager_SavesLoadsAndUpdatesConfig()
        {
            string savedPath = Constants.APP_CONFIG_FILE_PATH, savedSettings = Constants.SETTINGS_DIRECTORY_PATH;
            Config savedConfig = Constants.EXTERNAL_CONFIG;
            try
            {
                Constants.APP_CONFIG_FILE_PATH = Path.Combine(dir, "app.config");
                new SettingsManager();
                JObject stored = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(Constants.APP_CONFIG_FILE_PATH))));
                Assert.Equal("BRIGHT", (string)stored["CURRENT_THEME"]);

                Constants.EXTERNAL_CONFIG = new Config { PBI_DATASET_NAME = "Zoë's model" };
                Assert.True(SettingsManager.Save());
                Constants.EXTERNAL_CONFIG = new Config();
                new SettingsManager(Constants.APP_CONFIG_FILE_PATH);
                Assert.Equal("Zoë's model", Constants.EXTERNAL_CONFIG.PBI_DATASET_NAME);

                Assert.True(SettingsManager.Update("CURRENT_THEME", "SkyDance"));
                Assert.Equal("SkyDance", SettingsManager.GetConfigForKey("CURRENT_THEME"));
                Assert.Equal("Zoë's model", SettingsManager.GetConfig().PBI_DATASET_NAME);

                // The SQL mapping file holds the value saved last.
                Constants.SETTINGS_DIRECTORY_PATH = dir;
                SettingsManager.saveSQLMappingValuesToSettingsFile("first");
                SettingsManager.saveSQLMappingValuesToSettingsFile("second");
                Assert.Equal("second", SettingsManager.getSQLMappingValuesFromSettingsFile());
            }
            finally
            {
                Constants.APP_CONFIG_FILE_PATH = savedPath;
                Constants.SETTINGS_DIRECTORY_PATH = savedSettings;
                Constants.EXTERNAL_CONFIG = savedConfig;
            }
        }

        [Fact]
        public void LexicalFunctions_Names()
        {
            Assert.Equal("sales_data", LexicalFunctions.standardizeSourceAndLower("  Sales Data "));
            Assert.Equal("net_sales_", LexicalFunctions.stripSpecialChars("Net Sales (€)"));
            Assert.Equal("order_dateyear1", LexicalFunctions.generateStandardMSSQLColumnName("Order [Date].Year-1"));
            Assert.Equal("salesq1.qvd", LexicalFunctions.getPureName("  Sales/Q1.QVD ", false));
            Assert.True(LexicalFunctions.checkIfEmptyString(" \t "));
        }
    }
}
