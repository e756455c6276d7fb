/*
 * Drives the main window's menu actions and the program's startup, and loads destination settings
 * into the window's controls. Main first calls InitSettings to create the settings and log folders
 * under the user's Documents folder, then loads or creates the app configuration. With arguments
 * it runs headless after license checks; without arguments it builds the window, fills its fields
 * from the configuration and runs the message loop. Saving a task and loading one use the static
 * fields on Constants as shared state, so a destination's settings pass through those fields both
 * when they are written to a task and when they are read back. The two Power BI methods turn a set
 * of QVD files into a JSON dataset configuration file.
 */
using System.Data.SqlClient;
using System.Security.Policy;
using Microsoft.Rest.TransientFaultHandling;

namespace GalsaVo.Core.UI
{
    using GalsaVo.Core.Business;
    using GalsaVo.Core.DataClasses;
    using GalsaVo.Core.Helpers;
    using GalsaVo.Core.Services;
    using GalsaVo.Core.UI.Popups;
    using BIConnectorUpdater;
    using CsvHelper;
    using CsvHelper.Configuration;
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using RestSharp;
    using Serilog;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Reflection;

    public partial class HomeScreen : Form, InterfaceBIConnectorUpdatable
    {
        /// <summary>
        /// Fills the shared Constants destination object and this window's controls from a task's
        /// JSON, picking the branch by the normalised tab name. It returns true only for the
        /// branches listed with configApplied = true. "google_bigquery" and "looker" report true
        /// without reading the JSON. Every other listed tab, and any unknown name, returns false
        /// and changes nothing.
        /// </summary>
        public bool SetDestinationConfigurationObject(string destinationTab, string destinationConfig)
        {
            bool configApplied = false;
            // The name is normalised the same way saveTaskAsToolStripMenu_Click normalises it
            // before building the file name and the config, so both directions match the same case
            // labels.
            destinationTab = LexicalFunctions.standardizeSourceAndLower(destinationTab);

            switch (destinationTab)
            {
                // cases with configurations
                case "qvd_encryption":
                    // Replaces the shared encryption destination object as a whole, so any earlier
                    // values on it are lost.
                    Constants.ENCRYPTED_FILE_DESTINATION_OBJECT = (QVDEncryptionDestination)JsonConvert.DeserializeObject(destinationConfig, typeof(QVDEncryptionDestination));
                    // The mode switches below replace the shared object, so the task's key is kept here.
                    string taskEncryptionKey = Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encryption_key;
                    this.label_qvdEncryption_browseDest.Text = Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.destination_path;
                    if (Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encrypt_mode)
                        this.radioButtongroupBox_qvdEncryption_encrypt.Checked = true;
                    else
                        this.radioButtongroupBox_qvdEncryption_decrypt.Checked = true;
                    // The radio buttons were already set just above. The mode is then applied
                    // through these calls, and the saved key is written back into the text box
                    // only after them.
                    if (Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encrypt_mode == true)
                    {
                        this.setEncryptionMode();
                    }
                    else
                    {
                        this.setDecryptionMode();
                    }
                    this.textBox_qvdEncryption_conversionKey.Text = taskEncryptionKey;
                    configApplied = true;
                    break;

                case "delimited_file":
                    Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT = (GenericDelimitedFileDestination)JsonConvert.DeserializeObject(destinationConfig, typeof(GenericDelimitedFileDestination));
                    this.label_delimitedFile_qvdConversionDestination.Text = Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.destination_path;
                    this.textBox_delimitedFile_qvdConversionDelimiter.Text = Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.delimiter;
                    this.textBox_delimitedFile_qvdConversionExtension.Text = Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.file_extension;
                    if (Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.truncate_destination)
                        this.radioButton_delimitedFile_truncateLoadFile.Checked = true;
                    else
                        this.radioButton_delimitedFile_appendLoadFile.Checked = true;
                    configApplied = true;
                    break;

                case "microsoft_excel":
                    Constants.MSEXCEL_FILE_DESTINATION_OBJECT = (MSExcelDestination)JsonConvert.DeserializeObject(destinationConfig, typeof(MSExcelDestination));
                    this.label_msExcel_destinationPath.Text = Constants.MSEXCEL_FILE_DESTINATION_OBJECT.destination_path;
                    if (Constants.MSEXCEL_FILE_DESTINATION_OBJECT.truncate_destination)
                        this.radioButton_msExcel_TruncateLoadWorkBook.Checked = true;
                    else
                        this.radioButton_msExcel_AppendLoadWorkBook.Checked = true;
                    this.checkBox_msExcel_excelDestAlternateRowFormatting.Checked = Constants.MSEXCEL_FILE_DESTINATION_OBJECT.alternate_row_formatting;
                    this.checkBox_msExcel_AddTimeStampColumn.Checked = Constants.MSEXCEL_FILE_DESTINATION_OBJECT.load_timestamp_addition;
                    configApplied = true;
                    break;

                case "microsoft_sql_server":
                    // The SQL mapping is copied out to its own shared field as well as staying on
                    // the destination object, so code that reads either one sees the loaded task's
                    // mapping.
                    Constants.MSSQL_DESTINATION_OBJECT = (MSSQLServerDestination)JsonConvert.DeserializeObject(destinationConfig, typeof(MSSQLServerDestination));
                    Constants.QVD_SQL_DATA_MAPPING = Constants.MSSQL_DESTINATION_OBJECT.qvd_sql_mapping;
                    this.textBox_msSqlServer_dbConnString.Text = Constants.MSSQL_DESTINATION_OBJECT.connection_string;
                    configApplied = true;
                    break;

                case "mysql_server":
                    // MySQL and PostgreSQL tasks go through the same destination type, shared
                    // fields and connection-string box as SQL Server.
                    Constants.MSSQL_DESTINATION_OBJECT = (MSSQLServerDestination)JsonConvert.DeserializeObject(destinationConfig, typeof(MSSQLServerDestination));
                    Constants.QVD_SQL_DATA_MAPPING = Constants.MSSQL_DESTINATION_OBJECT.qvd_sql_mapping;
                    this.textBox_msSqlServer_dbConnString.Text = Constants.MSSQL_DESTINATION_OBJECT.connection_string;
                    configApplied = true;
                    break;

                case "postgresql_server":
                    Constants.MSSQL_DESTINATION_OBJECT = (MSSQLServerDestination)JsonConvert.DeserializeObject(destinationConfig, typeof(MSSQLServerDestination));
                    Constants.QVD_SQL_DATA_MAPPING = Constants.MSSQL_DESTINATION_OBJECT.qvd_sql_mapping;
                    this.textBox_msSqlServer_dbConnString.Text = Constants.MSSQL_DESTINATION_OBJECT.connection_string;
                    configApplied = true;
                    break;

                case "microsoft_powerbi_service":
                    Constants.POWERBI_DESTINATION_OBJECT = JsonConvert.DeserializeObject<MSPowerBIServiceDestination>(destinationConfig);
                    this.checkBox_msPowerbiService_autoCreatePBIModel.Checked = Constants.POWERBI_DESTINATION_OBJECT.auto_create_powerbi_model;
                    this.checkBox_msPowerbiService_reloadDataSet.Checked = Constants.POWERBI_DESTINATION_OBJECT.reload_existing_dataset;
                    this.textBox_msPowerBIService_datasetName.Text = Constants.POWERBI_DESTINATION_OBJECT.dataset_name;
                    configApplied = true;
                    break;

                case "google_bigquery":
                    configApplied = true;
                    break;

                // These tabs have no branch body, so the caller gets false for them.
                case "salesforce":
                    break;

                case "salesforce_marketing_cloud":
                    break;

                case "looker":
                    configApplied = true;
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
            }

            // Still false when JSON was deserialized for a tab whose branch does not set the flag,
            // or when no case matched.
            return configApplied;
        }

