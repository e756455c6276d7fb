/*
 * Runs the home screen's cloud uploads and the Power BI load, plus small handlers for clipboard
 * command lines, connection tests, clearing fields and load-mode flags. The BigQuery and
 * Salesforce buttons open the shared progressBarForm splash and start a background task on a copy
 * of sourceQvds. That task converts each QVD to CSV in a "csv" folder under the export root, then
 * hands the CSV and the splash to a loader. The Power BI button checks its inputs and stores the
 * dataset name in EXTERNAL_CONFIG. It then starts loadtoPowerBIService, which can rewrite the
 * config file before calling processQVDTransferAsync. The splash, sourceQvds and EXTERNAL_CONFIG
 * are state shared by these handlers, the tasks and the static Power BI methods.
 */
using System.Net;
using System.Diagnostics;
using static GalsaVo.Core.Helpers.Logger;
using System.Drawing;

using Mono.Options;

using System.IO.Pipes;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using static GalsaVo.Core.DataClasses.Constants;
using GalsaVo.Core.DataUploader;
using GalsaVo.Core.Helpers;
using System.Threading.Tasks;
using GalsaVo.Core.Services;
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Google.Cloud.BigQuery.V2;
using Google.Apis.Auth.OAuth2;
using AutoClosingMessageBox;
using GalsaVo.Core.DataRepository;
using Microsoft.Rest;
using Properties = GalsaVo.Properties;
using System.Net.Http;
using Newtonsoft.Json;
using GalsaVo.Core.DataClasses;
using static GalsaVo.Core.UI.PowerBIServiceLogin;

namespace GalsaVo.Core.UI
{
    public partial class HomeScreen : Form, BIConnectorUpdater.InterfaceBIConnectorUpdatable
    {
        private void button_googleBigQuery_loadData_Click(object sender, EventArgs e)
        {
            #region "Cloud Upload - Google BigQuery"

            // Any exception from building the splash or starting the task is only logged. The
            // button returns at once and the upload goes on in the background.
            try
            {
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    // The splash is stored in the shared field, so the upload method and the
                    // loader write to this same instance.
                    progressBarForm = new CommandLineSplash();
                    progressBarForm.StartPosition = FormStartPosition.CenterScreen;
                    progressBarForm.Show();
                    // Math.Max keeps the total at least 1, so an empty selection still gives the
                    // splash a count of one. With no files the loop is skipped and the run goes
                    // straight to the closing steps.
                    progressBarForm.UpdateTotalFileCount(Math.Max(1, sourceQvds.Count));
                }


                // The upload runs off the UI thread so the splash can repaint. The splash is
                // created before the task starts because the task writes to it. The task takes a
                // copy of the selection as it is now, so ticks in the tree meanwhile leave it alone.
                List<TreeFileSelectedObject> selectedQvds = sourceQvds.ToList();
                Task uploadTask = new Task(() => uploadQvdToGoogleBigQuery(selectedQvds));
                uploadTask.Start();
            }
            catch (Exception ex)
            {
                // Errors raised inside the started task do not reach this catch; only setup
                // failures do.
                Logger.LogError(ex);
            }


            #endregion
        }

