/*
 * Declares the home screen's designer layout and shared state. On the left the user picks source
 * QVD files by ticking a tree or dropping files on a list; on the right are a destination combo
 * box and a tab control with one page of settings and action buttons per destination.
 * InitializeComponent only creates controls, sets positions, defaults and texts, and wires events
 * to handlers in the form's other part. It must run before any handler touches a control. The
 * static fields are shared by every HomeScreen instance.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalsaVo.Core.UI
{
    partial class HomeScreen
    {
        /// <summary>
        /// Internal and static, so other classes in the assembly reach this splash through the type
        /// itself, without a HomeScreen instance.
        /// </summary>
        internal static CommandLineSplash progressBarForm;
        static WaitScreenPopup waitScreen;
        private GalsaVo.Core.Business.BIConnectorUpdaterClass updater;
        /// <summary>
        /// Static, so one parsed QVD header is shared by all HomeScreen instances instead of being
        /// held per form.
        /// </summary>
        static GalsaVo.Core.Helpers.QVDMetaData qvdHeaderInfo;
        static Uri _qlikSenseServerUri;

        /// <summary>
        /// Bound under another name so that the wrapper below can be called AllocConsole.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
        private static extern bool AllocConsoleWindows();

        /// <summary>
        /// Opens a console for command-line runs. Only Windows has kernel32; elsewhere (Mono) the
        /// process already writes to the terminal it was started from.
        /// </summary>
        private static void AllocConsole()
        {
            // The guard matters: invoking the kernel32 import on another platform would throw when
            // the library cannot be loaded.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // The result is ignored; Windows refuses a second console, so a process that
                // already has one keeps it.
                AllocConsoleWindows();
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds non-control parts such as the file tree's ImageList, which is
            // created with it; the controls themselves are disposed by the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on both paths so the Form releases its window handle and child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip_galsaVoMainMenu = new MenuStrip();
            this.fileToolStripMenu = new ToolStripMenuItem();
            this.loadTaskToolStripMenu = new ToolStripMenuItem();
            this.saveTaskToolStripMenu = new ToolStripMenuItem();
            this.saveTaskAsToolStripMenu = new ToolStripMenuItem();
            this.saveConfigToolStripMenuItem1 = new ToolStripMenuItem();
            this.exitToolStripMenu = new ToolStripMenuItem();
            this.toolsToolStripMenu = new ToolStripMenuItem();
            this.optionsToolStripMenu = new ToolStripMenuItem();
            this.licenseToolStripMenu = new ToolStripMenuItem();
            this.openSchedulerToolStripMenu = new ToolStripMenuItem();
            this.helpMenu = new ToolStripMenuItem();
            this.userGuideToolStripMenu = new ToolStripMenuItem();
            this.supportToolStripMenu = new ToolStripMenuItem();
            this.checkForUpdatesToolStripMenu = new ToolStripMenuItem();
            this.aboutToolStripMenu = new ToolStripMenuItem();
            this.toolStripComboBox_themeOptions = new ToolStripComboBox();
            this.statusStrip_mainscreen_biConnector = new StatusStrip();
            this.label_homescreen_versionInfo = new ToolStripStatusLabel();
            this.label_mainScreen_sourceFiles = new Label();
            this.textBox_mainScreen_treeViewBrowsePath = new TextBox();
            this.button_treeView_browse = new Button();
            this.button_homeScreen_refreshFileSystemList = new Button();
            this.imageList_mainScreen_fileTree = new ImageList(this.components);
            this.treeFileView_mainScreen_qvdDataSource = new TreeView();
            this.label_mainScreen_selectedFiles = new Label();
            this.columnHeader_sourceQvdList_index = new ColumnHeader();
            this.columnHeader_sourceQvdList_name = new ColumnHeader();
            this.columnHeader_sourceQvdList_size = new ColumnHeader();
            this.listBox_mainScreen_sourceQvdList = new ListView();
            this.button_homeScreen_clearSourceQVDSelctions = new Button();
            this.label_mainScreen_destination = new Label();
            this.comboBox_mainScreen_dataDestinationSelector = new ComboBox();
            this.pictureBox_mainScreen_destType = new PictureBox();
            this.tabControl_display = new TabControl();
            this.tabControl_main = new TabControl();
            this.tab_default = new TabPage();
            this.label_default_info = new Label();
            this.tab_dest_sql_server = new TabPage();
            this.groupBox_msSqlServer_dbConn = new GroupBox();
            this.label_msSqlServer_databaseType = new Label();
            this.comboBox_msSqlServer_targetDatabaseType = new ComboBox();
            this.label_msSqlServer_connString = new Label();
            this.textBox_msSqlServer_dbConnString = new TextBox();
            this.button_msSqlServer_loginToDBServer = new Button();
            this.button_msSqlServer_disconnectServer = new Button();
            this.pictureBox_msSqlServer_connectionStatus = new PictureBox();
            this.label_mssqlServer_connServer = new Label();
            this.label_mssqlServer_connDatabase = new Label();
            this.label_msSqlServer_destSchema = new Label();
            this.textBox_msSqlServer_destSchema = new TextBox();
            this.radioButton_TruncateLoadSQLTable = new RadioButton();
            this.radioButton_AppendSQLTable = new RadioButton();
            this.checkBox_mssql_enforce_datatype_conversion = new CheckBox();
            this.button_msSQLServer_dataLoadOptions = new Button();
            this.button_msSQLServer_LoadQVDtoDB = new Button();
            this.button_msSqlServer_saveConfig = new Button();
            this.button_msSqlServer_getParams = new Button();
            this.button_msSqlServer_clear = new Button();
            this.tab_dest_powerbi_service = new TabPage();
            this.groupBox_msPowerbiService_pbiWorkspaceSelection = new GroupBox();
            this.button_powerBILoginScreenLauncher = new Button();
            this.label_mspowerBiService_currentWorkspace = new Label();
            this.label_msPowerbiService_datasetName = new Label();
            this.textBox_msPowerBIService_datasetName = new TextBox();
            this.radioButton_msPowerbiService_loadViaSQLServer = new RadioButton();
            this.radioButton_msPowerbiService_loadViaRest = new RadioButton();
            this.checkBox_msPowerbiService_autoCreatePBIModel = new CheckBox();
            this.checkBox_msPowerbiService_reloadDataSet = new CheckBox();
            this.checkbox_msPowerbiService_enforceDatatypeConversion = new CheckBox();
            this.checkbox_msPowerbiService_detectRelationships = new CheckBox();
            this.button_msPowerbiService_displayRelations = new Button();
            this.checkbox_msPowerbiService_enableAdvConfig = new CheckBox();
            this.button_msPowerbiService_advConfig = new Button();
            this.button_msPowerbiService_resetConfig = new Button();
            this.button_msPowerbiService_dataLoadOptions = new Button();
            this.button_msPowerbiService_createPbiDataModel = new Button();
            this.button_msPowerbiService_saveConfig = new Button();
            this.button_msPowerbiService_getParams = new Button();
            this.button_msPowerbiService_clear = new Button();
            this.button_BackupPBIWorkspace = new Button();
            this.button_createAppConfig = new Button();
            this.textbox_jsonConfiguration = new TextBox();
            this.button_saveJsonConfig = new Button();
            this.tab_dest_encrypted_qvd = new TabPage();
            this.radioButtongroupBox_qvdEncryption_encrypt = new RadioButton();
            this.radioButtongroupBox_qvdEncryption_decrypt = new RadioButton();
            this.label_qvdEncryption_destination = new Label();
            this.label_qvdEncryption_browseDest = new Label();
            this.button_qvdEncryption_browseDest = new Button();
            this.label_qvdEncryption_conversionKey = new Label();
            this.textBox_qvdEncryption_conversionKey = new TextBox();
            this.pictureBox_qvdEncryption_conversionKey = new PictureBox();
            this.button_qvdEncryption_conversionKey = new Button();
            this.button_qvdEncryption_generateEncryptionKey = new Button();
            this.button_qvdEncryption_convert = new Button();
            this.button_qvdEncryption_saveConfig = new Button();
            this.button_qvdEncryption_copyParams = new Button();
            this.button_qvdEncryption_clear = new Button();
            this.tab_dest_delimited_file = new TabPage();
            this.label_delimitedFile_destination = new Label();
            this.label_delimitedFile_qvdConversionDestination = new Label();
            this.button_delimitedFile_selectQVDForConversion = new Button();
            this.label_delimitedFile_delimiter = new Label();
            this.textBox_delimitedFile_qvdConversionDelimiter = new TextBox();
            this.label_delimitedFile_extension = new Label();
            this.textBox_delimitedFile_qvdConversionExtension = new TextBox();
            this.radioButton_delimitedFile_truncateLoadFile = new RadioButton();
            this.radioButton_delimitedFile_appendLoadFile = new RadioButton();
            this.button_convertQvdToDelimited = new Button();
            this.button_delimitedFile_saveConfig = new Button();
            this.button_delimitedFile_getParams = new Button();
            this.button_delimitedFile_clear = new Button();
            this.tab_dest_excel = new TabPage();
            this.label_msExcel_destination = new Label();
            this.label_msExcel_destinationPath = new Label();
            this.button_msExcel_destPath = new Button();
            this.checkBox_msExcel_excelDestAlternateRowFormatting = new CheckBox();
            this.checkBox_msExcel_AddTimeStampColumn = new CheckBox();
            this.radioButton_msExcel_TruncateLoadWorkBook = new RadioButton();
            this.radioButton_msExcel_AppendLoadWorkBook = new RadioButton();
            this.button_msExcel_loadData = new Button();
            this.button_msExcel_saveConfig = new Button();
            this.button_msExcel_getParams = new Button();
            this.button_msExcel_clear = new Button();
            this.tab_dest_google_big_query = new TabPage();
            this.label_googleBigQuery_projectId = new Label();
            this.textBox_googleBigQuery_project_id = new TextBox();
            this.label_googleBigQuery_datasetId = new Label();
            this.textBox_googleBigQuery__dataset_id = new TextBox();
            this.label_googleBigQuery_filePath = new Label();
            this.textBox_googleBigQuery__file_path = new TextBox();
            this.button_googleBigQuery_browseConfigFilepath = new Button();
            this.button_googleBigQuery_connect = new Button();
            this.button_googleBigQuery_loadData = new Button();
            this.button_googleBigQuery_saveConfig = new Button();
            this.button_googleBigQuery_getParams = new Button();
            this.button_googleBigQuery_clear = new Button();
            this.tab_dest_salesforce = new TabPage();
            this.groupBox_Salesforce_settings = new GroupBox();
            this.label_Salesforce_ConsumerKey = new Label();
            this.textBox_Salesforce_ConsumerKey = new TextBox();
            this.label_Salesforce_ConsumerSecret = new Label();
            this.textBox_Salesforce_ConsumerSecret = new TextBox();
            this.label_Salesforce_Username = new Label();
            this.textBox_Salesforce_Username = new TextBox();
            this.label_Salesforce_Password = new Label();
            this.textBox_Salesforce_Password = new TextBox();
            this.label_Salesforce_InstanceUrl = new Label();
            this.textBox_Salesforce_InstanceUrl = new TextBox();
            this.label_Salesforce_FolderId = new Label();
            this.textBox_Salesforce_FolderId = new TextBox();
            this.button_Salesforce_loadData = new Button();
            this.button_Salesforce_saveConfig = new Button();
            this.button_Salesforce_clear = new Button();
            this.tab_dest_looker = new TabPage();
            this.button_looker_login = new Button();
            this.button_looker_selectionScreen = new Button();
            this.label_looker_selectedProject = new Label();
            this.label_looker_selectedConnection = new Label();
            this.label_looker_connectionDetails = new Label();
            this.label_looker_connectionPassword = new Label();
            this.textBox_looker_connectionPassword = new TextBox();
            this.button_loooker_connectionTest = new Button();
            this.button_looker_connectDB = new Button();
            this.button_looker_dataLoadOptions = new Button();
            this.button_looker_loadData = new Button();
            this.button_looker_saveConfig = new Button();
            this.button_looker_clear = new Button();
            this.tab_dest_email = new TabPage();
            this.tab_dest_netsuite = new TabPage();
            this.tab_dest_snowflake = new TabPage();
            this.tab_dest_spark = new TabPage();
            this.tab_dest_azure = new TabPage();
            this.tab_dest_gcp = new TabPage();
            this.tab_dest_aws = new TabPage();
            this.tab_dest_amazon_redshift = new TabPage();
            this.tab_dest_mongodb = new TabPage();
            this.tab_dest_oracle = new TabPage();
            this.menuStrip_galsaVoMainMenu.SuspendLayout();
            this.statusStrip_mainscreen_biConnector.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_mainScreen_destType)).BeginInit();
            this.tabControl_main.SuspendLayout();
            this.tab_default.SuspendLayout();
            this.tab_dest_sql_server.SuspendLayout();
            this.groupBox_msSqlServer_dbConn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_msSqlServer_connectionStatus)).BeginInit();
            this.tab_dest_powerbi_service.SuspendLayout();
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.SuspendLayout();
            this.tab_dest_encrypted_qvd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_qvdEncryption_conversionKey)).BeginInit();
            this.tab_dest_delimited_file.SuspendLayout();
            this.tab_dest_excel.SuspendLayout();
            this.tab_dest_google_big_query.SuspendLayout();
            this.tab_dest_salesforce.SuspendLayout();
            this.groupBox_Salesforce_settings.SuspendLayout();
            this.tab_dest_looker.SuspendLayout();
            this.SuspendLayout();
            // menuStrip_galsaVoMainMenu
            this.menuStrip_galsaVoMainMenu.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenu,
            this.toolsToolStripMenu,
            this.helpMenu,
            this.toolStripComboBox_themeOptions});
            this.menuStrip_galsaVoMainMenu.Location = new Point(0, 0);
            this.menuStrip_galsaVoMainMenu.Name = "menuStrip_galsaVoMainMenu";
            this.menuStrip_galsaVoMainMenu.Size = new Size(1200, 24);
            this.fileToolStripMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.loadTaskToolStripMenu,
            this.saveTaskToolStripMenu,
            this.saveTaskAsToolStripMenu,
            this.saveConfigToolStripMenuItem1,
            this.exitToolStripMenu});
            this.fileToolStripMenu.Name = "fileToolStripMenu";
            this.fileToolStripMenu.Text = "File";
            this.loadTaskToolStripMenu.Name = "loadTaskToolStripMenu";
            this.loadTaskToolStripMenu.Text = "Open Task...";
            this.loadTaskToolStripMenu.Click += new EventHandler(this.loadTaskToolStripMenu_Click);
            this.saveTaskToolStripMenu.Name = "saveTaskToolStripMenu";
            this.saveTaskToolStripMenu.Text = "Save Task";
            this.saveTaskToolStripMenu.Click += new EventHandler(this.saveTaskToolStripMenu_Click);
            this.saveTaskAsToolStripMenu.Name = "saveTaskAsToolStripMenu";
            this.saveTaskAsToolStripMenu.Text = "Save Task As...";
            this.saveTaskAsToolStripMenu.Click += new EventHandler(this.saveTaskAsToolStripMenu_Click);
            this.saveConfigToolStripMenuItem1.Name = "saveConfigToolStripMenuItem1";
            this.saveConfigToolStripMenuItem1.Text = "Save Config";
            this.saveConfigToolStripMenuItem1.Click += new EventHandler(this.saveConfigToolStripMenuItem1_Click);
            this.exitToolStripMenu.Name = "exitToolStripMenu";
            this.exitToolStripMenu.Text = "Exit";
            this.exitToolStripMenu.Click += new EventHandler(this.exitToolStripMenu_Click);
            this.toolsToolStripMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.optionsToolStripMenu,
            this.licenseToolStripMenu,
            this.openSchedulerToolStripMenu});
            this.toolsToolStripMenu.Name = "toolsToolStripMenu";
            this.toolsToolStripMenu.Text = "Tools";
            this.optionsToolStripMenu.Name = "optionsToolStripMenu";
            this.optionsToolStripMenu.Text = "Options";
            this.optionsToolStripMenu.Click += new EventHandler(this.optionsToolStripMenu_Click);
            this.licenseToolStripMenu.Name = "licenseToolStripMenu";
            this.licenseToolStripMenu.Text = "Licence";
            this.licenseToolStripMenu.Click += new EventHandler(this.licenseToolStripMenu_Click);
            this.openSchedulerToolStripMenu.Name = "openSchedulerToolStripMenu";
            this.openSchedulerToolStripMenu.Text = "Scheduler";
            this.openSchedulerToolStripMenu.Click += new EventHandler(this.openSchedulerToolStripMenu_Click);
            this.helpMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.userGuideToolStripMenu,
            this.supportToolStripMenu,
            this.checkForUpdatesToolStripMenu,
            this.aboutToolStripMenu});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Text = "Help";
            this.helpMenu.Click += new EventHandler(this.helpMenu_Click);
            this.userGuideToolStripMenu.Name = "userGuideToolStripMenu";
            this.userGuideToolStripMenu.Text = "User Guide";
            this.userGuideToolStripMenu.Click += new EventHandler(this.userGuideToolStripMenu_Click);
            this.supportToolStripMenu.Name = "supportToolStripMenu";
            this.supportToolStripMenu.Text = "Support";
            this.supportToolStripMenu.Click += new EventHandler(this.supportToolStripMenu_Click);
            this.checkForUpdatesToolStripMenu.Name = "checkForUpdatesToolStripMenu";
            this.checkForUpdatesToolStripMenu.Text = "Check for Updates";
            this.checkForUpdatesToolStripMenu.Click += new EventHandler(this.checkForUpdatesToolStripMenu_Click);
            this.aboutToolStripMenu.Name = "aboutToolStripMenu";
            this.aboutToolStripMenu.Text = "About";
            this.aboutToolStripMenu.Click += new EventHandler(this.aboutToolStripMenu_Click);
            this.toolStripComboBox_themeOptions.Items.AddRange(new object[] {
            "AZURE",
            "NightSky",
            "Bright",
            "SkyDance",
            "Sublime"});
            this.toolStripComboBox_themeOptions.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBox_themeOptions.Name = "toolStripComboBox_themeOptions";
            this.toolStripComboBox_themeOptions.Size = new Size(121, 23);
            this.toolStripComboBox_themeOptions.SelectedIndexChanged += new EventHandler(this.toolStripComboBox_themeOptions_SelectedIndex);
            this.toolStripComboBox_themeOptions.Click += new EventHandler(this.toolStripComboBox_themeOptions_Click);
            // statusStrip_mainscreen_biConnector
            this.statusStrip_mainscreen_biConnector.Items.AddRange(new ToolStripItem[] {
            this.label_homescreen_versionInfo});
            this.statusStrip_mainscreen_biConnector.Location = new Point(0, 758);
            this.statusStrip_mainscreen_biConnector.Name = "statusStrip_mainscreen_biConnector";
            this.statusStrip_mainscreen_biConnector.Size = new Size(1200, 22);
            this.statusStrip_mainscreen_biConnector.ItemClicked += new ToolStripItemClickedEventHandler(this.statusStrip_mainscreen_biConnector_ItemClicked);
            this.label_homescreen_versionInfo.Name = "label_homescreen_versionInfo";
            this.label_homescreen_versionInfo.Size = new Size(40, 17);
            this.label_homescreen_versionInfo.Text = "v";
            this.label_mainScreen_sourceFiles.AutoSize = true;
            this.label_mainScreen_sourceFiles.Location = new Point(12, 32);
            this.label_mainScreen_sourceFiles.Name = "label_mainScreen_sourceFiles";
            this.label_mainScreen_sourceFiles.Text = "Source QVD Files";
            this.textBox_mainScreen_treeViewBrowsePath.Location = new Point(12, 52);
            this.textBox_mainScreen_treeViewBrowsePath.Name = "textBox_mainScreen_treeViewBrowsePath";
            this.textBox_mainScreen_treeViewBrowsePath.Size = new Size(300, 23);
            this.button_treeView_browse.Location = new Point(318, 51);
            this.button_treeView_browse.Name = "button_treeView_browse";
            this.button_treeView_browse.Size = new Size(80, 25);
            this.button_treeView_browse.Text = "Browse";
            this.button_treeView_browse.Click += new EventHandler(this.button_treeView_browse_Click);
            this.button_homeScreen_refreshFileSystemList.Location = new Point(404, 51);
            this.button_homeScreen_refreshFileSystemList.Name = "button_homeScreen_refreshFileSystemList";
            this.button_homeScreen_refreshFileSystemList.Size = new Size(88, 25);
            this.button_homeScreen_refreshFileSystemList.Text = "Refresh";
            this.button_homeScreen_refreshFileSystemList.Click += new EventHandler(this.button_homeScreen_refreshFileSystemList_Click);
            this.treeFileView_mainScreen_qvdDataSource.CheckBoxes = true;
            this.treeFileView_mainScreen_qvdDataSource.ImageIndex = 0;
            this.treeFileView_mainScreen_qvdDataSource.ImageList = this.imageList_mainScreen_fileTree;
            this.treeFileView_mainScreen_qvdDataSource.Location = new Point(12, 82);
            this.treeFileView_mainScreen_qvdDataSource.Name = "treeFileView_mainScreen_qvdDataSource";
            this.treeFileView_mainScreen_qvdDataSource.SelectedImageIndex = 0;
            this.treeFileView_mainScreen_qvdDataSource.Size = new Size(480, 370);
            this.treeFileView_mainScreen_qvdDataSource.BeforeExpand += new TreeViewCancelEventHandler(this.treeFileView_BeforeExpand);
            this.treeFileView_mainScreen_qvdDataSource.AfterCheck += new TreeViewEventHandler(this.treeFileView_mainScreen_qvdDataSource_AfterCheck);
            this.treeFileView_mainScreen_qvdDataSource.AfterExpand += new TreeViewEventHandler(this.treeFileView_mainScreen_qvdDataSource_AfterExpand);
            this.treeFileView_mainScreen_qvdDataSource.AfterSelect += new TreeViewEventHandler(this.treeFileView_mainScreen_qvdDataSource_AfterSelect);
            this.label_mainScreen_selectedFiles.AutoSize = true;
            this.label_mainScreen_selectedFiles.Location = new Point(12, 460);
            this.label_mainScreen_selectedFiles.Name = "label_mainScreen_selectedFiles";
            this.label_mainScreen_selectedFiles.Text = "Selected Files";
            this.listBox_mainScreen_sourceQvdList.AllowDrop = true;
            this.listBox_mainScreen_sourceQvdList.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader_sourceQvdList_index,
            this.columnHeader_sourceQvdList_name,
            this.columnHeader_sourceQvdList_size});
            this.listBox_mainScreen_sourceQvdList.FullRowSelect = true;
            this.listBox_mainScreen_sourceQvdList.Location = new Point(12, 480);
            this.listBox_mainScreen_sourceQvdList.Name = "listBox_mainScreen_sourceQvdList";
            this.listBox_mainScreen_sourceQvdList.ShowItemToolTips = true;
            this.listBox_mainScreen_sourceQvdList.Size = new Size(480, 230);
            this.listBox_mainScreen_sourceQvdList.UseCompatibleStateImageBehavior = false;
            this.listBox_mainScreen_sourceQvdList.View = View.Details;
            this.listBox_mainScreen_sourceQvdList.DragDrop += new DragEventHandler(this.listBox_mainScreen_sourceQvdList_DragDrop);
            this.listBox_mainScreen_sourceQvdList.DragEnter += new DragEventHandler(this.listBox_mainScreen_sourceQvdList_DragEnter);
            this.listBox_mainScreen_sourceQvdList.SelectedIndexChanged += new EventHandler(this.listBox_mainScreen_sourceQvdList_SelectedIndexChanged);
            this.button_homeScreen_clearSourceQVDSelctions.Location = new Point(12, 718);
            this.button_homeScreen_clearSourceQVDSelctions.Name = "button_homeScreen_clearSourceQVDSelctions";
            this.button_homeScreen_clearSourceQVDSelctions.Size = new Size(150, 30);
            this.button_homeScreen_clearSourceQVDSelctions.Text = "Clear Selection";
            this.button_homeScreen_clearSourceQVDSelctions.Click += new EventHandler(this.button_homeScreen_clearSourceQVDSelctions_Click);
            this.label_mainScreen_destination.AutoSize = true;
            this.label_mainScreen_destination.Location = new Point(510, 32);
            this.label_mainScreen_destination.Name = "label_mainScreen_destination";
            this.label_mainScreen_destination.Text = "Destination";
            this.comboBox_mainScreen_dataDestinationSelector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_mainScreen_dataDestinationSelector.Location = new Point(510, 52);
            this.comboBox_mainScreen_dataDestinationSelector.Name = "comboBox_mainScreen_dataDestinationSelector";
            this.comboBox_mainScreen_dataDestinationSelector.Size = new Size(320, 24);
            this.comboBox_mainScreen_dataDestinationSelector.SelectedIndexChanged += new EventHandler(this.comboBox_mainScreen_dataDestinationSelector_SelectedIndexChanged);
            this.pictureBox_mainScreen_destType.Location = new Point(1108, 28);
            this.pictureBox_mainScreen_destType.Name = "pictureBox_mainScreen_destType";
            this.pictureBox_mainScreen_destType.Size = new Size(80, 50);
            this.pictureBox_mainScreen_destType.SizeMode = PictureBoxSizeMode.Zoom;
            // tabControl_display
            this.tabControl_display.Location = new Point(510, 84);
            this.tabControl_display.Name = "tabControl_display";
            this.tabControl_display.Size = new Size(678, 662);
            // tabControl_main
            this.tabControl_main.Controls.AddRange(new Control[] {
            this.tab_default,
            this.tab_dest_sql_server,
            this.tab_dest_powerbi_service,
            this.tab_dest_encrypted_qvd,
            this.tab_dest_delimited_file,
            this.tab_dest_excel,
            this.tab_dest_google_big_query,
            this.tab_dest_salesforce,
            this.tab_dest_looker,
            this.tab_dest_email,
            this.tab_dest_netsuite,
            this.tab_dest_snowflake,
            this.tab_dest_spark,
            this.tab_dest_azure,
            this.tab_dest_gcp,
            this.tab_dest_aws,
            this.tab_dest_amazon_redshift,
            this.tab_dest_mongodb,
            this.tab_dest_oracle});
            this.tabControl_main.Location = new Point(510, 84);
            this.tabControl_main.Name = "tabControl_main";
            this.tabControl_main.Size = new Size(678, 662);
            // tab_default
            this.tab_default.Controls.AddRange(new Control[] {
            this.label_default_info});
            this.tab_default.Location = new Point(4, 24);
            this.tab_default.Name = "tab_default";
            this.tab_default.Size = new Size(670, 634);
            this.tab_default.Text = "Welcome";
            this.tab_default.Click += new EventHandler(this.tab_default_Click);
            this.label_default_info.Location = new Point(20, 20);
            this.label_default_info.Name = "label_default_info";
            this.label_default_info.Size = new Size(620, 40);
            this.label_default_info.Text = "Select source QVD files on the left (tick them in the tree or drop them on the list), then choose a destination above.";
            // tab_dest_sql_server
            this.tab_dest_sql_server.Controls.AddRange(new Control[] {
            this.groupBox_msSqlServer_dbConn,
            this.label_msSqlServer_destSchema,
            this.textBox_msSqlServer_destSchema,
            this.radioButton_TruncateLoadSQLTable,
            this.radioButton_AppendSQLTable,
            this.checkBox_mssql_enforce_datatype_conversion,
            this.button_msSQLServer_dataLoadOptions,
            this.button_msSQLServer_LoadQVDtoDB,
            this.button_msSqlServer_saveConfig,
            this.button_msSqlServer_getParams,
            this.button_msSqlServer_clear});
            this.tab_dest_sql_server.Location = new Point(4, 24);
            this.tab_dest_sql_server.Name = "tab_dest_sql_server";
            this.tab_dest_sql_server.Size = new Size(670, 634);
            this.tab_dest_sql_server.Text = "Microsoft SQL Server Database Connection";
            this.tab_dest_sql_server.Click += new EventHandler(this.tab_dest_sql_server_Click);
            // groupBox_msSqlServer_dbConn
            this.groupBox_msSqlServer_dbConn.Controls.AddRange(new Control[] {
            this.label_msSqlServer_databaseType,
            this.comboBox_msSqlServer_targetDatabaseType,
            this.label_msSqlServer_connString,
            this.textBox_msSqlServer_dbConnString,
            this.button_msSqlServer_loginToDBServer,
            this.button_msSqlServer_disconnectServer,
            this.pictureBox_msSqlServer_connectionStatus,
            this.label_mssqlServer_connServer,
            this.label_mssqlServer_connDatabase});
            this.groupBox_msSqlServer_dbConn.Location = new Point(15, 15);
            this.groupBox_msSqlServer_dbConn.Name = "groupBox_msSqlServer_dbConn";
            this.groupBox_msSqlServer_dbConn.Size = new Size(640, 195);
            this.groupBox_msSqlServer_dbConn.Text = "Microsoft SQL Server Database Connection";
            this.groupBox_msSqlServer_dbConn.Enter += new EventHandler(this.groupBox_msSqlServer_dbConn_Enter);
            this.label_msSqlServer_databaseType.AutoSize = true;
            this.label_msSqlServer_databaseType.Location = new Point(15, 30);
            this.label_msSqlServer_databaseType.Name = "label_msSqlServer_databaseType";
            this.label_msSqlServer_databaseType.Text = "Database Type";
            this.comboBox_msSqlServer_targetDatabaseType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_msSqlServer_targetDatabaseType.Location = new Point(180, 27);
            this.comboBox_msSqlServer_targetDatabaseType.Name = "comboBox_msSqlServer_targetDatabaseType";
            this.comboBox_msSqlServer_targetDatabaseType.Size = new Size(200, 24);
            this.comboBox_msSqlServer_targetDatabaseType.SelectedIndexChanged += new EventHandler(this.comboBox_msSqlServer_targetDatabaseType_SelectedIndexChanged);
            this.label_msSqlServer_connString.AutoSize = true;
            this.label_msSqlServer_connString.Location = new Point(15, 65);
            this.label_msSqlServer_connString.Name = "label_msSqlServer_connString";
            this.label_msSqlServer_connString.Text = "Connection String";
            this.textBox_msSqlServer_dbConnString.Location = new Point(180, 62);
            this.textBox_msSqlServer_dbConnString.Name = "textBox_msSqlServer_dbConnString";
            this.textBox_msSqlServer_dbConnString.Size = new Size(440, 23);
            this.button_msSqlServer_loginToDBServer.Location = new Point(180, 95);
            this.button_msSqlServer_loginToDBServer.Name = "button_msSqlServer_loginToDBServer";
            this.button_msSqlServer_loginToDBServer.Size = new Size(120, 30);
            this.button_msSqlServer_loginToDBServer.Text = "Connect";
            this.button_msSqlServer_loginToDBServer.Click += new EventHandler(this.button_msSqlServer_loginToDBServer_Click);
            this.button_msSqlServer_disconnectServer.Location = new Point(180, 95);
            this.button_msSqlServer_disconnectServer.Name = "button_msSqlServer_disconnectServer";
            this.button_msSqlServer_disconnectServer.Size = new Size(120, 30);
            this.button_msSqlServer_disconnectServer.Text = "Disconnect";
            this.button_msSqlServer_disconnectServer.Visible = false;
            this.button_msSqlServer_disconnectServer.Click += new EventHandler(this.button_msSqlServer_disconnectServer_Click);
            this.pictureBox_msSqlServer_connectionStatus.Location = new Point(310, 95);
            this.pictureBox_msSqlServer_connectionStatus.Name = "pictureBox_msSqlServer_connectionStatus";
            this.pictureBox_msSqlServer_connectionStatus.Size = new Size(30, 30);
            this.pictureBox_msSqlServer_connectionStatus.SizeMode = PictureBoxSizeMode.Zoom;
            this.label_mssqlServer_connServer.Location = new Point(15, 135);
            this.label_mssqlServer_connServer.Name = "label_mssqlServer_connServer";
            this.label_mssqlServer_connServer.Size = new Size(600, 20);
            this.label_mssqlServer_connServer.Text = "";
            this.label_mssqlServer_connDatabase.Location = new Point(15, 160);
            this.label_mssqlServer_connDatabase.Name = "label_mssqlServer_connDatabase";
            this.label_mssqlServer_connDatabase.Size = new Size(600, 20);
            this.label_mssqlServer_connDatabase.Text = "";
            this.label_msSqlServer_destSchema.AutoSize = true;
            this.label_msSqlServer_destSchema.Location = new Point(15, 225);
            this.label_msSqlServer_destSchema.Name = "label_msSqlServer_destSchema";
            this.label_msSqlServer_destSchema.Text = "Destination Schema";
            this.textBox_msSqlServer_destSchema.Location = new Point(195, 222);
            this.textBox_msSqlServer_destSchema.Name = "textBox_msSqlServer_destSchema";
            this.textBox_msSqlServer_destSchema.Size = new Size(200, 23);
            this.textBox_msSqlServer_destSchema.TextChanged += new EventHandler(this.textBox_msSqlServer_destSchema_TextChanged);
            this.radioButton_TruncateLoadSQLTable.AutoSize = true;
            this.radioButton_TruncateLoadSQLTable.Location = new Point(15, 260);
            this.radioButton_TruncateLoadSQLTable.Name = "radioButton_TruncateLoadSQLTable";
            this.radioButton_TruncateLoadSQLTable.Text = "Truncate and Load";
            this.radioButton_TruncateLoadSQLTable.CheckedChanged += new EventHandler(this.radioButton_TruncateLoadSQLTable_CheckedChanged);
            this.radioButton_AppendSQLTable.AutoSize = true;
            this.radioButton_AppendSQLTable.Checked = true;
            this.radioButton_AppendSQLTable.Location = new Point(195, 260);
            this.radioButton_AppendSQLTable.Name = "radioButton_AppendSQLTable";
            this.radioButton_AppendSQLTable.Text = "Append";
            this.radioButton_AppendSQLTable.CheckedChanged += new EventHandler(this.radioButton_AppendSQLTable_CheckedChanged);
            this.checkBox_mssql_enforce_datatype_conversion.AutoSize = true;
            this.checkBox_mssql_enforce_datatype_conversion.Checked = true;
            this.checkBox_mssql_enforce_datatype_conversion.Location = new Point(15, 295);
            this.checkBox_mssql_enforce_datatype_conversion.Name = "checkBox_mssql_enforce_datatype_conversion";
            this.checkBox_mssql_enforce_datatype_conversion.Text = "Enforce data type conversion";
            this.checkBox_mssql_enforce_datatype_conversion.CheckedChanged += new EventHandler(this.checkBox_mssql_enforce_datatype_conversion_CheckedChanged);
            this.button_msSQLServer_dataLoadOptions.Location = new Point(15, 335);
            this.button_msSQLServer_dataLoadOptions.Name = "button_msSQLServer_dataLoadOptions";
            this.button_msSQLServer_dataLoadOptions.Size = new Size(150, 30);
            this.button_msSQLServer_dataLoadOptions.Text = "Data Load Options";
            this.button_msSQLServer_dataLoadOptions.Click += new EventHandler(this.button_msSQLServer_dataLoadOptions_Click);
            this.button_msSQLServer_LoadQVDtoDB.Location = new Point(175, 335);
            this.button_msSQLServer_LoadQVDtoDB.Name = "button_msSQLServer_LoadQVDtoDB";
            this.button_msSQLServer_LoadQVDtoDB.Size = new Size(150, 30);
            this.button_msSQLServer_LoadQVDtoDB.Text = "Load Data";
            this.button_msSQLServer_LoadQVDtoDB.Click += new EventHandler(this.button_LoadQVDtoDB_Click);
            this.button_msSqlServer_saveConfig.Location = new Point(15, 375);
            this.button_msSqlServer_saveConfig.Name = "button_msSqlServer_saveConfig";
            this.button_msSqlServer_saveConfig.Size = new Size(150, 30);
            this.button_msSqlServer_saveConfig.Text = "Save Config";
            this.button_msSqlServer_saveConfig.Click += new EventHandler(this.button_msSqlServer_saveConfig_Click);
            this.button_msSqlServer_getParams.Location = new Point(175, 375);
            this.button_msSqlServer_getParams.Name = "button_msSqlServer_getParams";
            this.button_msSqlServer_getParams.Size = new Size(150, 30);
            this.button_msSqlServer_getParams.Text = "Copy Parameters";
            this.button_msSqlServer_getParams.Click += new EventHandler(this.button_msSqlServer_getParams_Click);
            this.button_msSqlServer_clear.Location = new Point(335, 375);
            this.button_msSqlServer_clear.Name = "button_msSqlServer_clear";
            this.button_msSqlServer_clear.Size = new Size(150, 30);
            this.button_msSqlServer_clear.Text = "Clear";
            this.button_msSqlServer_clear.Click += new EventHandler(this.button_msSqlServer_clear_Click);
            // tab_dest_powerbi_service
            this.tab_dest_powerbi_service.Controls.AddRange(new Control[] {
            this.groupBox_msPowerbiService_pbiWorkspaceSelection,
            this.label_msPowerbiService_datasetName,
            this.textBox_msPowerBIService_datasetName,
            this.radioButton_msPowerbiService_loadViaSQLServer,
            this.radioButton_msPowerbiService_loadViaRest,
            this.checkBox_msPowerbiService_autoCreatePBIModel,
            this.checkBox_msPowerbiService_reloadDataSet,
            this.checkbox_msPowerbiService_enforceDatatypeConversion,
            this.checkbox_msPowerbiService_detectRelationships,
            this.button_msPowerbiService_displayRelations,
            this.checkbox_msPowerbiService_enableAdvConfig,
            this.button_msPowerbiService_advConfig,
            this.button_msPowerbiService_resetConfig,
            this.button_msPowerbiService_dataLoadOptions,
            this.button_msPowerbiService_createPbiDataModel,
            this.button_msPowerbiService_saveConfig,
            this.button_msPowerbiService_getParams,
            this.button_msPowerbiService_clear,
            this.button_BackupPBIWorkspace,
            this.button_createAppConfig,
            this.textbox_jsonConfiguration,
            this.button_saveJsonConfig});
            this.tab_dest_powerbi_service.Location = new Point(4, 24);
            this.tab_dest_powerbi_service.Name = "tab_dest_powerbi_service";
            this.tab_dest_powerbi_service.Size = new Size(670, 634);
            this.tab_dest_powerbi_service.Text = "Microsoft PowerBI Service";
            this.tab_dest_powerbi_service.Click += new EventHandler(this.tab_dest_powerbi_service_Click);
            // groupBox_msPowerbiService_pbiWorkspaceSelection
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.Controls.AddRange(new Control[] {
            this.button_powerBILoginScreenLauncher,
            this.label_mspowerBiService_currentWorkspace});
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.Location = new Point(15, 15);
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.Name = "groupBox_msPowerbiService_pbiWorkspaceSelection";
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.Size = new Size(640, 95);
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.Text = "Workspace";
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.Enter += new EventHandler(this.groupBox_msPowerbiService_pbiWorkspaceSelection_Enter);
            this.button_powerBILoginScreenLauncher.Location = new Point(15, 25);
            this.button_powerBILoginScreenLauncher.Name = "button_powerBILoginScreenLauncher";
            this.button_powerBILoginScreenLauncher.Size = new Size(150, 30);
            this.button_powerBILoginScreenLauncher.Text = "SIGN IN";
            this.button_powerBILoginScreenLauncher.Click += new EventHandler(this.button_powerBILoginScreenLauncher_Click);
            this.label_mspowerBiService_currentWorkspace.AutoSize = true;
            this.label_mspowerBiService_currentWorkspace.Location = new Point(180, 32);
            this.label_mspowerBiService_currentWorkspace.Name = "label_mspowerBiService_currentWorkspace";
            this.label_mspowerBiService_currentWorkspace.Text = "Selected Workspace : Sign In Required";
            this.label_mspowerBiService_currentWorkspace.Click += new EventHandler(this.label_mspowerBiService_currentWorkspace_Click);
            this.label_msPowerbiService_datasetName.AutoSize = true;
            this.label_msPowerbiService_datasetName.Location = new Point(15, 125);
            this.label_msPowerbiService_datasetName.Name = "label_msPowerbiService_datasetName";
            this.label_msPowerbiService_datasetName.Text = "Dataset Name";
            this.textBox_msPowerBIService_datasetName.Location = new Point(195, 122);
            this.textBox_msPowerBIService_datasetName.Name = "textBox_msPowerBIService_datasetName";
            this.textBox_msPowerBIService_datasetName.Size = new Size(300, 23);
            this.textBox_msPowerBIService_datasetName.TextChanged += new EventHandler(this.textBox_msPowerBIService_datasetName_TextChanged);
            this.radioButton_msPowerbiService_loadViaSQLServer.AutoSize = true;
            this.radioButton_msPowerbiService_loadViaSQLServer.Checked = true;
            this.radioButton_msPowerbiService_loadViaSQLServer.Location = new Point(15, 160);
            this.radioButton_msPowerbiService_loadViaSQLServer.Name = "radioButton_msPowerbiService_loadViaSQLServer";
            this.radioButton_msPowerbiService_loadViaSQLServer.Text = "Load via SQL Server";
            this.radioButton_msPowerbiService_loadViaSQLServer.CheckedChanged += new EventHandler(this.radioButton_msPowerbiService_loadViaSQLServer_CheckedChanged);
            this.radioButton_msPowerbiService_loadViaRest.AutoSize = true;
            this.radioButton_msPowerbiService_loadViaRest.Location = new Point(195, 160);
            this.radioButton_msPowerbiService_loadViaRest.Name = "radioButton_msPowerbiService_loadViaRest";
            this.radioButton_msPowerbiService_loadViaRest.Text = "Load via REST API";
            this.radioButton_msPowerbiService_loadViaRest.CheckedChanged += new EventHandler(this.radioButton_msPowerbiService_loadViaRest_CheckedChanged);
            this.checkBox_msPowerbiService_autoCreatePBIModel.AutoSize = true;
            this.checkBox_msPowerbiService_autoCreatePBIModel.Location = new Point(15, 195);
            this.checkBox_msPowerbiService_autoCreatePBIModel.Name = "checkBox_msPowerbiService_autoCreatePBIModel";
            this.checkBox_msPowerbiService_autoCreatePBIModel.Text = "Auto-create Power BI model";
            this.checkBox_msPowerbiService_autoCreatePBIModel.CheckedChanged += new EventHandler(this.checkBox_msPowerbiService_autoCreatePBIModel_CheckedChanged);
            this.checkBox_msPowerbiService_reloadDataSet.AutoSize = true;
            this.checkBox_msPowerbiService_reloadDataSet.Location = new Point(15, 225);
            this.checkBox_msPowerbiService_reloadDataSet.Name = "checkBox_msPowerbiService_reloadDataSet";
            this.checkBox_msPowerbiService_reloadDataSet.Text = "Reload existing dataset";
            this.checkBox_msPowerbiService_reloadDataSet.CheckedChanged += new EventHandler(this.checkBox_msPowerbiService_reloadDataSet_CheckedChanged);
            this.checkbox_msPowerbiService_enforceDatatypeConversion.AutoSize = true;
            this.checkbox_msPowerbiService_enforceDatatypeConversion.Location = new Point(15, 255);
            this.checkbox_msPowerbiService_enforceDatatypeConversion.Name = "checkbox_msPowerbiService_enforceDatatypeConversion";
            this.checkbox_msPowerbiService_enforceDatatypeConversion.Text = "Enforce data type conversion";
            this.checkbox_msPowerbiService_enforceDatatypeConversion.CheckedChanged += new EventHandler(this.checkbox_msPowerbiService_enforceDatatypeConversion_CheckedChanged);
            this.checkbox_msPowerbiService_detectRelationships.AutoSize = true;
            this.checkbox_msPowerbiService_detectRelationships.Location = new Point(15, 285);
            this.checkbox_msPowerbiService_detectRelationships.Name = "checkbox_msPowerbiService_detectRelationships";
            this.checkbox_msPowerbiService_detectRelationships.Text = "Detect relationships";
            this.checkbox_msPowerbiService_detectRelationships.CheckedChanged += new EventHandler(this.checkbox_msPowerbiService_detectRelationships_CheckedChanged);
            this.button_msPowerbiService_displayRelations.Enabled = false;
            this.button_msPowerbiService_displayRelations.Location = new Point(250, 280);
            this.button_msPowerbiService_displayRelations.Name = "button_msPowerbiService_displayRelations";
            this.button_msPowerbiService_displayRelations.Size = new Size(150, 30);
            this.button_msPowerbiService_displayRelations.Text = "Show Relationships";
            this.button_msPowerbiService_displayRelations.Click += new EventHandler(this.button_msPowerbiService_displayRelations_Click);
            this.checkbox_msPowerbiService_enableAdvConfig.AutoSize = true;
            this.checkbox_msPowerbiService_enableAdvConfig.Location = new Point(15, 320);
            this.checkbox_msPowerbiService_enableAdvConfig.Name = "checkbox_msPowerbiService_enableAdvConfig";
            this.checkbox_msPowerbiService_enableAdvConfig.Text = "Advanced configuration";
            this.checkbox_msPowerbiService_enableAdvConfig.CheckedChanged += new EventHandler(this.checkbox_msPowerbiService_enableAdvConfig_CheckedChanged);
            this.button_msPowerbiService_advConfig.Enabled = false;
            this.button_msPowerbiService_advConfig.Location = new Point(250, 315);
            this.button_msPowerbiService_advConfig.Name = "button_msPowerbiService_advConfig";
            this.button_msPowerbiService_advConfig.Size = new Size(150, 30);
            this.button_msPowerbiService_advConfig.Text = "Edit Config";
            this.button_msPowerbiService_advConfig.Click += new EventHandler(this.button_msPowerbiService_advConfig_Click);
            this.button_msPowerbiService_resetConfig.Enabled = false;
            this.button_msPowerbiService_resetConfig.Location = new Point(410, 315);
            this.button_msPowerbiService_resetConfig.Name = "button_msPowerbiService_resetConfig";
            this.button_msPowerbiService_resetConfig.Size = new Size(150, 30);
            this.button_msPowerbiService_resetConfig.Text = "Reset Config";
            this.button_msPowerbiService_resetConfig.Click += new EventHandler(this.button_msPowerbiService_resetConfig_Click);
            this.button_msPowerbiService_dataLoadOptions.Location = new Point(15, 365);
            this.button_msPowerbiService_dataLoadOptions.Name = "button_msPowerbiService_dataLoadOptions";
            this.button_msPowerbiService_dataLoadOptions.Size = new Size(150, 30);
            this.button_msPowerbiService_dataLoadOptions.Text = "Data Load Options";
            this.button_msPowerbiService_dataLoadOptions.Click += new EventHandler(this.button_msPowerbiService_dataLoadOptions_Click);
            this.button_msPowerbiService_createPbiDataModel.Location = new Point(175, 365);
            this.button_msPowerbiService_createPbiDataModel.Name = "button_msPowerbiService_createPbiDataModel";
            this.button_msPowerbiService_createPbiDataModel.Size = new Size(150, 30);
            this.button_msPowerbiService_createPbiDataModel.Text = "Load Data";
            this.button_msPowerbiService_createPbiDataModel.Click += new EventHandler(this.button_msPowerbiService_createPbiDataModel_Click);
            this.button_msPowerbiService_saveConfig.Location = new Point(15, 405);
            this.button_msPowerbiService_saveConfig.Name = "button_msPowerbiService_saveConfig";
            this.button_msPowerbiService_saveConfig.Size = new Size(150, 30);
            this.button_msPowerbiService_saveConfig.Text = "Save Config";
            this.button_msPowerbiService_saveConfig.Click += new EventHandler(this.button_msPowerbiService_saveConfig_Click);
            this.button_msPowerbiService_getParams.Location = new Point(175, 405);
            this.button_msPowerbiService_getParams.Name = "button_msPowerbiService_getParams";
            this.button_msPowerbiService_getParams.Size = new Size(150, 30);
            this.button_msPowerbiService_getParams.Text = "Copy Parameters";
            this.button_msPowerbiService_getParams.Click += new EventHandler(this.button_msPowerbiService_getParams_Click);
            this.button_msPowerbiService_clear.Location = new Point(335, 405);
            this.button_msPowerbiService_clear.Name = "button_msPowerbiService_clear";
            this.button_msPowerbiService_clear.Size = new Size(150, 30);
            this.button_msPowerbiService_clear.Text = "Clear";
            this.button_msPowerbiService_clear.Click += new EventHandler(this.button_msPowerbiService_clear_Click);
            this.button_BackupPBIWorkspace.Location = new Point(15, 450);
            this.button_BackupPBIWorkspace.Name = "button_BackupPBIWorkspace";
            this.button_BackupPBIWorkspace.Size = new Size(150, 30);
            this.button_BackupPBIWorkspace.Text = "Backup Workspace";
            this.button_BackupPBIWorkspace.Click += new EventHandler(this.button_selectLocalPBIBackupFolder_Click);
            this.button_createAppConfig.Location = new Point(175, 450);
            this.button_createAppConfig.Name = "button_createAppConfig";
            this.button_createAppConfig.Size = new Size(150, 30);
            this.button_createAppConfig.Text = "Create Config";
            this.button_createAppConfig.Visible = false;
            this.button_createAppConfig.Click += new EventHandler(this.button_createAppConfig_Click);
            this.textbox_jsonConfiguration.Location = new Point(15, 490);
            this.textbox_jsonConfiguration.Multiline = true;
            this.textbox_jsonConfiguration.Name = "textbox_jsonConfiguration";
            this.textbox_jsonConfiguration.ScrollBars = ScrollBars.Both;
            this.textbox_jsonConfiguration.Size = new Size(640, 130);
            this.button_saveJsonConfig.Enabled = false;
            this.button_saveJsonConfig.Location = new Point(505, 450);
            this.button_saveJsonConfig.Name = "button_saveJsonConfig";
            this.button_saveJsonConfig.Size = new Size(150, 30);
            this.button_saveJsonConfig.Text = "Save JSON Config";
            this.button_saveJsonConfig.Click += new EventHandler(this.button_saveJsonConfig_Click);
            // tab_dest_encrypted_qvd
            this.tab_dest_encrypted_qvd.Controls.AddRange(new Control[] {
            this.radioButtongroupBox_qvdEncryption_encrypt,
            this.radioButtongroupBox_qvdEncryption_decrypt,
            this.label_qvdEncryption_destination,
            this.label_qvdEncryption_browseDest,
            this.button_qvdEncryption_browseDest,
            this.label_qvdEncryption_conversionKey,
            this.textBox_qvdEncryption_conversionKey,
            this.pictureBox_qvdEncryption_conversionKey,
            this.button_qvdEncryption_conversionKey,
            this.button_qvdEncryption_generateEncryptionKey,
            this.button_qvdEncryption_convert,
            this.button_qvdEncryption_saveConfig,
            this.button_qvdEncryption_copyParams,
            this.button_qvdEncryption_clear});
            this.tab_dest_encrypted_qvd.Location = new Point(4, 24);
            this.tab_dest_encrypted_qvd.Name = "tab_dest_encrypted_qvd";
            this.tab_dest_encrypted_qvd.Size = new Size(670, 634);
            this.tab_dest_encrypted_qvd.Text = "QVD Encryption";
            this.radioButtongroupBox_qvdEncryption_encrypt.AutoSize = true;
            this.radioButtongroupBox_qvdEncryption_encrypt.Checked = true;
            this.radioButtongroupBox_qvdEncryption_encrypt.Location = new Point(15, 15);
            this.radioButtongroupBox_qvdEncryption_encrypt.Name = "radioButtongroupBox_qvdEncryption_encrypt";
            this.radioButtongroupBox_qvdEncryption_encrypt.Text = "Encrypt";
            this.radioButtongroupBox_qvdEncryption_encrypt.CheckedChanged += new EventHandler(this.radioButtongroupBox_qvdEncryption_encrypt_CheckedChanged);
            this.radioButtongroupBox_qvdEncryption_decrypt.AutoSize = true;
            this.radioButtongroupBox_qvdEncryption_decrypt.Location = new Point(195, 15);
            this.radioButtongroupBox_qvdEncryption_decrypt.Name = "radioButtongroupBox_qvdEncryption_decrypt";
            this.radioButtongroupBox_qvdEncryption_decrypt.Text = "Decrypt";
            this.radioButtongroupBox_qvdEncryption_decrypt.CheckedChanged += new EventHandler(this.radioButtongroupBox_qvdEncryption_decrypt_CheckedChanged);
            this.label_qvdEncryption_destination.AutoSize = true;
            this.label_qvdEncryption_destination.Location = new Point(15, 55);
            this.label_qvdEncryption_destination.Name = "label_qvdEncryption_destination";
            this.label_qvdEncryption_destination.Text = "Destination Folder";
            this.label_qvdEncryption_browseDest.Location = new Point(195, 55);
            this.label_qvdEncryption_browseDest.Name = "label_qvdEncryption_browseDest";
            this.label_qvdEncryption_browseDest.Size = new Size(330, 20);
            this.label_qvdEncryption_browseDest.Text = "No file selected";
            this.button_qvdEncryption_browseDest.Location = new Point(535, 50);
            this.button_qvdEncryption_browseDest.Name = "button_qvdEncryption_browseDest";
            this.button_qvdEncryption_browseDest.Size = new Size(100, 30);
            this.button_qvdEncryption_browseDest.Text = "Browse";
            this.button_qvdEncryption_browseDest.Click += new EventHandler(this.button_qvdEncryption_browseDest_Click);
            this.label_qvdEncryption_conversionKey.AutoSize = true;
            this.label_qvdEncryption_conversionKey.Location = new Point(15, 95);
            this.label_qvdEncryption_conversionKey.Name = "label_qvdEncryption_conversionKey";
            this.label_qvdEncryption_conversionKey.Text = "Encryption Key";
            this.textBox_qvdEncryption_conversionKey.Location = new Point(195, 92);
            this.textBox_qvdEncryption_conversionKey.Name = "textBox_qvdEncryption_conversionKey";
            this.textBox_qvdEncryption_conversionKey.ReadOnly = true;
            this.textBox_qvdEncryption_conversionKey.Size = new Size(330, 23);
            this.pictureBox_qvdEncryption_conversionKey.Location = new Point(535, 92);
            this.pictureBox_qvdEncryption_conversionKey.Name = "pictureBox_qvdEncryption_conversionKey";
            this.pictureBox_qvdEncryption_conversionKey.Size = new Size(24, 24);
            this.pictureBox_qvdEncryption_conversionKey.SizeMode = PictureBoxSizeMode.Zoom;
            this.button_qvdEncryption_conversionKey.Location = new Point(195, 125);
            this.button_qvdEncryption_conversionKey.Name = "button_qvdEncryption_conversionKey";
            this.button_qvdEncryption_conversionKey.Size = new Size(120, 30);
            this.button_qvdEncryption_conversionKey.Text = "Copy Key";
            this.button_qvdEncryption_conversionKey.Click += new EventHandler(this.button_qvdEncryption_conversionKey_Click);
            this.button_qvdEncryption_generateEncryptionKey.Location = new Point(325, 125);
            this.button_qvdEncryption_generateEncryptionKey.Name = "button_qvdEncryption_generateEncryptionKey";
            this.button_qvdEncryption_generateEncryptionKey.Size = new Size(150, 30);
            this.button_qvdEncryption_generateEncryptionKey.Text = "Generate New Key";
            this.button_qvdEncryption_generateEncryptionKey.Click += new EventHandler(this.button_qvdEncryption_generateEncryptionKey_Click);
            this.button_qvdEncryption_convert.Location = new Point(15, 175);
            this.button_qvdEncryption_convert.Name = "button_qvdEncryption_convert";
            this.button_qvdEncryption_convert.Size = new Size(150, 30);
            this.button_qvdEncryption_convert.Text = "Encrypt File(s)";
            this.button_qvdEncryption_convert.Click += new EventHandler(this.button_qvdEncryption_convert_Click);
            this.button_qvdEncryption_saveConfig.Location = new Point(15, 215);
            this.button_qvdEncryption_saveConfig.Name = "button_qvdEncryption_saveConfig";
            this.button_qvdEncryption_saveConfig.Size = new Size(150, 30);
            this.button_qvdEncryption_saveConfig.Text = "Save Config";
            this.button_qvdEncryption_saveConfig.Click += new EventHandler(this.button_qvdEncryption_saveConfig_Click);
            this.button_qvdEncryption_copyParams.Location = new Point(175, 215);
            this.button_qvdEncryption_copyParams.Name = "button_qvdEncryption_copyParams";
            this.button_qvdEncryption_copyParams.Size = new Size(150, 30);
            this.button_qvdEncryption_copyParams.Text = "Copy Parameters";
            this.button_qvdEncryption_copyParams.Click += new EventHandler(this.button_qvdEncryption_copyParams_Click);
            this.button_qvdEncryption_clear.Location = new Point(335, 215);
            this.button_qvdEncryption_clear.Name = "button_qvdEncryption_clear";
            this.button_qvdEncryption_clear.Size = new Size(150, 30);
            this.button_qvdEncryption_clear.Text = "Clear";
            this.button_qvdEncryption_clear.Click += new EventHandler(this.button_qvdEncryption_clear_Click);
            // tab_dest_delimited_file
            this.tab_dest_delimited_file.Controls.AddRange(new Control[] {
            this.label_delimitedFile_destination,
            this.label_delimitedFile_qvdConversionDestination,
            this.button_delimitedFile_selectQVDForConversion,
            this.label_delimitedFile_delimiter,
            this.textBox_delimitedFile_qvdConversionDelimiter,
            this.label_delimitedFile_extension,
            this.textBox_delimitedFile_qvdConversionExtension,
            this.radioButton_delimitedFile_truncateLoadFile,
            this.radioButton_delimitedFile_appendLoadFile,
            this.button_convertQvdToDelimited,
            this.button_delimitedFile_saveConfig,
            this.button_delimitedFile_getParams,
            this.button_delimitedFile_clear});
            this.tab_dest_delimited_file.Location = new Point(4, 24);
            this.tab_dest_delimited_file.Name = "tab_dest_delimited_file";
            this.tab_dest_delimited_file.Size = new Size(670, 634);
            this.tab_dest_delimited_file.Text = "Delimited File";
            this.label_delimitedFile_destination.AutoSize = true;
            this.label_delimitedFile_destination.Location = new Point(15, 20);
            this.label_delimitedFile_destination.Name = "label_delimitedFile_destination";
            this.label_delimitedFile_destination.Text = "Destination Folder";
            this.label_delimitedFile_qvdConversionDestination.Location = new Point(195, 20);
            this.label_delimitedFile_qvdConversionDestination.Name = "label_delimitedFile_qvdConversionDestination";
            this.label_delimitedFile_qvdConversionDestination.Size = new Size(330, 20);
            this.label_delimitedFile_qvdConversionDestination.Text = "No file selected";
            this.label_delimitedFile_qvdConversionDestination.Click += new EventHandler(this.label_delimitedFile_qvdConversionDestination_Click);
            this.button_delimitedFile_selectQVDForConversion.Location = new Point(535, 15);
            this.button_delimitedFile_selectQVDForConversion.Name = "button_delimitedFile_selectQVDForConversion";
            this.button_delimitedFile_selectQVDForConversion.Size = new Size(100, 30);
            this.button_delimitedFile_selectQVDForConversion.Text = "Browse";
            this.button_delimitedFile_selectQVDForConversion.Click += new EventHandler(this.button_delimitedFile_selectQVDForConversion_Click);
            this.label_delimitedFile_delimiter.AutoSize = true;
            this.label_delimitedFile_delimiter.Location = new Point(15, 60);
            this.label_delimitedFile_delimiter.Name = "label_delimitedFile_delimiter";
            this.label_delimitedFile_delimiter.Text = "Delimiter";
            this.textBox_delimitedFile_qvdConversionDelimiter.Location = new Point(195, 57);
            this.textBox_delimitedFile_qvdConversionDelimiter.Name = "textBox_delimitedFile_qvdConversionDelimiter";
            this.textBox_delimitedFile_qvdConversionDelimiter.Size = new Size(100, 23);
            this.textBox_delimitedFile_qvdConversionDelimiter.Text = ",";
            this.textBox_delimitedFile_qvdConversionDelimiter.TextChanged += new EventHandler(this.textBox_delimitedFile_qvdConversionDelimiter_TextChanged);
            this.label_delimitedFile_extension.AutoSize = true;
            this.label_delimitedFile_extension.Location = new Point(15, 95);
            this.label_delimitedFile_extension.Name = "label_delimitedFile_extension";
            this.label_delimitedFile_extension.Text = "File Extension";
            this.textBox_delimitedFile_qvdConversionExtension.Location = new Point(195, 92);
            this.textBox_delimitedFile_qvdConversionExtension.Name = "textBox_delimitedFile_qvdConversionExtension";
            this.textBox_delimitedFile_qvdConversionExtension.Size = new Size(100, 23);
            this.textBox_delimitedFile_qvdConversionExtension.Text = "csv";
            this.textBox_delimitedFile_qvdConversionExtension.TextChanged += new EventHandler(this.textBox_delimitedFile_qvdConversionExtension_TextChanged);
            this.radioButton_delimitedFile_truncateLoadFile.AutoSize = true;
            this.radioButton_delimitedFile_truncateLoadFile.Checked = true;
            this.radioButton_delimitedFile_truncateLoadFile.Location = new Point(15, 130);
            this.radioButton_delimitedFile_truncateLoadFile.Name = "radioButton_delimitedFile_truncateLoadFile";
            this.radioButton_delimitedFile_truncateLoadFile.Text = "Overwrite File";
            this.radioButton_delimitedFile_truncateLoadFile.CheckedChanged += new EventHandler(this.radioButton_delimitedFile_truncateLoadFile_CheckedChanged);
            this.radioButton_delimitedFile_appendLoadFile.AutoSize = true;
            this.radioButton_delimitedFile_appendLoadFile.Location = new Point(195, 130);
            this.radioButton_delimitedFile_appendLoadFile.Name = "radioButton_delimitedFile_appendLoadFile";
            this.radioButton_delimitedFile_appendLoadFile.Text = "Append to File";
            this.radioButton_delimitedFile_appendLoadFile.CheckedChanged += new EventHandler(this.radioButton_delimitedFile_appendLoadFile_CheckedChanged);
            this.button_convertQvdToDelimited.Location = new Point(15, 170);
            this.button_convertQvdToDelimited.Name = "button_convertQvdToDelimited";
            this.button_convertQvdToDelimited.Size = new Size(150, 30);
            this.button_convertQvdToDelimited.Text = "Convert";
            this.button_convertQvdToDelimited.Click += new EventHandler(this.button_convertQvdToDelimited_Click);
            this.button_delimitedFile_saveConfig.Location = new Point(15, 210);
            this.button_delimitedFile_saveConfig.Name = "button_delimitedFile_saveConfig";
            this.button_delimitedFile_saveConfig.Size = new Size(150, 30);
            this.button_delimitedFile_saveConfig.Text = "Save Config";
            this.button_delimitedFile_saveConfig.Click += new EventHandler(this.button_delimitedFile_saveConfig_Click);
            this.button_delimitedFile_getParams.Location = new Point(175, 210);
            this.button_delimitedFile_getParams.Name = "button_delimitedFile_getParams";
            this.button_delimitedFile_getParams.Size = new Size(150, 30);
            this.button_delimitedFile_getParams.Text = "Copy Parameters";
            this.button_delimitedFile_getParams.Click += new EventHandler(this.button_delimitedFile_getParams_Click);
            this.button_delimitedFile_clear.Location = new Point(335, 210);
            this.button_delimitedFile_clear.Name = "button_delimitedFile_clear";
            this.button_delimitedFile_clear.Size = new Size(150, 30);
            this.button_delimitedFile_clear.Text = "Clear";
            this.button_delimitedFile_clear.Click += new EventHandler(this.button_delimitedFile_clear_Click);
            // tab_dest_excel
            this.tab_dest_excel.Controls.AddRange(new Control[] {
            this.label_msExcel_destination,
            this.label_msExcel_destinationPath,
            this.button_msExcel_destPath,
            this.checkBox_msExcel_excelDestAlternateRowFormatting,
            this.checkBox_msExcel_AddTimeStampColumn,
            this.radioButton_msExcel_TruncateLoadWorkBook,
            this.radioButton_msExcel_AppendLoadWorkBook,
            this.button_msExcel_loadData,
            this.button_msExcel_saveConfig,
            this.button_msExcel_getParams,
            this.button_msExcel_clear});
            this.tab_dest_excel.Location = new Point(4, 24);
            this.tab_dest_excel.Name = "tab_dest_excel";
            this.tab_dest_excel.Size = new Size(670, 634);
            this.tab_dest_excel.Text = "Microsoft Excel";
            this.label_msExcel_destination.AutoSize = true;
            this.label_msExcel_destination.Location = new Point(15, 20);
            this.label_msExcel_destination.Name = "label_msExcel_destination";
            this.label_msExcel_destination.Text = "Destination Folder";
            this.label_msExcel_destinationPath.Location = new Point(195, 20);
            this.label_msExcel_destinationPath.Name = "label_msExcel_destinationPath";
            this.label_msExcel_destinationPath.Size = new Size(330, 20);
            this.label_msExcel_destinationPath.Text = "No destination folder selected";
            this.button_msExcel_destPath.Location = new Point(535, 15);
            this.button_msExcel_destPath.Name = "button_msExcel_destPath";
            this.button_msExcel_destPath.Size = new Size(100, 30);
            this.button_msExcel_destPath.Text = "Browse";
            this.button_msExcel_destPath.Click += new EventHandler(this.button_msExcel_destPath_Click);
            this.checkBox_msExcel_excelDestAlternateRowFormatting.AutoSize = true;
            this.checkBox_msExcel_excelDestAlternateRowFormatting.Location = new Point(15, 60);
            this.checkBox_msExcel_excelDestAlternateRowFormatting.Name = "checkBox_msExcel_excelDestAlternateRowFormatting";
            this.checkBox_msExcel_excelDestAlternateRowFormatting.Text = "Alternate row formatting";
            this.checkBox_msExcel_excelDestAlternateRowFormatting.CheckedChanged += new EventHandler(this.checkBox_msExcel_excelDestAlternateRowFormatting_CheckedChanged);
            this.checkBox_msExcel_AddTimeStampColumn.AutoSize = true;
            this.checkBox_msExcel_AddTimeStampColumn.Location = new Point(15, 90);
            this.checkBox_msExcel_AddTimeStampColumn.Name = "checkBox_msExcel_AddTimeStampColumn";
            this.checkBox_msExcel_AddTimeStampColumn.Text = "Add timestamp column";
            this.checkBox_msExcel_AddTimeStampColumn.CheckedChanged += new EventHandler(this.checkBox_msExcel_AddTimeStampColumn_CheckedChanged);
            this.radioButton_msExcel_TruncateLoadWorkBook.AutoSize = true;
            this.radioButton_msExcel_TruncateLoadWorkBook.Checked = true;
            this.radioButton_msExcel_TruncateLoadWorkBook.Location = new Point(15, 125);
            this.radioButton_msExcel_TruncateLoadWorkBook.Name = "radioButton_msExcel_TruncateLoadWorkBook";
            this.radioButton_msExcel_TruncateLoadWorkBook.Text = "Overwrite Workbook";
            this.radioButton_msExcel_TruncateLoadWorkBook.CheckedChanged += new EventHandler(this.radioButton_msExcel_TruncateLoadWorkBook_CheckedChanged);
            this.radioButton_msExcel_AppendLoadWorkBook.AutoSize = true;
            this.radioButton_msExcel_AppendLoadWorkBook.Location = new Point(195, 125);
            this.radioButton_msExcel_AppendLoadWorkBook.Name = "radioButton_msExcel_AppendLoadWorkBook";
            this.radioButton_msExcel_AppendLoadWorkBook.Text = "Append to Workbook";
            this.radioButton_msExcel_AppendLoadWorkBook.CheckedChanged += new EventHandler(this.radioButton_msExcel_AppendLoadWorkBook_CheckedChanged);
            this.button_msExcel_loadData.Location = new Point(15, 165);
            this.button_msExcel_loadData.Name = "button_msExcel_loadData";
            this.button_msExcel_loadData.Size = new Size(150, 30);
            this.button_msExcel_loadData.Text = "Convert";
            this.button_msExcel_loadData.Click += new EventHandler(this.button_msExcel_loadData_Click);
            this.button_msExcel_saveConfig.Location = new Point(15, 205);
            this.button_msExcel_saveConfig.Name = "button_msExcel_saveConfig";
            this.button_msExcel_saveConfig.Size = new Size(150, 30);
            this.button_msExcel_saveConfig.Text = "Save Config";
            this.button_msExcel_saveConfig.Click += new EventHandler(this.button_msExcel_saveConfig_Click);
            this.button_msExcel_getParams.Location = new Point(175, 205);
            this.button_msExcel_getParams.Name = "button_msExcel_getParams";
            this.button_msExcel_getParams.Size = new Size(150, 30);
            this.button_msExcel_getParams.Text = "Copy Parameters";
            this.button_msExcel_getParams.Click += new EventHandler(this.button_msExcel_getParams_Click);
            this.button_msExcel_clear.Location = new Point(335, 205);
            this.button_msExcel_clear.Name = "button_msExcel_clear";
            this.button_msExcel_clear.Size = new Size(150, 30);
            this.button_msExcel_clear.Text = "Clear";
            this.button_msExcel_clear.Click += new EventHandler(this.button_msExcel_clear_Click);
            // tab_dest_google_big_query
            this.tab_dest_google_big_query.Controls.AddRange(new Control[] {
            this.label_googleBigQuery_projectId,
            this.textBox_googleBigQuery_project_id,
            this.label_googleBigQuery_datasetId,
            this.textBox_googleBigQuery__dataset_id,
            this.label_googleBigQuery_filePath,
            this.textBox_googleBigQuery__file_path,
            this.button_googleBigQuery_browseConfigFilepath,
            this.button_googleBigQuery_connect,
            this.button_googleBigQuery_loadData,
            this.button_googleBigQuery_saveConfig,
            this.button_googleBigQuery_getParams,
            this.button_googleBigQuery_clear});
            this.tab_dest_google_big_query.Location = new Point(4, 24);
            this.tab_dest_google_big_query.Name = "tab_dest_google_big_query";
            this.tab_dest_google_big_query.Size = new Size(670, 634);
            this.tab_dest_google_big_query.Text = "Google BigQuery";
            this.tab_dest_google_big_query.Click += new EventHandler(this.tab_dest_google_big_query_Click);
            this.label_googleBigQuery_projectId.AutoSize = true;
            this.label_googleBigQuery_projectId.Location = new Point(15, 20);
            this.label_googleBigQuery_projectId.Name = "label_googleBigQuery_projectId";
            this.label_googleBigQuery_projectId.Text = "Project Id";
            this.textBox_googleBigQuery_project_id.Location = new Point(195, 17);
            this.textBox_googleBigQuery_project_id.Name = "textBox_googleBigQuery_project_id";
            this.textBox_googleBigQuery_project_id.Size = new Size(330, 23);
            this.label_googleBigQuery_datasetId.AutoSize = true;
            this.label_googleBigQuery_datasetId.Location = new Point(15, 55);
            this.label_googleBigQuery_datasetId.Name = "label_googleBigQuery_datasetId";
            this.label_googleBigQuery_datasetId.Text = "Dataset Id";
            this.textBox_googleBigQuery__dataset_id.Location = new Point(195, 52);
            this.textBox_googleBigQuery__dataset_id.Name = "textBox_googleBigQuery__dataset_id";
            this.textBox_googleBigQuery__dataset_id.Size = new Size(330, 23);
            this.label_googleBigQuery_filePath.AutoSize = true;
            this.label_googleBigQuery_filePath.Location = new Point(15, 90);
            this.label_googleBigQuery_filePath.Name = "label_googleBigQuery_filePath";
            this.label_googleBigQuery_filePath.Text = "Credentials File";
            this.textBox_googleBigQuery__file_path.Location = new Point(195, 87);
            this.textBox_googleBigQuery__file_path.Name = "textBox_googleBigQuery__file_path";
            this.textBox_googleBigQuery__file_path.Size = new Size(330, 23);
            this.textBox_googleBigQuery__file_path.TextChanged += new EventHandler(this.textBox_googleBigQuery__file_path_TextChanged);
            this.button_googleBigQuery_browseConfigFilepath.Location = new Point(535, 85);
            this.button_googleBigQuery_browseConfigFilepath.Name = "button_googleBigQuery_browseConfigFilepath";
            this.button_googleBigQuery_browseConfigFilepath.Size = new Size(100, 30);
            this.button_googleBigQuery_browseConfigFilepath.Text = "Browse";
            this.button_googleBigQuery_browseConfigFilepath.Click += new EventHandler(this.button_googleBigQuery_browseConfigFilepath_Click);
            this.button_googleBigQuery_connect.Location = new Point(15, 130);
            this.button_googleBigQuery_connect.Name = "button_googleBigQuery_connect";
            this.button_googleBigQuery_connect.Size = new Size(150, 30);
            this.button_googleBigQuery_connect.Text = "Test Connection";
            this.button_googleBigQuery_connect.Click += new EventHandler(this.button_googleBigQuery_connect_Click);
            this.button_googleBigQuery_loadData.Location = new Point(175, 130);
            this.button_googleBigQuery_loadData.Name = "button_googleBigQuery_loadData";
            this.button_googleBigQuery_loadData.Size = new Size(150, 30);
            this.button_googleBigQuery_loadData.Text = "Load Data";
            this.button_googleBigQuery_loadData.Click += new EventHandler(this.button_googleBigQuery_loadData_Click);
            this.button_googleBigQuery_saveConfig.Location = new Point(15, 170);
            this.button_googleBigQuery_saveConfig.Name = "button_googleBigQuery_saveConfig";
            this.button_googleBigQuery_saveConfig.Size = new Size(150, 30);
            this.button_googleBigQuery_saveConfig.Text = "Save Config";
            this.button_googleBigQuery_saveConfig.Click += new EventHandler(this.button_googleBigQuery_saveConfig_Click);
            this.button_googleBigQuery_getParams.Location = new Point(175, 170);
            this.button_googleBigQuery_getParams.Name = "button_googleBigQuery_getParams";
            this.button_googleBigQuery_getParams.Size = new Size(150, 30);
            this.button_googleBigQuery_getParams.Text = "Copy Parameters";
            this.button_googleBigQuery_getParams.Click += new EventHandler(this.button_googleBigQuery_getParams_Click);
            this.button_googleBigQuery_clear.Location = new Point(335, 170);
            this.button_googleBigQuery_clear.Name = "button_googleBigQuery_clear";
            this.button_googleBigQuery_clear.Size = new Size(150, 30);
            this.button_googleBigQuery_clear.Text = "Clear";
            this.button_googleBigQuery_clear.Click += new EventHandler(this.button_googleBigQuery_clear_Click);
            // tab_dest_salesforce
            this.tab_dest_salesforce.Controls.AddRange(new Control[] {
            this.groupBox_Salesforce_settings,
            this.button_Salesforce_loadData,
            this.button_Salesforce_saveConfig,
            this.button_Salesforce_clear});
            this.tab_dest_salesforce.Location = new Point(4, 24);
            this.tab_dest_salesforce.Name = "tab_dest_salesforce";
            this.tab_dest_salesforce.Size = new Size(670, 634);
            this.tab_dest_salesforce.Text = "Salesforce";
            // groupBox_Salesforce_settings
            this.groupBox_Salesforce_settings.Controls.AddRange(new Control[] {
            this.label_Salesforce_ConsumerKey,
            this.textBox_Salesforce_ConsumerKey,
            this.label_Salesforce_ConsumerSecret,
            this.textBox_Salesforce_ConsumerSecret,
            this.label_Salesforce_Username,
            this.textBox_Salesforce_Username,
            this.label_Salesforce_Password,
            this.textBox_Salesforce_Password,
            this.label_Salesforce_InstanceUrl,
            this.textBox_Salesforce_InstanceUrl,
            this.label_Salesforce_FolderId,
            this.textBox_Salesforce_FolderId});
            this.groupBox_Salesforce_settings.Location = new Point(15, 15);
            this.groupBox_Salesforce_settings.Name = "groupBox_Salesforce_settings";
            this.groupBox_Salesforce_settings.Size = new Size(640, 235);
            this.groupBox_Salesforce_settings.Text = "Salesforce Settings";
            this.groupBox_Salesforce_settings.Enter += new EventHandler(this.groupBox_Salesforce_settings_Enter);
            this.label_Salesforce_ConsumerKey.AutoSize = true;
            this.label_Salesforce_ConsumerKey.Location = new Point(15, 33);
            this.label_Salesforce_ConsumerKey.Name = "label_Salesforce_ConsumerKey";
            this.label_Salesforce_ConsumerKey.Text = "Consumer Key";
            this.textBox_Salesforce_ConsumerKey.Location = new Point(180, 30);
            this.textBox_Salesforce_ConsumerKey.Name = "textBox_Salesforce_ConsumerKey";
            this.textBox_Salesforce_ConsumerKey.Size = new Size(440, 23);
            this.label_Salesforce_ConsumerSecret.AutoSize = true;
            this.label_Salesforce_ConsumerSecret.Location = new Point(15, 65);
            this.label_Salesforce_ConsumerSecret.Name = "label_Salesforce_ConsumerSecret";
            this.label_Salesforce_ConsumerSecret.Text = "Consumer Secret";
            this.textBox_Salesforce_ConsumerSecret.Location = new Point(180, 62);
            this.textBox_Salesforce_ConsumerSecret.Name = "textBox_Salesforce_ConsumerSecret";
            this.textBox_Salesforce_ConsumerSecret.Size = new Size(440, 23);
            this.label_Salesforce_Username.AutoSize = true;
            this.label_Salesforce_Username.Location = new Point(15, 97);
            this.label_Salesforce_Username.Name = "label_Salesforce_Username";
            this.label_Salesforce_Username.Text = "Username";
            this.textBox_Salesforce_Username.Location = new Point(180, 94);
            this.textBox_Salesforce_Username.Name = "textBox_Salesforce_Username";
            this.textBox_Salesforce_Username.Size = new Size(440, 23);
            this.label_Salesforce_Password.AutoSize = true;
            this.label_Salesforce_Password.Location = new Point(15, 129);
            this.label_Salesforce_Password.Name = "label_Salesforce_Password";
            this.label_Salesforce_Password.Text = "Password";
            this.textBox_Salesforce_Password.Location = new Point(180, 126);
            this.textBox_Salesforce_Password.Name = "textBox_Salesforce_Password";
            this.textBox_Salesforce_Password.PasswordChar = '*';
            this.textBox_Salesforce_Password.Size = new Size(440, 23);
            this.label_Salesforce_InstanceUrl.AutoSize = true;
            this.label_Salesforce_InstanceUrl.Location = new Point(15, 161);
            this.label_Salesforce_InstanceUrl.Name = "label_Salesforce_InstanceUrl";
            this.label_Salesforce_InstanceUrl.Text = "Instance URL";
            this.textBox_Salesforce_InstanceUrl.Location = new Point(180, 158);
            this.textBox_Salesforce_InstanceUrl.Name = "textBox_Salesforce_InstanceUrl";
            this.textBox_Salesforce_InstanceUrl.Size = new Size(440, 23);
            this.label_Salesforce_FolderId.AutoSize = true;
            this.label_Salesforce_FolderId.Location = new Point(15, 193);
            this.label_Salesforce_FolderId.Name = "label_Salesforce_FolderId";
            this.label_Salesforce_FolderId.Text = "Folder Id";
            this.label_Salesforce_FolderId.Click += new EventHandler(this.label_Salesforce_FolderId_Click);
            this.textBox_Salesforce_FolderId.Location = new Point(180, 190);
            this.textBox_Salesforce_FolderId.Name = "textBox_Salesforce_FolderId";
            this.textBox_Salesforce_FolderId.Size = new Size(440, 23);
            this.textBox_Salesforce_FolderId.TextChanged += new EventHandler(this.textBox_Salesforce_FolderId_TextChanged);
            this.button_Salesforce_loadData.Location = new Point(15, 265);
            this.button_Salesforce_loadData.Name = "button_Salesforce_loadData";
            this.button_Salesforce_loadData.Size = new Size(150, 30);
            this.button_Salesforce_loadData.Text = "Load Data";
            this.button_Salesforce_loadData.Click += new EventHandler(this.button_Salesforce_loadData_Click);
            this.button_Salesforce_saveConfig.Location = new Point(15, 305);
            this.button_Salesforce_saveConfig.Name = "button_Salesforce_saveConfig";
            this.button_Salesforce_saveConfig.Size = new Size(150, 30);
            this.button_Salesforce_saveConfig.Text = "Save Config";
            this.button_Salesforce_saveConfig.Click += new EventHandler(this.button_Salesforce_saveConfig_Click);
            this.button_Salesforce_clear.Location = new Point(175, 305);
            this.button_Salesforce_clear.Name = "button_Salesforce_clear";
            this.button_Salesforce_clear.Size = new Size(150, 30);
            this.button_Salesforce_clear.Text = "Clear";
            this.button_Salesforce_clear.Click += new EventHandler(this.button_Salesforce_clear_Click);
            // tab_dest_looker
            this.tab_dest_looker.Controls.AddRange(new Control[] {
            this.button_looker_login,
            this.button_looker_selectionScreen,
            this.label_looker_selectedProject,
            this.label_looker_selectedConnection,
            this.label_looker_connectionDetails,
            this.label_looker_connectionPassword,
            this.textBox_looker_connectionPassword,
            this.button_loooker_connectionTest,
            this.button_looker_connectDB,
            this.button_looker_dataLoadOptions,
            this.button_looker_loadData,
            this.button_looker_saveConfig,
            this.button_looker_clear});
            this.tab_dest_looker.Location = new Point(4, 24);
            this.tab_dest_looker.Name = "tab_dest_looker";
            this.tab_dest_looker.Size = new Size(670, 634);
            this.tab_dest_looker.Text = "Looker";
            this.button_looker_login.Location = new Point(15, 15);
            this.button_looker_login.Name = "button_looker_login";
            this.button_looker_login.Size = new Size(150, 30);
            this.button_looker_login.Text = "Login to Looker";
            this.button_looker_login.Click += new EventHandler(this.button_looker_login_Click);
            this.button_looker_selectionScreen.Location = new Point(175, 15);
            this.button_looker_selectionScreen.Name = "button_looker_selectionScreen";
            this.button_looker_selectionScreen.Size = new Size(150, 30);
            this.button_looker_selectionScreen.Text = "Select Project";
            this.button_looker_selectionScreen.Click += new EventHandler(this.button_looker_selectionScreen_Click);
            this.label_looker_selectedProject.AutoSize = true;
            this.label_looker_selectedProject.Location = new Point(15, 60);
            this.label_looker_selectedProject.Name = "label_looker_selectedProject";
            this.label_looker_selectedProject.Text = "Current Project : ";
            this.label_looker_selectedConnection.AutoSize = true;
            this.label_looker_selectedConnection.Location = new Point(15, 85);
            this.label_looker_selectedConnection.Name = "label_looker_selectedConnection";
            this.label_looker_selectedConnection.Text = "Current Connection : ";
            this.label_looker_connectionDetails.Location = new Point(15, 110);
            this.label_looker_connectionDetails.Name = "label_looker_connectionDetails";
            this.label_looker_connectionDetails.Size = new Size(640, 20);
            this.label_looker_connectionDetails.Text = "";
            this.label_looker_connectionPassword.AutoSize = true;
            this.label_looker_connectionPassword.Location = new Point(15, 145);
            this.label_looker_connectionPassword.Name = "label_looker_connectionPassword";
            this.label_looker_connectionPassword.Text = "Database Password";
            this.textBox_looker_connectionPassword.Location = new Point(195, 142);
            this.textBox_looker_connectionPassword.Name = "textBox_looker_connectionPassword";
            this.textBox_looker_connectionPassword.PasswordChar = '*';
            this.textBox_looker_connectionPassword.Size = new Size(250, 23);
            this.button_loooker_connectionTest.Location = new Point(455, 139);
            this.button_loooker_connectionTest.Name = "button_loooker_connectionTest";
            this.button_loooker_connectionTest.Size = new Size(150, 30);
            this.button_loooker_connectionTest.Text = "Test Connection";
            this.button_loooker_connectionTest.Click += new EventHandler(this.button_loooker_connectionTest_Click);
            this.button_looker_connectDB.Location = new Point(15, 185);
            this.button_looker_connectDB.Name = "button_looker_connectDB";
            this.button_looker_connectDB.Size = new Size(150, 30);
            this.button_looker_connectDB.Text = "Connect";
            this.button_looker_connectDB.Click += new EventHandler(this.button_looker_connectDB_Click);
            this.button_looker_dataLoadOptions.Location = new Point(175, 185);
            this.button_looker_dataLoadOptions.Name = "button_looker_dataLoadOptions";
            this.button_looker_dataLoadOptions.Size = new Size(150, 30);
            this.button_looker_dataLoadOptions.Text = "Data Load Options";
            this.button_looker_dataLoadOptions.Click += new EventHandler(this.button_looker_dataLoadOptions_Click);
            this.button_looker_loadData.Location = new Point(335, 185);
            this.button_looker_loadData.Name = "button_looker_loadData";
            this.button_looker_loadData.Size = new Size(150, 30);
            this.button_looker_loadData.Text = "Load Data";
            this.button_looker_loadData.Click += new EventHandler(this.button_looker_loadData_Click);
            this.button_looker_saveConfig.Location = new Point(15, 225);
            this.button_looker_saveConfig.Name = "button_looker_saveConfig";
            this.button_looker_saveConfig.Size = new Size(150, 30);
            this.button_looker_saveConfig.Text = "Save Config";
            this.button_looker_saveConfig.Click += new EventHandler(this.button_looker_saveConfig_Click);
            this.button_looker_clear.Location = new Point(175, 225);
            this.button_looker_clear.Name = "button_looker_clear";
            this.button_looker_clear.Size = new Size(150, 30);
            this.button_looker_clear.Text = "Clear";
            this.button_looker_clear.Click += new EventHandler(this.button_looker_clear_Click);
            // tab_dest_email
            this.tab_dest_email.Location = new Point(4, 24);
            this.tab_dest_email.Name = "tab_dest_email";
            this.tab_dest_email.Size = new Size(670, 634);
            this.tab_dest_email.Text = "Email/SMS Client";
            // tab_dest_netsuite
            this.tab_dest_netsuite.Location = new Point(4, 24);
            this.tab_dest_netsuite.Name = "tab_dest_netsuite";
            this.tab_dest_netsuite.Size = new Size(670, 634);
            this.tab_dest_netsuite.Text = "NetSuite";
            // tab_dest_snowflake
            this.tab_dest_snowflake.Location = new Point(4, 24);
            this.tab_dest_snowflake.Name = "tab_dest_snowflake";
            this.tab_dest_snowflake.Size = new Size(670, 634);
            this.tab_dest_snowflake.Text = "Snowflake";
            // tab_dest_spark
            this.tab_dest_spark.Location = new Point(4, 24);
            this.tab_dest_spark.Name = "tab_dest_spark";
            this.tab_dest_spark.Size = new Size(670, 634);
            this.tab_dest_spark.Text = "Apache Spark";
            // tab_dest_azure
            this.tab_dest_azure.Location = new Point(4, 24);
            this.tab_dest_azure.Name = "tab_dest_azure";
            this.tab_dest_azure.Size = new Size(670, 634);
            this.tab_dest_azure.Text = "Microsoft Azure";
            // tab_dest_gcp
            this.tab_dest_gcp.Location = new Point(4, 24);
            this.tab_dest_gcp.Name = "tab_dest_gcp";
            this.tab_dest_gcp.Size = new Size(670, 634);
            this.tab_dest_gcp.Text = "Google Cloud Platform";
            // tab_dest_aws
            this.tab_dest_aws.Location = new Point(4, 24);
            this.tab_dest_aws.Name = "tab_dest_aws";
            this.tab_dest_aws.Size = new Size(670, 634);
            this.tab_dest_aws.Text = "Amazon Web Services";
            // tab_dest_amazon_redshift
            this.tab_dest_amazon_redshift.Location = new Point(4, 24);
            this.tab_dest_amazon_redshift.Name = "tab_dest_amazon_redshift";
            this.tab_dest_amazon_redshift.Size = new Size(670, 634);
            this.tab_dest_amazon_redshift.Text = "Amazon Redshift";
            // tab_dest_mongodb
            this.tab_dest_mongodb.Location = new Point(4, 24);
            this.tab_dest_mongodb.Name = "tab_dest_mongodb";
            this.tab_dest_mongodb.Size = new Size(670, 634);
            this.tab_dest_mongodb.Text = "Mongo DB";
            // tab_dest_oracle
            this.tab_dest_oracle.Location = new Point(4, 24);
            this.tab_dest_oracle.Name = "tab_dest_oracle";
            this.tab_dest_oracle.Size = new Size(670, 634);
            this.tab_dest_oracle.Text = "Oracle";
            this.imageList_mainScreen_fileTree.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList_mainScreen_fileTree.ImageSize = new Size(16, 16);
            this.imageList_mainScreen_fileTree.TransparentColor = Color.Transparent;
            for (int i = 0; i < 13; i++)
            {
                this.imageList_mainScreen_fileTree.Images.Add(new Bitmap(16, 16));
            }
            this.columnHeader_sourceQvdList_index.Text = "#";
            this.columnHeader_sourceQvdList_index.Width = 45;
            this.columnHeader_sourceQvdList_name.Text = "Name";
            this.columnHeader_sourceQvdList_name.Width = 320;
            this.columnHeader_sourceQvdList_size.Text = "Size";
            this.columnHeader_sourceQvdList_size.Width = 100;
            // 
            // HomeScreen
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1200, 780);
            this.Controls.AddRange(new Control[] {
            this.menuStrip_galsaVoMainMenu,
            this.statusStrip_mainscreen_biConnector,
            this.label_mainScreen_sourceFiles,
            this.textBox_mainScreen_treeViewBrowsePath,
            this.button_treeView_browse,
            this.button_homeScreen_refreshFileSystemList,
            this.treeFileView_mainScreen_qvdDataSource,
            this.label_mainScreen_selectedFiles,
            this.listBox_mainScreen_sourceQvdList,
            this.button_homeScreen_clearSourceQVDSelctions,
            this.label_mainScreen_destination,
            this.comboBox_mainScreen_dataDestinationSelector,
            this.pictureBox_mainScreen_destType,
            this.tabControl_display,
            this.tabControl_main});
            this.MainMenuStrip = this.menuStrip_galsaVoMainMenu;
            this.Name = "HomeScreen";
            this.Text = "GalsaVo";
            this.Load += new System.EventHandler(this.HomeScreen_Load);
            this.menuStrip_galsaVoMainMenu.ResumeLayout(false);
            this.menuStrip_galsaVoMainMenu.PerformLayout();
            this.statusStrip_mainscreen_biConnector.ResumeLayout(false);
            this.statusStrip_mainscreen_biConnector.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_mainScreen_destType)).EndInit();
            this.tabControl_main.ResumeLayout(false);
            this.tab_default.ResumeLayout(false);
            this.tab_default.PerformLayout();
            this.tab_dest_sql_server.ResumeLayout(false);
            this.tab_dest_sql_server.PerformLayout();
            this.groupBox_msSqlServer_dbConn.ResumeLayout(false);
            this.groupBox_msSqlServer_dbConn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_msSqlServer_connectionStatus)).EndInit();
            this.tab_dest_powerbi_service.ResumeLayout(false);
            this.tab_dest_powerbi_service.PerformLayout();
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.ResumeLayout(false);
            this.groupBox_msPowerbiService_pbiWorkspaceSelection.PerformLayout();
            this.tab_dest_encrypted_qvd.ResumeLayout(false);
            this.tab_dest_encrypted_qvd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_qvdEncryption_conversionKey)).EndInit();
            this.tab_dest_delimited_file.ResumeLayout(false);
            this.tab_dest_delimited_file.PerformLayout();
            this.tab_dest_excel.ResumeLayout(false);
            this.tab_dest_excel.PerformLayout();
            this.tab_dest_google_big_query.ResumeLayout(false);
            this.tab_dest_google_big_query.PerformLayout();
            this.tab_dest_salesforce.ResumeLayout(false);
            this.tab_dest_salesforce.PerformLayout();
            this.groupBox_Salesforce_settings.ResumeLayout(false);
            this.groupBox_Salesforce_settings.PerformLayout();
            this.tab_dest_looker.ResumeLayout(false);
            this.tab_dest_looker.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The form's MainMenuStrip, 24 pixels tall across the full 1200-pixel width of a 1200 by
        /// 780 client area that scales with the font.
        /// </summary>
        private MenuStrip menuStrip_galsaVoMainMenu;
        private ToolStripMenuItem fileToolStripMenu;
        private ToolStripMenuItem loadTaskToolStripMenu;
        private ToolStripMenuItem saveTaskToolStripMenu;
        private ToolStripMenuItem saveTaskAsToolStripMenu;
        private ToolStripMenuItem saveConfigToolStripMenuItem1;
        private ToolStripMenuItem exitToolStripMenu;
        private ToolStripMenuItem toolsToolStripMenu;
        private ToolStripMenuItem optionsToolStripMenu;
        private ToolStripMenuItem licenseToolStripMenu;
        private ToolStripMenuItem openSchedulerToolStripMenu;
        /// <summary>
        /// Besides its drop-down items, this menu has a Click handler of its own.
        /// </summary>
        private ToolStripMenuItem helpMenu;
        private ToolStripMenuItem userGuideToolStripMenu;
        private ToolStripMenuItem supportToolStripMenu;
        private ToolStripMenuItem checkForUpdatesToolStripMenu;
        private ToolStripMenuItem aboutToolStripMenu;
        /// <summary>
        /// Drop-down list of AZURE, NightSky, Bright, SkyDance and Sublime; the style stops free
        /// text, and ThemeManager upper-cases the choice before matching.
        /// </summary>
        private ToolStripComboBox toolStripComboBox_themeOptions;
        private StatusStrip statusStrip_mainscreen_biConnector;
        /// <summary>
        /// Status label on the strip at the form's bottom edge, starting as just 'v'.
        /// </summary>
        private ToolStripStatusLabel label_homescreen_versionInfo;
        private Label label_mainScreen_sourceFiles;
        private TextBox textBox_mainScreen_treeViewBrowsePath;
        private Button button_treeView_browse;
        private Button button_homeScreen_refreshFileSystemList;
        /// <summary>
        /// Filled with 13 blank 16x16 32-bit bitmaps, so image indexes 0 to 12 exist; by default
        /// the tree uses index 0 for its nodes and for selection.
        /// </summary>
        private ImageList imageList_mainScreen_fileTree;
        /// <summary>
        /// Shows check boxes, and its BeforeExpand, AfterExpand, AfterCheck and AfterSelect events
        /// are wired to this form's handlers.
        /// </summary>
        private TreeView treeFileView_mainScreen_qvdDataSource;
        private Label label_mainScreen_selectedFiles;
        private ColumnHeader columnHeader_sourceQvdList_index;
        private ColumnHeader columnHeader_sourceQvdList_name;
        private ColumnHeader columnHeader_sourceQvdList_size;
        /// <summary>
        /// A details view with #, Name and Size columns that accepts dropped files through its
        /// DragEnter and DragDrop handlers.
        /// </summary>
        private ListView listBox_mainScreen_sourceQvdList;
        private Button button_homeScreen_clearSourceQVDSelctions;
        private Label label_mainScreen_destination;
        /// <summary>
        /// DropDownList, so only listed destinations can be chosen; each pick raises its
        /// SelectedIndexChanged handler.
        /// </summary>
        private ComboBox comboBox_mainScreen_dataDestinationSelector;
        private PictureBox pictureBox_mainScreen_destType;
        /// <summary>
        /// Placed at the same point and size as tabControl_main, 678 by 662 at (510, 84), so the
        /// two overlap fully.
        /// </summary>
        private TabControl tabControl_display;
        /// <summary>
        /// Holds the Welcome page and one page per destination, each 670 by 634 at (4, 24) inside
        /// it.
        /// </summary>
        private TabControl tabControl_main;
        private TabPage tab_default;
        private Label label_default_info;
        private TabPage tab_dest_sql_server;
        private GroupBox groupBox_msSqlServer_dbConn;
        private Label label_msSqlServer_databaseType;
        private ComboBox comboBox_msSqlServer_targetDatabaseType;
        private Label label_msSqlServer_connString;
        private TextBox textBox_msSqlServer_dbConnString;
        private Button button_msSqlServer_loginToDBServer;
        /// <summary>
        /// Sits at the same point and size as the Connect button and starts hidden.
        /// </summary>
        private Button button_msSqlServer_disconnectServer;
        private PictureBox pictureBox_msSqlServer_connectionStatus;
        private Label label_mssqlServer_connServer;
        private Label label_mssqlServer_connDatabase;
        private Label label_msSqlServer_destSchema;
        private TextBox textBox_msSqlServer_destSchema;
        private RadioButton radioButton_TruncateLoadSQLTable;
        /// <summary>
        /// Checked at start, so Append rather than Truncate and Load is the initial choice.
        /// </summary>
        private RadioButton radioButton_AppendSQLTable;
        /// <summary>
        /// Starts ticked, unlike the Power BI page's enforce data type box.
        /// </summary>
        private CheckBox checkBox_mssql_enforce_datatype_conversion;
        private Button button_msSQLServer_dataLoadOptions;
        /// <summary>
        /// Its Click is wired to button_LoadQVDtoDB_Click.
        /// </summary>
        private Button button_msSQLServer_LoadQVDtoDB;
        private Button button_msSqlServer_saveConfig;
        private Button button_msSqlServer_getParams;
        private Button button_msSqlServer_clear;
        private TabPage tab_dest_powerbi_service;
        private GroupBox groupBox_msPowerbiService_pbiWorkspaceSelection;
        private Button button_powerBILoginScreenLauncher;
        private Label label_mspowerBiService_currentWorkspace;
        private Label label_msPowerbiService_datasetName;
        private TextBox textBox_msPowerBIService_datasetName;
        /// <summary>
        /// Load via SQL Server starts selected and the REST option does not.
        /// </summary>
        private RadioButton radioButton_msPowerbiService_loadViaSQLServer;
        private RadioButton radioButton_msPowerbiService_loadViaRest;
        private CheckBox checkBox_msPowerbiService_autoCreatePBIModel;
        private CheckBox checkBox_msPowerbiService_reloadDataSet;
        private CheckBox checkbox_msPowerbiService_enforceDatatypeConversion;
        private CheckBox checkbox_msPowerbiService_detectRelationships;
        /// <summary>
        /// Starts disabled, as do Edit Config, Reset Config and Save JSON Config; Create Config
        /// starts hidden.
        /// </summary>
        private Button button_msPowerbiService_displayRelations;
        private CheckBox checkbox_msPowerbiService_enableAdvConfig;
        private Button button_msPowerbiService_advConfig;
        private Button button_msPowerbiService_resetConfig;
        private Button button_msPowerbiService_dataLoadOptions;
        private Button button_msPowerbiService_createPbiDataModel;
        private Button button_msPowerbiService_saveConfig;
        private Button button_msPowerbiService_getParams;
        private Button button_msPowerbiService_clear;
        /// <summary>
        /// Its Click is wired to button_selectLocalPBIBackupFolder_Click.
        /// </summary>
        private Button button_BackupPBIWorkspace;
        private Button button_createAppConfig;
        private TextBox textbox_jsonConfiguration;
        private Button button_saveJsonConfig;
        private TabPage tab_dest_encrypted_qvd;
        /// <summary>
        /// Encrypt starts selected over Decrypt.
        /// </summary>
        private RadioButton radioButtongroupBox_qvdEncryption_encrypt;
        private RadioButton radioButtongroupBox_qvdEncryption_decrypt;
        private Label label_qvdEncryption_destination;
        private Label label_qvdEncryption_browseDest;
        private Button button_qvdEncryption_browseDest;
        private Label label_qvdEncryption_conversionKey;
        /// <summary>
        /// Read-only, so the user cannot type a key here; it sits beside the Copy Key and Generate
        /// New Key buttons.
        /// </summary>
        private TextBox textBox_qvdEncryption_conversionKey;
        private PictureBox pictureBox_qvdEncryption_conversionKey;
        private Button button_qvdEncryption_conversionKey;
        private Button button_qvdEncryption_generateEncryptionKey;
        private Button button_qvdEncryption_convert;
        private Button button_qvdEncryption_saveConfig;
        private Button button_qvdEncryption_copyParams;
        private Button button_qvdEncryption_clear;
        private TabPage tab_dest_delimited_file;
        private Label label_delimitedFile_destination;
        private Label label_delimitedFile_qvdConversionDestination;
        private Button button_delimitedFile_selectQVDForConversion;
        private Label label_delimitedFile_delimiter;
        /// <summary>
        /// Starts as ',' and the extension box as 'csv'; Overwrite File starts selected over Append
        /// to File.
        /// </summary>
        private TextBox textBox_delimitedFile_qvdConversionDelimiter;
        private Label label_delimitedFile_extension;
        private TextBox textBox_delimitedFile_qvdConversionExtension;
        private RadioButton radioButton_delimitedFile_truncateLoadFile;
        private RadioButton radioButton_delimitedFile_appendLoadFile;
        private Button button_convertQvdToDelimited;
        private Button button_delimitedFile_saveConfig;
        private Button button_delimitedFile_getParams;
        private Button button_delimitedFile_clear;
        private TabPage tab_dest_excel;
        private Label label_msExcel_destination;
        private Label label_msExcel_destinationPath;
        private Button button_msExcel_destPath;
        private CheckBox checkBox_msExcel_excelDestAlternateRowFormatting;
        private CheckBox checkBox_msExcel_AddTimeStampColumn;
        /// <summary>
        /// Overwrite Workbook starts selected, and both formatting check boxes start unticked.
        /// </summary>
        private RadioButton radioButton_msExcel_TruncateLoadWorkBook;
        private RadioButton radioButton_msExcel_AppendLoadWorkBook;
        private Button button_msExcel_loadData;
        private Button button_msExcel_saveConfig;
        private Button button_msExcel_getParams;
        private Button button_msExcel_clear;
        private TabPage tab_dest_google_big_query;
        private Label label_googleBigQuery_projectId;
        private TextBox textBox_googleBigQuery_project_id;
        private Label label_googleBigQuery_datasetId;
        private TextBox textBox_googleBigQuery__dataset_id;
        private Label label_googleBigQuery_filePath;
        private TextBox textBox_googleBigQuery__file_path;
        private Button button_googleBigQuery_browseConfigFilepath;
        private Button button_googleBigQuery_connect;
        private Button button_googleBigQuery_loadData;
        private Button button_googleBigQuery_saveConfig;
        private Button button_googleBigQuery_getParams;
        private Button button_googleBigQuery_clear;
        private TabPage tab_dest_salesforce;
        private GroupBox groupBox_Salesforce_settings;
        private Label label_Salesforce_ConsumerKey;
        private TextBox textBox_Salesforce_ConsumerKey;
        private Label label_Salesforce_ConsumerSecret;
        private TextBox textBox_Salesforce_ConsumerSecret;
        private Label label_Salesforce_Username;
        private TextBox textBox_Salesforce_Username;
        private Label label_Salesforce_Password;
        /// <summary>
        /// Masked with '*', as is the Looker database password box.
        /// </summary>
        private TextBox textBox_Salesforce_Password;
        private Label label_Salesforce_InstanceUrl;
        private TextBox textBox_Salesforce_InstanceUrl;
        private Label label_Salesforce_FolderId;
        private TextBox textBox_Salesforce_FolderId;
        private Button button_Salesforce_loadData;
        private Button button_Salesforce_saveConfig;
        private Button button_Salesforce_clear;
        /// <summary>
        /// Looker page: login, project selection, a database password box, and buttons to test,
        /// connect, set load options, load and save.
        /// </summary>
        private TabPage tab_dest_looker;
        private Button button_looker_login;
        private Button button_looker_selectionScreen;
        private Label label_looker_selectedProject;
        private Label label_looker_selectedConnection;
        private Label label_looker_connectionDetails;
        private Label label_looker_connectionPassword;
        private TextBox textBox_looker_connectionPassword;
        private Button button_loooker_connectionTest;
        private Button button_looker_connectDB;
        private Button button_looker_dataLoadOptions;
        private Button button_looker_loadData;
        private Button button_looker_saveConfig;
        private Button button_looker_clear;
        private TabPage tab_dest_email;
        private TabPage tab_dest_netsuite;
        private TabPage tab_dest_snowflake;
        private TabPage tab_dest_spark;
        private TabPage tab_dest_azure;
        private TabPage tab_dest_gcp;
        private TabPage tab_dest_aws;
        private TabPage tab_dest_amazon_redshift;
        private TabPage tab_dest_mongodb;
        private TabPage tab_dest_oracle;
    }
}
