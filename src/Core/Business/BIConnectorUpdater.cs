using GalsaVo.Core.Helpers;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

namespace BIConnectorUpdater
{
    /// <summary>
    /// What the updater needs to know of the application it updates.
    /// </summary>
    public interface InterfaceBIConnectorUpdatable
    {
        string ApplicationName { get; }
        string ApplicationID { get; }
        Assembly ApplicationAssembly { get; }
        Uri UpdateXmlLocation { get; }
        Form Context { get; }
    }
}

namespace GalsaVo.Core.Business
{
    using BIConnectorUpdater;

    /// <summary>
    /// Reads the update document at UpdateXmlLocation (&lt;update&gt;&lt;version/&gt;&lt;url/&gt;&lt;/update&gt;) and
    /// offers to open the download page when it names a newer version. Created only behind a valid license.
    /// </summary>
    public class BIConnectorUpdaterClass
    {
        private readonly InterfaceBIConnectorUpdatable application;
        private readonly string licenseKey;

        public BIConnectorUpdaterClass(InterfaceBIConnectorUpdatable application, string licenseKey)
        {
            this.application = application;
            this.licenseKey = licenseKey;
        }

        public void DoUpdate()
        {
            try
            {
                XElement update = XDocument.Load(application.UpdateXmlLocation.AbsoluteUri).Root;
                Version latest = new Version(update.Element("version").Value);
                if (latest > application.ApplicationAssembly.GetName().Version)
                {
                    DialogResult result = MessageBox.Show(application.Context, "Version " + latest + " of " + application.ApplicationName + " is available. Open the download page?",
                        "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (result == DialogResult.Yes)
                    {
                        Process.Start(update.Element("url").Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Update check failed: " + ex.Message);
            }
        }
    }
}