        /// <summary>
        /// Builds a task from the loaded sources and the selected destination, asks the user for a
        /// path, and writes the task file there. Success or failure is always logged in the finally
        /// block.
        /// </summary>
        private void saveTaskAsToolStripMenu_Click(object sender, EventArgs e)
        {
            bool success = false;
            try
            {
                // A destination at index 0 is not accepted, and the QVD sources must be loaded.
                if (sourceQvds != null && this.comboBox_mainScreen_dataDestinationSelector.SelectedIndex > 0)
                {
                    GalsaVoTask task = new GalsaVoTask(sourceQvds, this.comboBox_mainScreen_dataDestinationSelector.SelectedItem.ToString());
                    Guid guid = Guid.NewGuid();

                    // The suggested file name takes the first 18 characters of the GUID, which in
                    // its default hyphenated form are the first three groups,
                    // "xxxxxxxx-xxxx-xxxx". It also takes a 14-digit local timestamp that runs
                    // from the year down to the second.
                    string task_file_name = string.Format(Constants.BICONNECTOR_TASK_NAME_TEMPLATE, LexicalFunctions.standardizeSourceAndLower(task.destinationTab), guid.ToString().Substring(0, 18), DateTime.Now.ToString("yyyyMMddHHmmss"));
                    task.destinationConfig = this.GenerateDestinationConfigurationObject(LexicalFunctions.standardizeSourceAndLower(task.destinationTab));
                    // Nothing is saved when the destination's values are refused.
                    if (task.destinationConfig == null)
                    {
                        // Returning here still runs the finally block, so a refused configuration
                        // is logged as a failed save.
                        return;
                    }

                    SaveFileDialog saveFileDialog1 = new SaveFileDialog()
                    {
                        InitialDirectory = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, "Tasks"),
                        Title = "Save BIConnector Task File As..",
                        FileName = task_file_name,
                        DefaultExt = "bict",
                        Filter = "BIConnector Task files (*.bict)|*.bict",
                        FilterIndex = 2,
                        RestoreDirectory = true,
                        OverwritePrompt = true,
                        CreatePrompt = true,
                    };

                    // Cancelling the dialog leaves success false, so the finally block logs a
                    // failed save with no error.
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // store task to file
                        success = task.saveGalsaVoTask(
                            saveFileDialog1.FileName,
                            task,
                            true
                        );

                        // Set whenever the dialog is confirmed, whether or not saveGalsaVoTask
                        // reported success.
                        Constants.CURRENT_SELECTED_TASK_SOURCE_FILE = Path.GetFullPath(saveFileDialog1.FileName);
                    }
                }
                else
                {
                    UIGeneral.DisplayInfo("Please select the source and destination categories!");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from GenerateDestinationConfigurationObject or the
                // save itself, is logged here and not rethrown to the UI.
                Logger.LogError(ex);
            }
            finally
            {
                if (success)
                {
                    Logger.LogInfo("Task Saved Successfully");
                }
                else
                {
                    Logger.LogInfo("Could not Save Task Successfully");
                }
            }
        }

