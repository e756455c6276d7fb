/*
 * Defines the settings object shared across the program and the small destination records built
 * from it. Config holds flat public fields and properties, each with an inline default, for
 * connectors, credentials, folder names and UI flags. Config(string) and loadConfigIntoConstants
 * pass a settings file path to SettingsManager and store the result in Constants.EXTERNAL_CONFIG,
 * and loadConstantsIntoConfig hands back that same shared instance. The destination classes copy
 * chosen values into per-target records. MSSQLServerDestination reads Constants.EXTERNAL_CONFIG
 * while it is being built, so the shared settings must be loaded first.
 */
using GalsaVo.Core.Helpers;
using GalsaVo.Core.UI;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GalsaVo.Core.DataClasses
{
    /// <summary>
    /// Every setting has an inline default, so an object made with new Config() carries exactly the
    /// values written here until its members are assigned.
    /// </summary>
    internal class Config
    { 
		#region LOOKER 

	    public string LOOKER_CLIENT_ID;
        public string LOOKER_CLIENT_SECRET;
        public string LOOKER_SELECTED_PROJECT_NAME;
        public string LOOKER_SELECTED_CONNECTION_NAME;
        public string LOOKER_API_ROOT = "https://your-instance.cloud.looker.com/api/4.0";
        #endregion

        /*WINDOWS BIOS UUID */
        public string GALSAVO_REGISTERED_MACID = "";
        public string GALSAVO_REGISTERED_WINDOWS_UUID = "";

        public int LIM_POWERBI_ROW_DATA_PUSH_SIZE = 5000;
        public int LIM_BATCH_DATA_PUSH_SIZE = 20000;
        public int MILLISECONDS = 2500;

        //ENCRYPTION DESTINATION
        public String ENCRYPTED_QVD_DEST = "SECURED_FILES";

        //ENCRYPTION PROVIDER KEY
        public String QVD_ENCRYPTION_PROVIDER_KEY_STRING;

        //FILE EXTENSIONS FOR ENCRYPTION
        public String QVD_ENCRYPTION_EXTENSION = ".bcd";

        /*MODE CHOICES*/
        public string CURRENT_THEME = "BRIGHT";

        //DATABASE FORMAT STRING (MSSQL/MySql/Postgres)
        internal string DATABASE_TYPE = "MSSQL";

        //UI Related
        public int OVERALL_PROGRESSBAR_VALUE = 0;

        /* AZURE CREDENTIALS */
        public bool AZURE_CRED_LOGIN = false;
        public string QLIK_USERNAME = "";
        public string QLIK_PASSWORD = "";
        public string AZURE_USERNAME = "";
        public string AZURE_PASSWORD = "";
        public string AZURE_APP_ID = "";
        public string AZURE_APP_SECRET = "";

        /// <summary>
        /// Per the comment on AZURE_TOKEN_URL, this is the value that fills that template's {0}
        /// slot.
        /// </summary>
        public string TENANT_ID = "";
        public string CURRENT_WORKSPACE_ID = "";
        public string CURRENT_WORKSPACE_NAME = "None";

        /* DATABASE METADATA */
        public string SQL_SERVER_CONN_STRING = "";
        public string MSSQL_SERVER_CONN_STRING = "";
        public string MYSQL_SERVER_CONN_STRING = "";
        public string POSTGRESQL_SERVER_CONN_STRING = "";

        //POWERBI RELATED
        public string TOKEN = "";
        public string PBI_REPORT_DEST_PREFIX = "PBI_REPORTS_";
        public string API_POWERBI_ROOT = "https://api.powerbi.com/v1.0/myorg";
        // {0} is the tenant id.
        public string AZURE_TOKEN_URL = "https://login.microsoftonline.com/{0}/oauth2/token";

        /* QVD Export Locations */
        public string QVD_ROOT_EXPORT_FOLDER = "EXPORTS";
        /// <summary>
        /// Starts with the same folder name as ENCRYPTED_QVD_DEST, but the two are separate fields,
        /// so changing one does not change the other.
        /// </summary>
        public string QVD_ROOT_ENCRYPTED_FOLDER = "SECURED_FILES";
        public string QVD_CSV_EXPORT_FOLDER = "CSV";
        public string QVD_EXCEL_EXPORT_FOLDER = "EXCEL";

        public string PBI_DATASET_NAME = "Converted from Qlik";

        public bool SQL_OPTIONS_TRUNCATE_DEST = false;

        //LICENSING RELATED
        public string BI_CONNECTOR_LICENSE_KEY = "";
        public string BI_CONNECTOR_LICENSE_EXPIRY = "";
        public bool BI_CONNECTOR_IS_PREMIUM = false;

        /*GOOGLE BIG QUERY SPECIFICS*/
        public string GOOGLE_PROJECT_ID = "";
        public string GOOGLE_DATASET_ID = "";
        public string GOOGLE_CREDENTIALS_FILE_PATH = "";

        /* SALESFORCE */
        public string SALESFORCE_CONSUMERKEY = "";
        public string SALESFORCE_CONSUMERSECRET = "";
        public string SALESFORCE_USERNAME = "";
        public string SALESFORCE_PASSWORD = "";
        public string SALESFORCE_INSTANCEURL = "";
        public string SALESFORCE_FOLDERID = "";


        public int PREVIOUS_DISPLAY_TAB_INDEX = 0;

        /// <summary>
        /// Has no initializer, so it is null until something assigns a list; check it before adding
        /// to it.
        /// </summary>
        public List<string> LIST_OF_DRAG_AND_DROPPED_FILES { get; set; }
        /// <summary>
        /// Readable from anywhere but settable only inside this assembly; it starts false.
        /// </summary>
        public bool RELOAD_EXISTING_DATASET { get; internal set; }

        /*EXECUTION STATUS FLAGS*/
        public System.Threading.Tasks.Task CURRENT_EXECUTION_TASK = null;

        /* COMMAND LINE EXECUTION */
        public bool CMD_LINE_EXECUTION = false;

        /* DETECT PBI RELATIONSHIPS */
        public bool DETECT_POWERBI_RELATIONSHIPS { get; internal set; }

        /* MSQL DATATYPE CONVERSION */
        public bool POWERBI_ENFORCE_DATATYPE_CONVERSION = false;
        /// <summary>
        /// Unlike the Power BI flag above it, this one defaults to true. MSSQLServerDestination
        /// copies it when it is built, so later changes do not reach destinations that already
        /// exist.
        /// </summary>
        public bool MSSQL_ENFORCE_DATATYPE_CONVERSION = true;

        public bool LOAD_PBI_DATA_VIA_REST = false;

        /// <summary>
        /// Newtonsoft.Json skips this property when serializing and deserializing, so the screen
        /// object is never written to or read from settings JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public GalsaVo.Core.UI.DatabaseMappingScreen DATABASE_MAPPING_SCREEN { get; internal set; }

        /* CONFIG FILE LOCATION */
        private string configFilePath;

        /* LOAD CONFIG FILE FROM SETTINGS FETCH INFO*/
        public Config(String configFilePath)
        {
            this.configFilePath = configFilePath;
            // Reads the file through SettingsManager and stores the result as
            // Constants.EXTERNAL_CONFIG, replacing any instance already stored there.
            loadConfigIntoConstants(configFilePath);
        }

        /// <summary>
        /// Loads nothing and leaves configFilePath null; every field keeps its inline default.
        /// </summary>
        public Config()
        {
        }

        /// <summary>
        /// Returns the shared instance itself, not a copy, because Config is a class. Changes made
        /// through the result are seen by every reader of Constants.EXTERNAL_CONFIG.
        /// </summary>
        public static Config loadConstantsIntoConfig()
        {
            return Constants.EXTERNAL_CONFIG;
        }

        /// <summary>
        /// Each call replaces the shared reference, so objects obtained earlier from
        /// loadConstantsIntoConfig still point at the old instance.
        /// </summary>
        public static void loadConfigIntoConstants(String configFilePath)
        {
            Constants.EXTERNAL_CONFIG = SettingsManager.loadConfigSettings(configFilePath);
        }    
    }

    /// <summary>
    /// A plain record of the values a Power BI destination needs; its constructor sets all twelve
    /// fields.
    /// </summary>
    class MSPowerBIServiceDestination
    {
        public String connection_string;
        public bool load_via_option;
        public bool auto_create_powerbi_model;
        public bool reload_existing_dataset;
        public String dataset_name;
        public List<SQLTable> qvd_sql_mapping;
        public string current_workspace;
        public string current_workspace_id;
        public string tenant_id;
        public string client_id;
        public string client_secret;
        public bool enforceDataType;

        /// <summary>
        /// The parameter order differs from the field order: tenant_id, client_id and client_secret
        /// come before current_workspace and current_workspace_id. Positional calls must follow
        /// this parameter list.
        /// </summary>
        public MSPowerBIServiceDestination(String connection_string, bool load_via_option, bool auto_create_powerbi_model, bool reload_existing_dataset, String dataset_name, List<SQLTable> qvd_sql_mapping, string tenant_id, string client_id, string client_secret, string current_workspace, string current_workspace_id, bool enforceDataType)
        {
            this.connection_string = connection_string;
            this.load_via_option = load_via_option;
            this.auto_create_powerbi_model = auto_create_powerbi_model;
            this.reload_existing_dataset = reload_existing_dataset;
            this.dataset_name = dataset_name;
            this.qvd_sql_mapping = qvd_sql_mapping;
            this.tenant_id = tenant_id;
            this.client_id = client_id;
            this.client_secret = client_secret;
            this.current_workspace = current_workspace;
            this.current_workspace_id = current_workspace_id;
            this.enforceDataType = enforceDataType;

        }
    }

    class MSSQLServerDestination
    {
        
        public String connection_string;
        public List<SQLTable> qvd_sql_mapping;
        public bool enforceDataType;

        /// <summary>
        /// Leaves enforceDataType false and does not consult the shared settings, unlike the
        /// two-argument constructor.
        /// </summary>
        public MSSQLServerDestination()
        {
        }

        public MSSQLServerDestination(String connection_string, List<SQLTable> qvd_sql_mapping)
        {
          
            this.connection_string = connection_string;
            this.qvd_sql_mapping = qvd_sql_mapping;
            // Copies the shared flag at this moment. Constants.EXTERNAL_CONFIG must refer to a
            // Config here, since a null reference would throw.
            this.enforceDataType = Constants.EXTERNAL_CONFIG.MSSQL_ENFORCE_DATATYPE_CONVERSION;
        }
    }

    class MSExcelDestination
    {
        public String destination_path;
        public bool alternate_row_formatting;
        public bool load_timestamp_addition;
        public bool truncate_destination;

        public MSExcelDestination()
        {
        }

        public MSExcelDestination(String destination_path, bool alternate_row_formatting, bool load_timestamp_addition, bool truncate_destination)
        {
            this.destination_path = destination_path;
            this.alternate_row_formatting = alternate_row_formatting;
            this.load_timestamp_addition = load_timestamp_addition;
            this.truncate_destination = truncate_destination;
        }
    }

    class QVDEncryptionDestination
    {

        public String destination_path;
        public String encryption_key;
        public bool encrypt_mode;

        public QVDEncryptionDestination(String destination_path, String encryption_key, bool encrypt_mode)
        {
            this.destination_path = destination_path;
            this.encryption_key = encryption_key;
            this.encrypt_mode = encrypt_mode;
        }
    }

    class GenericDelimitedFileDestination
    {
        public String destination_path;
        public String delimiter;
        public String file_extension;
        public bool truncate_destination;

        public GenericDelimitedFileDestination() {
        }

        /// <summary>
        /// The truncate parameter sets truncate_destination; validateValues never looks at it.
        /// </summary>
        public GenericDelimitedFileDestination(String destination_path, String delimiter, String file_extension, bool truncate)
        {
            this.destination_path = destination_path;
            this.delimiter = delimiter;
            this.file_extension = file_extension;
            this.truncate_destination = truncate;
        }

      

        /// <summary>
        /// Stops at the first of the three strings that checkIfEmptyString flags, shows one message
        /// that names no field, and returns false. For example, with a filled path and a blank
        /// delimiter, the second test fails and file_extension is never checked.
        /// </summary>
        public bool validateValues() {

            if (LexicalFunctions.checkIfEmptyString(destination_path) || LexicalFunctions.checkIfEmptyString(delimiter) || LexicalFunctions.checkIfEmptyString(file_extension))
            {
                UIGeneral.DisplayInfo("Please enter all the fields before saving the task!");
                return false;
            }
            return true;
        }
    }
}
