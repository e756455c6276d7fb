/*
 * Holds program-wide static state: settings paths built from the working directory when the type
 * initializes, option lists shown in the window, the current destination objects, and service
 * state. Members written with => read EXTERNAL_CONFIG on every access, so a changed or replaced
 * config takes effect at once. Plain fields keep whatever was last assigned. Other code reads and
 * assigns these fields directly with no locking.
 */
using GalsaVo.Core.Helpers;
using GalsaVo.Core.Services;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using static GalsaVo.Core.DataClasses.LookerAttributes;

namespace GalsaVo.Core.DataClasses
{
    /// <summary>
    /// Values shared by the whole program. EXTERNAL_CONFIG holds the settings in use; the names of
    /// export folders and the roots of outside services are read from it, so a saved setting
    /// changes them.
    /// </summary>
    internal static class Constants
    {
        /* SETTINGS */
        public static Config EXTERNAL_CONFIG = new Config();
        public static bool CMD_LINE_EXECUTION = false;
        public static string SETTINGS_DIRECTORY_NAME = "GalsaVo";
        /// <summary>
        /// Resolved once from the current directory, so starting the program from another folder
        /// gives another settings folder.
        /// </summary>
        public static string SETTINGS_DIRECTORY_PATH = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), SETTINGS_DIRECTORY_NAME);
        public static string APP_CONFIG_FILE_NAME = "galsavo.config";
        /// <summary>
        /// Static initializers run in textual order, so this is built from the two fields above.
        /// Changing them later does not change this path.
        /// </summary>
        public static string APP_CONFIG_FILE_PATH = System.IO.Path.Combine(SETTINGS_DIRECTORY_PATH, APP_CONFIG_FILE_NAME);
        public static string LOG_FOLDER_NAME = "Logs";
        public static string PBI_CONFIG_FILE_NAME = "powerbi_dataset_config.json";
        public static string SQL_MAP_CONFIG_FILE_NAME = "sql_mapping.config";
        /// <summary>
        /// Version of the assembly that contains this class, as text.
        /// </summary>
        public static string GALSAVO_CURRENT_PRODUCT_VERSION = typeof(Constants).Assembly.GetName().Version.ToString();
        /// <summary>
        /// A format string with three slots, e.g. "Sales", "Excel" and "1" give Sales_Excel_1.bict.
        /// </summary>
        public static string BICONNECTOR_TASK_NAME_TEMPLATE = "{0}_{1}_{2}.bict";
        public static string BICONNECTOR_WEBPAGE_SUPPORT_DOC = "https://docs.vendor.example/user-guide";
        public static bool POC_MODE = false;

        /* EXPORT FOLDERS AND FILE NAMES */
        public static string QVD_ENCRYPTION_EXTENSION => EXTERNAL_CONFIG.QVD_ENCRYPTION_EXTENSION;
        /// <summary>
        /// Like the extension above, these are read from EXTERNAL_CONFIG on each access, never
        /// cached.
        /// </summary>
        public static string QVD_ROOT_EXPORT_FOLDER => EXTERNAL_CONFIG.QVD_ROOT_EXPORT_FOLDER;
        public static string QVD_EXCEL_EXPORT_FOLDER => EXTERNAL_CONFIG.QVD_EXCEL_EXPORT_FOLDER;
        public static string QVD_ROOT_ENCRYPTED_FOLDER => EXTERNAL_CONFIG.QVD_ROOT_ENCRYPTED_FOLDER;
        public static string ENCRYPTED_QVD_DEST = "";
        public static char[] INVALID_MSSQL_CHARACTERS = { '[', ']', '\'', '"', '.', ',', ';', ':', '(', ')', '{', '}', '/', '\\', '?', '!', '@', '#', '$', '%', '^', '&', '*', '+', '=', '<', '>', '|', '`', '~', '-' };

        /* CHOICES SHOWN IN THE WINDOW */
        public static string[] DESTINATION_OPTIONS = {
            "Select a Destination",
            "Microsoft SQL Server", "MySQL Server", "PostgreSQL Server", "Microsoft PowerBI Service",
            "QVD Encryption", "Delimited File", "Microsoft Excel", "Google BigQuery", "Salesforce",
            "Salesforce Marketing Cloud", "Looker", "Email/SMS Client", "NetSuite", "Snowflake", "Apache Spark",
            "Microsoft Azure", "Google Cloud Platform", "Amazon Web Services", "Amazon Redshift", "Mongo DB", "Oracle" };
        /// <summary>
        /// Entries are spelled exactly as in DESTINATION_OPTIONS.
        /// </summary>
        public static string[] POC_SUPPORTED_DESTINATION_OPTIONS = { "Delimited File", "Microsoft Excel", "QVD Encryption" };
        public static string[] SUPPORTED_DATABASE_TYPES = { "MSSQL", "MYSQL", "POSTGRESQL" };
        public static string[] DESTINATION_LOAD_TYPE_OPTIONS = { "Truncate and Load", "Append", "Incremental" };
        public static string[] POWERBI_SERVICE_AUTHENTICATION_TYPES = { "Service Principal", "User Login" };

        /* CURRENT STATE */
        public static string CURRENT_TAB_TO_LOAD = "";
        public static string CURRENT_SELECTED_TASK_SOURCE_FILE = "";
        /// <summary>
        /// These start null and stay null until other code assigns them.
        /// </summary>
        public static List<string> LIST_OF_DRAG_AND_DROPPED_FILES;
        public static List<SQLTable> QVD_SQL_DATA_MAPPING;
        public static IDbConnection CURRENT_MSSQL_CONNECTION;
        public static Task CURRENT_EXECUTION_TASK;

        /* DESTINATION CONFIGURATIONS */
        public static QVDEncryptionDestination ENCRYPTED_FILE_DESTINATION_OBJECT;
        /// <summary>
        /// The delimited-file and Excel destinations exist from startup, while the encrypted-file,
        /// SQL Server and Power BI ones start null. decryptQVDFile reads
        /// ENCRYPTED_FILE_DESTINATION_OBJECT's key, so while it is null decryption ends in its
        /// exception handler.
        /// </summary>
        public static GenericDelimitedFileDestination GENERIC_DELIMITED_FILE_DESTINATION_OBJECT = new GenericDelimitedFileDestination();
        public static MSExcelDestination MSEXCEL_FILE_DESTINATION_OBJECT = new MSExcelDestination();
        public static MSSQLServerDestination MSSQL_DESTINATION_OBJECT;
        public static MSPowerBIServiceDestination POWERBI_DESTINATION_OBJECT;

        /* POWER BI */
        public static string TOKEN = "";
        public static string RESOURCE_URI = "https://analysis.windows.net/powerbi/api";
        public static PBIUser CURRENT_POWERBI_USER_INFO;
        public static int CURRENT_POWERBI_WORKSPACE_INDEX = 0;
        public static DatabaseDataSetBean CURRENT_POWERBI_DATASET_CONFIG;
        public static bool CURRENT_POWERBI_DATASET_MANUAL_CONFIG = false;
        /// <summary>
        /// The templates below take this root as {0}. For example, API_POWERBI_GET_REPORTS with
        /// root r and group g gives r/groups/g/reports.
        /// </summary>
        public static string API_POWERBI_ROOT => EXTERNAL_CONFIG.API_POWERBI_ROOT;
        public static string API_POWERBI_GET_GROUPS_SUB_URL = "{0}/groups";
        public static string API_POWERBI_GET_REPORTS = "{0}/groups/{1}/reports";
        public static string API_POWERBI_GET_DATASETS = "{0}/groups/{1}/datasets";
        public static string API_POWERBI_POST_DATASETS = "{0}/groups/{1}/datasets";
        public static string API_POWERBI_EXPORT_REPORTS = "{0}/groups/{1}/reports/{2}/Export";
        /// <summary>
        /// Four slots, in order: root, group, dataset, table.
        /// </summary>
        public static string API_POWERBI_ADD_ROWS_IN_GROUP = "{0}/groups/{1}/datasets/{2}/tables/{3}/rows";

        /* LOOKER */
        public static Looker CURRENT_LOOKER_INSTANCE;
        /// <summary>
        /// Built with all seven constructor values null, so the field itself is not null at
        /// startup.
        /// </summary>
        public static ConnectionProperty CURRENT_LOOKER_CONNECTION = new ConnectionProperty(null, null, null, null, null, null, null);
        public static ProjectProperty[] LOOKER_PROJECTS;
        public static ConnectionProperty[] LOOKER_CONNECTIONS;
    }
}
