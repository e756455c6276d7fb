/*
 * Tests that save tasks to .bict files, reopen them into a new HomeScreen, and run them through
 * the private MainAsync with console output captured. Each instance works in its own temp folder.
 * SaveTask writes a two-row People.qvd and a task file next to it, and command-line runs export
 * into the root export folder under that same folder. The constructor turns on command-line mode
 * and never turns it off.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>Saved task files and the command line's task runner (what Main runs behind the licence check).</summary>
    public class TaskAndCommandLineTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galsavo-tasks-" + Guid.NewGuid().ToString("N"));

        public TaskAndCommandLineTests()
        {
            Directory.CreateDirectory(dir);
            Constants.CMD_LINE_EXECUTION = true;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// MainAsync is invoked by reflection and waited on with GetAwaiter().GetResult(), so an
        /// exception from the task comes out unwrapped. The console is restored even when it
        /// throws.
        /// </summary>
        private static string RunMainAsync(params string[] args)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                MethodInfo mainAsync = typeof(HomeScreen).GetMethod("MainAsync", BindingFlags.NonPublic | BindingFlags.Static);
                ((Task)mainAsync.Invoke(null, new object[] { args })).GetAwaiter().GetResult();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private string SaveTask(string destination, object config)
        {
            // Every call overwrites the same People.qvd and people.bict; loadTask reads the first
            // task before the second call replaces it.
            string qvd = QvdFile.Write(Path.Combine(dir, "People.qvd"), "People", new[] { "ID", "Name" }, new[] { "1", "A" }, new[] { "2", "B" });
            var files = new List<TreeFileSelectedObject> { new TreeFileSelectedObject { qvdIndex = 1, qvdFileName = "People.qvd", qvdPath = qvd, qvdParentFolder = dir } };
            GalsaVoTask task = new GalsaVoTask(files, destination) { destinationConfig = config };
            string path = Path.Combine(dir, "people.bict");
            Assert.True(task.saveGalsaVoTask(path, task, false));
            return path;
        }

        [Fact]
        public void SavedTask_RunsFromTheCommandLineToItsOutputFile()
        {
            string task = SaveTask("Delimited File", new GenericDelimitedFileDestination(dir, "|", "csv", true));

            string output = RunMainAsync("--task", task);

            Assert.Contains("Task Run Successfully", output);
            // The output is written to the CSV subfolder of the root export folder, as a header
            // line followed by the two rows, each joined by the pipe delimiter.
            Assert.Equal(new[] { "ID|Name", "1|A", "2|B" }, File.ReadAllLines(Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER, "CSV", "People.csv")));
        }

        [Fact]
        public void CommandLine_HelpAndMissingTaskPaths()
        {
            string help = RunMainAsync("--help");
            Assert.Contains("Usage:", help);
            Assert.Contains("--task", help);

            // A path that is only whitespace is refused before any file is read.
            Assert.Contains("Please provide a valid task file path!", RunMainAsync("--task", " "));

            Assert.Contains("Could not run Task", RunMainAsync("--task", Path.Combine(dir, "missing.bict")));
            // A task file that doesn't exist fails before any export folder is created.
            Assert.False(Directory.Exists(Path.Combine(dir, Constants.QVD_ROOT_EXPORT_FOLDER)));
        }

        [Fact]
        public void SavedTask_ReopensIntoTheSameDestinationControls()
        {
            HomeScreen saved = HomeScreenTests.NewLayout();
            // An accented folder name comes back as typed.
            string destination = Path.Combine(dir, "Exportés");
            HomeScreenTests.Field<Label>(saved, "label_delimitedFile_qvdConversionDestination").Text = destination;
            HomeScreenTests.Field<TextBox>(saved, "textBox_delimitedFile_qvdConversionDelimiter").Text = ";";
            HomeScreenTests.Field<TextBox>(saved, "textBox_delimitedFile_qvdConversionExtension").Text = "txt";
            // Both destinations are set to Append, so the reopened window's default of Overwrite
            // would show if the flag were lost.
            HomeScreenTests.Field<RadioButton>(saved, "radioButton_delimitedFile_appendLoadFile").Checked = true;
            HomeScreenTests.Field<RadioButton>(saved, "radioButton_msExcel_AppendLoadWorkBook").Checked = true;
            MethodInfo generate = typeof(HomeScreen).GetMethod("GenerateDestinationConfigurationObject", BindingFlags.NonPublic | BindingFlags.Instance);
            // The destination key chooses which page's controls are read into the config that gets
            // saved.
            GalsaVoTask task = new GalsaVoTask().loadTask(SaveTask("Delimited File", generate.Invoke(saved, new object[] { "delimited_file" })));
            GalsaVoTask excelTask = new GalsaVoTask().loadTask(SaveTask("Microsoft Excel", generate.Invoke(saved, new object[] { "microsoft_excel" })));
            // An empty delimiter is refused with a message box (in command-line mode too): the Save Task handlers save nothing.
            HomeScreenTests.Field<TextBox>(saved, "textBox_delimitedFile_qvdConversionDelimiter").Text = "";
            string refusal = null;
            Action answered = HomeScreenTests.Answer<Form>(box => refusal = box.Text);
            // The box is answered first, then null comes back instead of a config.
            object refused = generate.Invoke(saved, new object[] { "delimited_file" });
            answered();
            Assert.Null(refused);
            Assert.Equal("Attention Required", refusal);

            // The new window starts on Overwrite; the reopened Append tasks must check Append.
            HomeScreen reopened = HomeScreenTests.NewLayout();
            // The config is passed back as its ToString text, the same form the page's loader
            // takes.
            Assert.True(reopened.SetDestinationConfigurationObject(task.destinationTab, task.destinationConfig.ToString()));
            Assert.True(reopened.SetDestinationConfigurationObject(excelTask.destinationTab, excelTask.destinationConfig.ToString()));

            Assert.Equal(destination, HomeScreenTests.Field<Label>(reopened, "label_delimitedFile_qvdConversionDestination").Text);
            Assert.Equal(";", HomeScreenTests.Field<TextBox>(reopened, "textBox_delimitedFile_qvdConversionDelimiter").Text);
            Assert.Equal("txt", HomeScreenTests.Field<TextBox>(reopened, "textBox_delimitedFile_qvdConversionExtension").Text);
            Assert.True(HomeScreenTests.Field<RadioButton>(reopened, "radioButton_delimitedFile_appendLoadFile").Checked);
            Assert.True(HomeScreenTests.Field<RadioButton>(reopened, "radioButton_msExcel_AppendLoadWorkBook").Checked);
            // Excel's Convert reads this flag: false adds a sheet to the workbook.
            Assert.False(Constants.MSEXCEL_FILE_DESTINATION_OBJECT.truncate_destination);
            Assert.Equal("People.qvd", task.treeFileSelectedObjects[0].qvdFileName);
            // A file that cannot be written is reported as not saved.
            Assert.False(task.saveGalsaVoTask(Path.Combine(dir, "missing", "people.bict"), task, false));
        }
    }
}
