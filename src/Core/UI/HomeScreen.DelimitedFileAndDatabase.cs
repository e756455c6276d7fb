/*
 * Converts selected QVD files into delimited text files, and loads selected QVDs into SQL tables
 * through a QVD-to-SQL column mapping. Button handlers on the UI thread check the input and then
 * hand the work to a Task. The background methods report progress through the shared
 * progressBarForm, or to the console when Constants.CMD_LINE_EXECUTION is set. A database load
 * runs in this order: require a connection and a selection, build the mapping if it is absent,
 * offer to save the task, optionally pre-validate data types, set up the ETL config table, then
 * load each mapped table. State is shared through static Constants members and static form fields
 * such as sourceQvds, progressBarForm and waitScreen, which the static task methods read directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.DataClasses;
using System.Threading.Tasks;
using BIConnectorUpdater;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalsaVo.Core.DataRepository;
using System.Threading;
using GalsaVo.Properties;

namespace GalsaVo.Core.UI
{
    public partial class HomeScreen : Form, InterfaceBIConnectorUpdatable
    {
        /// <summary>
        /// Returns every "Table" element found at any depth of the XML file. The sequence is
        /// deferred, so the Count() call and each later enumeration by the caller walk the loaded
        /// tree again. XElement.Load throws if the file is missing or is not well-formed XML.
        /// </summary>
        private static IEnumerable<XElement> readConfigFile(String xmlConfigFile)
        {
            Console.WriteLine("Processing ConfigFile.");

            var doc = XElement.Load(xmlConfigFile);
            var rootele = doc.Descendants("root").Select(x => (string)x.Attribute("schema"));
            var ele = doc.Descendants("Table").Select(x => x);
            Console.WriteLine("Table count :" + ele.Count());
            return ele;
        }

        #region Settings Tab Event Handlers

        /// <summary>
        /// onOffButtons flips the four buttons on each call, so these two calls end with the
        /// buttons in the state they started in.
        /// </summary>
        private void btn_settings_connect_ClickAsync(object sender, EventArgs e)
        {
            onOffButtons();
            onOffButtons();
        }

        private void button_qvdSourceFolderSelection_Click(object sender, EventArgs e)
        {
            // File and folder dialogs need a single-threaded apartment, and SetApartmentState must
            // be called before Start. That is why a fresh STA thread is created here instead of
            // using a pool thread.
            Thread thd = new Thread(this.selectPathFile);
            thd.SetApartmentState(ApartmentState.STA);
            thd.Start();
        }

        public void selectPathFile()
        {
        }

        private void button_createAppConfig_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the config file and parses it with JToken.Parse, which accepts any JSON value. It
        /// then re-serializes the value indented for the text box. A missing file or invalid JSON
        /// throws, and there is no catch here, so the caller receives the exception.
        /// </summary>
        private void configJsonFileFill()
        {
            String filePath = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.PBI_CONFIG_FILE_NAME);
            var fileJson = File.ReadAllText(filePath);
            dynamic parsedJson = JToken.Parse(fileJson);
            string configData = parsedJson.ToString(Newtonsoft.Json.Formatting.Indented);
            textbox_jsonConfiguration.Text = configData;
        }

        /// <summary>
        /// Meant to run on a non-UI STA thread. The label write is therefore marshalled back
        /// through Invoke, which needs the form's handle to exist. If the dialog is cancelled, the
        /// label keeps its current text.
        /// </summary>
        public void selectFile()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = Directory.GetCurrentDirectory();
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                Invoke((MethodInvoker)(() => label_delimitedFile_qvdConversionDestination.Text = fileDialog.FileName));
            }
        }
        #endregion Settings Tab Event Handlers
        private void button9_Click(object sender, EventArgs e)
        {
        }
        #region Delmited File Conversion Tab Events

        private void button_convertQvdToDelimited_Click(object sender, EventArgs e)
        {
            try
            {
                // The splash form is created only in GUI mode. The static conversion code writes
                // to this shared field, and in command-line mode it prints to the console instead.
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm = new CommandLineSplash();
                    progressBarForm.StartPosition = FormStartPosition.CenterScreen;
                    progressBarForm.Show();
                }
                // Conversion runs on a task so the UI thread stays free to repaint the progress
                // form shown above. It takes a copy of the selection as it is now, so ticks in the
                // tree meanwhile leave it alone.
                List<TreeFileSelectedObject> selectedQvds = sourceQvds?.ToList();
                // Exceptions thrown inside the task are caught by convertQvdToDelimited itself.
                // This outer catch only sees failures raised while the form is being set up.
                var progressTask = new Task(() => convertQvdToDelimited(selectedQvds));
                progressTask.Start();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }
        #endregion Delmited File Conversion Tab Events

        /// <summary>
        /// Runs on the worker task. It validates the inputs, records the destination settings, and
        /// then converts every file synchronously on this thread. Each validation failure shows a
        /// message and returns without converting anything.
        /// </summary>
        public void convertQvdToDelimited(List<TreeFileSelectedObject> selectedQvds)
        {
            try
            {
                if (checkDelimitedFileConversionInput())
                {
                    GenericDelimitedFileDestination genericDelimitedFileDestination = new GenericDelimitedFileDestination(label_delimitedFile_qvdConversionDestination.Text,
                                                                                                                            textBox_delimitedFile_qvdConversionDelimiter.Text,
                                                                                                                            textBox_delimitedFile_qvdConversionExtension.Text,
                                                                                                                            radioButton_delimitedFile_truncateLoadFile.Checked);
                    // Publishes the destination settings in a static slot. This method does not
                    // read the value back; it passes the raw strings on directly.
                    Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT = genericDelimitedFileDestination;
                    convertToDelimitedFileTask(label_delimitedFile_qvdConversionDestination.Text,
                                            textBox_delimitedFile_qvdConversionDelimiter.Text,
                                            textBox_delimitedFile_qvdConversionExtension.Text, selectedQvds);
                    // Reached only after every file has been processed; any exception skips this
                    // message.
                    Logger.DisplayLogInfo("Conversion Successful.");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    // The progress form is closed only on failure. After a successful run it stays
                    // open and shows "Done.".
                    progressBarForm.Close();
                }
            }
        }

        /// <summary>
        /// Stops at the first failing check and shows its message. The checks run in this order:
        /// source selection, destination, delimiter, extension. Only an exact empty string counts
        /// as missing, so a delimiter made of spaces passes.
        /// </summary>
        public bool checkDelimitedFileConversionInput()
        {
            if (checkIfSourceQvdsSelected())
            {
                Logger.DisplayLogInfo("Please Select a source QVD", "Oops!");
                return false;
            }
            else if (label_delimitedFile_qvdConversionDestination.Text == "" || label_delimitedFile_qvdConversionDestination.Text == "No file selected")
            {
                Logger.DisplayLogInfo("No file selected, Please select a valid file");
                return false;
            }
            else if (textBox_delimitedFile_qvdConversionDelimiter.Text == "")
            {
                Logger.DisplayLogInfo("Please select a valid delimiter");
                return false;
            }
            else if (textBox_delimitedFile_qvdConversionExtension.Text == "")
            {
                Logger.DisplayLogInfo("Please select a valid extension");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when nothing is selected, so callers read true as "selection missing". For
        /// example, a null list gives true, and a list of 3 items gives false.
        /// </summary>
        private bool checkIfSourceQvdsSelected()
        {
            return (sourceQvds != null && sourceQvds.Count != 0) ? false : true;
        }

        private static void convertToDelimitedFileTask(String destPath, String delimiter, String extension, List<TreeFileSelectedObject> selectedQvds)
        {
            // Output goes to destPath/QVD_ROOT_EXPORT_FOLDER/EXTENSION. For example, an extension
            // of " csv " gives a sub-folder named "CSV", because it is upper-cased and then
            // trimmed.
            String TopLevelExportPath = Path.Combine(destPath, Constants.QVD_ROOT_EXPORT_FOLDER);
            if (!Directory.Exists(TopLevelExportPath))
            {
                Directory.CreateDirectory(TopLevelExportPath);
            }

            String conversionSubFolderPath = Path.Combine(TopLevelExportPath, extension.ToUpper().Trim());
            if (!Directory.Exists(conversionSubFolderPath))
            {
                Directory.CreateDirectory(conversionSubFolderPath);
            }

            Logger.LogThis("INFO", string.Format("sourceQvds length: {0}", selectedQvds.Count));
            // These counters are floats, so the division below is not integer division.
            float totalFileConversionCompletionCount = 0; 
            float totalFileCount = 0; 
            float currentFileConversionPercent = 0;
               
            foreach (TreeFileSelectedObject qvdFile in selectedQvds)
            {
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.UpdateProgressCurrentFolder(qvdFile.qvdFileName + "..");
                }
                else
                {
                    Console.WriteLine(qvdFile.qvdFileName + "..");
                }

                // The total counts every selected file, including files that fail the extension
                // check. With 4 selected files and 1 invalid one, the progress tops out at 75 and
                // the label never reads "Completed.".
                totalFileCount = selectedQvds.Count();

                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.UpdateTotalFileCount((int)totalFileCount);

                }
                else
                {
                    Console.WriteLine((int)totalFileCount);

                }
                if (checkValidFileExtension(qvdFile.qvdPath))
                {
                    // The counter is raised before the file is converted, so the percentage shown
                    // describes the file about to be processed. With 3 files, the first one shows
                    // 33.33 before its conversion starts.
                    totalFileConversionCompletionCount++;

                    // The ratio is rounded to two decimals. For example, 2/3 gives 66.67.
                    currentFileConversionPercent = (float)Math.Round(((totalFileConversionCompletionCount / totalFileCount) * 100d), 2);

                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        progressBarForm.UpdateProgressBar(1, currentFileConversionPercent);
                        progressBarForm.UpdateProgressBarLabel(1, currentFileConversionPercent >= 100 ? "Completed." : (currentFileConversionPercent.ToString() + " %"));
                    }
                    else
                    {
                        Console.WriteLine(currentFileConversionPercent);
                        Console.WriteLine(currentFileConversionPercent >= 100 ? "Completed." : (currentFileConversionPercent.ToString() + " %"));

                    }
                    // An exception here ends the loop, and any remaining files are left
                    // unconverted. The caller's catch then logs the error and closes the progress
                    // form.
                    DatabaseLoader.convertQVDToDelimitedFileCsvHelper(qvdFile.qvdPath,
                                                                            delimiter,
                                                                            extension,
                                                                            conversionSubFolderPath);
                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        progressBarForm.setOverallCompletionStatus(totalFileConversionCompletionCount);
                    }
                    else
                    {
                        Console.WriteLine(totalFileConversionCompletionCount);

                    }
                }
            }
            if (!Constants.CMD_LINE_EXECUTION)
            {
                progressBarForm.UpdateProgressBarLabel(1, "Done.");
            }
            else
            {
                Console.WriteLine("Done.");

            }
        }

        private void button_saveJsonConfig_Click(object sender, EventArgs e)
        {
            // JObject.Parse throws on text that is not a JSON object, so an invalid edit never
            // reaches the file; the error is shown. The file is overwritten in compact form, and
            // configJsonFileFill re-indents it for display. The load then keeps the saved file.
            try
            {
                JObject jsonConfiguration = JObject.Parse(textbox_jsonConfiguration.Text);
                File.WriteAllText(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.PBI_CONFIG_FILE_NAME), JsonConvert.SerializeObject(jsonConfiguration));
                // Set only after the write succeeds, because a parse or IO failure jumps straight
                // to the catch.
                Constants.CURRENT_POWERBI_DATASET_MANUAL_CONFIG = true;
                Logger.DisplayLogInfo("Configuration file updated");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// All four buttons follow the current state of the login launcher button. They stay in
        /// step only while every change goes through this method.
        /// </summary>
        private void onOffButtons()
        {
            if (button_powerBILoginScreenLauncher.Enabled)
            {
                button_powerBILoginScreenLauncher.Enabled = false;
                button_msSQLServer_LoadQVDtoDB.Enabled = false;
                button_BackupPBIWorkspace.Enabled = false;
                button_createAppConfig.Enabled = false;
            }
            else
            {
                button_powerBILoginScreenLauncher.Enabled = true;
                button_msSQLServer_LoadQVDtoDB.Enabled = true;
                button_BackupPBIWorkspace.Enabled = true;
                button_createAppConfig.Enabled = true;
            }
        }

        private void tab2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void splitContainer3_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void textBox_dbConnString_TextChanged(object sender, EventArgs e)
        {
        }

        private void button_QVDSourceFolderSelect_Click(object sender, EventArgs e)
        {
            Thread thd = new Thread(this.selectQVDDBPathFile);
            // The folder dialog also needs an STA thread, for the same reason as the file picker
            // above.
            thd.SetApartmentState(ApartmentState.STA);
            thd.Start();
        }

        /// <summary>
        /// Opens a folder browser that starts in the process's working directory. Exceptions,
        /// including failures of the dialog itself, are logged rather than rethrown.
        /// </summary>
        public void selectQVDDBPathFile()
        {
            try
            {
                FolderBrowserDialog fileDialog = new FolderBrowserDialog();
                fileDialog.ShowNewFolderButton = true;
                fileDialog.SelectedPath = Directory.GetCurrentDirectory();

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    Invoke((MethodInvoker)(() => { }));
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        private void button_LoadQVDtoDB_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a connection nothing else runs. The selection check comes next, and each
                // failure returns early with a message.
                if (Constants.CURRENT_MSSQL_CONNECTION != null)
                {
                    if (checkIfSourceQvdsSelected())
                    {
                        Logger.DisplayLogInfo("Please Select a source QVD", "Oops!");
                        return;
                    }
                    // The mapping is built only when it is null or empty. Mappings already edited
                    // in this session are therefore kept and reused.
                    if (Constants.QVD_SQL_DATA_MAPPING == null || Constants.QVD_SQL_DATA_MAPPING.Count == 0)
                    {
                        Constants.QVD_SQL_DATA_MAPPING = ColumnControlMapping.loadQvdHeaderSQLMapping();
                    }
                    DialogResult dialogResult = MessageBox.Show("Do you wish to save this task before loading Data?", "Important Question", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.Yes)
                    {
                        // The save handler is called directly with null sender and event
                        // arguments.
                        saveTaskAsToolStripMenu_Click(null, null);
                    }
                    // When type enforcement is off, the data is scanned first. Any column that
                    // holds an unparseable value is switched to string before the load.
                    if (!Constants.EXTERNAL_CONFIG.MSSQL_ENFORCE_DATATYPE_CONVERSION)
                    {
                        PreProcessDataTypes();
                    }
                    // The load starts only when setup of the ETL config table reports success. A
                    // false result ends the handler with no further message here.
                    if (DatabaseLoader.SetupETLConfigTable())
                    {
                        LoadDatatoSQLDatabase();
                    }
                }
                else
                {
                    Logger.DisplayLogInfo("Please connect to a destination server.", "Oops!");
                    return;
                }

            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Blocks the calling thread until validation finishes. Meanwhile the wait screen runs its
        /// own modal loop on a separate task.
        /// </summary>
        private void PreProcessDataTypes()
        {
            try
            {
                var preProcessTask = new Task(preProcessDataTypesTask);
                var showScreen = new Task(showWaitScreen);
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    showScreen.Start();
                }
                // preProcessTask has not been started yet, so this Wait runs its full 2000 ms and
                // then returns false. That gives showScreen's task time to assign waitScreen,
                // which the validation task calls.
                preProcessTask.Wait(2000);
                preProcessTask.Start();
                Task.WaitAll(preProcessTask);
                // Polls the flag that preProcessDataTypesTask sets at its end. The flag lives on
                // the wait screen rather than on the task.
                while (!waitScreen.getCompletionStatus())
                {
                    Thread.Sleep(100);
                }
                if (waitScreen != null)
                {
                    // The final "Validation Complete" text stays on screen for 2 seconds.
                    // SafeClose runs only if the popup's window handle exists.
                    Thread.Sleep(2000);
                    if (waitScreen.IsHandleCreated) waitScreen.SafeClose();
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        private void showWaitScreen()
        {
            // The field is assigned so other threads can reach the popup. ShowDialog blocks this
            // task's thread until the popup closes, and the using block then disposes it.
            using (waitScreen = new WaitScreenPopup("Validating Data.. Please Wait..", 2))
            {
                waitScreen.StartPosition = FormStartPosition.CenterScreen;
                waitScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                waitScreen.ShowDialog();
            }
        }

        /// <summary>
        /// Streams each mapped QVD in batches of LIM_BATCH_DATA_PUSH_SIZE records and passes the
        /// cumulative percentage to each batch. With 2500 records and a batch size of 1000, the
        /// batches report 40, 80 and 100. A QVD with no records never reaches the division.
        /// </summary>
        private static void preProcessDataTypesTask()
        {
            // One list is reused for every batch and every table; it is cleared after each call.
            List<string[]> qvdValues = new List<string[]>();
            
            foreach (SQLTable qvdFileSQLMapping in Constants.QVD_SQL_DATA_MAPPING)
            {
                long process_count = 0;
                decimal process_status = 0;
                QVDPreProcessor qvdPreProcessor = new QVDPreProcessor();
                qvdPreProcessor.RetrieveQvdData(qvdFileSQLMapping.sourceQVDPath);
                while (qvdPreProcessor.hasRecord())
                {
                    String[] qvdRecord = qvdPreProcessor.getRecord();
                    qvdValues.Add(qvdRecord);
                    if (qvdValues.Count >= Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE)
                    {
                        process_count = process_count + qvdValues.Count;
                        process_status = ((decimal)process_count * 100) / qvdPreProcessor.getNoOfRecords();

                        preProcessDataTypesByBatch(qvdFileSQLMapping, qvdValues, process_status);
                        qvdValues.Clear();
                    }
                }
                // Sends the last partial batch. In the 2500/1000 example, this is the remaining
                // 500 rows.
                if (qvdValues.Count > 0)
                {
                    process_count = process_count + qvdValues.Count;
                    process_status = ((decimal)process_count * 100) / qvdPreProcessor.getNoOfRecords();
                    preProcessDataTypesByBatch(qvdFileSQLMapping, qvdValues, process_status);
                    qvdValues.Clear();
                }
                // The preprocessor is reset before the next table, because a new instance is
                // created per table anyway.
                qvdPreProcessor.resetQVDPreProcessor();
            }
            // Setting the completion flag releases the polling loop in PreProcessDataTypes.
            waitScreen.UpdateProgressText("Validation Complete. Starting Load..");
            waitScreen.setCompletionStatus(true);
        }

        /// <summary>
        /// For each column, scans the batch rows in order. The first value that fails to parse
        /// switches that column's DATA_TYPE to string and stops the scan for that column. Later
        /// rows and batches then fall into the default case, so a downgraded column is never
        /// checked again. Row fields are read by column index, so each record must line up with
        /// table.columns. For example, an Int32 column holding "12" and then "x" becomes string at
        /// "x".
        /// </summary>
        private static void preProcessDataTypesByBatch(SQLTable table, List<string[]> qvdValues, decimal process_status)
        {        
            
                for (int colInd = 0; colInd < table.columns.Count; colInd++)
                {
                    bool parsingCompleted = false;
                    foreach (string[] row in qvdValues)
                    {
                        try
                        {
                            // If DATA_TYPE is null, this throws. The catch below logs the error
                            // and moves on to the next row.
                            switch (table.columns[colInd].DATA_TYPE.FullName)
                            {
                                case "System.Int32":
                                case "System.Int64":
                                case "System.Int16":
                                    // Int64 columns are parsed with long.TryParse, and Int16 and
                                    // Int32 columns with int.TryParse.
                                    if (!(table.columns[colInd].DATA_TYPE == typeof(long) ? long.TryParse(row[colInd], out long longResult) : int.TryParse(row[colInd], out int result)))
                                    {
                                        Logger.ConsoleLogInfo("Failed to parse '" + row[colInd] + "' into " + (table.columns[colInd].DATA_TYPE?.ToString()));
                                        table.columns[colInd].DATA_TYPE = typeof(string);
                                        parsingCompleted = true;
                                    }
                                    break;
                                case "System.Decimal":
                                case "System.Double":
                                    // Decimal and Double columns are both checked with
                                    // decimal.TryParse.
                                    if (!decimal.TryParse(row[colInd], out decimal decimalResult))
                                    {
                                        Logger.ConsoleLogInfo("Failed to parse '" + row[colInd] + "' into " + (table.columns[colInd].DATA_TYPE?.ToString()));
                                        table.columns[colInd].DATA_TYPE = typeof(string);
                                        parsingCompleted = true;
                                    }
                                    break;
                                case "System.DateTime":
                                    // DateTime.TryParse uses the current culture's formats, so the
                                    // same text can pass or fail depending on the machine.
                                    if (!DateTime.TryParse(row[colInd], out DateTime datetime))
                                    {
                                        Logger.ConsoleLogInfo("Failed to parse '" + row[colInd] + "' into " + (table.columns[colInd].DATA_TYPE?.ToString()));
                                        table.columns[colInd].DATA_TYPE = typeof(string);
                                        parsingCompleted = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.ConsoleLogError(e);
                        }
                        if (parsingCompleted) break;
                    }
                }
            
            // The percentage is rounded to two decimals and then truncated by the cast. For
            // example, 66.666 becomes 66.67, which becomes 66.
            waitScreen.UpdateProgressBar((int)Math.Round(process_status, 2));
            waitScreen.UpdateProgressText(String.Format("Validating {0}.. Please wait..", table.tableName));
        }

        

        /// <summary>
        /// Shows the splash in GUI mode and then starts the load on a task. It returns at once,
        /// without waiting for the load to finish.
        /// </summary>
        public void LoadDatatoSQLDatabase()
        {
            try
            {
                var progressTask = new Task(LoadDatatoSQLDatabaseTask);
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm = new CommandLineSplash();
                    progressBarForm.StartPosition = FormStartPosition.CenterScreen;
                    progressBarForm.Show();
                }
                progressTask.Start();
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }
        /// <summary>
        /// Returns the first mapping whose sourceQVDName matches the file name. The comparison is
        /// an ordinal, case-sensitive string equality. Returns null when nothing matches.
        /// </summary>
        private static SQLTable getSQLTableForQVDFile (TreeFileSelectedObject qvdFileSelected)
        {
            foreach (SQLTable qvdFileSQLMapping in Constants.QVD_SQL_DATA_MAPPING)
            {
                if (qvdFileSQLMapping.sourceQVDName == qvdFileSelected.qvdFileName) return qvdFileSQLMapping;
            }
            return null;
        }
        /// <summary>
        /// Reduces the global mapping to the selected files, in selection order, and replaces
        /// Constants.QVD_SQL_DATA_MAPPING with that list. Each table is then loaded, and a failure
        /// on one table does not stop the rest.
        /// </summary>
        private static void LoadDatatoSQLDatabaseTask()
        {
            progressBarForm?.UpdateProgressWindowTitle("Conversion / Data Load Progress");
            try
            {
                
                
                float totalFileConversionCompletionCount = 0f;
                // One timestamp and one GUID are shared by every table in this run and passed to
                // each load call.
                DateTime taskStarttimestamp = DateTime.Now, loadStartTimestamp, loadEndTimestamp, taskEndTimestamp, loadTimestamp = DateTime.Now;
                Guid loadGuid = Guid.NewGuid();
                List<SQLTable> mappedList = new List<SQLTable>();
                DatabaseLoader.checkETLConfigTable();
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.addConnectionDetails();
                }
                foreach (TreeFileSelectedObject qvdFileSelected in sourceQvds)
                {
                    // Files with no mapping are skipped without a message. A file selected twice
                    // is added twice and loaded twice.
                    if (Constants.QVD_SQL_DATA_MAPPING.Exists(item => item.sourceQVDName == qvdFileSelected.qvdFileName))
                    {
                        SQLTable sqlTable = getSQLTableForQVDFile(qvdFileSelected);
                        if (sqlTable != null)
                        {
                            mappedList.Add(sqlTable);
                        }
                    }
                    
                }

                // Mappings for files not selected are dropped here, so they are gone for any later
                // run until the mapping is rebuilt.
                Constants.QVD_SQL_DATA_MAPPING = mappedList;
                
                
                
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.UpdateTotalFileCount(Constants.QVD_SQL_DATA_MAPPING.Count);
                    progressBarForm.addProgressText("Load GUID : " + loadGuid + ".");
                    progressBarForm.addProgressText("Load Timestamp : " + loadTimestamp + ".");
                }
                else {
                    Console.WriteLine("QVD Count :" + Constants.QVD_SQL_DATA_MAPPING.Count);                
                    Console.WriteLine("Load GUID : " + loadGuid + ".");
                    Console.WriteLine("Load Timestamp : " + loadTimestamp + ".");

                }

                foreach (SQLTable table in Constants.QVD_SQL_DATA_MAPPING)
                {
                    
                        loadStartTimestamp = DateTime.Now;
                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        progressBarForm.UpdateProgressBarLabel(2, "Currently loading [" + table.tableName + "].");
                        progressBarForm.UpdateProgressBar(2, 0);
                        progressBarForm.UpdateProgressCurrentFolder(table.sourceQVDName);    
                    }
                    else
                    {

                    }

                    // Success and failure both advance the completion count, so overall progress
                    // reaches the total even when some tables fail.
                    if (DatabaseLoader.loadQVDtoPBIDBSource(table, loadTimestamp, loadGuid))
                    {
                        totalFileConversionCompletionCount = totalFileConversionCompletionCount + 1;
                        if (!Constants.CMD_LINE_EXECUTION)
                        {
                            progressBarForm.UpdateProgressStatus("\n Successfully loaded [" + table.tableName + "].");
                            progressBarForm.UpdateProgressBar(2, 100);
                            progressBarForm.UpdateProgressBarLabel(2, "Completed loading [" + table.tableName + "].");
                            
                            progressBarForm.setOverallCompletionStatus(totalFileConversionCompletionCount);
                        }
                    }
                    else
                    {
                        totalFileConversionCompletionCount = totalFileConversionCompletionCount + 1;
                        if (!Constants.CMD_LINE_EXECUTION)
                        {
                            progressBarForm.UpdateProgressStatus("\n Failed to load [" + table.tableName + "].");
                            progressBarForm.UpdateProgressBar(2, 100);
                            progressBarForm.UpdateProgressBarLabel(2, "Load Failed for [" + table.tableName + "].");
                            progressBarForm.setOverallCompletionStatus(totalFileConversionCompletionCount);
                        }
                    }
                    loadEndTimestamp = DateTime.Now;
                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        progressBarForm.addProgressText("Load ended at : " + loadEndTimestamp);
                        progressBarForm.addProgressText("Time taken to load [" + table.tableName + "] : " + (loadStartTimestamp - loadEndTimestamp).ToString(@"hh\:mm\:ss"));
                    }
                    else
                    {
                    }
                    
                }
                // Reached only when no exception escapes the loop. An exception instead goes to
                // the catch, which closes the form.
                taskEndTimestamp = DateTime.Now;
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.addProgressText("Task ended at : " + taskEndTimestamp);
                    progressBarForm.addProgressText("Total time taken : " + (taskStarttimestamp - taskEndTimestamp).ToString(@"hh\:mm\:ss"));
                    progressBarForm.UpdateProgressBarLabel(1, "Completed");
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.Close();
                }
            }
        }

        /// <summary>
        /// Clears every piece of selection state: dropped files, sourceQvds, the mappings held in
        /// Constants and in DatabaseMappingScreen, and the list box. It then refreshes the file
        /// tree. Because the mapping becomes null, the next database load rebuilds it.
        /// </summary>
        private void clearSourceQVDSelection()
        {
            if (Constants.LIST_OF_DRAG_AND_DROPPED_FILES != null)
                Constants.LIST_OF_DRAG_AND_DROPPED_FILES.Clear();
            sourceQvds.Clear();
            Constants.QVD_SQL_DATA_MAPPING = null;
            DatabaseMappingScreen.QVD_SQL_MAPPING = null;
            DatabaseMappingScreen.qvdHeaderControlMapping = null;
            listBox_mainScreen_sourceQvdList.Items.Clear();
            refreshFileSystem();
        }

        /// <summary>
        /// Switches the global option to append and converts TLD tables in the current mapping to
        /// APND. Tables with any other load type are left as they are. CheckedChanged is raised on
        /// uncheck as well as check.
        /// </summary>
        private void radioButton_AppendSQLTable_CheckedChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.SQL_OPTIONS_TRUNCATE_DEST = false;
            if (Constants.QVD_SQL_DATA_MAPPING != null)
            {
                foreach (SQLTable table in Constants.QVD_SQL_DATA_MAPPING)
                {
                    if (table.dataLoadType == SQLTable.ETLDataLoadType.TLD)
                        table.dataLoadType = SQLTable.ETLDataLoadType.APND;
                }
            }
        }

        /// <summary>
        /// The mirror of the append handler: sets truncate and converts APND tables to TLD, leaving
        /// other load types unchanged.
        /// </summary>
        private void radioButton_TruncateLoadSQLTable_CheckedChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.SQL_OPTIONS_TRUNCATE_DEST = true;
            if (Constants.QVD_SQL_DATA_MAPPING != null)
            {
                foreach (SQLTable table in Constants.QVD_SQL_DATA_MAPPING)
                {
                    if (table.dataLoadType == SQLTable.ETLDataLoadType.APND)
                        table.dataLoadType = SQLTable.ETLDataLoadType.TLD;
                }
            }
        }

        /// <summary>
        /// In POC mode, only the listed destinations are accepted. Any other choice resets the
        /// combo box to the first supported option. Setting SelectedIndex raises this event again,
        /// and the supported item then passes the check.
        /// </summary>
        private void comboBox_mainScreen_dataDestinationSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Constants.POC_MODE)
            {
                if (Constants.POC_SUPPORTED_DESTINATION_OPTIONS.ToList().Contains(comboBox_mainScreen_dataDestinationSelector.SelectedItem.ToString()))
                {
                    setDataDestination(comboBox_mainScreen_dataDestinationSelector.SelectedItem.ToString());
                }
                else
                {
                    Logger.DisplayLogInfo(Properties.Resources.POC_ERROR);
                    comboBox_mainScreen_dataDestinationSelector.SelectedIndex = Constants.DESTINATION_OPTIONS.ToList().IndexOf(Constants.POC_SUPPORTED_DESTINATION_OPTIONS[0]);
                    // The fallback passes the standardized form of the option, while the accepted
                    // path passes the combo box text as it is.
                    setDataDestination(LexicalFunctions.standardizeSourceAndLower(Constants.POC_SUPPORTED_DESTINATION_OPTIONS[0]));
                }
            }
            else
            {
                // Outside POC mode, any selected item is passed through unchanged.
                setDataDestination(comboBox_mainScreen_dataDestinationSelector.SelectedItem.ToString());
            }  
        }
    }
}
