/*
 * Event handlers for the home form's theme menu, destination option controls, config save and
 * clear buttons, and the QVD encryption tab. Shared state lives in static fields of Constants,
 * chiefly EXTERNAL_CONFIG and the per-destination objects that the check boxes and radio buttons
 * write into. On the encryption tab, a mode radio button first replaces
 * Constants.ENCRYPTED_FILE_DESTINATION_OBJECT. The convert button then copies the QVD selection
 * and hands it to a pool-thread task. That task validates the inputs, creates a timestamped output
 * folder, and passes each file to EncryptionManager, reporting to progressBarForm unless the run
 * is from the command line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Business;
using GalsaVo.Core.Helpers;
using Newtonsoft.Json;
using GalsaVo.Core.UI;
using System.Deployment.Application;
using BIConnectorUpdater;

namespace GalsaVo.Core.UI
{
    public partial class HomeScreen : Form, InterfaceBIConnectorUpdatable
    {
        /// <summary>
        /// Rewrites one top-level key in settings.json, resolved against the process's current
        /// working directory, and keeps every other key as it is. A missing or malformed file makes
        /// File.ReadAllText or the parse throw, and nothing here catches it.
        /// </summary>
        private void updateGalsaVoDefaultSettingsConfig(string settingName, string settingValue)
        {
            //Update default settings
            Config cfg = new Config();
            string json = File.ReadAllText("settings.json");

            // Untyped deserialization gives a JObject behind dynamic, so its string indexer either
            // replaces an existing key or adds a new one, and the value is always stored as a JSON
            // string.
            dynamic jsonObj = JsonConvert.DeserializeObject(json);
            jsonObj[settingName] = settingValue;

            string output = JsonConvert.SerializeObject(jsonObj, Newtonsoft.Json.Formatting.Indented);
            // The whole file is overwritten with the indented serialization; there is no partial
            // write or merge with the content on disk.
            System.IO.File.WriteAllText("settings.json", output);
        }

        private void groupBox_dataDestinations_Enter(object sender, EventArgs e)
        {

        }
        private void helpMenu_Click(object sender, EventArgs e)
        {

        }





        /// <summary>
        /// Maps the combo box position to a theme name: 0 AZURE, 1 NightSky, 2 Bright, 3 SkyDance,
        /// 4 Sublime. Any other index, such as -1 when nothing is selected, falls back to AZURE.
        /// The order of entries here must match the order of items in the combo box.
        /// </summary>
        private void toolStripComboBox_themeOptions_SelectedIndex(object sender, EventArgs e)
        {
            switch (toolStripComboBox_themeOptions.SelectedIndex)
            {
                case 0:
                    Constants.EXTERNAL_CONFIG.CURRENT_THEME = "AZURE";
                    break;
                case 1:
                    Constants.EXTERNAL_CONFIG.CURRENT_THEME = "NightSky";
                    break;
                case 2:
                    Constants.EXTERNAL_CONFIG.CURRENT_THEME = "Bright";
                    break;
                case 3:
                    Constants.EXTERNAL_CONFIG.CURRENT_THEME = "SkyDance";
                    break;
                case 4:
                    Constants.EXTERNAL_CONFIG.CURRENT_THEME = "Sublime";
                    break;
                default:
                    Constants.EXTERNAL_CONFIG.CURRENT_THEME = "AZURE";
                    break;
            }

            // The choice is stored in EXTERNAL_CONFIG, so a later config save keeps it, and the
            // colours are reapplied to the whole form at once.
            this.applyTheme(this, ThemeManager.getThemeColors(Constants.EXTERNAL_CONFIG.CURRENT_THEME));
        }
        /// <summary>
        /// Colours every direct child of parent and then walks each child's subtree through
        /// applyThemeSpecific. Of the repeated assignments, the last ones decide the result:
        /// BackColor ends as theme.backColor and ForeColor as theme.foreColor.
        /// </summary>
        public void applyTheme(Control parent, QCTheme theme)
        {
            foreach (Control c in parent.Controls)
            {
                c.BackColor = theme.foreColor;
                c.BackColor = theme.backColor;
                c.ForeColor = theme.backColor;
                c.ForeColor = theme.foreColor;
                if (c.HasChildren)
                {
                    foreach (Control child in c.Controls)
                    {
                        this.applyThemeSpecific(child, theme);
                    }
                }
            }

            // These four controls are themed again after the generic pass.
            this.applyThemeSpecific(comboBox_mainScreen_dataDestinationSelector, theme);
            this.applyThemeSpecific(listBox_mainScreen_sourceQvdList, theme);
            this.applyThemeSpecific(treeFileView_mainScreen_qvdDataSource, theme);
            this.applyThemeSpecific(menuStrip_galsaVoMainMenu, theme);
        }
        private void toolStripComboBox_themeOptions_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Gives c the same final colours as applyTheme (back from theme.backColor, fore from
        /// theme.foreColor), then recurses into its children.
        /// </summary>
        public void applyThemeSpecific(Control c, QCTheme theme)
        {
            c.BackColor = theme.foreColor;
            c.BackColor = theme.backColor;
            c.ForeColor = theme.backColor;
            c.ForeColor = theme.foreColor;
            // This reaches every descendant of the given control.
            if (c.HasChildren)
            {
                foreach (Control child in c.Controls)
                {
                    this.applyThemeSpecific(child, theme);
                }
            }
        }
        private void tab_default_Click(object sender, EventArgs e)
        {

        }

        private void tab_dest_google_big_query_Click(object sender, EventArgs e)
        {

        }

        private void groupBox_Salesforce_settings_Enter(object sender, EventArgs e)
        {

        }

        private void label_Salesforce_FolderId_Click(object sender, EventArgs e)
        {

        }

        private void textBox_Salesforce_FolderId_TextChanged(object sender, EventArgs e)
        {
        }

        //Helpers
        #region Helpers

        //Home Screen Methods
        #region Main Screen Methods

        private void button_homeScreen_refreshFileSystemList_Click(object sender, EventArgs e)
        {
            refreshFileSystem();
        }

        /// <summary>
        /// Opens the database mapping dialog only when both conditions hold: a SQL connection is
        /// present in Constants.CURRENT_MSSQL_CONNECTION and at least one source QVD is selected.
        /// Otherwise a message names the first missing condition, checking the connection before
        /// the selection.
        /// </summary>
        private void button_msSQLServer_dataLoadOptions_Click(object sender, EventArgs e)
        {
            if (Constants.CURRENT_MSSQL_CONNECTION != null)
            {
                if (sourceQvds.Count > 0)
                {
                    try
                    {
                        DatabaseMappingScreen mapper = new DatabaseMappingScreen();
                        mapper.Location = Screen.PrimaryScreen.Bounds.Location;
                        mapper.StartPosition = FormStartPosition.Manual;
                        // The open dialog is published through EXTERNAL_CONFIG so that other code
                        // can reach it while it is shown. ShowDialog is modal, so this handler
                        // waits until the dialog closes.
                        Constants.EXTERNAL_CONFIG.DATABASE_MAPPING_SCREEN = mapper;
                        mapper.ShowDialog();
                    }
                    catch (TaskCanceledException ex)
                    {
                        // A cancelled task is logged with an info label instead of being treated
                        // as a failure.
                        Logger.LogError(ex, "Info", "The task was cancelled by the user.");
                    }
                    catch (Exception ex)
                    {
                        // On any other failure, resetQVDReader is called on a fresh QVDReader
                        // before the error is logged.
                        QVDReader adhocReader = new QVDReader();
                        adhocReader.resetQVDReader();
                        Logger.LogError(ex);
                    }
                }
                else
                {
                    Logger.DisplayLogInfo("Please Select a source QVD", "Oops!");
                }
            }
            else
            {
                Logger.DisplayLogInfo("Please connect to a destination server.", "Oops!");
            }
        }

        //QVD Operation Methods
        #region QVD Operations

        #endregion QVD Operations

        #region Advanced Options Methods

        #endregion Advanced Options Methods

        #region Power Bi Service Methods

        #endregion Power Bi Service Methods

        #region MSExcel Methods

        #endregion MSExcel Methods

        #region MSSQL Server Methods

        #endregion MSSQL Server Methods

        #region QVD Encryptions Methods
        #endregion

        #endregion MainScreen Methods  --

        #region MS Power BI Service Methods

        private void button_powerBILoginScreenLauncher_Click(object sender, EventArgs e)
        {
            // The login form is modal and is disposed as the using block ends. The workspace name
            // and sign-in flag read below therefore reflect whatever the login screen left behind.
            using (PowerBIServiceLogin powerbiLauncher = new PowerBIServiceLogin())
            {
                powerbiLauncher.StartPosition = FormStartPosition.Manual;
                powerbiLauncher.Location = Screen.PrimaryScreen.Bounds.Location;
                powerbiLauncher.ShowDialog();
            }
            string labelText = "Current Workspace : " + Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_NAME;

            //Max Label Width
            Int32 FIXED_LABEL_WIDTH = 191; //Max label Width
            using (Graphics graphics = CreateGraphics())
            {
                //Max Width
                SizeF size = graphics.MeasureString(labelText, label_mspowerBiService_currentWorkspace.Font, FIXED_LABEL_WIDTH);
                // A MaximumSize of width 191 and height 0 makes the label wrap at 191 pixels and
                // grow downward as far as the text needs.
                label_mspowerBiService_currentWorkspace.MaximumSize = new Size(FIXED_LABEL_WIDTH, 0);
                label_mspowerBiService_currentWorkspace.Text = labelText;
            }
            // When POWERBI_SERVICE_SIGNIN is false, the workspace label text set just above is
            // replaced with the sign-in prompt.
            if (POWERBI_SERVICE_SIGNIN)
            {
                button_powerBILoginScreenLauncher.Text = "Switch Workspace";
            }
            else
            {
                button_powerBILoginScreenLauncher.Text = "SIGN IN";
                label_mspowerBiService_currentWorkspace.Text = "Selected Workspace : Sign In Required";
            }
        }
        #endregion

        #region MS Excel Methods

        /// <summary>
        /// Writes the radio's own Checked state, so this handler sets truncate to true when the
        /// radio is checked and to false when it is unchecked.
        /// </summary>
        private void radioButton_delimitedFile_truncateLoadFile_CheckedChanged(object sender, EventArgs e)
        {
            Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.truncate_destination = radioButton_delimitedFile_truncateLoadFile.Checked;
        }

        /// <summary>
        /// Writes false on every change of the append radio, whether it is being checked or
        /// unchecked.
        /// </summary>
        private void radioButton_delimitedFile_appendLoadFile_CheckedChanged(object sender, EventArgs e)
        {
            Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.truncate_destination = false;
        }
        /// <summary>
        /// Same pattern as the delimited-file pair: truncate follows this radio's Checked state,
        /// while the append handler below always writes false.
        /// </summary>
        private void radioButton_msExcel_TruncateLoadWorkBook_CheckedChanged(object sender, EventArgs e)
        {
            Constants.MSEXCEL_FILE_DESTINATION_OBJECT.truncate_destination = radioButton_msExcel_TruncateLoadWorkBook.Checked;
        }

        private void radioButton_msExcel_AppendLoadWorkBook_CheckedChanged(object sender, EventArgs e)
        {
            Constants.MSEXCEL_FILE_DESTINATION_OBJECT.truncate_destination = false;
        }

        private void checkBox_msExcel_excelDestAlternateRowFormatting_CheckedChanged(object sender, EventArgs e)
        {
            // Each Excel check box copies its Checked state straight into the shared Excel
            // destination object, which later Excel loads read.
            Constants.MSEXCEL_FILE_DESTINATION_OBJECT.alternate_row_formatting = checkBox_msExcel_excelDestAlternateRowFormatting.Checked;
        }

        private void checkBox_msExcel_AddTimeStampColumn_CheckedChanged(object sender, EventArgs e)
        {
            Constants.MSEXCEL_FILE_DESTINATION_OBJECT.load_timestamp_addition = checkBox_msExcel_AddTimeStampColumn.Checked;
        }

        #endregion MS Excel Methods

        #region GOOGLE BIG QUERY Methods
        private void textBox_googleBigQuery__file_path_TextChanged(object sender, EventArgs e)
        {

        }


        #endregion GOOGLE BIG QUERY Methods

        #region License Methods

        #endregion License Method


        private void button_googleBigQuery_connect_Click_1(object sender, EventArgs e)
        {
        }

        #endregion Helpers


        #region FILE TAB

        /// <summary>
        /// Persists the whole EXTERNAL_CONFIG; a failure is logged and the application carries on.
        /// </summary>
        private void saveConfigToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                SettingsManager.Save(Constants.EXTERNAL_CONFIG, true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);

            }
        }
        #endregion

        #region ENCRYPTION TAB

        #region Encryption Tab

        /// <summary>
        /// An empty result or the "No file selected" text falls back to the working directory, so
        /// the label always ends with a usable path after browsing.
        /// </summary>
        private void button_qvdEncryption_browseDest_Click(object sender, EventArgs e)
        {
            label_qvdEncryption_browseDest.Text = getPathFromFolderBrowsingDialogue();
            if (String.IsNullOrEmpty(label_qvdEncryption_browseDest.Text) || label_qvdEncryption_browseDest.Text == "No file selected")
            {
                label_qvdEncryption_browseDest.Text = Directory.GetCurrentDirectory();
            }
            // The crypto task reads the label text, not ENCRYPTED_QVD_DEST, so clearing the label
            // later still affects a run even though this field keeps its value.
            Constants.ENCRYPTED_QVD_DEST = label_qvdEncryption_browseDest.Text;
        }


        /// <summary>
        /// Prepares the key for the chosen mode, shows the progress window unless
        /// CMD_LINE_EXECUTION is set, and starts the conversion on a pool thread.
        /// </summary>
        private void button_qvdEncryption_convert_Click(object sender, EventArgs e)
        {
            try
            {
                if (Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encrypt_mode)
                {
                    // In encrypt mode, the key comes from setNewEncryptionKeyIfMissing and the
                    // text box is not read here.
                    setNewEncryptionKeyIfMissing();
                }
                else
                {
                    // This check rejects only empty text. A key made only of spaces gets through
                    // and is refused later by validateEncryptedDestination, after the progress
                    // window has already opened. Switching from encrypt mode leaves the stored key
                    // in the box, so it is used unless the user types over it.
                    if (textBox_qvdEncryption_conversionKey.Text != null && textBox_qvdEncryption_conversionKey.Text.Length > 0)
                    {
                        // Decryption uses the typed key through the destination object, so the
                        // stored encryption key in Constants.EXTERNAL_CONFIG stays as it was.
                        Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encryption_key = textBox_qvdEncryption_conversionKey.Text;
                    }
                    else
                    {
                        Logger.DisplayLogInfo("Decryption Key is not valid. Please provide a valid Decryption Key.", "Info");
                        return;
                    }
                }
                //Display Console in foreground  
                if(!Constants.CMD_LINE_EXECUTION)
                {
                    // progressBarForm is a field that the static QVDCryptoTask also uses, so it
                    // must be assigned here before the task starts whenever the run is not from
                    // the command line.
                    progressBarForm = new CommandLineSplash();
                    progressBarForm.StartPosition = FormStartPosition.Manual;
                    progressBarForm.Show();
                }
                // Fire and forget: the click returns at once and the work runs on a pool thread,
                // on a copy of the selection as it is now, so ticks in the tree meanwhile leave it
                // alone. secureQVDData catches its own errors, so the catch below only sees
                // failures in the setup steps above.
                List<TreeFileSelectedObject> selectedQvds = sourceQvds?.ToList();
                var t = new Task(() => secureQVDData(selectedQvds));
                t.Start();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Runs on the pool thread: it validates first, then converts the whole list, and shows the
        /// success message only if QVDCryptoTask returns without throwing.
        /// </summary>
        private void secureQVDData(List<TreeFileSelectedObject> selectedQvds)
        {
            try
            {
                if (validateEncryptedDestination())
                {
                    // The destination is the label text as it reads at this moment on the worker
                    // thread, not at the moment of the click.
                    QVDCryptoTask(label_qvdEncryption_browseDest.Text, selectedQvds);
                    Logger.DisplayLogInfo("Conversion Successful.");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows its message and returns false.
        /// The order is: a true result from checkIfSourceQvdsSelected, then an empty or "No file
        /// selected" destination label, then a blank decryption key (trimmed, checked only in
        /// decrypt mode).
        /// </summary>
        private bool validateEncryptedDestination()
        {
            if (checkIfSourceQvdsSelected())
            {
                Logger.DisplayLogInfo("Please Select a source QVD", "Oops!");
                return false;
            }
            else if (label_qvdEncryption_browseDest.Text == "" || label_qvdEncryption_browseDest.Text == "No file selected")
            {
                Logger.DisplayLogInfo("No file selected, Please select a valid file");
                return false;
            }
            else if (!Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encrypt_mode && string.IsNullOrEmpty(textBox_qvdEncryption_conversionKey.Text.Trim()))
            {
                Logger.DisplayLogInfo("No key provided, Please provide a valid decryption key.");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Processes the files in list order into one timestamped folder per run. The mode is read
        /// from the shared destination object for each file, so changing the radio during a run
        /// changes the mode for the remaining files.
        /// </summary>
        private static void QVDCryptoTask(string destination, List<TreeFileSelectedObject> selectedQvds)
        {
            string newDestPath = getCurrentEncryptedWorkspace(destination);
            Logger.LogThis("INFO", string.Format("sourceQvds length: {0}", selectedQvds.Count));
            float currentCount = 0;
            float totalCount = 0;
            float progress = 0;
            foreach (var currentQvdObject in selectedQvds)
            {
                if(!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.UpdateProgressCurrentFolder(currentQvdObject.qvdFileName + "..");
                }
                // The total counts every selected entry, including those that fail the extension
                // check.
                totalCount = selectedQvds.Count();
                if (!Constants.CMD_LINE_EXECUTION)
                {

                    progressBarForm.UpdateTotalFileCount((int)totalCount);
                }
                //Check if file is a qvd
                if (checkValidFileExtension(currentQvdObject.qvdPath))
                {
                    currentCount++;
                    // Progress is the count of accepted files over the total, as a percentage
                    // rounded to two places. With 3 selected files, the first accepted file gives
                    // 1/3*100 = 33.33 and the third gives 100, which the label shows as
                    // "Completed.". If one of the three is rejected, the label stops at 66.67
                    // until "Done." is written.
                    progress = (float)Math.Round(((currentCount / totalCount) * 100d), 2);
                    if (!Constants.CMD_LINE_EXECUTION)
                    {

                        progressBarForm.UpdateProgressBar(1, progress);
                        progressBarForm.UpdateProgressBarLabel(1, progress < 100 ? progress.ToString() + " %" : "Completed.");
                    }
                    //Initialize Encryption/Decryption Task
                    if (Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encrypt_mode)
                    {
                        EncryptionManager.encryptQVDFile(currentQvdObject.qvdFileName, currentQvdObject.qvdPath, newDestPath);
                        if (!Constants.CMD_LINE_EXECUTION)
                        {

                            progressBarForm.UpdateProgressBar(2, 100); //show steady progress for encryption
                        }
                    }
                    else
                    {
                        EncryptionManager.decryptQVDFile(currentQvdObject.qvdFileName, currentQvdObject.qvdPath, newDestPath);

                        if (!Constants.CMD_LINE_EXECUTION)
                        {
                            progressBarForm.UpdateProgressBar(2, 100); //show steady progress for decryption
                        }
                    }
                
                    //Overall progress 
                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        // Reports the running count of accepted files, not a percentage.
                        progressBarForm.setOverallCompletionStatus(currentCount);
                    }
                }
            }
            if (!Constants.CMD_LINE_EXECUTION)
            {
                // Written once after the loop, even if no file was accepted.
                progressBarForm.UpdateProgressBarLabel(1, "Done."); 
            }
        }

        /// <summary>
        /// Builds and creates the output folder. Its base is the settings directory when
        /// checkIfEmptyString reports the destination as empty, and the given destination
        /// otherwise; QVD_ROOT_ENCRYPTED_FOLDER is added under that base, then a timestamp
        /// subfolder.
        /// </summary>
        private static string getCurrentEncryptedWorkspace(string destPath)
        {
            string encPath = string.Empty;
            if (LexicalFunctions.checkIfEmptyString(destPath))
            {
                encPath = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.QVD_ROOT_ENCRYPTED_FOLDER);
            }
            else
            {
                encPath = Path.Combine(destPath, Constants.QVD_ROOT_ENCRYPTED_FOLDER);
            }
            if (!Directory.Exists(encPath))
            {
                Directory.CreateDirectory(encPath);
            }
            // The format is month, day, two-digit year, then hour on the 12-hour clock, minutes
            // and seconds. Two runs started in the same second share one folder, because the
            // existing folder is reused.
            string newTimestampedFoldername = Path.Combine(encPath, DateTime.Now.ToString("MMddyyhhmmss"));
            if (!Directory.Exists(newTimestampedFoldername))
            {
                Directory.CreateDirectory(newTimestampedFoldername);
            }
            return newTimestampedFoldername;
        }

        private void radioButtongroupBox_qvdEncryption_encrypt_CheckedChanged(object sender, EventArgs e)
        {
            setEncryptionMode();
        }

        /// <summary>
        /// Rebuilds the destination object from the stored provider key with encrypt mode on. The
        /// key is shown read-only, and the copy image and generate-key button are made visible.
        /// </summary>
        private void setEncryptionMode()
        {
            Constants.ENCRYPTED_FILE_DESTINATION_OBJECT = new QVDEncryptionDestination("", Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING, true);
            Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encrypt_mode = true;
            textBox_qvdEncryption_conversionKey.Text = Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING;
            textBox_qvdEncryption_conversionKey.ReadOnly = true;
            pictureBox_qvdEncryption_conversionKey.Visible = true;
            button_qvdEncryption_generateEncryptionKey.Visible = true;
            label_qvdEncryption_conversionKey.Text = "Encryption Key";
            button_qvdEncryption_convert.Text = "Encrypt File(s)";
        }

        private void radioButtongroupBox_qvdEncryption_decrypt_CheckedChanged(object sender, EventArgs e)
        {
            setDecryptionMode();
        }

        /// <summary>
        /// Rebuilds the destination object with the stored key and encrypt mode off, and makes the
        /// key box editable. The box's current text is left in place; the convert click copies it
        /// into the object before a run.
        /// </summary>
        private void setDecryptionMode()
        {
            Constants.ENCRYPTED_FILE_DESTINATION_OBJECT = new QVDEncryptionDestination("", Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING, false);
            Constants.ENCRYPTED_FILE_DESTINATION_OBJECT.encrypt_mode = false;
            textBox_qvdEncryption_conversionKey.ReadOnly = false;
            pictureBox_qvdEncryption_conversionKey.Visible = false;
            button_qvdEncryption_generateEncryptionKey.Visible = false;
            label_qvdEncryption_conversionKey.Text = "Enter the Decryption Key";
            button_qvdEncryption_convert.Text = "Decrypt File(s)";
        }
        /// <summary>
        /// Copies whatever the key box holds, which is the stored key in encrypt mode or the typed
        /// text in decrypt mode. Empty text shows a message and leaves the clipboard untouched.
        /// </summary>
        private void button_qvdEncryption_conversionKey_Click(object sender, EventArgs e)
        {
            if (textBox_qvdEncryption_conversionKey.Text != null && textBox_qvdEncryption_conversionKey.Text.Length > 0)
            {
                Clipboard.SetText(textBox_qvdEncryption_conversionKey.Text);
                Logger.DisplayLogInfo("Copied the Encryption Key to Clipboard.","Copy Success");
            }
            else
            {
                Logger.DisplayLogInfo("Encryption Key is Empty.", "Info");

            }
        }

        #endregion
        #region FILE SYSTEM NAVIGATION
        /// <summary>
        /// Fills a node's children when it is expanded. Access errors and any other errors are only
        /// logged, so the node stays as it was and the tree remains usable.
        /// </summary>
        private void treeFileView_mainScreen_qvdDataSource_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                addFilesAndDirectoriesInCurrentNode(e.Node);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.LogError(ex);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Nothing changes unless the user confirms the overwrite.
        /// </summary>
        private void button_qvdEncryption_generateEncryptionKey_Click(object sender, EventArgs e)
        {
            if (UIGeneral.showConfirmationDialogueBox("Confirm", "Are you sure you would like to generate a new Encrypion Key ? This will override the current key which may result in potential data loss"))
            {
                setNewEncryptionKey();
                // Saves whatever the key box holds after setNewEncryptionKey returns.
                SettingsManager.Update("QVD_ENCRYPTION_PROVIDER_KEY_STRING", textBox_qvdEncryption_conversionKey.Text);
            }

        }

        #endregion

        #region HOME SCREEN
        #region FILEMENU
        #endregion
        #region ENCRYPTION TAB

        #region MS POWER BI SERVICE
        /// <summary>
        /// Like the File menu's save, this writes all of EXTERNAL_CONFIG, not only the encryption
        /// settings, and logs any failure.
        /// </summary>
        public void button_qvdEncryption_saveConfig_Click(object sender, EventArgs e)
        {
            try
            {
                SettingsManager.Save(Constants.EXTERNAL_CONFIG, true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        private void button_msPowerbiService_saveConfig_Click(object sender, EventArgs e)
        {
            try
            {
                SettingsManager.Save(Constants.EXTERNAL_CONFIG, true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);

            }
        }
        #endregion
        #region MS EXCEL
        /// <summary>
        /// The dataset name tracks every keystroke in EXTERNAL_CONFIG and is persisted only when a
        /// save writes the config.
        /// </summary>
        private void textBox_msPowerBIService_datasetName_TextChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.PBI_DATASET_NAME = textBox_msPowerBIService_datasetName.Text;
        }

        private void button_msExcel_saveConfig_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region MS SQLSERVER
        private void button_msSqlServer_saveConfig_Click(object sender, EventArgs e)
        {

        }

        private void listBox_mainScreen_sourceQvdList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        #endregion
        #region MS DELIMITED
        /// <summary>
        /// Rewrites only the encryption key setting from the in-memory config; no delimited-file
        /// value is saved here.
        /// </summary>
        private void button_delimitedFile_saveConfig_Click(object sender, EventArgs e)
        {
            //Preserve the encryption throughout app
            SettingsManager.Update("QVD_ENCRYPTION_PROVIDER_KEY_STRING", Constants.EXTERNAL_CONFIG.QVD_ENCRYPTION_PROVIDER_KEY_STRING);
            Logger.DisplayLogInfo("Settings Updated", "Success");
        }
        #endregion
        #region BIG QUERY
        private void button_googleBigQuery_saveConfig_Click(object sender, EventArgs e)
        {
            // The && short-circuits, so the config is saved only after updateGoogleSettings
            // returns true, and the success message appears only if both calls return true.
            if (updateGoogleSettings() && SettingsManager.Save(Constants.EXTERNAL_CONFIG))
                Logger.DisplayLogInfo("Settings Updated", "Success");
        }
        #endregion
        #region SALES FORCE
        private void button_Salesforce_saveConfig_Click(object sender, EventArgs e)
        {
            // Same rule as the BigQuery save: Salesforce values must update successfully before
            // the config is saved.
            if (updateSalesforceSettings() && SettingsManager.Save(Constants.EXTERNAL_CONFIG))
                Logger.DisplayLogInfo("Settings Updated", "Success");
        }

        private void button_Salesforce_clear_Click(object sender, EventArgs e)
        {
            // Clears only the text boxes; values already copied into the config stay until the
            // next successful save.
            textBox_Salesforce_ConsumerKey.Text = textBox_Salesforce_ConsumerSecret.Text = textBox_Salesforce_FolderId.Text = "";
            textBox_Salesforce_InstanceUrl.Text = textBox_Salesforce_Password.Text = textBox_Salesforce_Username.Text = "";
            Logger.DisplayLogInfo("Values Cleared", "Success");
        }
        #endregion
        #region QVD ENCRYPTION
        private void button_qvdEncryption_clear_Click(object sender, EventArgs e)
        {
            // With the label empty, validateEncryptedDestination refuses every run until a folder
            // is browsed again.
            label_qvdEncryption_browseDest.Text = "";
            Logger.DisplayLogInfo("Values Cleared", "Success");
        }
        #endregion
        #region QVD ENCRYPTION
        private void button_googleBigQuery_clear_Click(object sender, EventArgs e)
        {
            // Only the three BigQuery text boxes are cleared; the stored config is not touched.
            textBox_googleBigQuery_project_id.Text = textBox_googleBigQuery__dataset_id.Text = textBox_googleBigQuery__file_path.Text = "";
            Logger.DisplayLogInfo("Values Cleared", "Success");
        }

        private void button_homeScreen_clearSourceQVDSelctions_Click(object sender, EventArgs e)
        {
            clearSourceQVDSelection();
        }

        /// <summary>
        /// Maps 0, 1 and 2 to MSSQL, MYSQL and POSTGRESQL. Any other index, including -1, falls
        /// back to MSSQL. The order must match the combo box items.
        /// </summary>
        private void comboBox_msSqlServer_targetDatabaseType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBox_msSqlServer_targetDatabaseType.SelectedIndex)
            {
                case 0:
                    Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MSSQL";
                    break;
                case 1:
                    Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MYSQL";
                    break;
                case 2:
                    Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "POSTGRESQL";
                    break;
                default:
                    Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MSSQL";
                    break;
            }
        }
        #endregion
        #endregion
        #endregion
        #endregion

        #region FILE SYSTEM BROWSING
        /// <summary>
        /// Adds the typed folder as a new root node, only if it exists; a missing path shows a
        /// message and leaves the tree as it is. Each valid click adds another root, even for a
        /// path that is already shown.
        /// </summary>
        private void button_treeView_browse_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(textBox_mainScreen_treeViewBrowsePath.Text))
            {
                // The typed path travels in Tag; the node is added to the tree with its files and folders.
                System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(textBox_mainScreen_treeViewBrowsePath.Text);
                node.Tag = textBox_mainScreen_treeViewBrowsePath.Text;
                // A "..." child is added before the listing so the node has something to expand.
                node.Nodes.Add("...");
                addFilesAndDirectoriesInCurrentNode(node);
                treeFileView_mainScreen_qvdDataSource.Nodes.Add(node);
            }
            else
            {
                UIGeneral.DisplayInfo("Please enter a valid path!");
            }
        }
        #endregion
    }
}
