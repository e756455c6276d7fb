using GalsaVo.Core.Business;
using GalsaVo.Core.DataClasses;
using System.Windows.Forms;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>The license check of the start and of the license dialog; the license server stand-in refuses every key.</summary>
    public class LicenceTests
    {
        private const string TYPED_KEY = "ABCDE-12345-FGHIJ-67890";

        [Fact]
        public void LicenseManager_RefusedKey_IsNotStoredAndDialogStaysOpen()
        {
            Constants.CMD_LINE_EXECUTION = true;
            string storedKey = Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY;
            using (LicenseManager dialog = new LicenseManager())
            {
                dialog.Show();
                dialog.Controls.Find("textBox_licenseManager_key", false)[0].Text = TYPED_KEY;
                ((Button)dialog.Controls.Find("button_licenseManager_activate", false)[0]).PerformClick();
                Assert.True(dialog.Visible);
            }
            Assert.Equal(storedKey, Constants.EXTERNAL_CONFIG.BI_CONNECTOR_LICENSE_KEY);
        }
    }
}
