/*
 * Drives the source-and-destination part of the home screen: picking a destination, browsing the
 * disk for source files, keeping the list of chosen sources, and converting them to Excel.
 * Choosing a destination swaps that destination's tab page into view and sets the matching entries
 * in the shared Constants. The file tree is read lazily: each folder gets a "..." placeholder
 * child, and the real entries replace it on the first expand. Ticking nodes rebuilds sourceQvds
 * and the visible list from every checked node, then adds the dropped files back. Folder and file
 * dialogs run on their own STA threads and pass results back with Invoke. The Excel conversion
 * runs on a pool thread and reports to progressBarForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.DataRepository;
using GalsaVo.Core.Helpers;
using GalsaVo.Properties;
using Newtonsoft.Json;
using Serilog;
using Application = System.Windows.Forms.Application;
using Directory = System.IO.Directory;
using File = System.IO.File;
using Path = System.IO.Path;
using RestSharp;
using Google.Cloud.BigQuery.V2;
using Google.Apis.Auth.OAuth2;

namespace GalsaVo.Core.UI
{
    public partial class HomeScreen : Form, BIConnectorUpdater.InterfaceBIConnectorUpdatable
    {         

        /// <summary>
        /// Turns the chosen destination name into a key, then sets up that destination: it shows
        /// the right tab and image and, for some keys, creates a destination object or sets
        /// DATABASE_TYPE and the connection string box. Any exception is logged and not rethrown,
        /// so a failed setup leaves whatever was already applied.
        /// </summary>
        private void setDataDestination(string selectedDestination)
        {
            try
            {
                // The key must match one of the case labels below exactly, for example
                // "microsoft_sql_server" or "email/sms_client". Any other key falls to the default
                // branch.
                string destinationKey = LexicalFunctions.standardizeSourceAndLower(selectedDestination);

                switch (destinationKey)
                {
                    // MSSQL, MySQL and PostgreSQL all share the tab_dest_sql_server page. Each
                    // case renames its group box, picks the database type in the combo box and in
                    // EXTERNAL_CONFIG, and loads that engine's own connection string, so switching
                    // engines replaces the text in the box.
                    case "microsoft_sql_server": // MSSQL

                        Constants.MSSQL_DESTINATION_OBJECT = new MSSQLServerDestination();
                        groupBox_msSqlServer_dbConn.Text = "Microsoft SQL Server Database Connection";
                        setCurrentDestination("tab_dest_sql_server", Resources.tab_dest_sql_server, Resources.dest_cloud_upload, groupBox_msSqlServer_dbConn.Text);
                        comboBox_msSqlServer_targetDatabaseType.SelectedItem = "MSSQL";
                        Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MSSQL";
                        textBox_msSqlServer_dbConnString.Text = Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING;

                        break;
                    case "microsoft_powerbi_service":
                        setCurrentDestination("tab_dest_powerbi_service", Resources.tab_dest_powerbi_service, Resources.dest_cloud_upload);
                        break;

                    case "qvd_encryption":
                        setCurrentDestination("tab_dest_encrypted_qvd", Resources.encrypted_files, Resources.file_conversion);
                        setEncryptionMode();
                        break;

                    case "delimited_file":
                        Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT = new GenericDelimitedFileDestination();
                        setCurrentDestination("tab_dest_delimited_file", Resources.tab_dest_delimited_file, Resources.file_conversion);
                        break;

                    case "microsoft_excel":
                        // The Excel destination object takes the label text and the check and
                        // radio states as they are at the moment of selection. Later changes to
                        // those controls are not copied into this object.
                        Constants.MSEXCEL_FILE_DESTINATION_OBJECT = new MSExcelDestination(label_msExcel_destinationPath.Text, checkBox_msExcel_excelDestAlternateRowFormatting.Checked, checkBox_msExcel_AddTimeStampColumn.Checked, radioButton_msExcel_TruncateLoadWorkBook.Checked);
                        setCurrentDestination("tab_dest_excel", Resources.tab_dest_excel, Resources.file_conversion);
                        break;

                    case "mysql_server":
                        // Same page as MSSQL. It is a different tab name from the guard's point of
                        // view only if the current tab is another page, so switching between the
                        // three SQL engines never moves pages and only changes the caption, image
                        // and settings.
                        groupBox_msSqlServer_dbConn.Text = "MySQL Database Connection";
                        setCurrentDestination("tab_dest_sql_server", Resources.mysql, Resources.dest_cloud_upload, groupBox_msSqlServer_dbConn.Text);
                        comboBox_msSqlServer_targetDatabaseType.SelectedItem = "MYSQL";
                        Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MYSQL";
                        textBox_msSqlServer_dbConnString.Text = Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING;
                        break;

                    case "postgresql_server":
                        groupBox_msSqlServer_dbConn.Text = "PostgreSQL Database Connection";
                        setCurrentDestination("tab_dest_sql_server", Resources.postgresql, Resources.dest_cloud_upload, groupBox_msSqlServer_dbConn.Text );
                        comboBox_msSqlServer_targetDatabaseType.SelectedItem = "POSTGRESQL";
                        Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "POSTGRESQL";
                        textBox_msSqlServer_dbConnString.Text = Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING;
                        break;

                    case "google_bigquery":
                        setCurrentDestination("tab_dest_google_big_query", Resources.tab_dest_google_big_query, Resources.dest_cloud_upload);
                        break;

                    case "salesforce":
                        setCurrentDestination("tab_dest_salesforce", Resources.Salesforce, Resources.dest_cloud_upload);
                        break;


                    // Marketing Cloud reuses the Salesforce tab page and differs only by the image
                    // it shows.
                    case "salesforce_marketing_cloud":
                        setCurrentDestination("tab_dest_salesforce", Resources.sfdcmarketingcloud, Resources.dest_cloud_upload);
                        break;

                    case "looker":
                        setCurrentDestination("tab_dest_looker", Resources.looker, Resources.dest_cloud_upload);
                        // Looker's Load Data goes to the SQL Server connection its Test Connection builds.
                        Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MSSQL";
                        break;

                    case "email/sms_client":
                        setCurrentDestination("tab_dest_email", Resources.email_sms, Resources.dest_cloud_upload);
                        break;

                    case "netsuite":
                        setCurrentDestination("tab_dest_netsuite", Resources.netsuite, Resources.dest_cloud_upload);
                        break;
                    case "snowflake":
                        setCurrentDestination("tab_dest_snowflake", Resources.snowflake_logo_blue, Resources.dest_cloud_upload);
                        break;
                    case "apache_spark":
                        setCurrentDestination("tab_dest_spark", Resources.apache_spark, Resources.dest_cloud_upload);
                        break;

                    case "microsoft_azure":
                        setCurrentDestination("tab_dest_azure", Resources.ms_azure, Resources.dest_cloud_upload);
                        break;

                    case "google_cloud_platform":
                        setCurrentDestination("tab_dest_gcp", Resources.gcp, Resources.dest_cloud_upload);
                        break;

                    case "amazon_web_services":
                        setCurrentDestination("tab_dest_aws", Resources.aws, Resources.dest_cloud_upload);
                        break;

                    case "amazon_redshift":
                        setCurrentDestination("tab_dest_amazon_redshift", Resources.amazon_redshift, Resources.dest_cloud_upload);
                        break;
                    case "mongo_db":
                        setCurrentDestination("tab_dest_mongodb", Resources.mongodb, Resources.dest_cloud_upload);
                        break;
                    case "oracle":
                        setCurrentDestination("tab_dest_oracle", Resources.oracle, Resources.dest_cloud_upload);
                        break;
                    // The message uses the combo box's selected item, not the key, so the user
                    // sees the name as it was listed.
                    default:
                        Logger.DisplayLogInfo(comboBox_mainScreen_dataDestinationSelector.SelectedItem.ToString() + " - Coming Soon.", "Info");
                        break;

                }
            }
            catch (Exception ex)
            {

                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Shows the destination image and moves the named page from tabControl_main to the front
        /// of tabControl_display. The dest_action_type argument is not read here.
        /// </summary>
        private void setCurrentDestination(string tabToLoad, Bitmap tab_dest_type, Bitmap dest_action_type)
        {
            pictureBox_mainScreen_destType.Image = tab_dest_type;

            // CURRENT_TAB_TO_LOAD records which page is in front. Picking the same page again
            // skips the move, so the pages are never swapped twice.
            if (Constants.CURRENT_TAB_TO_LOAD != tabToLoad)
            {

                Constants.CURRENT_TAB_TO_LOAD = tabToLoad;
                // The page now in front of tabControl_display goes back into tabControl_main at
                // the position of the page being loaded. A TabPage can have only one parent, so
                // inserting it here takes it out of the display control.
                tabControl_main.TabPages.Insert(tabControl_main.TabPages.IndexOf(tabControl_main.TabPages[Constants.CURRENT_TAB_TO_LOAD]), tabControl_display.TabPages[0]);
                // The target is looked up by its Name key, so its index shift from the insertion
                // above does not matter. Inserting it at index 0 takes it out of tabControl_main
                // and makes it the first display page.
                tabControl_display.TabPages.Insert(0, tabControl_main.TabPages[Constants.CURRENT_TAB_TO_LOAD]);
            }
        }

        /// <summary>
        /// Does the same image and page swap as the three-argument overload, then sets the front
        /// page's caption. The shared SQL page uses this so its caption names MSSQL, MySQL or
        /// PostgreSQL.
        /// </summary>
        private void setCurrentDestination(string tabToLoad, Bitmap tab_dest_type, Bitmap dest_action_type, string tab_name)
        {
            pictureBox_mainScreen_destType.Image = tab_dest_type;

            if (Constants.CURRENT_TAB_TO_LOAD != tabToLoad)
            {

                Constants.CURRENT_TAB_TO_LOAD = tabToLoad;
                tabControl_main.TabPages.Insert(tabControl_main.TabPages.IndexOf(tabControl_main.TabPages[Constants.CURRENT_TAB_TO_LOAD]), tabControl_display.TabPages[0]);
                tabControl_display.TabPages.Insert(0, tabControl_main.TabPages[Constants.CURRENT_TAB_TO_LOAD]);
            }
            // The caption is set even when the guard skipped the swap, because the same page
            // serves several engines.
            tabControl_display.TabPages[0].Text = tab_name;
        }


        private void setCurrentDestination(String tab_name, String v2, String v3)
        {

        }

        /// <summary>
        /// Spaces become underscores and the result is lowercased, for example "Microsoft SQL
        /// Server" gives "microsoft_sql_server".
        /// </summary>
        private string getDestinationKey(string selectedItem)
        {
            return selectedItem.Replace(" ", "_").ToLower();
        }

        /// <summary>
        /// Fills the file tree when the form loads. Access and other errors are logged, and the
        /// form still opens with whatever nodes were added before the failure.
        /// </summary>
        private void HomeScreen_Load(object sender, EventArgs e)
        {

            try
            {
                refreshFileSystem();
            }
            catch(UnauthorizedAccessException ex)
            {

                Logger.LogError(ex);
            }
            catch (Exception ex)
            {

                Logger.LogError(ex);
            }

        }


        /// <summary>
        /// Rebuilds the top level of the tree with one node per entry in ENV_LOGICAL_DRIVES. Their
        /// contents are read only when a node is expanded.
        /// </summary>
        private void refreshFileSystem()
        {
            treeFileView_mainScreen_qvdDataSource.Nodes.Clear();
            foreach (string drive in ENV_LOGICAL_DRIVES)
            {
                DriveInfo di = new DriveInfo(drive);
                int imageIndex;

                // The image index depends on the drive type. Fixed, removable, RAM and other types
                // not listed take the default.
                switch (di.DriveType)
                {
                    case DriveType.CDRom:
                        imageIndex = 3;
                        break;
                    case DriveType.Network:
                        imageIndex = 6;
                        break;
                    case DriveType.NoRootDirectory:
                        imageIndex = 8;
                        break;
                    case DriveType.Unknown:
                        imageIndex = 8;
                        break;
                    default:
                        imageIndex = 2;
                        break;
                }
                // The Tag holds the drive's root path, and the expand code reads directories from
                // it. Its non-null Tag also keeps the node from being taken for a placeholder.
                TreeNode node = new TreeNode(drive, imageIndex, imageIndex)
                {
                    Tag = drive
                };

                // Only a ready drive gets the "..." placeholder, which has text but no Tag. A
                // drive that is not ready shows no expand glyph and is never read.
                if (di.IsReady)
                    node.Nodes.Add("...");

                treeFileView_mainScreen_qvdDataSource.Nodes.Add(node);

                // The count is 1 only right after the first drive is added, so only that first
                // drive is expanded. Expanding it raises BeforeExpand, which reads the drive at
                // load time.
                if(treeFileView_mainScreen_qvdDataSource.Nodes.Count == 1)
                {
                    treeFileView_mainScreen_qvdDataSource.Nodes[0].Expand();
                }
            }
        }

        /// <summary>
        /// Fills a node just before it opens. Exceptions are logged and the expand is not
        /// cancelled, so the node opens with whatever was added.
        /// </summary>
        private void treeFileView_BeforeExpand(object sender, TreeViewCancelEventArgs treeViewCancelEventArgs)
        {
            try {
                addFilesAndDirectoriesInCurrentNode(treeViewCancelEventArgs.Node);
            }catch(UnauthorizedAccessException ex)
            {
                Logger.LogError(ex);
            }
            catch (Exception ex)
            {

                Logger.LogError(ex);
            }

        }

        /// <summary>
        /// Replaces a node's placeholder with its files, then its subfolders, giving each subfolder
        /// a placeholder of its own so that the tree is read one level per expand.
        /// </summary>
        private void addFilesAndDirectoriesInCurrentNode(TreeNode node)
        {

            // A node without children, and so without a placeholder, is never read from disk.
            // Only the "..." placeholder, which alone has no Tag, is replaced, so a node is filled
            // once and the check states below it stay on later expands.
            if (node.Nodes.Count > 0 && node.Nodes[0].Tag == null)
            {
                // The placeholder is removed before the disk is read. If GetDirectories throws,
                // for example on a protected folder, the node is left with no children and, under
                // the rule above, is not read again.
                node.Nodes.Clear();

                string[] directoryNames = Directory.GetDirectories(node.Tag.ToString());
                DirectoryInfo currentDirInfo = new DirectoryInfo(node.Tag.ToString());

                // Files are added before folders, so in an unsorted tree they come first under the
                // node.
                addFilesInCurrentDirectory(node);

                foreach (string directory in directoryNames)
                {
                    DirectoryInfo di = new DirectoryInfo(directory);
                    // Folders rejected by isValidDirectory get no node at all.
                    if(isValidDirectory(di.Name))
                    {
                        TreeNode childNode = new TreeNode(di.Name, 0, 1);

                        try
                        {

                            childNode.Tag = directory;
                            // Every accepted folder gets a placeholder, even an empty one, so it
                            // shows an expand glyph until it is opened.
                            childNode.Nodes.Add(null, "...", 0, 0);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            childNode.ImageIndex = 12;
                            childNode.SelectedImageIndex = 12;
                        }
                        catch(Exception ex)
                        {

                            Logger.LogError(ex);
                        }
                        finally
                        {
                            // The child is added in finally, so it appears even if setting its Tag
                            // or placeholder failed.
                            node.Nodes.Add(childNode);
                        }

                    }
                   
                }
            }
        }

        /// <summary>
        /// Rejects a folder whose name, after getPureName, equals "documents and settings" or
        /// begins with "$" or ".". Every other name is accepted.
        /// </summary>
        private bool isValidDirectory(string name)
        {
            name = LexicalFunctions.getPureName(name, false);

            bool isNotDocumentsAndSettings = !name.Equals("documents and settings");
            bool hasNoIllegalPrefix = !name.StartsWith("$");
            bool hasNoLeadingPeriod = !name.StartsWith(".");

            return isNotDocumentsAndSettings && hasNoIllegalPrefix && hasNoLeadingPeriod;
        }

        /// <summary>
        /// Adds one leaf per file in the node's folder, keeping only the files that pass
        /// checkValidFileExtension. A node is built for every file, and any rejected one is simply
        /// dropped.
        /// </summary>
        private void addFilesInCurrentDirectory(TreeNode node)
        {
            string[] files = Directory.GetFiles(node.Tag.ToString());

            foreach (string file in files)
            {
                FileInfo fi = new FileInfo(file);
                TreeNode childNode = new TreeNode(fi.Name, 0, 1);

                try
                {

                    // The full path in Tag is what the selection code later reads, for its
                    // extension check, its duplicate test and its file size.
                    childNode.Tag = file;
                }
                catch (UnauthorizedAccessException e)
                {
                    childNode.ImageIndex = 12;
                    childNode.SelectedImageIndex = 12;
                    Logger.LogError(e);
                }
                catch (Exception ex)
                {

                    Logger.LogError(ex);
                }
                finally
                {
                    // The extension check is on the path, in finally, so a file is listed or
                    // skipped by extension whether or not setting the Tag failed.
                    if (checkValidFileExtension(file))
                    {
                        node.Nodes.Add(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// Fills a node from disk like addFilesAndDirectoriesInCurrentNode, but without the
        /// isValidDirectory filter, and it gives a subfolder a placeholder only when that subfolder
        /// has subfolders of its own.
        /// </summary>
        private void addFilesAndDirectoriesInCurrentDrive(TreeViewCancelEventArgs treeViewCancelEventArgs)
        {
            if (treeViewCancelEventArgs.Node.Nodes.Count > 0)
            {
                // A placeholder is recognised by the text "..." and a null Tag, since real entries
                // always carry their path in Tag. This method therefore fills a node only once,
                // as addFilesAndDirectoriesInCurrentNode does.
                if (treeViewCancelEventArgs.Node.Nodes[0].Text == "..." && treeViewCancelEventArgs.Node.Nodes[0].Tag == null)
                {
                    treeViewCancelEventArgs.Node.Nodes.Clear();

                    string[] directoryNames = Directory.GetDirectories(treeViewCancelEventArgs.Node.Tag.ToString());
                    DirectoryInfo currentDirInfo = new DirectoryInfo(treeViewCancelEventArgs.Node.Tag.ToString());

                    string[] files = Directory.GetFiles(treeViewCancelEventArgs.Node.Tag.ToString());

                    foreach (string file in files)
                    {
                        FileInfo fi = new FileInfo(file);
                        TreeNode childNode = new TreeNode(fi.Name, 0, 1);

                        try
                        {
                            
                            childNode.Tag = file;
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            childNode.ImageIndex = 12;
                            childNode.SelectedImageIndex = 12;
                            Logger.LogError(e);

                        }
                        catch (Exception ex)
                        {

                            Logger.LogError(ex);
                        }
                        finally
                        {
                            if (checkValidFileExtension(file))
                            {
                                treeViewCancelEventArgs.Node.Nodes.Add(childNode);
                            }
                        }
                    }

                    foreach (string directory in directoryNames)
                    {
                   

                        DirectoryInfo di = new DirectoryInfo(directory);
                        TreeNode childNode = new TreeNode(di.Name, 0, 1);

                        try
                        {
                            childNode.Tag = directory;
                            // Checking for subfolders reads the child folder now. A folder with
                            // files but no subfolders gets no placeholder and shows no expand
                            // glyph. If access is denied here, the child takes image 12 and no
                            // placeholder.
                            if (di.GetDirectories().Count() > 0)
                            {
                                childNode.Nodes.Add(null, "...", 0, 0);
                            }    
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            childNode.ImageIndex = 12;
                            childNode.SelectedImageIndex = 12;
                        }
                        catch (Exception ex)
                        {

                            Logger.LogError(ex);
                        }
                        finally
                        {
                            // The folder node is added in finally, so a folder that could not be
                            // read is still listed.
                            treeViewCancelEventArgs.Node.Nodes.Add(childNode);
                        }

                    }
                }
            }
        }







        /// <summary>
        /// Runs after a node's check state changes and rebuilds the source list.
        /// </summary>
        private void treeFileView_mainScreen_qvdDataSource_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // A drive's root node has no parent and its Tag is one of ENV_LOGICAL_DRIVES, so
            // ticking a whole drive loads nothing. Any other node, or a root whose Tag is not
            // listed, goes through.
            if (e.Node.Parent != null || !ENV_LOGICAL_DRIVES.Contains(e.Node.Tag.ToString()))
                loadSourceFilesAndFolders(e);

        }

        /// <summary>
        /// Formats a byte count with two decimals, using MB above 1,048,576 bytes and KB otherwise.
        /// For example, 1,572,864 gives "1.5 MB", and exactly 1,048,576 gives "1024 KB".
        /// </summary>
        private String getFileSize(long size)
        {

            // Math.Round on a decimal rounds halves to even by default, and ToString uses the
            // current culture's decimal separator.
            return size > (1024 * 1024) ? Math.Round((decimal)size / (1024 * 1024), 2).ToString() + " MB" : Math.Round((decimal)size / (1024), 2).ToString() + " KB";
        }

        /// <summary>
        /// Makes a ticked folder's file children match its state, then rebuilds sourceQvds and the
        /// list view from every checked node in the tree, and finally adds the dropped files back.
        /// </summary>
        private void loadSourceFilesAndFolders(TreeViewEventArgs e)
        {

            if (e.Node.Nodes.Count > 0)
            {
                // Expanding all fills every level through BeforeExpand. The files take the folder's
                // new state; setting Checked on a child raises AfterCheck again, so the list below
                // is also rebuilt once per child.
                e.Node.ExpandAll();
                foreach (TreeNode node in e.Node.Nodes)
                {
                    // Only children whose Tag passes the extension check are ticked, so subfolders
                    // follow only if their own path passes.
                    if (checkValidFileExtension(node.Tag.ToString()))
                        node.Checked = e.Node.Checked;
                }
            }
            // The list, sourceQvds and the SQL data mapping are all reset on each change, so the
            // selection is rebuilt from scratch and no stale mapping remains.
            listBox_mainScreen_sourceQvdList.Items.Clear();
            sourceQvds.Clear();
            Constants.QVD_SQL_DATA_MAPPING = null;

            // The nodes come back depth-first, parents before children, which sets the list order
            // and the numbering.
            List<TreeNode> checkedNodes = this.CheckedNodes(treeFileView_mainScreen_qvdDataSource);
            foreach (TreeNode checkedNode in checkedNodes)
            {
                // A checked file that is also in the dropped list is taken out of that list, so it
                // is listed once, through the tree. Its path then stays out of the dropped list on
                // later rebuilds.
                if(Constants.LIST_OF_DRAG_AND_DROPPED_FILES != null)
                {
                    int index = Constants.LIST_OF_DRAG_AND_DROPPED_FILES.FindIndex(delegate (string val)
                    {
                        return val == checkedNode.Tag.ToString();
                    });

                    if (index >= 0)
                    {
                        Constants.LIST_OF_DRAG_AND_DROPPED_FILES.Remove(Constants.LIST_OF_DRAG_AND_DROPPED_FILES[index]);
                    }
                }

                // Duplicates are detected by the file path the node carries in its Tag.
                if (!sourceQvds.Any(x => x.qvdPath == checkedNode.Tag.ToString()))
                {
                    if (checkValidFileExtension(checkedNode.Tag.ToString()))
                    {

                        TreeFileSelectedObject selectedFile = new TreeFileSelectedObject();
                        // Numbering starts at 1 and follows the order of addition. The third file
                        // added shows "3." in the first column.
                        selectedFile.qvdIndex = sourceQvds.Count + 1;
                        selectedFile.qvdFileName = checkedNode.Text;
                        selectedFile.qvdPath = checkedNode.Tag.ToString();


                        // The size is read only for a file that still exists. A read error is
                        // logged and the size set to 0, which getFileSize shows as "0 KB".
                        if (File.Exists(selectedFile.qvdPath))
                        {
                            try
                            {
                                selectedFile.fileSize = new FileInfo(checkedNode.Tag.ToString()).Length;

                            }
                            catch (Exception fileInfoException)
                            { 
                                Logger.ConsoleLogError(fileInfoException);
                                selectedFile.fileSize = 0;
                            }

                        }

                        sourceQvds.Add(selectedFile);
                        selectedFile.qvdParentFolder = Directory.GetParent(selectedFile.qvdPath).FullName;

                        // The columns are the number, the name and the formatted size. The full
                        // path is shown only as the tooltip.
                        String[] fileColumns = { selectedFile.qvdIndex.ToString() + ".", selectedFile.qvdFileName, getFileSize(selectedFile.fileSize)};

                        var qvdListItem = new ListViewItem(fileColumns);
                        qvdListItem.ToolTipText = selectedFile.qvdPath;
                        listBox_mainScreen_sourceQvdList.Items.Add(qvdListItem);
                    }
                }
            }

            // Dropped files are re-added after the checked nodes, also when none is checked.
            // AddFileToSourceQVDList skips names already listed.
            if (Constants.LIST_OF_DRAG_AND_DROPPED_FILES != null)
            {
                foreach (string file in Constants.LIST_OF_DRAG_AND_DROPPED_FILES)
                {
                    AddFileToSourceQVDList(file);
                }
            }
        }

        /// <summary>
        /// Adds one dropped file to sourceQvds and the list view if its extension is valid and no
        /// listed entry already has the same file name.
        /// </summary>
        private void AddFileToSourceQVDList(String file)
        {
            if (checkValidFileExtension(file))
            {

                // Splitting on both "\\" and "/" takes the last segment as the name. Duplicates
                // are judged by name, not path, so "D:\a\sales.qvd" is skipped once
                // "E:\b\sales.qvd" is listed.
                var pathParts = file.Split('\\', '/');
                if (!sourceQvds.Any(x => x.qvdFileName == pathParts[pathParts.Length - 1]))
                {

                    TreeFileSelectedObject selectedFile = new TreeFileSelectedObject();
                    selectedFile.qvdIndex = sourceQvds.Count + 1;
                    selectedFile.qvdFileName = pathParts[pathParts.Length - 1];
                    selectedFile.qvdPath = file;
                    if (File.Exists(selectedFile.qvdPath))
                    {
                        try
                        {
                            selectedFile.fileSize = new FileInfo(file).Length;
                        }
                        catch (Exception fileInfoException)
                        {

                            Logger.ConsoleLogError(fileInfoException);
                            selectedFile.fileSize = 0;
                        }

                    }

                    sourceQvds.Add(selectedFile);
                    selectedFile.qvdParentFolder = Directory.GetParent(selectedFile.qvdPath).FullName;


                    String[] fileColumns = { selectedFile.qvdIndex.ToString() + ".", selectedFile.qvdFileName, getFileSize(selectedFile.fileSize) };

                    var qvdListItem = new ListViewItem(fileColumns);
                    qvdListItem.ToolTipText = selectedFile.qvdPath;
                    listBox_mainScreen_sourceQvdList.Items.Add(qvdListItem);
                }
           
            }
        }

        /// <summary>
        /// Walks the whole tree recursively, adding each checked node, whether folder or file,
        /// before visiting its children.
        /// </summary>
        private void FindCheckedNodes(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // See if this node is checked.
                if (node.Checked) checked_nodes.Add(node);

                // Recursively see if this node's children are checked.
                FindCheckedNodes(checked_nodes, node.Nodes);
            }
        }

        /// <summary>
        /// Returns a new list on each call, so the caller may change it without touching the tree.
        /// </summary>
        private List<TreeNode> CheckedNodes(TreeView trv)
        {
            List<TreeNode> checked_nodes = new List<TreeNode>();
            FindCheckedNodes(checked_nodes, trv.Nodes);
            return checked_nodes;
        }

        private async void button_selectLocalPBIBackupFolder_Click(object sender, EventArgs e)
        {
            // The reports of the selected workspace are exported into the picked folder, off the UI thread.
            FolderBrowserDialog folderBrowserPBIBackup = new FolderBrowserDialog();
            folderBrowserPBIBackup.ShowNewFolderButton = true;
            if (folderBrowserPBIBackup.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Task.Run unwraps the Task the download returns, so the await ends only when
                    // the export has finished. An exception from it reaches the catch below.
                    await Task.Run(() => Services.PushToPBI.downloadPowerBIDataSetAsync(folderBrowserPBIBackup.SelectedPath, Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID));
                    // After the await this runs back on the UI thread, and only on success.
                    Logger.DisplayLogInfo("Workspace backup saved to " + folderBrowserPBIBackup.SelectedPath);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }
        }

        private void button_qvdSourceFolderSelection_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// FolderBrowserDialog needs a single-threaded apartment, so the dialog runs on its own STA
        /// thread and the form's thread is not blocked while it is open.
        /// </summary>
        private void button_delimitedFile_selectQVDForConversion_Click(object sender, EventArgs e)
        {

            Thread thread = new Thread(label_delimitedFile_qvdConversionDestination_folderBrowsingDialogue);
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs on the dialog thread. The chosen folder becomes the label text and the
        /// delimited-file destination path. If the dialog is cancelled, nothing changes.
        /// </summary>
        public void label_delimitedFile_qvdConversionDestination_folderBrowsingDialogue()
        {

            try
            {
                FolderBrowserDialog folderBrowserQvdConversionDestination = new FolderBrowserDialog();
                folderBrowserQvdConversionDestination.ShowNewFolderButton = true;
                folderBrowserQvdConversionDestination.SelectedPath = Directory.GetCurrentDirectory();
                if (folderBrowserQvdConversionDestination.ShowDialog() == DialogResult.OK)
                {

                    // Controls must be changed on the thread that created them, so the update goes
                    // through Invoke. Invoke waits for it to run, and any exception it raises
                    // comes back to this thread's catch.
                    this.Invoke((MethodInvoker)delegate {
                        label_delimitedFile_qvdConversionDestination.Text = folderBrowserQvdConversionDestination.SelectedPath;
                        // This expects setDataDestination's delimited_file case to have created
                        // the destination object first.
                        Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.destination_path = folderBrowserQvdConversionDestination.SelectedPath;
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

        }

        /// <summary>
        /// Shows a folder dialog that starts in the process's current directory and returns the
        /// chosen path. On cancel or on an error it returns "". It must be called on an STA thread.
        /// </summary>
        public static String getPathFromFolderBrowsingDialogue()
        {

            try
            {
                FolderBrowserDialog folderBrowserQvdConversionDestination = new FolderBrowserDialog();
                folderBrowserQvdConversionDestination.ShowNewFolderButton = true;
                folderBrowserQvdConversionDestination.SelectedPath = Directory.GetCurrentDirectory();
                if (folderBrowserQvdConversionDestination.ShowDialog() == DialogResult.OK)
                {
                    return folderBrowserQvdConversionDestination.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

            return "";

        }

      

        /// <summary>
        /// Same STA-thread pattern as the delimited-file dialog, here for the Excel output folder.
        /// </summary>
        private void button_msExcel_destPath_Click(object sender, EventArgs e)
        {
            Thread thread = new Thread(label_excelFile_qvdConversionDestination_folderBrowsingDialogue);
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Only the label is updated. The Excel load reads its destination from this label when it
        /// starts.
        /// </summary>
        public void label_excelFile_qvdConversionDestination_folderBrowsingDialogue()
        {

            try
            {
                FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                folderBrowserDialog1.ShowNewFolderButton = true;
                folderBrowserDialog1.SelectedPath = Directory.GetCurrentDirectory();
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {

                    this.Invoke((MethodInvoker)delegate {
                        label_msExcel_destinationPath.Text = folderBrowserDialog1.SelectedPath;
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

        }

       

        /// <summary>
        /// OpenFileDialog also needs an STA thread, so it runs on its own thread like the folder
        /// dialogs.
        /// </summary>
        private void button_googleBigQuery_browseConfigFilepath_Click(object sender, EventArgs e)
        {
            Thread thread = new Thread(textBox_googleBigQuery_filePath_fileBrowsingDialogue);
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Puts the chosen file's path in the BigQuery file-path box. If the dialog is cancelled,
        /// the box keeps its text.
        /// </summary>
        public void textBox_googleBigQuery_filePath_fileBrowsingDialogue()
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.InitialDirectory = Directory.GetCurrentDirectory();
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        textBox_googleBigQuery__file_path.Text = fileDialog.FileName;
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Starts the Excel conversion of the current selection without blocking the form.
        /// </summary>
        private void button_msExcel_loadData_Click(object sender, EventArgs e)
        {
            try
            {

                if (!Constants.CMD_LINE_EXECUTION)
                {
                    // A new splash is created for each run and stored in progressBarForm, which
                    // the conversion updates and closes.
                    progressBarForm = new CommandLineSplash();

                    progressBarForm.StartPosition = FormStartPosition.CenterScreen;
                    progressBarForm.Show();
                }
                // The conversion runs on a pool thread so the form stays responsive. It takes the
                // destination and a copy of the selection as they are now, so ticks in the tree
                // meanwhile leave it alone. The splash is shown only outside command-line runs.
                String destPath = label_msExcel_destinationPath.Text;
                List<TreeFileSelectedObject> selectedQvds = sourceQvds?.ToList();
                Task task = new Task(() => convertQvdToExcel(destPath, selectedQvds));

                task.Start();
            }
            catch (Exception ex)
            {

                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Runs on the pool thread. It checks that there is a selection and a destination before
        /// converting, and shows one message for the outcome.
        /// </summary>
        private void convertQvdToExcel(String destPath, List<TreeFileSelectedObject> selectedQvds)
        {
            try
            {
                // No copy, or an empty one, means no source file is selected.
                if (selectedQvds == null || selectedQvds.Count == 0)
                {
                    Logger.DisplayLogInfo("Please Select a source QVD", "Oops!");
                }
                else if (destPath == "" || destPath == "No destination folder selected")
                {
                    // "No destination folder selected" is treated the same as an empty path, since
                    // it is the text the label shows when no folder has been chosen.
                    Logger.DisplayLogInfo("No folder selected, Please select a valid folder!");
                }
                else
                {
                    // The success message is shown only if every file converted without throwing.
                    convertQVDtoExcelTask(destPath, selectedQvds);
                    Logger.DisplayLogInfo("Conversion Successful.");
                }
            }
            catch (Exception ex)
            {
                // The splash is closed only here, on failure, and only when it was shown.
                Logger.LogError(ex);
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.Close();
                }
            }
        }

      

        /// <summary>
        /// Because this method is static, progressBarForm is a static field shared by all
        /// instances. Output goes to
        /// destPath\QVD_ROOT_EXPORT_FOLDER\QVD_EXCEL_EXPORT_FOLDER, and both folders are created as
        /// needed.
        /// </summary>
        private static void convertQVDtoExcelTask(String destPath, List<TreeFileSelectedObject> selectedQvds)
        {

            // Creating Excel File

             String EXCEL_ROOT_EXPORT_FOLDER = Path.Combine(destPath, Constants.QVD_ROOT_EXPORT_FOLDER);

            // Directory.CreateDirectory makes any missing parents as well, so both levels exist
            // before any file is written.
            if (!Directory.Exists(EXCEL_ROOT_EXPORT_FOLDER))
            {
                Directory.CreateDirectory(EXCEL_ROOT_EXPORT_FOLDER);
            }

            String EXCEL_EXPORT_FOLDER_NAME = Path.Combine(EXCEL_ROOT_EXPORT_FOLDER, Constants.QVD_EXCEL_EXPORT_FOLDER);
            if (!Directory.Exists(EXCEL_EXPORT_FOLDER_NAME))
            {
                Directory.CreateDirectory(EXCEL_EXPORT_FOLDER_NAME);
            }

            // currentCounter counts the files that passed the extension check. maxCount is the
            // size of the whole selection, and progressPercent is their ratio as a percentage.
            float currentCounter = 0; float maxCount = 0; float progressPercent = 0;

            foreach (TreeFileSelectedObject file in selectedQvds)
            {
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.UpdateProgressCurrentFolder(file.qvdFileName + "..");
                }

                // The total is the whole selection, including files that fail the extension check
                // below.
                maxCount = selectedQvds.Count();
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    progressBarForm.UpdateTotalFileCount((int)maxCount);
                }

                if (checkValidFileExtension(file.qvdPath))
                {

                    // With 4 files, the second gives 2 / 4 × 100 = 50 and the label "50 %". The
                    // fourth gives 100, shown as "Completed.". Progress moves before the file is
                    // converted.
                    currentCounter++;
                    progressPercent = (float)Math.Round(currentCounter / maxCount * 100.0, 2);



                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        progressBarForm.UpdateProgressBar(1, progressPercent);
                        progressBarForm.UpdateProgressBarLabel(1, (progressPercent >= 100.0) ? "Completed." : progressPercent.ToString() + " %");
                    }

                    // An exception here ends the loop, leaving the remaining files unconverted,
                    // and goes up to convertQvdToExcel's catch.
                    DatabaseLoader.CreateXLS(file.qvdPath, EXCEL_EXPORT_FOLDER_NAME);

                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        progressBarForm.setOverallCompletionStatus(currentCounter);
                    }
                  
                }
            }
            // The final "Done." label is set only when every file went through without an
            // exception.
            if (!Constants.CMD_LINE_EXECUTION)
            {
                progressBarForm.UpdateProgressBarLabel(1, "Done.");
            }

        }

        
    }
}
