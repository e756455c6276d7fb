/*
 * Checks a license key by asking the license library's service to activate it: success returns
 * true, while a library exception is logged and returns false. Exceptions of other types reach the
 * caller. One instance is created on the first getInstance call and returned from then on.
 */
using GalsaVo.Core.Helpers;
using LicenseSpring;

namespace GalsaVo.Core.Business
{
    /// <summary>
    /// Checks license keys with the license server. One shared instance.
    /// </summary>
    class LicenseDataManagement
    {
        private static LicenseDataManagement instance;
        private readonly LicenseService licenseService = new LicenseService();

        public static LicenseDataManagement getInstance()
        {
            if (instance == null)
            {
                instance = new LicenseDataManagement();
            }
            return instance;
        }

        public bool CheckLicenseKey(string licenseKey)
        {
            try
            {
                licenseService.ActivateLicense(LicenseID.FromKey(licenseKey));
                return true;
            }
            catch (LicenseSpringException ex)
            {
                Logger.LogInfo("License check failed: " + ex.Message);
                return false;
            }
        }
    }
}
