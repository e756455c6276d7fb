/*
 * Signs in to the Power BI service, either as a service principal or with a user name and
 * password, then lists the workspaces the sign-in can reach together with each one's datasets and
 * reports. State is shared through static fields: Constants.EXTERNAL_CONFIG holds the credentials
 * and the chosen workspace, Constants.CURRENT_POWERBI_USER_INFO holds the loaded workspaces, and
 * HomeScreen.POWERBI_SERVICE_SIGNIN records whether a sign-in is in effect. Connect checks the
 * visible panel, copies its fields into the config, awaits loadWorkspaceInfoAsync, and on a
 * non-null result calls postSignInOperations, which fills the workspace list. Choosing a workspace
 * then fills the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.DataClasses;
using Newtonsoft.Json;
using GalsaVo.Core.Services;

using System.Net.Http.Headers;
using GalsaVo.Core.UI;

namespace GalsaVo.Core.UI
{
    public partial class PowerBIServiceLogin : Form
    {
        public PowerBIServiceLogin()
        {
            InitializeComponent();
            // The login type list is filled here, not in the designer, so its indices follow the
            // order of POWERBI_SERVICE_AUTHENTICATION_TYPES, which the selection switch below
            // depends on.
            comboBox_powerBIServiceLoginType.Items.AddRange(Constants.POWERBI_SERVICE_AUTHENTICATION_TYPES);
            textbox_appid.Text = Constants.EXTERNAL_CONFIG.AZURE_APP_ID;
            textbox_tenantId.Text= Constants.EXTERNAL_CONFIG.TENANT_ID;
            textbox_clientSecret.Text = Constants.EXTERNAL_CONFIG.AZURE_APP_SECRET;

            button_powerbiservice_signout.Visible = false;

            // A dialog reopened after a sign-in goes straight to the workspace view; this path
            // needs CURRENT_POWERBI_USER_INFO to still hold the earlier result, because
            // postSignInOperations reads its workspace list.
            if (HomeScreen.POWERBI_SERVICE_SIGNIN)
            {
                postSignInOperations();
            }
            else
            {
                groupBox_powerBIServiceWorkspaceDetails.Visible = false;
                label_powerBIConnectionStatus.Text = "Status : Offline";
                groupBox_powerBiLoginOptions.Visible = true;
            }
        }

        /// <summary>
        /// Persists only the three service principal fields; the user name and password are copied
        /// into the config only by Connect. A failed save is logged and the dialog stays open.
        /// </summary>
        private void btn_settings_save_Click(object sender, EventArgs e)
        {
            try
            {
                Constants.EXTERNAL_CONFIG.AZURE_APP_ID = textbox_appid.Text;
                Constants.EXTERNAL_CONFIG.AZURE_APP_SECRET = textbox_clientSecret.Text;
                Constants.EXTERNAL_CONFIG.TENANT_ID = textbox_tenantId.Text;

                SettingsManager.Save(Constants.EXTERNAL_CONFIG, true);

            }
            catch (Exception ex)
            {
                Logger.LogError(ex);

            }
        }
        private async void btn_settings_connect_Click(object sender, EventArgs e)
        {
            // The flag is cleared before anything else, so a failed or abandoned attempt leaves
            // the dialog marked as signed out.
            HomeScreen.POWERBI_SERVICE_SIGNIN = false;
            // A new sign-in asks for a new token with the credentials on the page.
            Constants.TOKEN = null;


            // The credential panel decides which fields are checked; when it is hidden, whether
            // the service principal panel is shown or no login type has been picked yet, the three
            // service principal fields are checked. Only a field that is exactly empty is
            // rejected.
            if (groupBox_credentialLogin.Visible)
            {
                if (textBox1.Text == "" || textBox3.Text == "")
                {
                    Logger.DisplayLogInfo("Fields cannot be empty.");
                    return;
                }
                else
                {
                    Constants.EXTERNAL_CONFIG.AZURE_USERNAME = textBox1.Text;
                    Constants.EXTERNAL_CONFIG.AZURE_PASSWORD = textBox3.Text;
                }
            }
            else
            {
                if (textbox_appid.Text == "" || textbox_tenantId.Text == "" || textbox_clientSecret.Text == "")
                {
                    Logger.DisplayLogInfo("Fields cannot be empty.");
                    return;
                }
                else
                {
                    Constants.EXTERNAL_CONFIG.AZURE_APP_ID = textbox_appid.Text;
                    Constants.EXTERNAL_CONFIG.AZURE_APP_SECRET = textbox_clientSecret.Text;
                    Constants.EXTERNAL_CONFIG.TENANT_ID = textbox_tenantId.Text;
                }
            }

            try
            {
                // The workspace view stays hidden while loading, so it never shows the old
                // workspace list.
                groupBox_powerBIServiceWorkspaceDetails.Visible = false;

                Constants.CURRENT_POWERBI_USER_INFO = await loadWorkspaceInfoAsync();

                // The first workspace becomes the current one by default; postSignInOperations
                // then selects index 0, which sets the same id again together with its name.
                if (Constants.CURRENT_POWERBI_USER_INFO != null && Constants.CURRENT_POWERBI_USER_INFO.listOfWorkspaces.Count > 0)
                    Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID = Constants.CURRENT_POWERBI_USER_INFO.listOfWorkspaces[0].id;
                else
                {
                    Console.WriteLine("No Workspaces found!");
                }


                // A result with zero workspaces still counts as connected; postSignInOperations
                // reports that case itself.
                if (Constants.CURRENT_POWERBI_USER_INFO != null)
                {
                    Logger.DisplayLogInfo("Connected to PowerBI Service.");
                    postSignInOperations();
                }
                else
                {

                    groupBox_powerBiLoginOptions.Visible = true;
                    Logger.DisplayLogInfo("Couldn't Connect to PowerBI Service.");

                }
            }
            catch (Exception pbie)
            {
                label_powerBIConnectionStatus.Text = "Status : Offline";
                groupBox_powerBiLoginOptions.Visible = true;
                Logger.LogError(pbie, "Connection Error", "Could not connect to PowerBI Service");
            }



        }

       



        /// <summary>
        /// Moves the dialog from login mode to workspace mode and sets the sign-in flag. It is
        /// called after a successful Connect and from the constructor, and it needs
        /// CURRENT_POWERBI_USER_INFO to be non-null.
        /// </summary>
        private void postSignInOperations()
        {
            groupBox_powerBIServiceWorkspaceDetails.Visible = true;
            ;
            label_powerBIConnectionStatus.Text = "Status : Online";
            groupBox_powerBiLoginOptions.Visible = false;

            // Both login panels move from their designer position of (22,103) to (27,107).
            groupBox_credentialLogin.Location = new Point(27, 107); groupBox_servicePrincipalLogin.Location = new Point(27, 107);
            HomeScreen.POWERBI_SERVICE_SIGNIN = true;
            button_powerbiservice_signout.Visible=true;


            if (Constants.CURRENT_POWERBI_USER_INFO.listOfWorkspaces.Count > 0)
            {
                // The designer puts two entries into this list, so it is cleared first; combo item
                // i must match listOfWorkspaces[i], because the selection handler looks workspaces
                // up by index.
                comboBox_msPowerbiService_listOfWorkspaces.Items.Clear();
                foreach (PBI_Workspace workspace in Constants.CURRENT_POWERBI_USER_INFO.listOfWorkspaces)
                {
                    comboBox_msPowerbiService_listOfWorkspaces.Items.Add(workspace.name);
                }
                // Setting the index raises SelectedIndexChanged, which fills the grid for the
                // first workspace.
                comboBox_msPowerbiService_listOfWorkspaces.SelectedIndex = 0;
                groupBox_powerBIServiceWorkspaceDetails.Visible = true;
            }
            else
            {
                groupBox_powerBIServiceWorkspaceDetails.Visible = false;
                Logger.DisplayLogInfo("Logged in Successfully but you do not have access to any PowerBI Workspace. Please request your PowerBI Admin to associate your id with a workspace.");

            }

        }
        /// <summary>
        /// Disabling Connect also disables the Cancel button, but turning it back on enables only
        /// Connect.
        /// </summary>
        private void onOffButtons()
        {
            if (btn_settings_connect.Enabled)
            {
                btn_settings_connect.Enabled = false;
                button_msSQLServer_LoadQVDtoDB.Enabled = false;
            }
            else
            {
                btn_settings_connect.Enabled = true;
            }
        }
        
        /// <summary>
        /// Builds a PBIUser with one GET for the workspace list plus two GETs, for reports and then
        /// datasets, per workspace; three workspaces mean seven requests, all using one token. Any
        /// failure in getting the token, sending a request or reading its JSON ends in null.
        /// </summary>
        public static async Task<PBIUser> loadWorkspaceInfoAsync()
        {
            PBIUser _pbiUser = new PBIUser();

            _pbiUser.listOfWorkspaces = new List<PBI_Workspace>();
            try
            {

                string token = await Services.PushToPBI.getTokenAsync();

                #region Get Workspace Ids
                if (token != null)
                {
                    string listOfGroups = WebRequests.SendApiRequest(String.Format(Constants.API_POWERBI_GET_GROUPS_SUB_URL, Constants.API_POWERBI_ROOT), "GET", token);

                    WorkspaceInfo pbiWorkspaceResponse = JsonConvert.DeserializeObject<WorkspaceInfo>(listOfGroups);

                    // Each entry keeps only name and id here; the counts and arrays are filled by
                    // the second loop.
                    foreach (WorkspaceResponseObject wo in pbiWorkspaceResponse.value)
                    {

                        PBI_Workspace workspaceInfo = new PBI_Workspace();
                        workspaceInfo.name = wo.name;
                        workspaceInfo.id = wo.id;
                        _pbiUser.listOfWorkspaces.Add(workspaceInfo);
                        Console.WriteLine("Workspace :" + workspaceInfo.name + " - " + workspaceInfo.id);
                    }
                    _pbiUser.workspaceCount = _pbiUser.listOfWorkspaces.Count;

                    foreach (PBI_Workspace pbi in _pbiUser.listOfWorkspaces)
                    {
                        string completeListOfReports = WebRequests.SendApiRequest(string.Format(Constants.API_POWERBI_GET_REPORTS, Constants.API_POWERBI_ROOT, pbi.id), "GET", token);
                        ReportObject pbiReportsResponse = JsonConvert.DeserializeObject<ReportObject>(completeListOfReports);
                        // The counts come from the array lengths, so a workspace with no reports
                        // gets reportCount 0 and an empty array.
                        pbi.reportCount = pbiReportsResponse.value.Length;
                        pbi.listOfPBIReports = pbiReportsResponse.value;

                        string completeListOfDatasets = WebRequests.SendApiRequest(string.Format(Constants.API_POWERBI_GET_DATASETS, Constants.API_POWERBI_ROOT, pbi.id), "GET", token);
                        DataSetResponseObject pbiDataSetResponse = JsonConvert.DeserializeObject<DataSetResponseObject>(completeListOfDatasets);
                        pbi.datasetCount = pbiDataSetResponse.value.Length;
                        pbi.listOfDataSets = pbiDataSetResponse.value;
                    }

                    // The static field is set here as well as by the caller in
                    // btn_settings_connect_Click, so it holds the new user as soon as loading
                    // succeeds.
                    Constants.CURRENT_POWERBI_USER_INFO = _pbiUser;
                    if (Constants.CURRENT_POWERBI_USER_INFO.listOfWorkspaces.Count == 0)
                    {
                        Logger.DisplayLogInfo("No Workspaces found!");
                    }
                    string serialized_pbiUser = JsonConvert.SerializeObject(Constants.CURRENT_POWERBI_USER_INFO);
                }
                else
                {
                    Logger.LogThis("TOKEN", token);
                    return null;
                }
                #endregion
            }
            catch (Exception e)
            {
                Logger.LogError(e);
                return null;
            }

            // Returns null when no token was obtained or a request or its reading failed, so a
            // user comes back only with every workspace's reports and datasets.
            return _pbiUser;
        }

        private void comboBox_powerBIServiceLoginType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBox_powerBIServiceLoginType.SelectedIndex)
            {
                // Index 0 shows the service principal panel and index 1 the credential panel. Other
                // indices just switch the config to credential login.
                case 0: { groupBox_servicePrincipalLogin.Visible = true; groupBox_credentialLogin.Visible = false; Constants.EXTERNAL_CONFIG.AZURE_CRED_LOGIN = false; } break;
                case 1: { groupBox_servicePrincipalLogin.Visible = false; groupBox_credentialLogin.Visible = true; Constants.EXTERNAL_CONFIG.AZURE_CRED_LOGIN = true; } break;
                default: { Constants.EXTERNAL_CONFIG.AZURE_CRED_LOGIN = true; } break;
            }
        }

        /// <summary>
        /// Maps the chosen index straight into listOfWorkspaces, copies that workspace's id and
        /// name into the config and shows one row per item. The index must be in range, which holds
        /// while the combo items mirror the list.
        /// </summary>
        private void comboBox_msPowerbiService_listOfWorkspaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            Constants.CURRENT_POWERBI_WORKSPACE_INDEX = comboBox_msPowerbiService_listOfWorkspaces.SelectedIndex;

            PBI_Workspace currentWorkspace = Constants.CURRENT_POWERBI_USER_INFO.listOfWorkspaces[Constants.CURRENT_POWERBI_WORKSPACE_INDEX];
            Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID = currentWorkspace.id;
            Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_NAME = currentWorkspace.name;

            List<LoginScreenData> dataGridViewData = new List<LoginScreenData>();

            // Datasets are added before reports; a workspace with 2 datasets and 3 reports gives 5
            // rows, the datasets in rows 0 and 1.
            for (int i = 0; i < currentWorkspace.listOfDataSets.Length; i++)
            {
                dataGridViewData.Add(new LoginScreenData("Dataset", currentWorkspace.listOfDataSets[i].name));
            }
            for (int a = 0; a < currentWorkspace.listOfPBIReports.Length; a++)
            {
                dataGridViewData.Add(new LoginScreenData("Report", currentWorkspace.listOfPBIReports[a].name));
            }
            dataGridView_workspaceDetails.DataSource = dataGridViewData;
        }
        /// <summary>
        /// OK closes the dialog only once a sign-in has produced user info; otherwise the dialog
        /// stays open and the user is asked to finish signing in.
        /// </summary>
        private void button_msSqlServer_getParams_Click(object sender, EventArgs e)
        {



            if (Constants.CURRENT_POWERBI_USER_INFO == null)
            { Logger.DisplayLogInfo("Please complete the Login process!"); }
            else
            { Close(); }


        }

        /// <summary>
        /// Cancel closes only after a Yes; it leaves the sign-in flag and loaded user info as they
        /// are.
        /// </summary>
        private void button_msSQLServer_LoadQVDtoDB_Click(object sender, EventArgs e)
        {
            DialogResult response = MessageBox.Show("Cancel and Close ?", "Confirm", MessageBoxButtons.YesNo);
            if (response == DialogResult.Yes) { Close(); }
            else if (response == DialogResult.No)
            { }

        }

        private void dataGridView_workspaceDetails_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void textbox_appid_TextChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.AZURE_APP_ID = textbox_appid.Text;
        }

        private void textbox_tenantId_TextChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.TENANT_ID = textbox_tenantId.Text;
        }

        private void textbox_clientSecret_TextChanged(object sender, EventArgs e)
        {
            Constants.EXTERNAL_CONFIG.AZURE_APP_SECRET = textbox_clientSecret.Text;
        }

        private void groupBox_servicePrincipalLogin_Enter(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Only the sign-in flag is cleared; the token, config and user info stay set, and the next
        /// constructor shows the login options because it checks just this flag.
        /// </summary>
        private void button_powerbiservice_signout_Click(object sender, EventArgs e)
        {
            DialogResult response = MessageBox.Show("Logout of PowerBI Service ?", "Confirm", MessageBoxButtons.YesNo);
            if (response == DialogResult.Yes) { HomeScreen.POWERBI_SERVICE_SIGNIN = false;  Close(); }
            else if (response == DialogResult.No)
            { }
        }
    }
}
