/*
 * Drives the delimited-file, Excel and encryption pages of a window built without its start
 * dialogs, using small QVD files written into a temporary folder for each test. Each test types
 * into page controls found by field name, sets the shared source list, runs the page's handler
 * through RunJob, and then reads back the text, workbook or encrypted files. The constructor
 * resets the static settings the pages read, because xUnit builds a new instance for every test.
 * When running is set, it ticks another file in the tree mid-job, to show that this changes
 * nothing of what the job converts.
 */
using GalsaVo.Core.Business;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.UI;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>Delimited file, Microsoft Excel and QVD encryption pages of the main window.</summary>
    public class FileDestinationTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format keeps each test's folder apart, so files written by one test never
        /// reach another.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galsavo-files-" + Guid.NewGuid().ToString("N"));
        private readonly string sales, regions;
        private readonly HomeScreen form = HomeScreenTests.NewLayout();
        /// <summary>
        /// The only message a clean job shows; RunJob stops as soon as ok[0] is the last message.
        /// </summary>
        private static readonly string[] ok = { "Conversion Successful." };
        /// <summary>
        /// RunJob calls this once the handler has started; tests set it back to null so that later
        /// clicks tick nothing.
        /// </summary>
        private Action running;

        public FileDestinationTests()
        {
            Directory.CreateDirectory(dir);
            // RunJob turns this off only while a job runs and back on afterwards, so setup and
            // direct handler calls see it on.
            Constants.CMD_LINE_EXECUTION = true;
            // A fresh key for each test; the encryption test reads it back as the key it encrypted
            // with.
            Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = NewKey();
            // as choosing the Excel destination does, the page starting on Overwrite
            Constants.MSEXCEL_FILE_DESTINATION_OBJECT = new MSExcelDestination { truncate_destination = true };
            // "{x}" broke the format overload of WriteLine; "b;c" holds the delimiter used below; the comma, quote,
            // non-ASCII letters, line break and the comma in a field name broke Excel cells.
            sales = QvdFile.Write(Path.Combine(dir, "Sales.qvd"), "Sales", new[] { "ID", "Item, Name" }, new[] { "1", "pen {x}" }, new[] { "2", "b;c" },
                new[] { "3", null }, new[] { "4", "Smith, John" }, new[] { "5", "say \"hi\" twice" }, new[] { "6", "Müller & Söhne" }, new[] { "7", "two\r\nlines" });
            regions = QvdFile.Write(Path.Combine(dir, "Regions.qvd"), "Regions", new[] { "Code", "Region" },
                new[] { "N", "North" }, new[] { "S", "South" });
        }

        public void Dispose()
        {
            form.Dispose();
            // Deleting recursively also removes the export folders the jobs created under dir.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The encryption test needs two calls to give different keys, one of them as the wrong
        /// key.
        /// </summary>
        private static string NewKey() => Convert.ToBase64String(EncryptionManager.getNewEncryptionKey());

        /// <summary>
        /// Takes pairs of control field name and text, so an odd count fails on the last name.
        /// </summary>
        private void Type(params string[] controlsAndTexts)
        {
            for (int i = 0; i < controlsAndTexts.Length; i += 2)
                HomeScreenTests.Field<Control>(form, controlsAndTexts[i]).Text = controlsAndTexts[i + 1];
        }

        /// <summary>
        /// dynamic lets one helper tick both radio buttons and check boxes, since Control has no
        /// Checked.
        /// </summary>
        private void Check(string box) => ((dynamic)HomeScreenTests.Field<Control>(form, box)).Checked = true;

        /// <summary>With the QVDs selected, clicks a page's button; every job ends on the success's message, after a failed file too.</summary>
        private List<string> Click(string handler, params string[] qvds)
        {
            // The handlers read this static list, so it is replaced before every click.
            HomeScreen.sourceQvds = qvds.Select(path => new TreeFileSelectedObject { qvdFileName = Path.GetFileName(path), qvdPath = path }).ToList();
            return HomeScreenTests.RunJob(form, handler, shown => shown.Last() == ok[0], running);
        }

        private void TickInTreeWhileRunning() => HomeScreenTests.TickInTree(form, regions);

        /// <summary>With a file as the destination folder, the job shows why it failed and closes its progress window.</summary>
        private void ClickFails(string handler, string destinationBox)
        {
            Type(destinationBox, sales);
            HomeScreen.sourceQvds = new List<TreeFileSelectedObject> { new TreeFileSelectedObject { qvdFileName = "Regions.qvd", qvdPath = regions } };
            bool closed = false;
            // The done check records whether the job disposed the progress window itself, before
            // RunJob's finally disposes it anyway; Single then asks for exactly one message, and
            // that it is not the success.
            Assert.Single(HomeScreenTests.RunJob(form, handler, shown => closed = HomeScreen.progressBarForm.IsDisposed), shown => shown != ok[0]);
            Assert.True(closed);
        }

        private static List<string[]> SheetRows(ExcelWorksheet ws)
        {
            // Reads every cell up to the used range as invariant text, with null as "", e.g.
            // Regions gives three rows of two cells.
            return Enumerable.Range(1, ws.Dimension.End.Row).Select(r => Enumerable.Range(1, ws.Dimension.End.Column)
                .Select(c => Convert.ToString(ws.Cells[r, c].Value, CultureInfo.InvariantCulture) ?? "").ToArray()).ToList();
        }

        [Fact]
        public void DelimitedFile_Convert_WritesEveryQvdWithTheTypedDelimiter()
        {
            // Nothing in the data contains ";" except "b;c", so only those fields should be
            // quoted.
            Type("label_delimitedFile_qvdConversionDestination", dir, "textBox_delimitedFile_qvdConversionDelimiter", ";", "textBox_delimitedFile_qvdConversionExtension", "txt");
            running = TickInTreeWhileRunning;

            Assert.Equal(ok, Click("button_convertQvdToDelimited_Click", sales, regions));
            running = null;

            // The output folder takes the typed extension in upper case: "txt" gives TXT, and the
            // default in the next test gives CSV.
            string folder = Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER, "TXT");
            // The comma is not quoted because ";" is the delimiter, quotes are doubled inside a
            // quoted field, null becomes empty, and the quoted line break splits row 7 across two
            // lines read back.
            Assert.Equal(new[] { "ID;Item, Name", "1;pen {x}", "2;\"b;c\"", "3;", "4;Smith, John", "5;\"say \"\"hi\"\" twice\"", "6;Müller & Söhne", "7;\"two", "lines\"" },
                File.ReadAllLines(Path.Combine(folder, "Sales.txt")));
            Assert.Equal(new[] { "Code;Region", "N;North", "S;South" }, File.ReadAllLines(Path.Combine(folder, "Regions.txt")));

            ClickFails("button_convertQvdToDelimited_Click", "label_delimitedFile_qvdConversionDestination");
        }

        [Fact]
        public void DelimitedFile_AppendAddsRowsAndOverwriteReplacesThem()
        {
            // With no delimiter or extension typed, the page's defaults give commas and a CSV
            // folder.
            string file = Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER, "CSV", "Regions.csv");
            Type("label_delimitedFile_qvdConversionDestination", dir);
            Check("radioButton_delimitedFile_appendLoadFile");

            Assert.Equal(ok, Click("button_convertQvdToDelimited_Click", regions));
            Assert.Equal(ok, Click("button_convertQvdToDelimited_Click", regions));
            // Append adds only data rows: one header plus two runs of two rows gives five lines.
            Assert.Equal(new[] { "Code,Region", "N,North", "S,South", "N,North", "S,South" }, File.ReadAllLines(file));

            // The Excel page's choice must not decide this.
            Check("radioButton_msExcel_AppendLoadWorkBook");
            Check("radioButton_delimitedFile_truncateLoadFile");
            Assert.Equal(ok, Click("button_convertQvdToDelimited_Click", regions));
            Assert.Equal(new[] { "Code,Region", "N,North", "S,South" }, File.ReadAllLines(file));
        }

        [Fact]
        public void Excel_Convert_WritesWorkbookOfEveryQvdFromTheCsvJustWritten()
        {
            string folder = Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER, Constants.QVD_EXCEL_EXPORT_FOLDER);
            Directory.CreateDirectory(folder);
            // A CSV left behind by an earlier failed run must not be what the workbook is built from.
            File.WriteAllText(Path.Combine(folder, "Sales.csv"), "stale,data" + Environment.NewLine);
            Type("label_msExcel_destinationPath", dir);
            // A file ticked in the tree while the job runs changes nothing of what it converts.
            running = TickInTreeWhileRunning;

            Assert.Equal(ok, Click("button_msExcel_loadData_Click", sales, regions));
            running = null;

            // One cell each; a line break comes back from the workbook's XML as \n.
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "Sales.xlsx"))))
            {
                Assert.Equal("Sales", package.Workbook.Worksheets[1].Name);
                Assert.Equal(new[] { new[] { "ID", "Item, Name" }, new[] { "1", "pen {x}" }, new[] { "2", "b;c" }, new[] { "3", "" }, new[] { "4", "Smith, John" },
                    new[] { "5", "say \"hi\" twice" }, new[] { "6", "Müller & Söhne" }, new[] { "7", "two\nlines" } }, SheetRows(package.Workbook.Worksheets[1]));
                // Without alternate row formatting, the table has no stripes.
                Assert.False(package.Workbook.Worksheets[1].Tables[0].ShowRowStripes);
            }
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "Regions.xlsx"))))
            {
                Assert.Equal(new[] { new[] { "Code", "Region" }, new[] { "N", "North" }, new[] { "S", "South" } },
                    SheetRows(package.Workbook.Worksheets[1]));
            }
            // Sorted because GetFiles gives no order; the stale CSV and the CSVs written on the
            // way are gone.
            Assert.Equal(new[] { "Regions.xlsx", "Sales.xlsx" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));

            // Alternate row formatting gives the table its row stripes.
            Check("checkBox_msExcel_excelDestAlternateRowFormatting");
            // Overwrite is on from the constructor, so Regions.xlsx is rebuilt with the new
            // formatting.
            Assert.Equal(ok, Click("button_msExcel_loadData_Click", regions));
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "Regions.xlsx"))))
            {
                Assert.True(package.Workbook.Worksheets[1].Tables[0].ShowRowStripes);
            }
        }

        [Fact]
        public void Excel_AppendAddsASheetCutToExcelsLimit_OverwriteStartsANewWorkbook()
        {
            // 37 characters: Excel holds a sheet name of 31 at most.
            string name = "Quarterly_Regional_Sales_Summary_2024";
            // The table is named "Q", yet the sheet names below follow the file name.
            string qvd = QvdFile.Write(Path.Combine(dir, name + ".qvd"), "Q", new[] { "Code" }, new[] { "N" }, new[] { "S" });
            string workbook = Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER, Constants.QVD_EXCEL_EXPORT_FOLDER, name + ".xlsx");
            Type("label_msExcel_destinationPath", dir);
            Check("radioButton_msExcel_AppendLoadWorkBook");

            Assert.Equal(ok, Click("button_msExcel_loadData_Click", qvd));
            Assert.Equal(ok, Click("button_msExcel_loadData_Click", qvd));
            using (var package = new ExcelPackage(new FileInfo(workbook)))
            {
                Assert.Equal(2, package.Workbook.Worksheets.Count);
                // The first sheet keeps the first 31 of the name's 37 characters.
                Assert.Equal(name.Substring(0, 31), package.Workbook.Worksheets[1].Name);
                // The appended sheet is 20 characters, an underscore and ten digits: 20 + 1 + 10 =
                // 31, still within the limit.
                Assert.Matches("^" + name.Substring(0, 20) + "_[0-9]{10}$", package.Workbook.Worksheets[2].Name);
                // A header and the two rows N and S.
                Assert.Equal(3, SheetRows(package.Workbook.Worksheets[2]).Count);
            }

            Check("radioButton_msExcel_TruncateLoadWorkBook");
            Assert.Equal(ok, Click("button_msExcel_loadData_Click", qvd));
            using (var package = new ExcelPackage(new FileInfo(workbook)))
            {
                Assert.Equal(1, package.Workbook.Worksheets.Count);
            }

            ClickFails("button_msExcel_loadData_Click", "label_msExcel_destinationPath");
        }

        [Fact]
        public void Encryption_EncryptsWithTheStoredKey_DecryptsOnlyWithTheKeyTyped()
        {
            string key = Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING;
            string encryptDest = Path.Combine(dir, "enc"), decryptDest = Path.Combine(dir, "dec");
            // as choosing the destination does
            HomeScreenTests.Handler(form, "radioButtongroupBox_qvdEncryption_encrypt_CheckedChanged");
            Type("label_qvdEncryption_browseDest", encryptDest);
            running = TickInTreeWhileRunning;

            Assert.Equal(ok, Click("button_qvdEncryption_convert_Click", sales));
            running = null;
            // Single shows that Regions, ticked mid-job, was not encrypted; the search descends
            // because the nesting below the root folder is left to the job.
            string encrypted = Directory.GetFiles(Path.Combine(encryptDest, Constants.QVD_ROOT_ENCRYPTED_FOLDER), "*", SearchOption.AllDirectories).Single();
            Assert.Equal("Sales.qvd" + Constants.QVD_ENCRYPTION_EXTENSION, Path.GetFileName(encrypted));
            // A plain QVD carries its QvdTableHeader XML in readable text, so finding none shows
            // the content was transformed.
            Assert.DoesNotContain("QvdTableHeader", File.ReadAllText(encrypted));

            // The key typed on the page decrypts, not the one stored now, which stays stored; a wrong key writes nothing.
            string stored = NewKey();
            Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = stored;
            Check("radioButtongroupBox_qvdEncryption_decrypt");
            Type("label_qvdEncryption_browseDest", decryptDest, "textBox_qvdEncryption_conversionKey", NewKey());
            // Click waits for the closing success message, so [0] is the failure shown before it.
            Assert.StartsWith("Could not decrypt Sales.qvd.bcd: the key does not match", Click("button_qvdEncryption_convert_Click", encrypted)[0]);
            // GetFiles would throw on a missing folder, so the failed run still created
            // decryptDest but wrote nothing into it.
            Assert.Empty(Directory.GetFiles(decryptDest, "*", SearchOption.AllDirectories));

            Type("textBox_qvdEncryption_conversionKey", key);
            Assert.Equal(ok, Click("button_qvdEncryption_convert_Click", encrypted));
            string decrypted = Directory.GetFiles(decryptDest, "*", SearchOption.AllDirectories).Single();
            Assert.Equal("Sales.qvd", Path.GetFileName(decrypted));
            // A byte-for-byte match shows that decrypting undoes encrypting with the key from the
            // constructor.
            Assert.Equal(File.ReadAllBytes(sales), File.ReadAllBytes(decrypted));
            Assert.Equal(stored, Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING);
        }
    }
}
