/*
 * Lets the user pick a Looker project and connection from the signed-in session, and create new
 * connections and projects. The constructor takes the shared CURRENT_LOOKER_INSTANCE and calls
 * refreshLookerInfo, which fetches projects, connections and dialects and fills the combo boxes;
 * the create buttons call the Looker object and refresh again on success. The project and
 * connection combo handlers look up LOOKER_PROJECTS and LOOKER_CONNECTIONS by combo position and
 * store the choice in EXTERNAL_CONFIG and CURRENT_LOOKER_CONNECTION. Each array must therefore be
 * assigned before its combo is filled. OK closes the form only once CURRENT_LOOKER_INSTANCE is
 * set.
 */
using GalsaVo.Core.DataClasses;
using static GalsaVo.Core.DataClasses.LookerAttributes;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.Services;
using System;
using System.Windows.Forms;

using static GalsaVo.Core.DataClasses.Constants;

namespace GalsaVo.Core.UI
{
    public partial class LookerSelectionScreen : Form
    {
        /// <summary>
        /// Session used by every call on this screen; taken from CURRENT_LOOKER_INSTANCE at
        /// construction and replaced by btn_settings_connect_Click after a successful login.
        /// </summary>
        Looker _looker;
        public LookerSelectionScreen()
        {
            InitializeComponent();
            _looker = CURRENT_LOOKER_INSTANCE;
            // Runs after InitializeComponent so the combo boxes exist and their
            // SelectedIndexChanged handlers are already wired when items are selected.
            refreshLookerInfo();
        }

        /// <summary>
        /// Reloads projects, connections and dialects from the session only when it holds a token;
        /// each list replaces a combo's items only when it is non-empty, otherwise the combo keeps
        /// what it already held.
        /// </summary>
        private void refreshLookerInfo()
        {
            if (_looker.TOKEN != null)
            {
                // Assigned before the combo is filled because setting SelectedIndex below fires
                // the project handler, which reads LOOKER_PROJECTS by index.
                LOOKER_PROJECTS = _looker.getProjects();

                if (_looker.projects.projectProperties.Length > 0)
                {
                    comboBox_lookerLogin_projectList.Items.Clear();
                    foreach (ProjectProperty item in _looker.projects.projectProperties)
                    {
                        comboBox_lookerLogin_projectList.Items.Add(item.name);
                    }
                    // Fires comboBox_lookerLogin_projectList_SelectedIndexChanged, so the first
                    // project becomes the selected project name without user action.
                    comboBox_lookerLogin_projectList.SelectedIndex = 0;
                    // The existing-resources group stays hidden until at least one project has
                    // been loaded.
                    groupBox_lookerLogin_Details.Visible = true;
                }
                
                // Must precede SelectedIndex = 0 on the connection list, whose handler indexes
                // LOOKER_CONNECTIONS and sets CURRENT_LOOKER_CONNECTION.
                LOOKER_CONNECTIONS = _looker.getConnections();

                if (_looker.connections.connectionProperties.Length > 0)
                {
                    comboBox_lookerLogin_connList.Items.Clear();
                    // The project-creation combo mirrors the same connection names but has no
                    // handler, so selecting in it changes no shared state.
                    comboBox_looker_connectionForProject.Items.Clear();
                    foreach (ConnectionProperty item in _looker.connections.connectionProperties)
                    {
                        comboBox_lookerLogin_connList.Items.Add(item.name);
                        comboBox_looker_connectionForProject.Items.Add(item.name);
                    }
                    comboBox_lookerLogin_connList.SelectedIndex = 0;
                    comboBox_looker_connectionForProject.SelectedIndex = 0;
                }
                

                // Unlike projects and connections, the dialect result is not kept in shared state;
                // only the names shown in the new-connection dialect box come from it.
                _looker.getDialects();
                if (_looker.dialects.dialectProperties.Length > 0)
                {
                    comboBox_looker_newConn_dialectName.Items.Clear();
                    foreach (DialectProperty item in _looker.dialects.dialectProperties)
                    {
                        comboBox_looker_newConn_dialectName.Items.Add(item.name);
                    }
                    comboBox_looker_newConn_dialectName.SelectedIndex = 0;
                }
            }else
            {
                Logger.DisplayLogInfo("Authentication Token missing. Please Login.");
            }
        }

