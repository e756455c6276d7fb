using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using System;
using System.Windows.Forms;

namespace GalsaVo.Core.Business
{
    /// <summary>
    /// The license dialog: a key the license server accepts is stored in the config and saved; any other is refused.
    /// </summary>
    public partial class LicenseManager : Form
    {
        public LicenseManager()
        {
            InitializeComponent();
        }

        private void button_licenseManager_activate_Click(object sender, EventArgs e)
        {
            string licenseKey = textBox_licenseManager_key.Text;
            if (LicenseDataManagement.getInstance().CheckLicenseKey(licenseKey))
            {
                Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY = licenseKey;
                SettingsManager.Save(Constants.EXTERNAL_CONFIG, true);
                Close();
            }
            else
            {
                Logger.DisplayLogInfo("The license key is not valid. Please enter a valid license key.", "BI Connector License");
            }
        }
    }
}
