using GalsaVo.Core.Business;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.DataRepository;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.UI;
using Newtonsoft.Json;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>Delimited file, Microsoft Excel and QVD encryption destinations.</summary>
    public class FileDestinationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galsavo-files-" + Guid.NewGuid().ToString("N"));
        private readonly string sales, regions;

        public FileDestinationTests()
        {
            Directory.CreateDirectory(dir);
            Constants.CMD_LINE_EXECUTION = true;
            Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = Convert.ToBase64String(EncryptionManager.getNewEncryptionKey());
            // "{x}" broke the format overload of WriteLine; "b;c" holds the delimiter used below;
            // the comma, quote and non-ASCII letters broke Excel cells.
            sales = QvdFile.Write(Path.Combine(dir, "Sales.qvd"), "Sales", new[] { "ID", "Item" },
                new[] { "1", "pen {x}" }, new[] { "2", "b;c" }, new[] { "3", null }, new[] { "4", "Smith, John" }, new[] { "5", "say \"hi\" twice" }, new[] { "6", "Müller & Söhne" });
            regions = QvdFile.Write(Path.Combine(dir, "Regions.qvd"), "Regions", new[] { "Code", "Region" },
                new[] { "N", "North" }, new[] { "S", "South" });
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>Runs a saved task's destination as the command line does.</summary>
        private static bool RunTask(string destination, object config, params string[] qvds)
        {
            HomeScreen.sourceQvds = qvds.Select((path, i) => new TreeFileSelectedObject
            {
                qvdIndex = i + 1, qvdFileName = Path.GetFileName(path), qvdPath = path, qvdParentFolder = Path.GetDirectoryName(path)
            }).ToList();
            MethodInfo run = typeof(HomeScreen).GetMethod("executeRespectiveCmdlineTask", BindingFlags.NonPublic | BindingFlags.Static);
            return (bool)run.Invoke(null, new object[] { destination, JsonConvert.SerializeObject(config) });
        }

        private static List<string[]> SheetRows(ExcelWorksheet ws)
        {
            return Enumerable.Range(1, ws.Dimension.End.Row).Select(r => Enumerable.Range(1, ws.Dimension.End.Column)
                .Select(c => Convert.ToString(ws.Cells[r, c].Value, CultureInfo.InvariantCulture) ?? "").ToArray()).ToList();
        }

        [Fact]
        public void DelimitedFileTask_WritesEveryQvdWithTheChosenDelimiter()
        {
            Assert.True(RunTask("Delimited File", new GenericDelimitedFileDestination(dir, ";", "txt", true), sales, regions));

            string folder = Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER, "TXT");
            Assert.Equal(new[] { "ID;Item", "1;pen {x}", "2;\"b;c\"", "3;", "4;Smith, John", "5;\"say \"\"hi\"\" twice\"", "6;Müller & Söhne" }, File.ReadAllLines(Path.Combine(folder, "Sales.txt")));
            Assert.Equal(new[] { "Code;Region", "N;North", "S;South" }, File.ReadAllLines(Path.Combine(folder, "Regions.txt")));
        }

        [Fact]
        public void DelimitedFile_AppendAddsRowsAndTruncateReplacesThem()
        {
            string file = Path.Combine(dir, "Regions.csv");
            // The Excel page's flag must not decide this.
            Constants.MSEXCEL_FILE_DESTINATION_OBJECT = new MSExcelDestination(dir, false, false, true);
            Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT = new GenericDelimitedFileDestination(dir, ",", "csv", false);

            Assert.True(DatabaseLoader.converQVDToDelimitedFileCsvHelper(regions, ",", "csv", dir));
            Assert.True(DatabaseLoader.converQVDToDelimitedFileCsvHelper(regions, ",", "csv", dir));
            Assert.Equal(new[] { "Code,Region", "N,North", "S,South", "N,North", "S,South" }, File.ReadAllLines(file));

            Constants.MSEXCEL_FILE_DESTINATION_OBJECT.truncate_destination = false;
            Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.truncate_destination = true;
            Assert.True(DatabaseLoader.converQVDToDelimitedFileCsvHelper(regions, ",", "csv", dir));
            Assert.Equal(new[] { "Code,Region", "N,North", "S,South" }, File.ReadAllLines(file));
        }

        [Fact]
        public void ExcelTask_WritesWorkbookOfEveryQvdFromTheCsvJustWritten()
        {
            string folder = Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER, Constants.QVD_EXCEL_EXPORT_FOLDER);
            Directory.CreateDirectory(folder);
            // A CSV left behind by an earlier failed run must not be what the workbook is built from.
            File.WriteAllText(Path.Combine(folder, "Sales.csv"), "stale,data" + Environment.NewLine);

            Assert.True(RunTask("Microsoft Excel", new MSExcelDestination(dir, false, false, true), sales, regions));

            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "Sales.xlsx"))))
            {
                Assert.Equal("Sales", package.Workbook.Worksheets[1].Name);
                Assert.Equal(new[] { new[] { "ID", "Item" }, new[] { "1", "pen {x}" }, new[] { "2", "b;c" }, new[] { "3", "" },
                    new[] { "4", "Smith, John" }, new[] { "5", "say \"hi\" twice" }, new[] { "6", "Müller & Söhne" } }, SheetRows(package.Workbook.Worksheets[1]));
                Assert.False(package.Workbook.Worksheets[1].Tables[0].ShowRowStripes);
            }
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "Regions.xlsx"))))
            {
                Assert.Equal(new[] { new[] { "Code", "Region" }, new[] { "N", "North" }, new[] { "S", "South" } },
                    SheetRows(package.Workbook.Worksheets[1]));
            }
            Assert.Equal(new[] { "Regions.xlsx", "Sales.xlsx" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));

            // Alternate row formatting gives the table its row stripes.
            Assert.True(RunTask("Microsoft Excel", new MSExcelDestination(dir, true, false, true), regions));
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "Regions.xlsx"))))
            {
                Assert.True(package.Workbook.Worksheets[1].Tables[0].ShowRowStripes);
            }
        }

        [Fact]
        public void ExcelTask_AppendAddsASheetAndTruncateStartsANewWorkbook()
        {
            string workbook = Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER, Constants.QVD_EXCEL_EXPORT_FOLDER, "Regions.xlsx");

            Assert.True(RunTask("Microsoft Excel", new MSExcelDestination(dir, false, false, false), regions));
            Assert.True(RunTask("Microsoft Excel", new MSExcelDestination(dir, false, false, false), regions));
            using (var package = new ExcelPackage(new FileInfo(workbook)))
            {
                Assert.Equal(2, package.Workbook.Worksheets.Count);
                Assert.Equal(3, SheetRows(package.Workbook.Worksheets[2]).Count);
            }

            Assert.True(RunTask("Microsoft Excel", new MSExcelDestination(dir, false, false, true), regions));
            using (var package = new ExcelPackage(new FileInfo(workbook)))
            {
                Assert.Equal(1, package.Workbook.Worksheets.Count);
            }
        }

        [Fact]
        public void EncryptionTask_DecryptsBackToTheOriginalQvd()
        {
            string key = Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING;
            string encryptDest = Path.Combine(dir, "enc"), decryptDest = Path.Combine(dir, "dec");

            Assert.True(RunTask("QVD Encryption", new QVDEncryptionDestination(encryptDest, key, true), sales));
            string encrypted = Directory.GetFiles(Path.Combine(encryptDest, Constants.QVD_ROOT_ENCRYPTED_FOLDER), "*", SearchOption.AllDirectories).Single();
            Assert.Equal("Sales.qvd" + Constants.QVD_ENCRYPTION_EXTENSION, Path.GetFileName(encrypted));
            Assert.DoesNotContain("QvdTableHeader", File.ReadAllText(encrypted));

            // The task's own key is used, not the one configured now.
            Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = Convert.ToBase64String(EncryptionManager.getNewEncryptionKey());
            Assert.True(RunTask("QVD Encryption", new QVDEncryptionDestination(decryptDest, key, false), encrypted));
            string decrypted = Directory.GetFiles(Path.Combine(decryptDest, Constants.QVD_ROOT_ENCRYPTED_FOLDER), "*", SearchOption.AllDirectories).Single();
            Assert.Equal("Sales.qvd", Path.GetFileName(decrypted));
            Assert.Equal(File.ReadAllBytes(sales), File.ReadAllBytes(decrypted));
        }

        [Fact]
        public void Decrypt_WrongKeyFailsAndWritesNothing()
        {
            string encryptedFolder = Path.Combine(dir, "enc"), outFolder = Path.Combine(dir, "out");
            Directory.CreateDirectory(encryptedFolder);
            Directory.CreateDirectory(outFolder);
            Assert.True(EncryptionManager.encryptQVDFile("Sales.qvd", sales, encryptedFolder));
            string encrypted = Path.Combine(encryptedFolder, "Sales.qvd" + Constants.QVD_ENCRYPTION_EXTENSION);
            string key = Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING;

            Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = Convert.ToBase64String(EncryptionManager.getNewEncryptionKey());
            Assert.False(EncryptionManager.decryptQVDFile(Path.GetFileName(encrypted), encrypted, outFolder));

            Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = key;
            Assert.Empty(Directory.GetFiles(outFolder));
        }
    }
}
