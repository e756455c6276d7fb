/*
 * Collects a Looker client ID and secret, tries to open a Looker session with them, and publishes
 * a successful session through the shared Constants.CURRENT_LOOKER_INSTANCE. The text boxes start
 * from Constants.EXTERNAL_CONFIG, and a login attempt writes the entered values back there. The
 * Login button drives the flow: check the input, construct Looker, test its token, then hand off
 * to LookerSelectionScreen before closing. OK and Cancel only close the form, and OK refuses until
 * a session exists.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.Services;
using System;
using System.Windows.Forms;

namespace GalsaVo.Core.UI {

    public partial class LookerLoginScreen : Form {

        #region Constructors

        public LookerLoginScreen() {
            // The text boxes are created here, so they must exist before the configuration values
            // are copied into them.
            InitializeComponent();

            textbox_clientId.Text =Constants.EXTERNAL_CONFIG.LOOKER_CLIENT_ID;
            textbox_clientSecret.Text = Constants.EXTERNAL_CONFIG.LOOKER_CLIENT_SECRET;
        }

        #endregion
       
        #region Events - General

        private void textbox_clientId_TextChanged(object sender, EventArgs e) {
            Constants.EXTERNAL_CONFIG.LOOKER_CLIENT_ID = textbox_clientId.Text;            
        }
   
        private void textbox_tenantId_TextChanged(object sender, EventArgs e) {
        }

        private void textbox_clientSecret_TextChanged(object sender, EventArgs e) {
            Constants.EXTERNAL_CONFIG.LOOKER_CLIENT_SECRET = textbox_clientSecret.Text;
        }
        #endregion

        #region Events - Buttons

        /// <summary>
        /// Add a confirm dialog to avoid accidental premature cancellation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_lookerLogin_cancel_Click(object sender, EventArgs e) {
            DialogResult result = MessageBox.Show("Cancel Looker Service Login ?", "Confirm", MessageBoxButtons.YesNo);
            // Only Yes closes the form; No leaves it open with its entered values.
            if (result == DialogResult.Yes)
            {
                this.Close();
            }
            else if (result == DialogResult.No)
            {
                
            }
        }

        private void button_lookerLogin_ok_Click(object sender, EventArgs e) {
            // This reads the shared instance, so a session set by any earlier successful login
            // also lets OK close the form.
            if (Constants.CURRENT_LOOKER_INSTANCE == null) {
                Logger.DisplayLogInfo("Please complete the Login process!");
            }
            else
            {
                this.Close();
            }                 
        }

        /// <summary>
        /// Creates a new Looker service instance everytime login button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_lookerLogin_login_Click(object sender, EventArgs e) {

 
            //Input Quality Check.
            if (textbox_clientId.Text == "" || textbox_clientSecret.Text == "") {
                Logger.DisplayLogInfo("Login info cannot be empty.");
                return;
            }

            // The configuration values are overwritten before the connection attempt, so they keep
            // the new input even if the attempt fails.
            try
            {
                Constants.EXTERNAL_CONFIG.LOOKER_CLIENT_ID = textbox_clientId.Text;
                Constants.EXTERNAL_CONFIG.LOOKER_CLIENT_SECRET = textbox_clientSecret.Text;

                Looker TEMP_LOOKER_INSTANCE = new Looker(Constants.EXTERNAL_CONFIG.LOOKER_CLIENT_ID, Constants.EXTERNAL_CONFIG.LOOKER_CLIENT_SECRET);

                // A null TOKEN is treated as a failed login, and the previous shared instance is
                // left unchanged.
                if (TEMP_LOOKER_INSTANCE.TOKEN != null)
                {
                    Constants.CURRENT_LOOKER_INSTANCE = TEMP_LOOKER_INSTANCE;
                    label_lookerConnectionStatus.Text = "Status : Connected to Looker.";
                    Logger.DisplayLogInfo("Connected to Looker Service.");                    
                }
                else
                {
                    Logger.DisplayLogInfo("Couldn't connect to Looker. Please check your credentials.");
                }

            }
            catch (Exception ex)
            {
                // An exception thrown while connecting also leaves CURRENT_LOOKER_INSTANCE as it
                // was.
                this.label_lookerConnectionStatus.Text = "Status : Offline";
                Logger.LogError(ex, "Connection Error", "Could not connect to Looker Service");                
            }
            finally
            {
                // This tests the shared instance, not the new one, so a failed attempt after an
                // earlier success still opens the selection screen.
                if (Constants.CURRENT_LOOKER_INSTANCE != null)
                {
                    // The using block disposes the selection form once its modal ShowDialog
                    // returns.
                    using (LookerSelectionScreen LookerSelect = new LookerSelectionScreen())
                    {
                        LookerSelect.StartPosition = FormStartPosition.CenterScreen;
                        LookerSelect.Location = Screen.PrimaryScreen.Bounds.Location;

                        LookerSelect.ShowDialog();
                    }

                }
                else {
                    Logger.DisplayLogInfo("Please Login to Looker.");
                }
                
                // The form closes after every attempt that passes the empty-input check,
                // successful or not.
                this.Close();
            }
        }

        #endregion
    }
    
}
