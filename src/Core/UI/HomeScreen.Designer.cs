using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalsaVo.Core.DataRepository;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Services;
using Google.Cloud.BigQuery.V2;
using Npgsql;
using Dapper;
using System.Security.Cryptography;
using System.Linq;
using System.IO;

namespace GalsaVo.Core.UI
{
    partial class HomeScreen
    {
        private TreeNode CreateDirectoryNode(DirectoryInfo directoryInfo)
        {
            TreeNode directoryNode = new TreeNode(directoryInfo.Name);
            foreach (var directory in directoryInfo.GetDirectories())
            {
                if (!isValidDirectory(directory.Name))
                {
                    continue;
                }

                directoryNode.Nodes.Add(CreateDirectoryNode(directory));
            }
            foreach (var file in directoryInfo.GetFiles())
                directoryNode.Nodes.Add(new TreeNode(file.Name));

            return directoryNode;
        }

        private void label5_Click(object sender, System.EventArgs e)
        {

        }

        private void label26_Click(object sender, System.EventArgs e)
        {

        }

        private void button_looker_login_Click(object sender, System.EventArgs e)
        {

            using (LookerLoginScreen frmLookerLoginScreen = new LookerLoginScreen())
            {
                frmLookerLoginScreen.StartPosition = FormStartPosition.Manual;
                frmLookerLoginScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                frmLookerLoginScreen.ShowDialog();
            }



            label_looker_selectedProject.Text = "Current Project : " + Constants.EXTERNAL_CONFIG.LOOKER_SELECTED_PROJECT_NAME;
            label_looker_selectedConnection.Text = "Current Connection : " + Constants.EXTERNAL_CONFIG.LOOKER_SELECTED_CONNECTION_NAME;
            label_looker_connectionDetails.Text = string.Format("Host : {0} Port : {1} SQL username : {2} Database : {3}", Constants.CURRENT_LOOKER_CONNECTION.host, Constants.CURRENT_LOOKER_CONNECTION.port, Constants.CURRENT_LOOKER_CONNECTION.username, Constants.CURRENT_LOOKER_CONNECTION.database);

            if (Constants.CURRENT_LOOKER_INSTANCE != null)
            {
                button_looker_login.Visible = false;
            }
            else
            {
                button_looker_login.Visible = true;
            }


        }


        private void button_looker_saveConfig_Click(object sender, System.EventArgs e)
        {
            try
            {
                Helpers.SettingsManager.Save(GalsaVo.Core.DataClasses.Constants.EXTERNAL_CONFIG, true);
            }
            catch (Exception ex)
            {
                Helpers.Logger.LogError(ex);
            }
        }

        private void button_looker_clear_Click(object sender, System.EventArgs e)
        {
            textBox_looker_connectionPassword.Text = "";
            Helpers.Logger.DisplayLogInfo("Fields cleared.");
        }

        private void button_looker_selectionScreen_Click(object sender, System.EventArgs e)
        {
            if (Constants.CURRENT_LOOKER_INSTANCE != null)
            {
                using (LookerSelectionScreen frmLookerSelectionScreen = new LookerSelectionScreen())
                {
                    frmLookerSelectionScreen.StartPosition = FormStartPosition.Manual;
                    frmLookerSelectionScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                    frmLookerSelectionScreen.ShowDialog();
                }

                label_looker_selectedProject.Text = "Current Project : " + Constants.EXTERNAL_CONFIG.LOOKER_SELECTED_PROJECT_NAME;
                label_looker_selectedConnection.Text = "Current Connection : " + Constants.EXTERNAL_CONFIG.LOOKER_SELECTED_CONNECTION_NAME;
                label_looker_connectionDetails.Text = string.Format("Host : {0} Port : {1} SQL username : {2} Database : {3}", Constants.CURRENT_LOOKER_CONNECTION.host, Constants.CURRENT_LOOKER_CONNECTION.port, Constants.CURRENT_LOOKER_CONNECTION.username, Constants.CURRENT_LOOKER_CONNECTION.database);
            }
            else
            {
                Helpers.Logger.DisplayLogInfo("Please Login to Looker.");
            }
        }