        /// <summary>
        /// Runs on a pool thread and handles files in selection order. A name check failure, a
        /// false result from the loader, or a missing credentials file returns from the whole
        /// method. That skips the remaining files, the final success message and closing the
        /// splash. Other per-file failures show an alert and go on to the next file.
        /// </summary>
        private void uploadQvdToGoogleBigQuery(List<TreeFileSelectedObject> selectedQvds)
        {
            // These are floats so the percentage below is a real division rather than an integer
            // one.
            float completionCount = 0;
            float fileCount = 0;
            float progressPercentage = 0;
            foreach (var file in selectedQvds)
            {
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.UpdateProgressCurrentFolder(file.qvdFileName + "..");
                }

                // fileCount is set to the same value on every pass; it is the divisor for the
                // overall bar.
                fileCount = selectedQvds.Count();
                // Files that fail the extension check do not increase completionCount, so they add
                // nothing to the overall percentage.
                if (checkValidFileExtension(file.qvdPath))
                {
                    completionCount++;
                    // The divisor is one more than the file count, so the bar stays below 100
                    // inside the loop. For 3 files it reads 25, 50, then 75, and only the closing
                    // steps after the loop set it to 100. The "Completed." label is therefore
                    // reached only there, not here.
                    progressPercentage = (float)Math.Round(((completionCount / (fileCount + 1)) * 100), 2);
                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        progressBarForm.UpdateProgressBar(1, progressPercentage);
                        progressBarForm.UpdateProgressBarLabel(1, progressPercentage >= 100 ? "Completed." : progressPercentage + " %");
                        progressBarForm.UpdateProgressStatus("Converting File");
                        // Bar 2 tracks the single file and is reset to 0 before each conversion.
                        progressBarForm.UpdateProgressBar(2, 0);
                    }

                    // The export root sits under the process's current directory, not the QVD's
                    // folder, so where files land depends on where the program was started.
                    var exportPath = Path.Combine(Directory.GetCurrentDirectory(), QVD_ROOT_EXPORT_FOLDER);

                    // Google Query BQ Credential Limitations : caters to just Character (a-z), numbers (0-9), underscores(_).

                    try
                    {
                        string fileNameFormat = Path.GetFileNameWithoutExtension(file.qvdPath); //uses the exact filename similar to QVD 
                        // Regex.Match finds the pattern anywhere in the name, and the character
                        // class holds letters, digits, underscore and '?'. A name passes as soon
                        // as it has one such character, and only a name with none of them returns
                        // early. For example, "sales-2020" passes on its letters.
                        Match match = Regex.Match(fileNameFormat, "([A-Z?a-z?0-9?_?]+)");
                        if (!match.Success)
                        {
                            DisplayLogInfo("The name file must contain just numbers, letters and underscores");
                            LogThis("INFO", "name file to upload to Google Query must contain just number, letters and underscores");
                            if (!Constants.CMD_LINE_EXECUTION)
                                progressBarForm.UpdateProgressBarLabel(1, "Failure.");
                            // This return ends the whole run, not just this file, and leaves the
                            // splash open.
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the check itself throws, the error is logged and the file is still
                        // processed.
                        Logger.LogError(ex);
                    }


                    if (!Directory.Exists(exportPath))
                        Directory.CreateDirectory(exportPath);

                    // CSV output goes to a "csv" subfolder of the export root, created on first
                    // use.
                    string destinationFolder = Path.Combine(exportPath, "csv");
                    if (!Directory.Exists(destinationFolder))
                        Directory.CreateDirectory(destinationFolder);


                    #region Import Process

                    // Google settings are checked again for every file. When they are not usable,
                    // the file is skipped with the generic conversion alert.
                    if (updateGoogleSettings())
                    {
                        if (!Directory.Exists(destinationFolder))
                            Directory.CreateDirectory(destinationFolder);

                        // Converts with a comma delimiter and a "csv" extension into
                        // destinationFolder. A null result means the conversion failed, and the
                        // file is skipped with an alert.
                        string filename = DatabaseLoader.convertQVDToDelimitedFileCsvHelperWithOutProgressBar(
                                                file.qvdPath,
                                                ",",
                                                "csv",
                                                destinationFolder);

                        if (filename != null)
                        {
                            if (!Constants.CMD_LINE_EXECUTION)
                            {
                                progressBarForm.UpdateProgressStatus("File converted");
                                progressBarForm.UpdateProgressBar(2, 0);
                            }

                            // Rebuilds the CSV path from the returned name. If the name has a dot,
                            // only the part before the first dot is kept and it is joined to
                            // destinationFolder. For example, "...\csv\sales.2020.csv" becomes
                            // "...\csv\sales", and ".csv" is appended below to give
                            // "...\csv\sales.csv". The Contains test covers the whole returned
                            // string, folder part included.
                            var csvFilePath = Path.GetFullPath(filename);
                            if (filename.Contains("."))
                            {
                                csvFilePath = Path.Combine(destinationFolder, Path.GetFileName(csvFilePath).Split('.')[0]);
                            }
                            string csvPath = csvFilePath + ".csv";

                            // A new loader is made for each file.
                            BigQueryLoadFromFile loader = new BigQueryLoadFromFile();

                            try
                            {
                                // The load call and its status updates sit only in the
                                // non-command-line branch.
                                if (!Constants.CMD_LINE_EXECUTION)
                                {
                                    // The BigQuery table name is the QVD file name without its
                                    // extension. Project, dataset and credentials path come from
                                    // EXTERNAL_CONFIG, and the splash is passed so the loader can
                                    // report progress.
                                    if (!loader.LoadFromFile(
                                        EXTERNAL_CONFIG.GOOGLE_PROJECT_ID,
                                        EXTERNAL_CONFIG.GOOGLE_DATASET_ID,
                                        Path.GetFileNameWithoutExtension(file.qvdPath),
                                        csvPath,
                                        EXTERNAL_CONFIG.GOOGLE_CREDENTIALS_FILE_PATH, progressBarForm))
                                    {
                                        // On a false result both bars are forced to 100 and
                                        // labelled as a failure before the run ends.
                                        progressBarForm.UpdateProgressBar(2, 100);
                                        progressBarForm.UpdateProgressBar(1, 100);
                                        progressBarForm.UpdateProgressBarLabel(1, "Failure.");
                                        DisplayLogInfo("Conversion was not Successful. Check the logs");
                                        return;
                                    }

                                    // The overall status gets the count of files handled so far,
                                    // not the rounded percentage.
                                    progressBarForm.setOverallCompletionStatus(completionCount);

                                }
                            }
                            catch (FileNotFoundException exc)
                            {
                                // Only a missing-file error is caught here, and it ends the run
                                // like the other early returns.
                                Logger.LogError(exc, "Connection Error", "Connection File Not Found");
                                return;
                            }


                        }
                        else
                            DisplayLogInfo("Failed to convert the QVD - Please check the source file format", "Alert");
                    #endregion

                    }
                    else
                        DisplayLogInfo("Failed to convert the QVD - Please check the source file format", "Alert");
                }
                else
                    DisplayLogInfo("Failed to convert the QVD - Please check the source file format", "Alert");
            }
            // Shown whenever the loop finishes, even if some files were skipped with an alert on
            // the way.
            DisplayLogInfo("Conversion Successful.");
            if (!Constants.CMD_LINE_EXECUTION)
            {
                progressBarForm.UpdateProgressBar(2, 100);
                progressBarForm.UpdateProgressBar(1, 100);
                progressBarForm.UpdateProgressBarLabel(1, "Done.");
                // Close goes through Invoke so it runs on the thread that owns the splash, since
                // this method runs on a pool thread.
                progressBarForm.Invoke(new MethodInvoker(progressBarForm.Close));
            }
        }


        /// <summary>
        /// Dropping the connection and swapping the disconnect and login buttons puts the SQL
        /// Server panel back in its not-connected state.
        /// </summary>
        private void button_msSqlServer_disconnectServer_Click(object sender, EventArgs e)
        {
            // Only the shared reference is cleared; this handler makes no call on the connection
            // object itself.
            CURRENT_MSSQL_CONNECTION = null;
            DisplayLogInfo("Server Connection Closed.", "Success");
            button_msSqlServer_disconnectServer.Visible = false;
            button_msSqlServer_loginToDBServer.Visible = true;
            // A single space rather than an empty string is written to both connection labels.
            label_mssqlServer_connServer.Text = " ";
            label_mssqlServer_connDatabase.Text = " ";
            pictureBox_msSqlServer_connectionStatus.Image = Properties.Resources.connection_failure;
        }

        /// <summary>
        /// Checks run in order: Power BI sign-in, dataset name, workspace access, then source
        /// selection. The first failure shows its message and returns before any splash or task is
        /// created.
        /// </summary>
        private void button_msPowerbiService_createPbiDataModel_Click(object sender, EventArgs e)
        {
            #region "Data Upload - PowerBI Service SQL Server"

            // The reload choice is copied into EXTERNAL_CONFIG before the sign-in check, so it is
            // stored even when the handler then returns.
            EXTERNAL_CONFIG.RELOAD_EXISTING_DATASET = checkBox_msPowerbiService_reloadDataSet.Checked;
            // Both a non-empty TOKEN and the signed-in flag are needed to go on.
            if (string.IsNullOrEmpty(TOKEN) || !POWERBI_SERVICE_SIGNIN)
            {
                DisplayLogInfo("Please log in to Power BI Service");
                return;
            }

            LOAD_PBI_DS = false;
            try
            {
                if (textBox_msPowerBIService_datasetName.Text == "")
                {

                    DisplayLogInfo("Please enter the PowerBI Service dataset name.");
                    return;
                }

                // "None" is the workspace name that stands for no accessible workspace.
                if(EXTERNAL_CONFIG.CURRENT_WORKSPACE_NAME == "None")
                {
                    DisplayLogInfo("Atleast one Workspace Access Required.");
                    return;
                }

                if (sourceQvds.Count == 0)
                {
                    DisplayLogInfo("Please select a source QVD.");
                    return;
                }



                // The dataset name is stored in shared config because the static background method
                // reads it from there rather than from the text box.
                EXTERNAL_CONFIG.PBI_DATASET_NAME = textBox_msPowerBIService_datasetName.Text;

                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm = new CommandLineSplash();
                    progressBarForm.StartPosition = FormStartPosition.CenterScreen;
                    progressBarForm.Show();
                }
                // The task wraps the static loadtoPowerBIService, which takes no arguments and
                // reads everything from the shared fields set above.
                Task powerbiTask = new Task(loadtoPowerBIService);
                powerbiTask.Start();
            }

            catch (WebException exWeb)
            {
                Logger.LogError(exWeb);
                // Only for a protocol error is the response cast to HttpWebResponse, so that its
                // status code and description can be written to the console.
                if (exWeb.Status == WebExceptionStatus.ProtocolError)
                {
                    System.Console.WriteLine("Status Code : {0}", ((HttpWebResponse)exWeb.Response).StatusCode);
                    System.Console.WriteLine("Status Description : {0}", ((HttpWebResponse)exWeb.Response).StatusDescription);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                // The stack trace is logged again as a separate entry under the "ERROR," tag.
                Logger.LogThis("ERROR,", ex.StackTrace);
            }


        }
        



        #endregion

        #region PowerBI Service submission tasks
        /// <summary>
        /// Background Power BI load. The GUID and timestamp are generated per run for display only.
        /// The config file is updated (unless the hand-edited one is kept) before the transfer is
        /// handed that file's path in the settings folder.
        /// </summary>
        private static async void loadtoPowerBIService()
        {
            DateTime loadDateTime = DateTime.Now;
            Guid loadGuid = Guid.NewGuid();
            // The config file is rewritten when no hand-edited config is in use or when the file
            // does not exist. So a hand-edited setting with a missing file still leads to a
            // freshly generated file.
            if (!Constants.CURRENT_POWERBI_DATASET_MANUAL_CONFIG || !File.Exists(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, PBI_CONFIG_FILE_NAME))) updatePbiConfigFileV2();
            if(!Constants.CMD_LINE_EXECUTION)
            {
                progressBarForm.UpdateProgressCurrentFolder(EXTERNAL_CONFIG.PBI_DATASET_NAME);
                // The splash's file count here comes from the live sourceQvds, not from a copy.
                progressBarForm.UpdateTotalFileCount(sourceQvds.Count);
                progressBarForm.addProgressText("Load GUID : " + loadGuid.ToString() + ".");
                progressBarForm.addProgressText("Load Timestamp : " + loadDateTime.ToString() + ".");
                progressBarForm.addProgressText("Dataset Name :" + EXTERNAL_CONFIG.PBI_DATASET_NAME);
            }
            else
            {
                System.Console.WriteLine("Load GUID : " + loadGuid.ToString() + ".");
                System.Console.WriteLine("Load Timestamp : " + loadDateTime.ToString() + ".");
                System.Console.WriteLine("Dataset Name :" + EXTERNAL_CONFIG.PBI_DATASET_NAME);
                System.Console.WriteLine("QVD Count :" + sourceQvds.Count.ToString());
            }

            // The transfer reads the config file from the settings folder and targets the
            // workspace id held in EXTERNAL_CONFIG. Its boolean result picks the message shown.
            if (await processQVDTransferAsync(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, PBI_CONFIG_FILE_NAME), EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID))
            {
                DisplayLogInfo("Upload Successful.");
            }
            else
            {
                DisplayLogInfo("Upload Unsuccessful.");
                // Cleanup runs only on failure. On success the splash is left to the progress
                // update below. A command-line run has no splash.
                if (!Constants.CMD_LINE_EXECUTION) progressBarForm.cleanupOnTaskCompletion();
            }
            if (!Constants.CMD_LINE_EXECUTION)
            {
                // The overall bar is set to 100 on both success and failure.
                progressBarForm.UpdateProgressBar(1, 100);
            }
            else
            {
                System.Console.WriteLine("Press a key...");
                // In a command-line run this waits for a key before going on to reload the
                // workspace info.
                Console.ReadKey();
            }
            // Replaces CURRENT_POWERBI_USER_INFO with a new result from loadWorkspaceInfoAsync
            // after the run.
            CURRENT_POWERBI_USER_INFO = await PowerBIServiceLogin.loadWorkspaceInfoAsync();
            // The shared overall progress value is reset to 0 so the next run starts from the
            // beginning.
            EXTERNAL_CONFIG.OVERALL_PROGRESSBAR_VALUE = 0;
        }

        /// <summary>
        /// Command-line path of the Power BI load. It always regenerates the config file and forces
        /// the REST load mode before transferring, and returns the transfer's result to the caller.
        /// </summary>
        private static async Task<bool> loadtoPowerBIServiceCmd() // temporary windows cmd output
        {
            updatePbiConfigFileV2();
            // The REST mode is set here regardless of the GUI radio buttons.
            EXTERNAL_CONFIG.LOAD_PBI_DATA_VIA_REST = true;
            if (EXTERNAL_CONFIG.RELOAD_EXISTING_DATASET)
            {
                // A reload looks the dataset up among those of the task's workspace.
                CURRENT_POWERBI_USER_INFO = await PowerBIServiceLogin.loadWorkspaceInfoAsync();
                // FindIndex gives -1 when no workspace has the configured id.
                CURRENT_POWERBI_WORKSPACE_INDEX = CURRENT_POWERBI_USER_INFO.listOfWorkspaces.FindIndex(w => w.id == EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID);
            }

            System.Console.WriteLine(EXTERNAL_CONFIG.PBI_DATASET_NAME);
            System.Console.WriteLine(sourceQvds.Count);

            // The same config file path and workspace id are used as in the GUI path.
            bool uploaded = await processQVDTransferAsync(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, PBI_CONFIG_FILE_NAME), EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID);
            if (uploaded)
            {
                System.Console.WriteLine("Upload Successful.");
            }
            else
            {
                System.Console.WriteLine("Upload Unsuccessful.");
            }

            System.Console.WriteLine("Press a key...");
            // With no console input (a scheduler, a pipe) there is no key to wait for.
            if (!Console.IsInputRedirected) Console.ReadKey();
            // The result is returned after the key wait, so the caller sees it only once that wait
            // is over.
            return uploaded;

        }
        #endregion

        /// <summary>
        /// Copies a command line that runs BIConnector.exe from the current directory with -task.
        /// The task file path is used when one is selected; otherwise the literal placeholder
        /// "{task_file_path}" is used.
        /// </summary>
        private void button_msPowerbiService_getParams_Click(object sender, EventArgs e)
        {
            // Checking against String.Empty and null covers both the unset and the cleared
            // selection.
            if (CURRENT_SELECTED_TASK_SOURCE_FILE == String.Empty || CURRENT_SELECTED_TASK_SOURCE_FILE == null)
            {
                // The placeholder is passed as a format argument, not inside the format string, so
                // its braces come out literally. The result is "<current
                // directory>\BIConnector.exe" -task "{task_file_path}".
                Clipboard.SetText(String.Format("\"{0}\" -task \"{1}\"", Path.Combine(Directory.GetCurrentDirectory(), "BIConnector.exe"), "{task_file_path}"));
            }
            else
            {
                Clipboard.SetText(String.Format("\"{0}\" -task \"{1}\"", Path.Combine(Directory.GetCurrentDirectory(), "BIConnector.exe"), CURRENT_SELECTED_TASK_SOURCE_FILE));
            }

            DisplayLogInfo("Parameters copied to Clipboard!");
        }

        /// <summary>
        /// Tests the stored SQL Server connection string by opening and closing a connection. Any
        /// failure, including a bad string, is logged as "Connection Error".
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the connection even if Open throws.
                using (var conn = new SqlConnection(EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING))
                {
                    conn.Open();
                    DisplayLogInfo("Connected to SQL Server.", "Success");
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Connection Error");
            }
        }

        private void button_delimitedFile_clear_Click(object sender, EventArgs e)
        {
            label_delimitedFile_qvdConversionDestination.Text = "";
            textBox_delimitedFile_qvdConversionDelimiter.Text = "";
            textBox_delimitedFile_qvdConversionExtension.Text = "";
            DisplayLogInfo("Fields cleared.");
        }

        private void button_msExcel_clear_Click(object sender, EventArgs e)
        {
            label_msExcel_destinationPath.Text = "";
            DisplayLogInfo("Fields cleared.");
        }

        private void button_msSqlServer_clear_Click(object sender, EventArgs e)
        {
            textBox_msSqlServer_dbConnString.Text = "";
            DisplayLogInfo("Fields cleared.");
        }

        /// <summary>
        /// No fields are reset for Power BI; only the message is shown.
        /// </summary>
        private void button_msPowerbiService_clear_Click(object sender, EventArgs e)
        {
            DisplayLogInfo("Fields cleared.");
        }

        /// <summary>
        /// Checks the destination, delimiter and extension fields in that order and stops at the
        /// first empty one. When all are set, it copies a command line with the bare exe name and
        /// the task placeholder.
        /// </summary>
        private void button_delimitedFile_getParams_Click(object sender, EventArgs e)
        {
            try
            {
                // "No file selected" is treated the same as an empty label.
                if (label_delimitedFile_qvdConversionDestination.Text == "" || label_delimitedFile_qvdConversionDestination.Text == "No file selected")
                {

                    DisplayLogInfo("No file selected, Please select a valid file");
                    return;
                }
                if (textBox_delimitedFile_qvdConversionDelimiter.Text == "")
                {
                    DisplayLogInfo("Please select a valid delimiter");
                    return;
                }
                if (textBox_delimitedFile_qvdConversionExtension.Text == "")
                {
                    DisplayLogInfo("Please select a valid extension");
                    return;
                }

                // Unlike the Power BI and SQL Server handlers, this uses the exe name without a
                // directory and without quotes, and always uses the placeholder.
                Clipboard.SetText(String.Format("{0} -task \"{1}\"", "BIConnector.exe", "{task_file_path}"));
                DisplayLogInfo("Parameters copied to Clipboard!");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

        }

        private void button_msExcel_getParams_Click(object sender, EventArgs e)
        {
            try
            {
                // "No destination folder selected" counts as no folder.
                if (label_msExcel_destinationPath.Text == "" || label_msExcel_destinationPath.Text == "No destination folder selected")
                {

                    DisplayLogInfo("No folder selected, Please select a valid folder!");
                    return;
                }

                List<string> sourceQvdsAsArgument = new List<string>();

                foreach (var file in sourceQvds)
                {
                    sourceQvdsAsArgument.Add(String.Format("-s \"{0}\"", file.qvdPath));

                }

                // The clipboard text is the same fixed placeholder command line as for delimited
                // files, whatever files are selected.
                Clipboard.SetText(String.Format("{0} -task \"{1}\"", "BIConnector.exe", "{task_file_path}"));
                DisplayLogInfo("Parameters copied to Clipboard!");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

        }

        private void button_msSqlServer_getParams_Click(object sender, EventArgs e)
        {
            #region "Upload Data to SQL Server"

            try
            {

                List<string> sourceQvdsAsArgument = new List<string>();

                foreach (var file in sourceQvds)
                {
                    sourceQvdsAsArgument.Add(String.Format("-s \"{0}\"", file.qvdPath));

                }

                // Same choice as button_msPowerbiService_getParams_Click: the selected task file
                // if set, else the placeholder.
                if (CURRENT_SELECTED_TASK_SOURCE_FILE == String.Empty || CURRENT_SELECTED_TASK_SOURCE_FILE == null)
                {
                    Clipboard.SetText(String.Format("\"{0}\" -task \"{1}\"", Path.Combine(Directory.GetCurrentDirectory(), "BIConnector.exe"), "{task_file_path}"));
                }
                else
                {
                    Clipboard.SetText(String.Format("\"{0}\" -task \"{1}\"", Path.Combine(Directory.GetCurrentDirectory(), "BIConnector.exe"), CURRENT_SELECTED_TASK_SOURCE_FILE));
                }

                DisplayLogInfo("Parameters copied to Clipboard!");
            }
            catch (Exception ex)
            {
                // On failure a new QVDReader is created and reset before the error is logged.
                QVDReader qvdReader = new QVDReader();
                qvdReader.resetQVDReader();
                Logger.LogError(ex);
            }

            #endregion

        }

        private void button_googleBigQuery_getParams_Click(object sender, EventArgs e)
        {
            // Only the message is shown; nothing is written to the clipboard.
            DisplayLogInfo("Values copied to Clipboard!");
        }

        /// <summary>
        /// Tests Google settings by running a query against a public sample table with the
        /// configured project and credentials.
        /// </summary>
        private void button_googleBigQuery_connect_Click(object sender, EventArgs e)
        {
            // When updateGoogleSettings returns false, the handler does nothing and shows no
            // message.
            if (updateGoogleSettings())
            {
                try
                {
                    var credential = GoogleCredential.FromFile(EXTERNAL_CONFIG.GOOGLE_CREDENTIALS_FILE_PATH);
                    BigQueryClient client = BigQueryClient.Create(EXTERNAL_CONFIG.GOOGLE_PROJECT_ID, credential);

                    BigQueryTable table = client.GetTable("bigquery-public-data", "samples", "shakespeare");
                    string query = $"SELECT corpus AS title, COUNT(word) AS unique_words FROM {table} GROUP BY title ORDER BY unique_words DESC LIMIT 10";

                    // The query returns at most 10 rows because of LIMIT 10.
                    BigQueryResults result = client.ExecuteQuery(query, null);
                    // The success message appears only when rows come back; a query that returns
                    // no rows shows nothing.
                    if (result.TotalRows > 0)
                    {
                        DisplayLogInfo("Connetion succesfull");
                    }



                }
                catch (Exception ex)
                {
                    // Credential, client and query errors are all logged here.
                    Logger.LogError(ex);
                }
            }

        }

        private void treeFileView_mainScreen_qvdDataSource_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        private void listBox_msPowerbiService_listOfWorkspaces_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same setup as the BigQuery button, but the task runs uploadQvdToSalesforce.
        /// </summary>
        private void button_Salesforce_loadData_Click(object sender, EventArgs e)
        {
            #region "Cloud Upload - Salesforce Analytics Cloud"

            try
            {
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm = new CommandLineSplash();
                    progressBarForm.StartPosition = FormStartPosition.CenterScreen;
                    progressBarForm.Show();
                    progressBarForm.UpdateTotalFileCount(Math.Max(1, sourceQvds.Count));
                }
                // As for BigQuery, the task works on a copy of the selection taken now.
                List<TreeFileSelectedObject> selectedQvds = sourceQvds.ToList();
                Task uploadTask = new Task(() => uploadQvdToSalesforce(selectedQvds));
                uploadTask.Start();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }


            #endregion
        }

        /// <summary>
        /// Same per-file flow as uploadQvdToGoogleBigQuery: extension check, name check, CSV
        /// conversion into the export "csv" folder, then a load. Here the settings come from
        /// updateSalesforceSettings and the loader is Salesforce. Early returns again end the whole
        /// run and skip the closing steps.
        /// </summary>
        private void uploadQvdToSalesforce(List<TreeFileSelectedObject> selectedQvds)
        {
            float completionCount = 0;
            float fileCount = 0;
            float progressPercentage = 0;
            foreach (var file in selectedQvds)
            {
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.UpdateProgressCurrentFolder(file.qvdFileName + "..");
                }


                fileCount = selectedQvds.Count();
                if (checkValidFileExtension(file.qvdPath))
                {
                    completionCount++;
                    // Same formula as the BigQuery path. For 4 files the overall bar reads 20, 40,
                    // 60, 80 during the loop.
                    progressPercentage = (float)Math.Round(((completionCount / (fileCount + 1)) * 100), 2);
                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        progressBarForm.UpdateProgressBar(1, progressPercentage);
                        progressBarForm.UpdateProgressBarLabel(1, progressPercentage >= 100 ? "Completed." : progressPercentage + " %");
                        progressBarForm.UpdateProgressStatus("Converting File");
                        progressBarForm.UpdateProgressBar(2, 0);
                    }


                    var exportPath = Path.Combine(Directory.GetCurrentDirectory(), QVD_ROOT_EXPORT_FOLDER);
                    try
                    {
                        string fileNameFormat = Path.GetFileNameWithoutExtension(file.qvdPath); //uses the exact filename similar to QVD 
                        // Same pattern and search as the BigQuery path: one letter, digit,
                        // underscore or '?' anywhere in the name is enough to pass.
                        Match match = Regex.Match(fileNameFormat, "([A-Z?a-z?0-9?_?]+)");
                        if (!match.Success)
                        {
                            DisplayLogInfo("The name file must contain just numbers, letters and underscores", "Please correct file name format");
                            LogThis("INFO", "name file to upload to Google Query must contain just number, letters and underscores");
                            if (!Constants.CMD_LINE_EXECUTION)
                                progressBarForm.UpdateProgressBarLabel(1, "Faliure.");
                            return;

                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);

                    }


                    if (!Directory.Exists(exportPath))
                        Directory.CreateDirectory(exportPath);

                    string destinationFolder = Path.Combine(exportPath, "csv");
                    if (!Directory.Exists(destinationFolder))
                        Directory.CreateDirectory(destinationFolder);


                    #region Import Process

                    // Salesforce settings are checked again for every file; when they fail, the
                    // file is skipped with the generic alert.
                    if (updateSalesforceSettings())
                    {
                        if (!Directory.Exists(destinationFolder))
                            Directory.CreateDirectory(destinationFolder);

                        string filename = DatabaseLoader.convertQVDToDelimitedFileCsvHelperWithOutProgressBar(
                                                file.qvdPath,
                                                ",",
                                                "csv",
                                                destinationFolder);

                        if (filename != null)
                        {
                            if (!Constants.CMD_LINE_EXECUTION)
                            {
                                progressBarForm.UpdateProgressStatus("File converted");
                                progressBarForm.UpdateProgressBar(2, 0);
                            }

                            var csvFilePath = Path.GetFullPath(filename);
                            if (filename.Contains("."))
                            {
                                // Same trimming as the BigQuery path: the CSV name is cut at its
                                // first dot and rebuilt in destinationFolder before ".csv" is
                                // added.
                                csvFilePath = Path.Combine(destinationFolder, Path.GetFileName(csvFilePath).Split('.')[0]);
                            }
                            string csvPath = csvFilePath + ".csv";

                            Salesforce loader = new Salesforce();

                            try
                            {
                                if (!Constants.CMD_LINE_EXECUTION)
                                {
                                    // Passes the Salesforce consumer key and secret, user name,
                                    // password, instance URL and folder id from EXTERNAL_CONFIG.
                                    // It also passes the QVD name without extension, the CSV path
                                    // and the splash.
                                    if (!loader.LoadFromFile(
                                       EXTERNAL_CONFIG.SALESFORCE_CONSUMERKEY,
                                       EXTERNAL_CONFIG.SALESFORCE_CONSUMERSECRET,
                                       EXTERNAL_CONFIG.SALESFORCE_USERNAME,
                                       EXTERNAL_CONFIG.SALESFORCE_PASSWORD,
                                       EXTERNAL_CONFIG.SALESFORCE_INSTANCEURL,
                                       EXTERNAL_CONFIG.SALESFORCE_FOLDERID,
                                       Path.GetFileNameWithoutExtension(file.qvdPath),
                                       csvPath, progressBarForm))
                                    {
                                        progressBarForm.UpdateProgressBar(2, 100);
                                        progressBarForm.UpdateProgressBar(1, 100);
                                        progressBarForm.UpdateProgressBarLabel(1, "Faliure.");
                                        DisplayLogInfo("Conversion was not Successful. Check the logs");
                                        return;
                                    }



                                    // As in the BigQuery path, the overall status gets the running
                                    // file count.
                                    progressBarForm.setOverallCompletionStatus(completionCount);

                                }
                            }
                            catch (FileNotFoundException exc)
                            {
                                // A missing file is logged and ends the run, leaving the splash
                                // open.
                                Logger.LogError(exc, "Connection file not found");
                                return;
                            }

                        }
                        else
                            DisplayLogInfo("Failed to convert the QVD - Please check the source file format", "Alert");
                    #endregion
                    }
                    else
                        DisplayLogInfo("Failed to convert the QVD - Please check the source file format", "Alert");
                }
            }
            DisplayLogInfo("Conversion Successful.");

            if (!Constants.CMD_LINE_EXECUTION)
            {
                progressBarForm.UpdateProgressBar(2, 100);
                progressBarForm.UpdateProgressBar(1, 100);
                progressBarForm.UpdateProgressBarLabel(1, "Done.");
                // Marshals Close onto the splash's owning thread, as in the BigQuery path.
                progressBarForm.Invoke(new MethodInvoker(progressBarForm.Close));
            }
        }

        private void saveConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void button_msPowerbiService_createModel_Click(object sender, EventArgs e)
        {
            // This only sets the load mode to the SQL Server route; nothing else runs.
            EXTERNAL_CONFIG.LOAD_PBI_DATA_VIA_REST = false;
        }

        private void radioButton_msPowerbiService_loadViaRest_CheckedChanged(object sender, EventArgs e)
        {
            EXTERNAL_CONFIG.LOAD_PBI_DATA_VIA_REST = true;
            // In REST mode the auto-create model checkbox is hidden.
            checkBox_msPowerbiService_autoCreatePBIModel.Visible = false;
        }

        private void radioButton_msPowerbiService_loadViaSQLServer_CheckedChanged(object sender, EventArgs e)
        {
            EXTERNAL_CONFIG.LOAD_PBI_DATA_VIA_REST = false;
            // The SQL Server route shows the auto-create checkbox again. Both radio handlers set
            // the flag on any change, whichever button raised it.
            checkBox_msPowerbiService_autoCreatePBIModel.Visible = true;
        }

        private void pictureBox_mainScreen_DataSource_Click(object sender, EventArgs e)
        {

        }

        private void textBox_msPowerBI_connectionString_TextChanged(object sender, EventArgs e)
        {
            // Every edit empties the stored connection string in EXTERNAL_CONFIG, and
            // button1_Click reads that stored value when it tests the connection.
            EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING = "";
        }

    }

}
