// Stand-in for the LicenseSpring licence server client, which cannot be reached here. It ALWAYS refuses:
// every activation fails with LicenseSpringException. It accepts no key and creates none.
using System;

namespace LicenseSpring
{
    public class LicenseID
    {
        public static LicenseID FromKey(string key)
        {
            return new LicenseID();
        }
    }

    public class LicenseSpringException : Exception
    {
        public LicenseSpringException(string message) : base(message)
        {
        }
    }

    public class LicenseService
    {
        public void ActivateLicense(LicenseID licenseId)
        {
            throw new LicenseSpringException("The license server is not available, so the license key cannot be activated.");
        }
    }
}