        /// <summary>
        /// Logs in afresh with the configured client id and secret, fills the project and
        /// connection lists, and publishes the new session only if a token came back; dialects and
        /// the project-creation combo are not refreshed here. Any exception is logged rather than
        /// thrown.
        /// </summary>
        private void btn_settings_connect_Click(object sender, EventArgs e)
        {
            if (_looker == null)
            {
                Logger.DisplayLogInfo("Please Login to Looker.");

            }
            else
            {
                try
                {
                    // This local hides the field until the new login is published below, to the
                    // field and to CURRENT_LOOKER_INSTANCE alike.
                    Looker _looker = new Looker(EXTERNAL_CONFIG.LOOKER_CLIENT_ID, EXTERNAL_CONFIG.LOOKER_CLIENT_SECRET);
                    if (_looker.TOKEN != null)
                    {
                        _looker.projects.projectProperties = _looker.getProjects();
                        // LOOKER_PROJECTS is set from the same array shown in the combo, keeping
                        // combo positions and array positions equal for the selection handler.
                        LOOKER_PROJECTS = _looker.projects.projectProperties;
                        Logger.DisplayLogInfo("Connected to Looker Service.");
                        if (_looker.projects.projectProperties.Length > 0)
                        {
                            comboBox_lookerLogin_projectList.Items.Clear();
                            foreach (ProjectProperty item in _looker.projects.projectProperties)
                            {
                                comboBox_lookerLogin_projectList.Items.Add(item.name);
                            }
                            comboBox_lookerLogin_projectList.SelectedIndex = 0;
                            groupBox_lookerLogin_Details.Visible = true;
                        }
                        else
                        {
                            Logger.DisplayLogInfo("Logged in Successfully but you do not have access to any Projects.");
                        }

                        _looker.getConnections();
                        LOOKER_CONNECTIONS = _looker.connections.connectionProperties;

                        if (_looker.connections.connectionProperties.Length > 0)
                        {
                            comboBox_lookerLogin_connList.Items.Clear();
                            foreach (ConnectionProperty item in _looker.connections.connectionProperties)
                            {
                                comboBox_lookerLogin_connList.Items.Add(item.name);
                            }
                            comboBox_lookerLogin_connList.SelectedIndex = 0;
                        }
                        else
                        {
                            Logger.DisplayLogInfo("You do not have access to any Connections.");
                        }

                        // Publishing happens last, so a login that fails or throws leaves both the
                        // field and CURRENT_LOOKER_INSTANCE unchanged.
                        CURRENT_LOOKER_INSTANCE = this._looker = _looker;
                    }
                    else
                    {
                        Logger.DisplayLogInfo("Couldn't connect to Looker. Please check your credentials.");
                    }

                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Connection Error", "Could not connect to Looker Service");
                }
                finally
                {

                }
            }

        }

        /// <summary>
        /// Maps combo position to array position: picking the third item (index 2) stores
        /// LOOKER_PROJECTS[2].name, which is correct only while the combo was filled from that
        /// array in order.
        /// </summary>
        private void comboBox_lookerLogin_projectList_SelectedIndexChanged(object sender, EventArgs e)
        {
            EXTERNAL_CONFIG.LOOKER_SELECTED_PROJECT_NAME = LOOKER_PROJECTS[comboBox_lookerLogin_projectList.SelectedIndex].name;
        }

        private void dataGridView_workspaceDetails_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void textbox_tenantId_TextChanged(object sender, EventArgs e)
        {

        }