        private void button_looker_connectDB_Click(object sender, System.EventArgs e)
        {
            try
            {
                using (IDbConnection connection = new System.Data.SqlClient.SqlConnection(Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING))
                {
                    connection.Open();

                    Helpers.Logger.DisplayLogInfo("Connected to " + connection.Database + " Database.", "Success");

                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Helpers.Logger.LogError(ex);
            }

        }

        private void button_looker_loadData_Click(object sender, System.EventArgs e)
        {
            try
            {

                if (checkIfSourceQvdsSelected())
                {
                    Helpers.Logger.DisplayLogInfo("Please Select a source QVD", "Oops!");
                    return;
                }

                if (Constants.QVD_SQL_DATA_MAPPING == null)
                    Constants.QVD_SQL_DATA_MAPPING = Helpers.ColumnControlMapping.loadQvdHeaderSQLMapping();


                if (DatabaseLoader.SetupETLConfigTable())
                {
                    LoadDatatoSQLDatabase();
                }


            }
            catch (Exception ex)
            {
                Helpers.Logger.LogError(ex);

            }

        }

        private void button_looker_dataLoadOptions_Click(object sender, System.EventArgs e)
        {
            if (sourceQvds.Count > 0)
                try
                {
                    DatabaseMappingScreen frmDatabaseMappingScreen = new DatabaseMappingScreen();
                    frmDatabaseMappingScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                    frmDatabaseMappingScreen.ShowDialog();
                }
                catch (TaskCanceledException ex)
                {
                    Helpers.Logger.LogError(ex, "Info", "The task was cancelled by the user.");
                }
                catch (Exception ex)
                {
                    Helpers.QVDReader qvdReader = new Helpers.QVDReader();
                    qvdReader.resetQVDReader();
                    Helpers.Logger.LogError(ex);
                }
            else
                Helpers.Logger.DisplayLogInfo("Please Select a source QVD", "Oops!");
        }


        private void textBox_looker_connString_TextChanged(object sender, EventArgs e)
        {

        }

        private void button_loooker_connectionTest_Click(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING = string.Format(@"Data Source={0},{1};User ID={2};Initial Catalog={3};Persist Security Info=True;Password={4};", Constants.CURRENT_LOOKER_CONNECTION.host, Constants.CURRENT_LOOKER_CONNECTION.port, Constants.CURRENT_LOOKER_CONNECTION.username, Constants.CURRENT_LOOKER_CONNECTION.database, textBox_looker_connectionPassword.Text);
            Helpers.Logger.DisplayLogInfo(string.Format(@"Data Source={0},{1};User ID={2};Initial Catalog={3};Persist Security Info=True;Password={4};", Constants.CURRENT_LOOKER_CONNECTION.host, Constants.CURRENT_LOOKER_CONNECTION.port, Constants.CURRENT_LOOKER_CONNECTION.username, Constants.CURRENT_LOOKER_CONNECTION.database, "*****"), false);
            try
            {
                using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING))
                {
                    connection.Open();

                    pictureBox_msSqlServer_connectionStatus.Image = GalsaVo.Properties.Resources.connection_success;

                    Helpers.Logger.DisplayLogInfo("Connected to " + connection.Database + " Database.", "Success");

                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                pictureBox_msSqlServer_connectionStatus.Image = GalsaVo.Properties.Resources.connection_failure;
                Helpers.Logger.LogError(ex);
            }
        }



        private void button_qvdEncryption_copyParams_Click(object sender, System.EventArgs e)
        {
            Clipboard.SetText(string.Format(@"{0} -task ""{1}""", "BIConnector.exe", "{" + "task_file_path" + "}"));

            Helpers.Logger.DisplayLogInfo("Parameters copied to Clipboard!");
        }

        private void flowLayoutPanel_delimitedFile_delimitedFileDest_Paint(object sender, PaintEventArgs e)
        {

        }

        private void label_delimitedFile_qvdConversionDestination_Click(object sender, EventArgs e)
        {

        }

        private void textBox_delimitedFile_qvdConversionDelimiter_TextChanged(object sender, EventArgs e)
        {
            Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.delimiter = textBox_delimitedFile_qvdConversionDelimiter.Text;
        }

        private void textBox_delimitedFile_qvdConversionExtension_TextChanged(object sender, EventArgs e)
        {
            Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.file_extension = textBox_delimitedFile_qvdConversionExtension.Text;
        }


        private void button_msPowerbiService_dataLoadOptions_Click(object sender, EventArgs e)
        {
            if (sourceQvds.Count > 0)
                try
                {
                    DatabaseMappingScreen frmDatabaseMappingScreen = new DatabaseMappingScreen();
                    frmDatabaseMappingScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                    frmDatabaseMappingScreen.ShowDialog();
                }
                catch (TaskCanceledException ex)
                {
                    Helpers.Logger.LogError(ex, "Info", "The task was cancelled by the user.");
                }
                catch (Exception ex)
                {
                    Helpers.QVDReader qvdReader = new Helpers.QVDReader();
                    qvdReader.resetQVDReader();
                    Helpers.Logger.LogError(ex);
                }
            else
                Helpers.Logger.DisplayLogInfo("Please Select a source QVD", "Oops!");
        }

