/*
 * Sets up the main window, runs a saved task from the command line without showing the window, and
 * loads or saves task files from the menu. On load, a license check either opens the license
 * dialog or starts an update check. Default output paths, the QVD encryption key and the
 * destination lists are then filled in. A task file joins the two modes: saving builds a
 * destination object from the controls and stores it with the selected source QVDs. Loading or
 * running a task reads these back into the static `sourceQvds` list and the shared `Constants`
 * destination objects and `EXTERNAL_CONFIG` fields, which the conversion and load routines are
 * then called with or read.
 */
using GalsaVo.Core.Business;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.UI.Popups;
using BIConnectorUpdater;
using Google.Cloud.BigQuery.V2;
using LicenseSpring;
using Microsoft.Rest;
using Newtonsoft.Json;
using Mono.Options;
using Npgsql;
using Serilog;
using Syroot.Windows.IO;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GalsaVo.Core.UI
{
    public partial class HomeScreen : Form, InterfaceBIConnectorUpdatable
    {

        #region INITIALIZERS
        #region INITIALIZE VIEW SETTINGS

        /// <summary>
        /// Fills the window at startup. The license key goes through four branches: null, empty,
        /// rejected by `CheckLicenseKey`, or accepted. Only the accepted branch creates `updater`
        /// and starts the update check. The other three open `LicenseManager` with `ShowDialog`,
        /// which is modal, so the rest of this setup waits until that dialog closes.
        /// </summary>
        private void InitializeViewSettings()
        {
            // SET VERSION INFORMATION
            label_homescreen_versionInfo.Text = $"v{Constants.GALSAVO_CURRENT_PRODUCT_VERSION}";

            // check license
            LicenseDataManagement licenseDataManagement = LicenseDataManagement.getInstance();
            // Null is tested on its own first because the next branch reads `.Length`, which would
            // throw on a null key.
            if (Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY == null)
            {
                Logger.LogInfo("License Key is null");
                // The missing-key path logs locally and opens the license dialog with no message
                // box, unlike the rejected-key path below.
                LicenseManager licenseManagerVar = new LicenseManager();
                licenseManagerVar.ShowDialog();
            }
            else if(Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY.Length == 0)
            {
                Logger.LogInfo("License Key length is 0");
                LicenseManager licenseManagerVar = new LicenseManager();
                licenseManagerVar.ShowDialog();
            }
            else if(!licenseDataManagement.CheckLicenseKey(Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY))
            {
                string message = "Your license is invalid. Please add the license to keep using the application.";
                string title = "BI Connector License";

                // The rejected-key message goes through `SendLogData`, while the null and empty
                // cases only use `LogInfo`.
                Logger.SendLogData(message);

                // The rejected key is cleared in the shared config before the warning and the
                // dialog appear, so the in-memory key is null while the license manager runs.
                Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY = null;

                MessageBoxButtons buttons = MessageBoxButtons.OK;

                DialogResult result = MessageBox.Show(message, title, buttons,
                                                      MessageBoxIcon.Warning);

                // A second, separate dialog instance opens only after the user dismisses the
                // OK-only warning box.
                var manager = new LicenseManager();
                manager.ShowDialog();
            }
            else
            {
                // Passes this form, which implements `InterfaceBIConnectorUpdatable`, together
                // with the accepted key. The updater is stored in the form's `updater` field
                // before `DoUpdate` is called.
                updater = new BIConnectorUpdaterClass(this, Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY);
                updater.DoUpdate();
                Logger.SendLogData("Checking for Update");
            }

            // Centres the window on the screen.
            StartPosition = FormStartPosition.CenterScreen;

            // HIDE HELPER TABPAGE FOR TAB SELECTION
            tabControl_main.SendToBack();

            // SET INITIAL DESTINATION PATHS TO CURRENT DIRECTORY
            string defaultQvdDestinationPath = Directory.GetCurrentDirectory();
            // All four destination path fields start at the process's current working directory,
            // which can differ from the folder that holds the executable.
            label_delimitedFile_qvdConversionDestination.Text = defaultQvdDestinationPath;
            label_msExcel_destinationPath.Text = defaultQvdDestinationPath;
            textBox_googleBigQuery__file_path.Text = defaultQvdDestinationPath;
            label_qvdEncryption_browseDest.Text = defaultQvdDestinationPath;
            // Runs after the path fields are set, and either reuses the stored encryption key or
            // creates and saves a new one before showing it.
            setNewEncryptionKeyIfMissing();

            // `AddRange` appends to whatever the combo boxes already hold, so running this setup a
            // second time would list every option twice.
            comboBox_mainScreen_dataDestinationSelector.Items.AddRange(Constants.DESTINATION_OPTIONS);
            comboBox_msSqlServer_targetDatabaseType.Items.AddRange(Constants.SUPPORTED_DATABASE_TYPES);

            // INITIALIZE HIDDEN TAB CONTROLS
            TabPage tabToAdd = tabControl_main.TabPages[0];
            // A `TabPage` can belong to only one `TabControl`, so adding it to
            // `tabControl_display` also removes it from `tabControl_main`.
            tabControl_display.TabPages.Add(tabToAdd);

        }

        /// <summary>
        /// Keeps one encryption key across runs. A key is generated only when the stored string is
        /// null or empty. It is then Base64-encoded so it can be held as text, and written through
        /// `SettingsManager.Update` under the same setting name. In both cases the text box ends up
        /// showing the key in use.
        /// </summary>
        private void setNewEncryptionKeyIfMissing()
        {
            if (string.IsNullOrEmpty(Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING))
            {
                // `getNewEncryptionKey` returns bytes; `Convert.ToBase64String` turns them into a
                // string that the config field and the settings file can hold.
                Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = Convert.ToBase64String(EncryptionManager.getNewEncryptionKey());
                SettingsManager.Update("QVD_ENCRYPTION_PROVIDER_KEY_STRING",Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING);
            }

            textBox_qvdEncryption_conversionKey.Text = Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING;
        }

        /// <summary>
        /// Replaces the key in memory and in the text box only. Unlike
        /// `setNewEncryptionKeyIfMissing`, it does not call `SettingsManager.Update`, so the new
        /// key is not written to the settings.
        /// </summary>
        private void setNewEncryptionKey()
        {
            Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = Convert.ToBase64String(EncryptionManager.getNewEncryptionKey());
            textBox_qvdEncryption_conversionKey.Text = Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING;
        }
        #endregion
        #endregion

        #region CMD TASK HANDLERS
        /// <summary>
        /// Runs a saved task without the UI. The arguments are parsed with Mono.Options, and only
        /// the task option sets `mode`. With `mode` equal to "task", it loads the task file,
        /// replaces `sourceQvds` with the task's saved selections, and runs the task through
        /// `executeRespectiveCmdlineTask`. It then writes one success or failure line. When no task
        /// option is given, `mode` stays null and the usage text is printed instead.
        /// </summary>
        private static async Task MainAsync(string[] args)
        {

            string currentDirectory = Directory.GetCurrentDirectory();

            string taskFileName = string.Empty;
            List<string> qvdSourcePaths = new List<string>();

            bool show_help = false;

            Dictionary<string, string> operationParamSet_map = new Dictionary<string, string>() { };

            string mode = null;

            // The three aliases share one handler, and the trailing `=` makes a value required.
            // For example, `--bictask daily.bict` sets `taskFileName` to "daily.bict" and `mode`
            // to "task".
            var p = new OptionSet() {
            { "task|bictask|biconnectortask=", "Run the task created using BIConnector from command line or a scheduler (to automate processes).",
                v => {
                    taskFileName = $"{v}";
                    mode = "task";
                } }
            ,
            { "h|help", "Show Help",
                v => show_help = v != null },
        };

            try
            {
                // `Parse` returns the arguments it did not recognise. They are discarded here, so
                // stray words are ignored rather than reported.
                p.Parse(args);

            }
            catch (OptionException e)
            {                
                // A task option with no value following it raises `OptionException`. The error is
                // logged and the method returns before any task is loaded.
                Logger.LogThis("Error", e.Message);
                Console.WriteLine("Try `BIConnector.exe --help' for more information.");
                return;
            }

            try
            {
                qvdSourcePaths.Clear();

                // `mode` is set only by the task option's handler. With no such option it stays
                // null and falls to the default branch.
                switch (mode)
                {
                    case "task":
                        if (!LexicalFunctions.checkIfEmptyString(taskFileName))
                        {

                            //console app emulate
                            bool executeSuccessful = false;
                            try
                            {

                                // Loading Task Data from the task File
                                Constants.CURRENT_SELECTED_TASK_SOURCE_FILE = taskFileName;
                                // The new instance is used only to call `loadTask`. Its return
                                // value replaces it, and the loaded object is the one whose fields
                                // are read below.
                                GalsaVoTask taskObj = new GalsaVoTask();
                                taskObj = taskObj.loadTask(Constants.CURRENT_SELECTED_TASK_SOURCE_FILE);

                                // adding the tree Selection objects
                                sourceQvds=taskObj.treeFileSelectedObjects;

                                // scanning task file for destination and respective config and executing the task
                                executeSuccessful = executeRespectiveCmdlineTask(taskObj.destinationTab, taskObj.destinationConfig.ToString());

                            }
                            catch (Exception e)
                            {

                                // An exception while loading or running leaves `executeSuccessful`
                                // false, so the `finally` block reports failure.
                                Logger.LogError(e);
                            }
                            finally
                            {

                                // `finally` guarantees exactly one console line per run, whether
                                // the task returned or threw.
                                if (executeSuccessful)
                                {
                                    Logger.ConsoleLogInfo("Task Run Successfully");
                                }
                                else
                                {

                                    Logger.ConsoleLogInfo("Could not run Task");
                                }
                            }

                        }
                        else
                        {
                            // The early `return` ends the method with the same outcome as `break`
                            // followed by the final `return`, after printing the hint.
                            Logger.ConsoleLogInfo("Please provide a valid task file path!");
                            return;
                        }


                        break;
                    default:
                        // Concatenating a null string gives an empty one, so with no task option
                        // this prints "Mode ->" with nothing after it.
                        Console.WriteLine("Mode ->" + mode);

                        Logger.LogThis("INFO", "Usage : BIConnector -task \"<Task Filepath>\"");
                        Logger.LogError("ERROR - Incorrent Arguments passed.");
                        Console.WriteLine("ERROR - Incorrent Arguments passed.");
                        ShowHelp(p, "Main");
                        break;
                }
            }
            catch (OptionException e)
            {
                Logger.LogThis("ERROR", e.StackTrace);
                ShowHelp(p, $"-{mode}");
                Console.WriteLine("Try `BIConnector.exe --help' for more information.");
                return;
            }
            catch (Exception e)
            {
                // With `mode` null, `$"-{mode}"` becomes "-", so the help usage line reads "Usage:
                // BIConnector.exe - [OPTIONS]+".
                Console.WriteLine(e.Message + "\nTry `BIConnector.exe --help' for more information.");
                ShowHelp(p, $"-{mode}");
                Logger.LogThis("ERROR", e.StackTrace);

            }

            return;
        }

        /// <summary>
        /// Execute to run a task independently without the UI
        /// </summary>
        /// <param name="destinationTab">parse destination type</param>
        /// <param name="destinationConfig">destination specific config</param>
        /// <returns>is task successful </returns>
        private static bool executeRespectiveCmdlineTask(string destinationTab, string destinationConfig)
        {
            // `result` starts false and stays false for any case that does not set it. Any
            // exception thrown in the switch is also turned into false by the catch at the end.
            bool result = false;

            try
            {
                // The destination name is normalized before matching, so the case labels are
                // compared against the lowercase underscore forms.
                destinationTab = LexicalFunctions.standardizeSourceAndLower(destinationTab);
                switch (destinationTab)
                {
                    case "qvd_encryption":
                        Constants.ENCRYPTED_FILE_DESTINATION_OBJECT = JsonConvert.DeserializeObject<QVDEncryptionDestination>(destinationConfig);
                        // The key saved in the task replaces the shared encryption key for this
                        // run only; nothing here writes it back to the settings.
                        Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING = Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encryption_key;
                        QVDCryptoTask(Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.destination_path, sourceQvds);
                        // `result` becomes true once `QVDCryptoTask` returns. A failure only shows
                        // as false if it is thrown as an exception, which the catch below handles.
                        result = true;
                        break;
                    case "delimited_file":
                        Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT = JsonConvert.DeserializeObject<GenericDelimitedFileDestination>(destinationConfig);
                        convertToDelimitedFileTask(Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.destination_path, Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.delimiter, Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.file_extension, sourceQvds);
                        result = true;
                        break;
                    case "microsoft_excel":
                        Constants.MSEXCEL_FILE_DESTINATION_OBJECT = JsonConvert.DeserializeObject<MSExcelDestination>(destinationConfig);
                        convertQVDtoExcelTask(Constants.MSEXCEL_FILE_DESTINATION_OBJECT.destination_path, sourceQvds);
                        result = true;
                        break;
                    case "microsoft_sql_server":
                        // All three SQL destinations deserialize into `MSSQLServerDestination` and
                        // share `MSSQL_DESTINATION_OBJECT`. The connection string goes to the
                        // config field for that database, and `DATABASE_TYPE` records which one it
                        // is.
                        Constants.MSSQL_DESTINATION_OBJECT = JsonConvert.DeserializeObject<MSSQLServerDestination>(destinationConfig);
                        Constants.QVD_SQL_DATA_MAPPING = Constants.MSSQL_DESTINATION_OBJECT.qvd_sql_mapping;
                        Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING = Constants.MSSQL_DESTINATION_OBJECT.connection_string;
                        Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MSSQL";
                        Constants.EXTERNAL_CONFIG.MSSQL_ENFORCE_DATATYPE_CONVERSION = Constants.MSSQL_DESTINATION_OBJECT.enforceDataType;
                        // The schema comes from the first mapped table. This matches the save
                        // side, which writes one schema into every table. A null mapping throws
                        // `NullReferenceException` and an empty one throws
                        // `ArgumentOutOfRangeException`; both end in the catch and return false.
                        DataRepository.DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME = Constants.QVD_SQL_DATA_MAPPING[0].tableSchema;
                        // The load runs only if setting up the ETL config table succeeds. `result`
                        // reflects that setup step, not the load that follows.
                        result = DataRepository.DatabaseLoader.SetupETLConfigTable();
                        if (result) LoadDatatoSQLDatabaseTask();
                        break;
                    case "mysql_server":
                        Constants.MSSQL_DESTINATION_OBJECT = JsonConvert.DeserializeObject<MSSQLServerDestination>(destinationConfig);
                        Constants.QVD_SQL_DATA_MAPPING = Constants.MSSQL_DESTINATION_OBJECT.qvd_sql_mapping;
                        Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING = Constants.MSSQL_DESTINATION_OBJECT.connection_string;
                        Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MYSQL";
                        Constants.EXTERNAL_CONFIG.MSSQL_ENFORCE_DATATYPE_CONVERSION = Constants.MSSQL_DESTINATION_OBJECT.enforceDataType;
                        result = DataRepository.DatabaseLoader.SetupETLConfigTable();
                        if (result) LoadDatatoSQLDatabaseTask();
                        break;
                    case "postgresql_server":
                        Constants.MSSQL_DESTINATION_OBJECT = JsonConvert.DeserializeObject<MSSQLServerDestination>(destinationConfig);
                        Constants.QVD_SQL_DATA_MAPPING = Constants.MSSQL_DESTINATION_OBJECT.qvd_sql_mapping;
                        Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING = Constants.MSSQL_DESTINATION_OBJECT.connection_string;
                        Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "POSTGRESQL";
                        Constants.EXTERNAL_CONFIG.MSSQL_ENFORCE_DATATYPE_CONVERSION = Constants.MSSQL_DESTINATION_OBJECT.enforceDataType;
                        DataRepository.DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME = Constants.QVD_SQL_DATA_MAPPING[0].tableSchema;
                        result = DataRepository.DatabaseLoader.SetupETLConfigTable();
                        if (result) LoadDatatoSQLDatabaseTask();
                        break;
                    case "microsoft_powerbi_service":
                        // Tenant, app id, secret, dataset, workspace and reload settings from the
                        // task are copied into the shared config before the upload is started.
                        Constants.POWERBI_DESTINATION_OBJECT = JsonConvert.DeserializeObject<MSPowerBIServiceDestination>(destinationConfig);
                        Constants.EXTERNAL_CONFIG.TENANT_ID = Constants.POWERBI_DESTINATION_OBJECT.tenant_id;
                        Constants.EXTERNAL_CONFIG.AZURE_APP_SECRET = Constants.POWERBI_DESTINATION_OBJECT.client_secret;
                        Constants.EXTERNAL_CONFIG.AZURE_APP_ID = Constants.POWERBI_DESTINATION_OBJECT.client_id;
                        Constants.EXTERNAL_CONFIG.PBI_DATASET_NAME = Constants.POWERBI_DESTINATION_OBJECT.dataset_name;
                        Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID = Constants.POWERBI_DESTINATION_OBJECT.current_workspace_id;
                        Constants.EXTERNAL_CONFIG.RELOAD_EXISTING_DATASET = Constants.POWERBI_DESTINATION_OBJECT.reload_existing_dataset;
                        Constants.EXTERNAL_CONFIG.POWERBI_ENFORCE_DATATYPE_CONVERSION = Constants.POWERBI_DESTINATION_OBJECT.enforceDataType;
                        // Result blocks this thread until the upload ends and gives its outcome. A
                        // failure inside the task arrives as an AggregateException, which the catch
                        // below turns into a false result.
                        result = loadtoPowerBIServiceCmd().Result;
                        break;
                    case "google_bigquery":
                        result = true;
                        break;
                    case "salesforce":
                        break;
                    case "salesforce_marketing_cloud":
                        break;
                    case "looker":
                        result = true;
                        break;
                    case "email/sms_client":
                        break;
                    case "netsuite":
                        break;
                    case "snowflake":
                        break;
                    case "apache_spark":
                        break;
                    case "microsoft_azure":
                        break;
                    case "google_cloud_platform":
                        break;
                    case "amazon_web_services":
                        break;
                    case "amazon_redshift":
                        break;
                    case "mongo_db":
                        break;
                    case "oracle":
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e)
            {
                // Logs the exception and reports failure, so the caller prints "Could not run
                // Task".
                Logger.LogError(e);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Prints usage text with `context` placed after the executable name. For example, "Main"
        /// gives "Usage: BIConnector.exe Main [OPTIONS]+", followed by each option's aliases and
        /// description written by `WriteOptionDescriptions`.
        /// </summary>
        private static void ShowHelp(OptionSet p, string context)
        {
            Console.WriteLine($"Usage: BIConnector.exe {context} [OPTIONS]+");
            Console.WriteLine("Here is the list of available options and their values");
            Console.WriteLine();

            Console.WriteLine("Options:");
            p.WriteOptionDescriptions(Console.Out);

        }

        /// <summary>
        /// Adds QVD entries to the static `sourceQvds` list. A path that is a folder adds its own
        /// files (`GetFiles` does not look in subfolders) whose extension passes the check. Any
        /// other path is checked only for its extension. Duplicates are dropped by exact string
        /// match: files found in a folder are compared and stored as full paths, while a file named
        /// directly is kept as written.
        /// </summary>
        private static void addQvdsToList(List<string> files)
        {
            try
            {
                List<string> allFileNames = new List<string>();
                foreach (string filePath in files)
                {
                    if (System.IO.Directory.Exists(filePath))
                    {
                        foreach (string file in System.IO.Directory.GetFiles(filePath))
                        {
                            if (checkValidFileExtension(file))
                            {
                                if (!allFileNames.Contains(Path.GetFullPath(file)))
                                {
                                    allFileNames.Add(Path.GetFullPath(file));
                                }
                            }
                        }
                    }
                    else
                    {

                        if (checkValidFileExtension(filePath))
                        {
                            if (!allFileNames.Contains(filePath))
                            {
                                allFileNames.Add(filePath);
                            }
                        }


                    }
                }

                // Entries are appended only after every path has been scanned, so an exception
                // during the scan adds nothing to `sourceQvds`.
                foreach (var file in allFileNames)
                {
                    TreeFileSelectedObject fileObject = new TreeFileSelectedObject();
                    // Numbering continues from the current list. With two entries already present,
                    // new files get indexes 3, 4, and so on.
                    fileObject.qvdIndex = (sourceQvds.Count + 1);
                    fileObject.qvdFileName = Path.GetFileName(file);
                    fileObject.qvdPath = file;
                    sourceQvds.Add(fileObject);
                }
            }
            catch (Exception e)
            {

                // Any failure during the scan or the append is logged with this message instead of
                // being raised to the caller.
                Logger.LogError(e, "Invalid file provided.");
            }
        }
        /// <summary>
        /// Lowercases the path and tests its final characters, so "Sales.QVD" matches. No dot is
        /// required before "qvd", and the encrypted extension from `Constants` is accepted as well.
        /// </summary>
        private static bool checkValidFileExtension(string file)
        {
            return (file.ToLower().EndsWith("qvd")) || (file.ToLower().EndsWith(Constants.QVD_ENCRYPTION_EXTENSION));

        }
        #endregion

        #region HANDLE TASK SELECTION AND SAVING
        //EVENT HANDLERS
        private void loadTaskToolStripMenu_Click(object sender, EventArgs e)
        {
            // Browse And Open File Dialogs
            OpenFileDialog openFileDialogVar = new OpenFileDialog();

            // Opens in the same Tasks folder under the settings directory that the save handler
            // writes to.
            openFileDialogVar.InitialDirectory = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, "Tasks");

            openFileDialogVar.Title = "Browse BIConnector Task Files";

            openFileDialogVar.CheckFileExists = true;

            openFileDialogVar.CheckPathExists = true;

            openFileDialogVar.DefaultExt = "bict";

            openFileDialogVar.Filter = "BI Connector Task Files (*.bict)|*.*";

            openFileDialogVar.FilterIndex = 2;

            openFileDialogVar.RestoreDirectory = true;

            openFileDialogVar.ReadOnlyChecked = true;

            openFileDialogVar.ShowReadOnly = true;

            // If the dialog is cancelled, nothing is loaded and no message is shown.
            if (openFileDialogVar.ShowDialog() == DialogResult.OK)
            {
                // `result` stays false if any step throws, so the `finally` block shows the
                // failure message.
                bool result = false;
                try
                {
                    // Loading Task Data from the task File
                    Constants.CURRENT_SELECTED_TASK_SOURCE_FILE = openFileDialogVar.FileName;
                    GalsaVoTask taskObj = new GalsaVoTask();
                    taskObj = taskObj.loadTask(Constants.CURRENT_SELECTED_TASK_SOURCE_FILE);

                    // scanning task file for destination and respective config
                    setDataDestination(taskObj.destinationTab);

                    // adding the tree Selection objects
                    sourceQvds = taskObj.treeFileSelectedObjects;

                    //select Destination
                    comboBox_mainScreen_dataDestinationSelector.SelectedItem = taskObj.destinationTab;

                    // The list view is rebuilt from the loaded selections. Each row holds the
                    // index with a dot (3 gives "3."), the file name and the formatted size, and
                    // the full path is shown as the tooltip.
                    listBox_mainScreen_sourceQvdList.Items.Clear();
                    foreach (TreeFileSelectedObject qvd in sourceQvds)
                    {
                        string[] fileColumns = { qvd.qvdIndex + ".", qvd.qvdFileName, getFileSize(qvd.fileSize) };
                        ListViewItem qvdListItem = new ListViewItem(fileColumns);
                        qvdListItem.ToolTipText = qvd.qvdPath;
                        listBox_mainScreen_sourceQvdList.Items.Add(qvdListItem);
                    }
                    label_mspowerBiService_currentWorkspace.Text = "Current Workspace : " + Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_NAME;
                    // setting loaded task's data
                    result = SetDestinationConfigurationObject(taskObj.destinationTab, taskObj.destinationConfig.ToString());

                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
                finally
                {
                    if (result)
                    {
                        // These messages use `DisplayLogInfo`, while the save handler reports
                        // through `LogInfo`.
                        Logger.DisplayLogInfo("Task Loaded Successfully");
                    }
                    else
                    {
                        Logger.DisplayLogInfo("Could not load Task Successfully");
                    }
                }
            }
        }

        /// <summary>
        /// Saves the current sources and destination as a task file in the Tasks folder, creating
        /// that folder if it is missing. A task is written only when `sourceQvds` is non-null, a
        /// destination other than the first list entry is selected, and the destination object
        /// builds without being refused. Every early exit leaves `result` false, so the `finally`
        /// block logs a failure.
        /// </summary>
        private void saveTaskToolStripMenu_Click(object sender, EventArgs e)
        {
            // Save As Dialog
            bool result = false;
            try
            {
                string currentPath = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, "Tasks");

                if (!Directory.Exists(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, "Tasks")))
                {
                    // `CreateDirectory` returns the created folder, and its full path replaces the
                    // combined path used as the default.
                    currentPath = Directory.CreateDirectory(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, "Tasks")).FullName;
                }
                // `SelectedIndex` is -1 with nothing selected, so requiring more than 0 also rules
                // out the first entry in the list.
                if (sourceQvds != null && comboBox_mainScreen_dataDestinationSelector.SelectedIndex > 0)
                {
                    // The task is built from the current selections and the destination's display
                    // name, which is normalized below for the file name and the config lookup.
                    GalsaVoTask taskObj = new GalsaVoTask(sourceQvds, comboBox_mainScreen_dataDestinationSelector.SelectedItem.ToString());

                    // Generates UUID and task file name
                    Guid guid = Guid.NewGuid();
                    // For example, a GUID's first 18 characters cover its first three groups and
                    // two hyphens. Together with the normalized destination and a `yyyyMMddHHmmss`
                    // timestamp, they fill the name template.
                    string taskFilename = string.Format(Constants.BICONNECTOR_TASK_NAME_TEMPLATE, LexicalFunctions.standardizeSourceAndLower(taskObj.destinationTab), (guid.ToString()).Substring(0, 18), DateTime.Now.ToString("yyyyMMddHHmmss"));

                    // generate Task destination Config Object
                    taskObj.destinationConfig = GenerateDestinationConfigurationObject(LexicalFunctions.standardizeSourceAndLower(taskObj.destinationTab));

                    // Nothing is saved when the destination's values are refused.
                    if (taskObj.destinationConfig == null)
                    {
                        // Returning inside `try` still runs `finally`, which logs "Could not Save
                        // Task Successfully".
                        return;
                    }

                    // save bict task file
                    result = taskObj.saveGalsaVoTask(Path.Combine(currentPath, taskFilename), taskObj, true);
                    // This path equals the one passed to saveGalsaVoTask and is recorded
                    // whether or not the save reported success.
                    Constants.CURRENT_SELECTED_TASK_SOURCE_FILE = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, "Tasks", taskFilename);
                }
                else
                {
                    // Only an info message is shown here. `result` stays false, so the failure
                    // line is logged as well.
                    UIGeneral.DisplayInfo("Please select the source and destination categories!");
                }
            }
            catch (Exception error)
            {
                // Any exception is logged, and the `finally` block then reports the save as
                // failed.
                Logger.LogError(error);
            }
            finally
            {
                if (result)
                {
                    Logger.LogInfo("Task Saved Successfully");
                }
                else
                {
                    Logger.LogInfo("Could not Save Task Successfully");
                }
            }
        }
        /// <summary>
        /// Builds the destination settings object from the current control values, stores it in the
        /// matching `Constants` field, and returns it for saving. A null return means the values
        /// were refused, and the caller writes nothing. The return value starts as a plain object,
        /// so listed destinations with no settings return that non-null placeholder, and saving
        /// continues for them.
        /// </summary>
        private object GenerateDestinationConfigurationObject(string destinationTab)
        {
            object returnVal = new object();

            switch (destinationTab)
            {
                case "qvd_encryption":
                    // The third argument records whether the encrypt radio button is checked,
                    // together with the destination path and the key shown in the text box.
                    Constants.ENCRYPTED_FILE_DESTINATION_OBJECT = new QVDEncryptionDestination(label_qvdEncryption_browseDest.Text, textBox_qvdEncryption_conversionKey.Text, radioButtongroupBox_qvdEncryption_encrypt.Checked);
                    returnVal = Constants.ENCRYPTED_FILE_DESTINATION_OBJECT;
                    break;
                case "delimited_file":
                    GenericDelimitedFileDestination delimitedFileDestinationObject = new GenericDelimitedFileDestination(label_delimitedFile_qvdConversionDestination.Text, textBox_delimitedFile_qvdConversionDelimiter.Text, textBox_delimitedFile_qvdConversionExtension.Text, radioButton_delimitedFile_truncateLoadFile.Checked);
                    // When validation fails, null is returned before the assignment below, so the
                    // shared delimited-file object keeps its previous value.
                    if (!delimitedFileDestinationObject.validateValues())
                    {
                        return null;
                    }
                    Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT = delimitedFileDestinationObject;
                    returnVal = Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT;
                    break;
                case "microsoft_excel":
                    // The workbook settings are the two formatting checkboxes and the
                    // truncate-and-load choice.
                    Constants.MSEXCEL_FILE_DESTINATION_OBJECT = new MSExcelDestination(label_msExcel_destinationPath.Text, checkBox_msExcel_excelDestAlternateRowFormatting.Checked, checkBox_msExcel_AddTimeStampColumn.Checked, radioButton_msExcel_TruncateLoadWorkBook.Checked);
                    returnVal = Constants.MSEXCEL_FILE_DESTINATION_OBJECT;
                    break;
                case "microsoft_sql_server":
                    // As the MySQL and PostgreSQL cases below, the mapping held in QVD_SQL_DATA_MAPPING;
                    // the defaults from the QVD headers when there is none.
                    Constants.MSSQL_DESTINATION_OBJECT = new MSSQLServerDestination(textBox_msSqlServer_dbConnString.Text, Constants.QVD_SQL_DATA_MAPPING ?? ColumnControlMapping.loadQvdHeaderSQLMapping());
                    returnVal = Constants.MSSQL_DESTINATION_OBJECT;
                    break;
                case "mysql_server":
                    Constants.MSSQL_DESTINATION_OBJECT = new MSSQLServerDestination(textBox_msSqlServer_dbConnString.Text, Constants.QVD_SQL_DATA_MAPPING ?? ColumnControlMapping.loadQvdHeaderSQLMapping());
                    returnVal = Constants.MSSQL_DESTINATION_OBJECT;
                    break;
                case "postgresql_server":
                    Constants.MSSQL_DESTINATION_OBJECT = new MSSQLServerDestination(textBox_msSqlServer_dbConnString.Text, Constants.QVD_SQL_DATA_MAPPING ?? ColumnControlMapping.loadQvdHeaderSQLMapping());
                    returnVal = Constants.MSSQL_DESTINATION_OBJECT;
                    break;
                case "microsoft_powerbi_service":
                    // Without a logged-in user and a workspace name, the object is not rebuilt and
                    // no task is saved.
                    if (Constants.CURRENT_POWERBI_USER_INFO == null || Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_NAME == null)
                    {
                        // The message is shown, and the null return stops the save in the caller.
                        Logger.DisplayLogInfo("Please login to PowerBI Service before creating the task file.");
                        return null;
                    }
                    else
                        Constants.POWERBI_DESTINATION_OBJECT = new MSPowerBIServiceDestination("",true, checkBox_msPowerbiService_autoCreatePBIModel.Checked, checkBox_msPowerbiService_reloadDataSet.Checked, textBox_msPowerBIService_datasetName.Text, Constants.QVD_SQL_DATA_MAPPING, Constants.EXTERNAL_CONFIG.TENANT_ID, Constants.EXTERNAL_CONFIG.AZURE_APP_ID, Constants.EXTERNAL_CONFIG.AZURE_APP_SECRET, Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_NAME, Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID, Constants.EXTERNAL_CONFIG.POWERBI_ENFORCE_DATATYPE_CONVERSION);

                    returnVal = Constants.POWERBI_DESTINATION_OBJECT;
                    break;
                case "google_bigquery":
                    break;
                case "salesforce":
                    break;
                case "salesforce_marketing_cloud":
                    break;
                case "looker":
                    break;
                case "email/sms_client":
                    break;
                case "netsuite":
                    break;
                case "snowflake":
                    break;
                case "apache_spark":
                    break;
                case "microsoft_azure":
                    break;
                case "google_cloud_platform":
                    break;
                case "amazon_web_services":
                    break;
                case "amazon_redshift":
                    break;
                case "mongo_db":
                    break;
                case "oracle":
                    break;
                default:
                    // A name outside every listed case falls back to whatever delimited-file
                    // object is currently held in `Constants`, which may be from an earlier build
                    // or load.
                    returnVal = Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT;
                    break;
            }
            // A saved SQL task loads into the schema the window loads into: the one in the box now.
            if (returnVal is MSSQLServerDestination sqlDestination)
            {
                // Every mapped table is given the schema name from the shared query setting,
                // overwriting any schema it held. For example, a table mapped under "sales" is
                // saved as "stage" when that setting is "stage". When the task is run from the
                // command line, the first table's schema is read back into the same setting.
                foreach (SQLTable table in sqlDestination.qvd_sql_mapping)
                {
                    table.tableSchema = DataRepository.DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME;
                }
            }
            return returnVal;
        }
        #endregion
    }
}