        private void exitToolStripMenu_Click(object sender, EventArgs e)
        {
            // Environment.Exit(0) ends the process at once. The form's normal closing events do
            // not run first.
            DialogResult dialogResult = MessageBox.Show("Exit BIConnector ?", "Exit Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == System.Windows.Forms.DialogResult.No)
            {
            }
            else
            {
                System.Environment.Exit(0);
            }
        }

        private void optionsToolStripMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // In POC mode the settings screen is never opened, and the user only sees a
                // notice.
                if (Constants.POC_MODE)
                {
                    Logger.DisplayLogInfo("Customization options are not available in this version", "Settings are disabled");
                }
                else
                {
                    ToolOptionSettingsScreen settingsScreen = new ToolOptionSettingsScreen();
                    settingsScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                    settingsScreen.ShowDialog();
                }
            }
            catch (System.Threading.Tasks.TaskCanceledException ex)
            {
                // A cancelled task is logged with its own message and does not reset the reader.
                Logger.LogError(ex, "Info", "The task was cancelled by the user.");
            }
            catch (Exception ex)
            {
                // For any other failure a new QVDReader is created and reset before the error is
                // logged.
                QVDReader qvdReader = new QVDReader();
                qvdReader.resetQVDReader();
                Logger.LogError(ex);
            }
        }

        private void licenseToolStripMenu_Click(object sender, EventArgs e)
        {
            LicenseManager licenseManager = new LicenseManager();
            licenseManager.ShowDialog();
        }

        private void openSchedulerToolStripMenu_Click(object sender, EventArgs e)
        {
            // The scheduler menu entry only shows an information message and opens nothing.
            Logger.DisplayLogInfo("This feature is only available in the Premium version.  Please contact info@vendor.example for more information", "Scheduler");
        }

        private void checkForUpdatesToolStripMenu_Click(object sender, EventArgs e)
        {
            // The text is built from all four parts of the executing assembly's version. The
            // message says the install is the latest release without contacting any server.
            Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            string message = "You are on the latest release of BIConnector. Installed version is " + currentVersion.Major.ToString() + "." + currentVersion.Minor.ToString() +
                "\n (Current Build " + currentVersion.Build.ToString() + ")" +
                "\n (Current Revision " + currentVersion.Revision.ToString() + ")";

            Logger.DisplayLogInfo(message, "Update Check");
        }

        /// <summary>
        /// A static flag with an internal setter, so code in the same assembly can set it.
        /// </summary>
        public static bool LOAD_PBI_DS { get; internal set; }

        /// <summary>
        /// Together with the next four properties, this implements InterfaceBIConnectorUpdatable.
        /// The properties give the updater a fixed display name and id, this assembly, the address
        /// to check, and this form as its owner window.
        /// </summary>
        public string ApplicationName
        {
            get { return "BI Connector"; }
        }

        public string ApplicationID
        {
            get { return "biconnector"; }
        }

        public Assembly ApplicationAssembly
        {
            get { return Assembly.GetExecutingAssembly(); }
        }

        /// <summary>
        /// A new Uri object is built on every read.
        /// </summary>
        public Uri UpdateXmlLocation
        {
            get { return new Uri("https://updates.vendor.example/api/check_update/"); }
        }

        public Form Context
        {
            get { return this; }
        }

        private void userGuideToolStripMenu_Click(object sender, EventArgs e)
        {
            // Opens the support documentation address through the shell, which hands it to the
            // default handler.
            System.Diagnostics.Process.Start(Constants.BICONNECTOR_WEBPAGE_SUPPORT_DOC);
        }

        private void supportToolStripMenu_Click(object sender, EventArgs e)
        {
            // A mailto: address makes the shell open the default mail client.
            System.Diagnostics.Process.Start("mailto:info@vendor.example");
        }

        private void aboutToolStripMenu_Click(object sender, EventArgs e)
        {
            // Builds the same four-part version text as the update check, under a different title.
            Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            string message = "BI Connector Version Installed: " + currentVersion.Major.ToString() + "." + currentVersion.Minor.ToString() +
                "\n (Current Build " + currentVersion.Build.ToString() + ")" +
                "\n (Current Revision " + currentVersion.Revision.ToString() + ")";

            Logger.DisplayLogInfo(message, "About");
        }

        /// <summary>
        /// Copies the six Salesforce text boxes into the shared in-memory configuration only when
        /// none of them is empty. It returns false and shows a message otherwise. Nothing is
        /// written to disk in this method.
        /// </summary>
        private bool updateSalesforceSettings()
        {
            string appConfig = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.APP_CONFIG_FILE_NAME);

            // An exact comparison with "" lets a box that holds only spaces pass the check.
            if (this.textBox_Salesforce_ConsumerKey.Text != "" &&
                this.textBox_Salesforce_ConsumerSecret.Text != "" &&
                this.textBox_Salesforce_FolderId.Text != "" &&
                this.textBox_Salesforce_InstanceUrl.Text != "" &&
                this.textBox_Salesforce_Password.Text != "" &&
                this.textBox_Salesforce_Username.Text != "")
            {
                Constants.EXTERNAL_CONFIG.SALESFORCE_CONSUMERKEY = this.textBox_Salesforce_ConsumerKey.Text;
                Constants.EXTERNAL_CONFIG.SALESFORCE_CONSUMERSECRET = this.textBox_Salesforce_ConsumerSecret.Text;
                Constants.EXTERNAL_CONFIG.SALESFORCE_FOLDERID = this.textBox_Salesforce_FolderId.Text;
                Constants.EXTERNAL_CONFIG.SALESFORCE_INSTANCEURL = this.textBox_Salesforce_InstanceUrl.Text;
                Constants.EXTERNAL_CONFIG.SALESFORCE_PASSWORD = this.textBox_Salesforce_Password.Text;
                Constants.EXTERNAL_CONFIG.SALESFORCE_USERNAME = this.textBox_Salesforce_Username.Text;
                return true;
            }
            else
            {
                Logger.DisplayLogInfo("Fields cannot be empty.");
                return false;
            }
        }

        /// <summary>
        /// The drive list is read once, when the form instance is created, so drives attached later
        /// are not in it.
        /// </summary>
        private string[] ENV_LOGICAL_DRIVES = Environment.GetLogicalDrives();

        /// <summary>
        /// The splash screen is shown modally, so construction waits until it closes before the
        /// controls are created. Theming runs last because it needs the controls from
        /// InitializeComponent.
        /// </summary>
        public HomeScreen()
        {
            using (BIConnectSplashScreen splashScreen = new BIConnectSplashScreen())
            {
                splashScreen.StartPosition = FormStartPosition.CenterParent;
                splashScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                splashScreen.ShowDialog();
            }
            InitializeComponent();
            InitializeViewSettings();
            initializeStaticDependencies();

            // The menu strip and then the whole form get colours for the theme named in the shared
            // configuration.
            applyTheme(this.menuStrip_galsaVoMainMenu, ThemeManager.getThemeColors(Constants.EXTERNAL_CONFIG.CURRENT_THEME));
            applyTheme(this, ThemeManager.getThemeColors(Constants.EXTERNAL_CONFIG.CURRENT_THEME));
        }

        /// <summary>
        /// Sets the settings folder and app config path, and creates the settings and log folders
        /// when they are absent. Main calls it first, so later code can rely on these paths.
        /// </summary>
        private static void InitSettings()
        {
            Syroot.Windows.IO.KnownFolder doc = new Syroot.Windows.IO.KnownFolder(Syroot.Windows.IO.KnownFolderType.Documents);
            Constants.SETTINGS_DIRECTORY_PATH = Path.Combine(doc.Path, Constants.SETTINGS_DIRECTORY_NAME);
            Constants.APP_CONFIG_FILE_PATH = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.APP_CONFIG_FILE_NAME);

            if (!Directory.Exists(Constants.SETTINGS_DIRECTORY_PATH))
            {
                Directory.CreateDirectory(Constants.SETTINGS_DIRECTORY_PATH);
            }

            // LOG_FOLDER_NAME is replaced by the full path under the settings folder. From here on
            // it holds a path, not just a folder name.
            Constants.LOG_FOLDER_NAME = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.LOG_FOLDER_NAME);

            if (!Directory.Exists(Constants.LOG_FOLDER_NAME))
            {
                Directory.CreateDirectory(Constants.LOG_FOLDER_NAME);
            }
        }

        /// <summary>
        /// Writes the OS, machine, runtime and application version to the log once, on the GUI
        /// start path.
        /// </summary>
        private static void checkEnvironment()
        {
            Logger.LogInfo("Is 64 Bit OS - " + Environment.Is64BitOperatingSystem.ToString());
            Logger.LogInfo("Machine Name - " + Environment.MachineName);
            Logger.LogInfo("OS Version - " + Environment.OSVersion);
            Logger.LogInfo(".Net Framework Version (CLR) - " + Environment.Version);
            Logger.LogInfo("Application Version - " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
        }

        /// <summary>
        /// The progress form is created only for interactive runs. In command-line mode
        /// progressBarForm is left as it was.
        /// </summary>
        public static void initializeStaticDependencies()
        {
            //only get rid og the visual components if library is initializes from load form
            if (Constants.CMD_LINE_EXECUTION == false)
            {
                progressBarForm = new CommandLineSplash();
                progressBarForm.Location = Screen.PrimaryScreen.Bounds.Location;
            }
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread, for dialogs and the
        /// clipboard among other things.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            InitSettings();

            List<String> args_list = new List<String>();
            string directoryPath = Constants.SETTINGS_DIRECTORY_PATH;

            // Sets the same path InitSettings already stored.
            Constants.APP_CONFIG_FILE_PATH = Path.Combine(directoryPath, Constants.APP_CONFIG_FILE_NAME);

            try
            {
                // A SettingsManager is built with the file path when the file exists and with no
                // path otherwise. The GUI branch later reads settings through
                // SettingsManager.GetConfig.
                if (File.Exists(Constants.APP_CONFIG_FILE_PATH))
                {
                    Logger.LogThis("INFO", "Loading existing profile configuration.");
                    Logger.LogThis("INFO", Constants.APP_CONFIG_FILE_PATH);
                    SettingsManager settings = new SettingsManager(Constants.APP_CONFIG_FILE_PATH);
                }
                else
                {
                    SettingsManager settings = new SettingsManager();
                    Logger.LogThis("INFO", "Config File is missing while loading existing profile configuration. Creating new config files.");
                }

                // Any argument switches to headless mode. The flag is set before anything that
                // checks CMD_LINE_EXECUTION runs.
                if (args.Length > 0)
                {
                    Constants.CMD_LINE_EXECUTION = true;

                    // A Windows Forms program has no console of its own, so one is created for the
                    // Console output and input below.
                    AllocConsole();

                    // Work runs only with a non-null, non-empty key, the premium flag set, and a
                    // key that passes CheckLicenseKey. Each other case prints a message and waits
                    // for Enter so the console stays open.
                    if (Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY != null)
                    {
                        if (Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY.Length == 0)
                        {
                            Console.WriteLine("Please purchase a premium licecnse from Evnezo Inc. to perform this operation.");
                            Console.ReadLine();
                        }
                        else if (Constants.EXTERNAL_CONFIG.BI_CONNECTOR_IS_PREMIUM)
                        {
                            LicenseDataManagement license = LicenseDataManagement.getInstance();

                            if (license.CheckLicenseKey(Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY))
                            {
                                // Blocks Main until the async work finishes. GetResult rethrows
                                // the original exception, not an AggregateException, and the outer
                                // catch logs it.
                                MainAsync(args).GetAwaiter().GetResult();
                            }
                            else
                            {
                                Console.WriteLine("Your license is invalid. Please add the license to keep using the application.");
                                Console.ReadLine();
                            }
                        }
                        else
                        {
                            Console.WriteLine("Please purchase a premium licecnse from Evnezo Inc. to perform this operation.");
                            Console.ReadLine();
                        }
                    }
                    else
                    {
                        Console.WriteLine("Please purchase a premium licecnse from Evnezo Inc. to perform this operation.");
                        Console.ReadLine();
                    }
                }
                else
                {
                    // Both calls must come before the first window is created.
                    // SetCompatibleTextRenderingDefault throws once a window exists, and the
                    // splash in the HomeScreen constructor is such a window.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    checkEnvironment();



                    HomeScreen homeScreen = new HomeScreen();
                    homeScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                    homeScreen.StartPosition = FormStartPosition.CenterParent;
                    // Runs after the constructor because it writes into controls that
                    // InitializeComponent creates.
                    homeScreen.initializeTool(SettingsManager.GetConfig());
                    // Blocks until the main window closes. The code after it runs only at
                    // shutdown.
                    Application.Run(homeScreen);

                    //only get rid og the visual components if library is initializes from load form
                    if (Constants.CMD_LINE_EXECUTION == false)
                    {
                        progressBarForm = new CommandLineSplash();
                        progressBarForm.Location = Screen.PrimaryScreen.Bounds.Location;
                        progressBarForm.StartPosition = FormStartPosition.CenterParent;
                    }
                }
            }
            catch (Exception e)
            {
                // Any startup failure is only logged, and Main then returns, which ends the
                // program.
                Logger.LogError(e);
            }
        }

        /// <summary>
        /// Copies the stored BigQuery and Salesforce values from the loaded config into their text
        /// boxes. updateSalesforceSettings later reads them back.
        /// </summary>
        private void initializeTool(Config config)
        {
            // add hard defaults
            this.textBox_googleBigQuery__dataset_id.Text = config.GOOGLE_DATASET_ID;
            this.textBox_googleBigQuery_project_id.Text = config.GOOGLE_PROJECT_ID;
            this.textBox_googleBigQuery__file_path.Text = config.GOOGLE_CREDENTIALS_FILE_PATH;
            this.textBox_Salesforce_ConsumerKey.Text = config.SALESFORCE_CONSUMERKEY;
            this.textBox_Salesforce_ConsumerSecret.Text = config.SALESFORCE_CONSUMERSECRET;
            this.textBox_Salesforce_FolderId.Text = config.SALESFORCE_FOLDERID;
            this.textBox_Salesforce_InstanceUrl.Text = config.SALESFORCE_INSTANCEURL;
            this.textBox_Salesforce_Password.Text = config.SALESFORCE_PASSWORD;
            this.textBox_Salesforce_Username.Text = config.SALESFORCE_USERNAME;
        }

        /// <summary>
        /// Prints each field's attribute type from the QVD metadata, then builds a DataTable with
        /// one column per field name. It adds only the first data row, because of the break, and
        /// prints the runtime type of each column object.
        /// </summary>
        private static void getTypes(string s)
        {
            QVDMetaData qvdMetaData = new QVDMetaData(s);
            foreach (QvdField f in qvdMetaData.QvdFields)
            {
                Console.WriteLine(f.fieldAttrType);
            }

            DataTable metaData = new DataTable();
            QVDMetaData data = new QVDMetaData(s);
            foreach (QvdField f in data.QvdFields)
            {
                metaData.Columns.Add(f.FieldName);
            }

            List<string[]> dbData = readFromQVD(s);

            foreach (String[] row in dbData)
            {
                // The row is passed to Rows.Add as an object array, and its values fill the
                // columns in order.
                metaData.Rows.Add(row);
                break;
            }

            foreach (var col in metaData.Columns)
            {
                Console.WriteLine(col.GetType());
            }
        }

        /// <summary>
        /// Lists only the top level of the folder, since Directory.GetFiles is not recursive, and
        /// keeps files that pass the extension check. It writes the dataset configuration as JSON
        /// to PBI_CONFIG_FILE_NAME. That is a relative path, so it resolves against the current
        /// working directory.
        /// </summary>
        private static void updatePbiConfigFile(string qvdFolder)
        {
            CurrentEnvironment config = new CurrentEnvironment();

            List<DatabaseDataSetBean> lstDbBean = new List<DatabaseDataSetBean>();
            DatabaseDataSetBean pbiDbBean = new DatabaseDataSetBean();

            pbiDbBean.name = Path.GetDirectoryName(qvdFolder);

            List<String> dimFileList = new List<String>();
            List<String> factFileList = new List<String>();
            List<String> validFileList = new List<String>();
            List<TableDataSetBean> tblDbBean = new List<TableDataSetBean>();
            List<Relationship> relDbBean = new List<Relationship>();
            Relationship relDb = new Relationship();

            Console.WriteLine("Reading files...\n");

            foreach (string s in Directory.GetFiles(qvdFolder))
            {
                //invalid file check - validate file extension
                if (checkValidFileExtension(s) == false) continue;

                Console.WriteLine(s);
                TableDataSetBean tableBean = new TableDataSetBean();
                // The file name; convertFromPBIDBList cuts the table name from it at its first
                // dot, so "dim.sales.qvd" becomes "dim".
                tableBean.name = Path.GetFileName(s);
                tblDbBean.Add(tableBean);
                validFileList.Add(s);

                // The prefix test is case-insensitive, so "DIM_x.qvd" and "dim_x.qvd" both count
                // as dimension files.
                if (Path.GetFileName(s).ToLower().StartsWith("dim"))
                {
                    dimFileList.Add(s);
                }
                else if (Path.GetFileName(s).ToLower().StartsWith("fct"))
                {
                    factFileList.Add(s);
                }
            }

            Dictionary<string, string> relationship_list = new Dictionary<string, string>();
            Console.WriteLine("\n\t" + relationship_list.Count.ToString() + " relationship(s) found.");

            PushToPBI.waitForClearRequest();

            Console.WriteLine("Creating configuration file");
            // Each key is "fromTable|toTable" and the value is the shared column. For example,
            // "sales|region" with "region_id" gives a relationship from sales.region_id to
            // region.region_id named "region_id_rel".
            foreach (KeyValuePair<string, string> pair in relationship_list)
            {
                relDb = new Relationship();
                relDb.fromTable = pair.Key.Split('|')[0];
                relDb.fromColumn = pair.Value;
                relDb.toTable = pair.Key.Split('|')[1];
                relDb.toColumn = pair.Value;
                relDb.name = pair.Value + "_rel";
                relDb.crossFilteringBehavior = "Automatic";
                relDbBean.Add(relDb);
            }

            pbiDbBean.name = qvdFolder;
            pbiDbBean.tables = tblDbBean;
            pbiDbBean.relationships = relDbBean;
            lstDbBean.Add(pbiDbBean);
            // The list handed on holds one database entry, named by the folder path set just
            // above.
            config.databaseList = convertFromPBIDBList(lstDbBean, qvdFolder);

            File.WriteAllText(Constants.PBI_CONFIG_FILE_NAME, JsonConvert.SerializeObject(config));
            Console.WriteLine("Please verify the config file created before proceeding. ");
            Console.WriteLine("Please any key to proceed. ");
            return;
        }

        /// <summary>
        /// Builds the dataset configuration from the sourceQvds field, not from a folder. The full
        /// file path is used as each table name, and the result is written under the settings
        /// folder.
        /// </summary>
        private static void updatePbiConfigFileV2()
        {
            CurrentEnvironment config = new CurrentEnvironment();

            List<DatabaseDataSetBean> lstDbBean = new List<DatabaseDataSetBean>();
            DatabaseDataSetBean pbiDbBean = new DatabaseDataSetBean();

            pbiDbBean.name = Constants.EXTERNAL_CONFIG.PBI_DATASET_NAME;

            List<String> dimFileList = new List<String>();
            List<String> factFileList = new List<String>();
            List<String> validFileList = new List<String>();
            List<TableDataSetBean> tblDbBean = new List<TableDataSetBean>();
            List<Relationship> relDbBean = new List<Relationship>();
            Relationship relDb = new Relationship();

            Console.WriteLine("Reading files...\n");

            // Needs sourceQvds to be loaded; each entry's qvdPath is the file that gets checked.
            foreach (var file in sourceQvds)
            {
                var s = file.qvdPath;
                //invalid file check - validate file extension
                if (checkValidFileExtension(s) == false) continue;

                TableDataSetBean tableBean = new TableDataSetBean();
                tableBean.name = s;
                tblDbBean.Add(tableBean);
                validFileList.Add(s);
            }

            Dictionary<string, string> relationship_list = new Dictionary<string, string>();
            // Relationships are searched only when the shared setting allows it, and the valid
            // file list is compared with itself. Otherwise the dictionary stays empty and no
            // relationships are written.
            if (Constants.EXTERNAL_CONFIG.DETECT_POWERBI_RELATIONSHIPS)
            {
                relationship_list = getRelationships(validFileList, validFileList);
                Console.WriteLine("\n\t" + relationship_list.Count.ToString() + " relationship(s) found.");
            }

            PushToPBI.waitForClearRequest();

            Console.WriteLine("Creating configuration file");
            foreach (KeyValuePair<string, string> pair in relationship_list)
            {
                relDb = new Relationship();
                relDb.fromTable = pair.Key.Split('|')[0];
                relDb.fromColumn = pair.Value;
                relDb.toTable = pair.Key.Split('|')[1];
                relDb.toColumn = pair.Value;
                // The name joins the lowercased from-table, to-table and column, each passed
                // through stripSpecialChars, and ends in "_rel". For "Sales", "Region" and
                // "RegionID" the result is "sales_region_regionid_rel" if stripSpecialChars leaves
                // plain letters as they are.
                relDb.name = LexicalFunctions.stripSpecialChars(relDb.fromTable.ToLower()) + "_" + LexicalFunctions.stripSpecialChars(relDb.toTable.ToLower()) + "_" + LexicalFunctions.stripSpecialChars(relDb.fromColumn.ToLower()) + "_rel";
                relDb.crossFilteringBehavior = "Automatic";
                relDbBean.Add(relDb);
            }

            pbiDbBean.name = Constants.EXTERNAL_CONFIG.PBI_DATASET_NAME;
            pbiDbBean.tables = tblDbBean;
            pbiDbBean.relationships = relDbBean;
            lstDbBean.Add(pbiDbBean);

            // The bean is stored in shared state before conversion, so later code sees the tables
            // under their full-path names and the relationships built here.
            Constants.CURRENT_POWERBI_DATASET_CONFIG = pbiDbBean;

            config.databaseList = convertFromPBIDBListV2(lstDbBean, Constants.EXTERNAL_CONFIG.PBI_DATASET_NAME);

            // Overwrites any earlier file of this name in the settings folder.
            File.WriteAllText(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.PBI_CONFIG_FILE_NAME), JsonConvert.SerializeObject(config));

            Console.WriteLine("Please verify the config file created before proceeding. ");
            Console.WriteLine("Please any key to proceed. ");
            return;
        }
    }
}
