namespace GalsaVo.Properties
{
    using System.Drawing;

    /// <summary>
    /// Strongly typed access to Properties/Resources.resx. Every image entry points at the one blank
    /// placeholder Resources/blank.png.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("GalsaVo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static Bitmap amazon_redshift => (Bitmap)ResourceManager.GetObject("amazon_redshift", Culture);
        internal static Bitmap apache_spark => (Bitmap)ResourceManager.GetObject("apache_spark", Culture);
        internal static Bitmap aws => (Bitmap)ResourceManager.GetObject("aws", Culture);
        internal static Bitmap bi_connector => (Bitmap)ResourceManager.GetObject("bi_connector", Culture);
        internal static Bitmap bi_connector20b20 => (Bitmap)ResourceManager.GetObject("bi_connector20b20", Culture);
        internal static Bitmap bi_connector_splash => (Bitmap)ResourceManager.GetObject("bi_connector_splash", Culture);
        internal static Bitmap border => (Bitmap)ResourceManager.GetObject("border", Culture);
        internal static Bitmap connection_failure => (Bitmap)ResourceManager.GetObject("connection_failure", Culture);
        internal static Bitmap connection_success => (Bitmap)ResourceManager.GetObject("connection_success", Culture);
        internal static Bitmap dest_cloud_upload => (Bitmap)ResourceManager.GetObject("dest_cloud_upload", Culture);
        internal static Bitmap email_sms => (Bitmap)ResourceManager.GetObject("email_sms", Culture);
        internal static Bitmap encrypted_files => (Bitmap)ResourceManager.GetObject("encrypted_files", Culture);
        internal static Bitmap file_conversion => (Bitmap)ResourceManager.GetObject("file_conversion", Culture);
        internal static Bitmap gcp => (Bitmap)ResourceManager.GetObject("gcp", Culture);
        internal static Bitmap looker => (Bitmap)ResourceManager.GetObject("looker", Culture);
        internal static Bitmap looker_icon_large => (Bitmap)ResourceManager.GetObject("looker_icon_large", Culture);
        internal static Bitmap microsoft_powerbi => (Bitmap)ResourceManager.GetObject("microsoft_powerbi", Culture);
        internal static Bitmap mongodb => (Bitmap)ResourceManager.GetObject("mongodb", Culture);
        internal static Bitmap ms_azure => (Bitmap)ResourceManager.GetObject("ms_azure", Culture);
        internal static Bitmap mysql => (Bitmap)ResourceManager.GetObject("mysql", Culture);
        internal static Bitmap netsuite => (Bitmap)ResourceManager.GetObject("netsuite", Culture);
        internal static Bitmap oracle => (Bitmap)ResourceManager.GetObject("oracle", Culture);
        internal static Bitmap postgresql => (Bitmap)ResourceManager.GetObject("postgresql", Culture);
        internal static Bitmap Salesforce => (Bitmap)ResourceManager.GetObject("Salesforce", Culture);
        internal static Bitmap sfdcmarketingcloud => (Bitmap)ResourceManager.GetObject("sfdcmarketingcloud", Culture);
        internal static Bitmap snowflake_logo_blue => (Bitmap)ResourceManager.GetObject("snowflake_logo_blue", Culture);
        internal static Bitmap tab_dest_delimited_file => (Bitmap)ResourceManager.GetObject("tab_dest_delimited_file", Culture);
        internal static Bitmap tab_dest_excel => (Bitmap)ResourceManager.GetObject("tab_dest_excel", Culture);
        internal static Bitmap tab_dest_google_big_query => (Bitmap)ResourceManager.GetObject("tab_dest_google_big_query", Culture);
        internal static Bitmap tab_dest_powerbi_service => (Bitmap)ResourceManager.GetObject("tab_dest_powerbi_service", Culture);
        internal static Bitmap tab_dest_sql_server => (Bitmap)ResourceManager.GetObject("tab_dest_sql_server", Culture);

        internal static string POC_ERROR => ResourceManager.GetString("POC_ERROR", Culture);
    }
}