        private void groupBox_credentialLogin_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores both the name in EXTERNAL_CONFIG and the whole ConnectionProperty in
        /// CURRENT_LOOKER_CONNECTION, using the same position-for-position mapping as the project
        /// handler.
        /// </summary>
        private void comboBox_lookerLogin_connList_SelectedIndexChanged(object sender, EventArgs e)
        {
            EXTERNAL_CONFIG.LOOKER_SELECTED_CONNECTION_NAME = LOOKER_CONNECTIONS[comboBox_lookerLogin_connList.SelectedIndex].name;
            CURRENT_LOOKER_CONNECTION = LOOKER_CONNECTIONS[comboBox_lookerLogin_connList.SelectedIndex];
        }

        /// <summary>
        /// OK checks the shared instance rather than the field, so the dialog can close only once
        /// some login has been published.
        /// </summary>
        private void button_lookerSelectionScreen_ok_Click(object sender, EventArgs e)
        {
            if (CURRENT_LOOKER_INSTANCE == null)
            {
                Logger.DisplayLogInfo("Please complete the Login process!");
            }else
            { 
                Close();
            }
        }

        private void button_lookerSelectionScreen_cancel_Click(object sender, EventArgs e)
        {
            // Only a Yes answer closes the form; No leaves every field and selection as it was.
            DialogResult dr = MessageBox.Show("Cancel ?", "Confirm", MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes)
            {
                Close();
            }
            else if (dr == DialogResult.No)
            {

            }
        }

        private void button_lookerSelectionScreen_refreshData_Click(object sender, EventArgs e)
        {
            refreshLookerInfo();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void button_looker_createConn_Click(object sender, EventArgs e)
        {
            // Checks for exactly empty text, so a field holding only spaces passes and is sent as
            // is.
            if (textBox_looker_newConn_database.Text == "" || textBox_looker_newConn_host.Text == "" || 
                textBox_looker_newConn_name.Text == "" || textBox_looker_newConn_password.Text == "" || 
                textBox_looker_newConn_port.Text == "" || textBox_looker_newConn_username.Text =="" ||
                comboBox_looker_newConn_dialectName.Text =="")
            {
                Logger.DisplayLogInfo("Please enter/select all the details for the new connection.");
            }else
            {
                //create Connection
                ConnectionProperty result =_looker.createConnection(
                    textBox_looker_newConn_name.Text, 
                    textBox_looker_newConn_host.Text, 
                    textBox_looker_newConn_port.Text,
                    textBox_looker_newConn_database.Text, 
                    textBox_looker_newConn_username.Text, 
                    textBox_looker_newConn_password.Text,
                    comboBox_looker_newConn_dialectName.Text);

                if (result!=null)
                {
                    Logger.DisplayLogInfo(String.Format("Connection [{0}] added Successfully!", result.name));
                    // Reloading puts the new connection into both connection combos and reselects
                    // the first entry in each.
                    refreshLookerInfo();
                }else
                {
                    Logger.DisplayLogInfo("There was an issue adding this connection. Please validate and retry.");
                }
                
            }
        }

        private void LookerSelectionScreen_Load(object sender, EventArgs e)
        {

        }

        private void button_lookerSelectionScreen_createProject_Click(object sender, EventArgs e)
        {
            // The connection combo is a DropDownList, so its Text is non-empty only when an item
            // is selected, which keeps SelectedItem from being null at the call below.
            if (textBox_looker_projectID.Text == "" || textBox_looker_projectName.Text == "" ||
                comboBox_looker_connectionForProject.Text == "")
            {
                Logger.DisplayLogInfo("Please enter/select all the details for the new project.");
            }else
            {
                ProjectProperty result = _looker.createProject(textBox_looker_projectName.Text, 
                                                               textBox_looker_projectID.Text,
                                                               checkBox_looker_autoCreateLookML.Checked, 
                                                               comboBox_looker_connectionForProject.SelectedItem.ToString());
                if (result!=null)
                {
                    Logger.DisplayLogInfo(String.Format("Project [{0}] created Successfully!", result.name));
                    // On success the project list is reloaded and its first entry becomes the
                    // selected project again.
                    refreshLookerInfo();
                }else
                {
                    Logger.DisplayLogInfo("There was an issue adding this project. Please validate and retry.");
                }
               
            }
        }
    }
}