        private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void statusStrip_mainscreen_biConnector_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }


        protected override void OnFormClosing(FormClosingEventArgs e)
        {

            if (e.CloseReason.ToString() == CloseReason.ApplicationExitCall.ToString())
            {
                AutoClosingMessageBox.Show("App will now close in 10 seconds and re-open. Do you want to close now?", "Attention", 10000, MessageBoxButtons.YesNo, DialogResult.OK);
                Environment.Exit(0);
            }
            else
            {
                DialogResult result = MessageBox.Show("Exit BIConnector ?", "Exit Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    Environment.Exit(0);
                }
            }
        }

        private void textBox_msSqlServer_destSchema_TextChanged(object sender, EventArgs e)
        {
            DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME = textBox_msSqlServer_destSchema.Text.Trim().ToLower();
        }


        private void tab_dest_powerbi_service_Click(object sender, EventArgs e)
        {

        }

        private void label_mspowerBiService_currentWorkspace_Click(object sender, EventArgs e)
        {

        }

        private void groupBox_msPowerbiService_pbiWorkspaceSelection_Enter(object sender, EventArgs e)
        {

        }

        private void openFileDialog_biConnector_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void tab_dest_sql_server_Click(object sender, EventArgs e)
        {

        }

        private void groupBox_msSqlServer_dbConn_Enter(object sender, EventArgs e)
        {

        }



        private void button_msSqlServer_loginToDBServer_Click(object sender, EventArgs e)
        {
            // A MySQL login sets the table schema to its database; every login takes the box's again.
            if (!Helpers.LexicalFunctions.checkIfEmptyString(textBox_msSqlServer_destSchema.Text))
            {
                textBox_msSqlServer_destSchema_TextChanged(sender, e);
            }
            using (MSSQLServerLoginScreen frmMSSQLServerLoginScreen = new MSSQLServerLoginScreen())
            {
                frmMSSQLServerLoginScreen.StartPosition = FormStartPosition.Manual;
                frmMSSQLServerLoginScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                frmMSSQLServerLoginScreen.ShowDialog();
            }

            if (Constants.CURRENT_MSSQL_CONNECTION != null)
            {
                pictureBox_msSqlServer_connectionStatus.Image = GalsaVo.Properties.Resources.connection_success;
                button_msSqlServer_disconnectServer.Visible = true;
                button_msSqlServer_loginToDBServer.Visible = false;
                label_mssqlServer_connServer.Visible = true;
                System.Data.Common.DbConnection connection = (System.Data.Common.DbConnection)Constants.CURRENT_MSSQL_CONNECTION;
                label_mssqlServer_connServer.Text = string.Format("Server : {0}", connection.DataSource);
                label_mssqlServer_connDatabase.Text = string.Format("Database : {0}", connection.Database);
                textBox_msSqlServer_dbConnString.Text = DataTableContext.getTargetDatabaseConnection().ConnectionString;
            }
            else
            {
                pictureBox_msSqlServer_connectionStatus.Image = GalsaVo.Properties.Resources.connection_failure;
            }

        }

        private void checkbox_msPowerbiService_detectRelationships_CheckedChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.DETECT_POWERBI_RELATIONSHIPS = checkbox_msPowerbiService_detectRelationships.Checked;

            button_msPowerbiService_displayRelations.Enabled = checkbox_msPowerbiService_detectRelationships.Checked;
        }


        private void listBox_mainScreen_sourceQvdList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (Constants.LIST_OF_DRAG_AND_DROPPED_FILES == null)
                {
                    Constants.LIST_OF_DRAG_AND_DROPPED_FILES = new List<string>();
                }

                var files = (string[])e.Data.GetData(DataFormats.FileDrop, false);


                foreach (string file_name in files)
                {
                    if (!Constants.LIST_OF_DRAG_AND_DROPPED_FILES.Contains(file_name))
                    {
                        Constants.LIST_OF_DRAG_AND_DROPPED_FILES.Add(file_name);
                        AddFileToSourceQVDList(file_name);
                    }
                }

            }
            catch (Exception ex)
            {
                Helpers.Logger.LogError(ex);
            }

        }

        private void listBox_mainScreen_sourceQvdList_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void checkbox_msPowerbiService_enforceDatatypeConversion_CheckedChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.POWERBI_ENFORCE_DATATYPE_CONVERSION = checkbox_msPowerbiService_enforceDatatypeConversion.Checked;
        }

        private void checkBox_msPowerbiService_reloadDataSet_CheckedChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.RELOAD_EXISTING_DATASET = checkBox_msPowerbiService_reloadDataSet.Checked;
        }

        private void checkBox_mssql_enforce_datatype_conversion_CheckedChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.MSSQL_ENFORCE_DATATYPE_CONVERSION = checkBox_mssql_enforce_datatype_conversion.Checked;
        }

        private void checkBox_msPowerbiService_autoCreatePBIModel_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void button_msPowerbiService_displayRelations_Click(object sender, EventArgs e)
        {
            if (sourceQvds == null || sourceQvds.Count == 0)
            {
                Helpers.Logger.DisplayLogInfo("Please select source QVD(s).");
            }
            else
            {
                Task t1 = new Task(showWaitScreenRelationshipsDetection);
                t1.Start();

                updatePbiConfigFileV2();

                List<Helpers.Relationship> list_of_relationships = Constants.CURRENT_POWERBI_DATASET_CONFIG.relationships;

                // The wait screen is made on t1's thread: its window must be there before it can be closed.
                while (waitScreen == null || !waitScreen.IsHandleCreated) System.Threading.Thread.Sleep(10);
                waitScreen.SafeClose();

                if (list_of_relationships.Count > 0)
                {
                    using (Popups.GeneralDataGridViewDisplay frmGDGV = new Popups.GeneralDataGridViewDisplay(list_of_relationships, "List of relationships detected.", "Loading relationships..Please wait.."))
                    {
                        frmGDGV.StartPosition = FormStartPosition.Manual;
                        frmGDGV.Location = Screen.PrimaryScreen.Bounds.Location;
                        frmGDGV.ShowDialog();
                    }
                }
                else
                {
                    Helpers.Logger.DisplayLogInfo("No relationships detected!");
                }
            }

        }

        private void showWaitScreenRelationshipsDetection()
        {
            using (waitScreen = new WaitScreenPopup("Detecting Relationships.. Please Wait..", 1))
            {
                waitScreen.StartPosition = FormStartPosition.Manual;
                waitScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                waitScreen.ShowDialog();
            }
        }

        private void button_msPowerbiService_advConfig_Click(object sender, EventArgs e)
        {
            updatePbiConfigFileV2();

            configJsonFileFill();
            // Where no application opens .json files (Mono without xdg-open) nothing opens; the box above shows the file.
            Helpers.LanguageUtils.IgnoreErrors(() => System.Diagnostics.Process.Start(System.IO.Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.PBI_CONFIG_FILE_NAME)));

            Constants.CURRENT_POWERBI_DATASET_MANUAL_CONFIG = true;
        }

        private void button_msPowerbiService_resetConfig_Click(object sender, EventArgs e)
        {
            updatePbiConfigFileV2();
            configJsonFileFill();

            Constants.CURRENT_POWERBI_DATASET_MANUAL_CONFIG = false;
        }

        private void checkbox_msPowerbiService_enableAdvConfig_CheckedChanged(object sender, EventArgs e)
        {
            Constants.CURRENT_POWERBI_DATASET_MANUAL_CONFIG = checkbox_msPowerbiService_enableAdvConfig.Checked;

            button_msPowerbiService_advConfig.Enabled = checkbox_msPowerbiService_enableAdvConfig.Checked;
            button_msPowerbiService_resetConfig.Enabled = checkbox_msPowerbiService_enableAdvConfig.Checked;
            button_saveJsonConfig.Enabled = checkbox_msPowerbiService_enableAdvConfig.Checked;
            // The box shows the file the load will use; there is none before the first load or edit.
            if (checkbox_msPowerbiService_enableAdvConfig.Checked && File.Exists(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.PBI_CONFIG_FILE_NAME))) configJsonFileFill();
        }

        public static List<Helpers.TreeFileSelectedObject> sourceQvds = new List<Helpers.TreeFileSelectedObject>();
        private static bool isDatasetFound = false;

        public class WebExp
        {
            public Error error { get; set; }
        }

        public class Error
        {
            public string code { get; set; }
            public string message { get; set; }
            public Detail[] details { get; set; }
        }

        public class Detail
        {
            public string message { get; set; }
            public string target { get; set; }
        }

        public static Helpers.QCTheme CURRENT_SELECTED_THEME = Helpers.ThemeManager.getThemeColors(Constants.EXTERNAL_CONFIG.CURRENT_THEME);
        public static bool POWERBI_SERVICE_SIGNIN = false;
    }
}
