/*
 * Persists the application Config as Base64-encoded UTF-8 JSON at CONFIG_FILE_PATH and reads it
 * back, either as a typed Config or one top-level key at a time. The path and the config field are
 * static and are set by whichever constructor ran last, so a SettingsManager must be constructed
 * before the static methods that use CONFIG_FILE_PATH. The SQL mapping string and other objects
 * are written as separate files in the settings directory, without the Base64 layer.
 */
using System;
using System.IO;
using System.Text;
using GalsaVo.Core.DataClasses;
using Newtonsoft.Json;

namespace GalsaVo.Core.Helpers
{
    class SettingsManager
    {
        public static string CONFIG_FILE_PATH;
        public static Config config = null;
        /// <summary>
        /// Every run of this constructor overwrites the file at the default path with a new Config.
        /// </summary>
        public SettingsManager()
        {
            CONFIG_FILE_PATH = Constants.APP_CONFIG_FILE_PATH;
            config = new Config();
            Save(config);
        }

        public SettingsManager(String configFilePath)
        {
            CONFIG_FILE_PATH = configFilePath;
            config = new Config(configFilePath);

        }

        public static bool Save()
        {
            // Writes whatever Config.loadConstantsIntoConfig returns, not the static config field.
            return saveConfigSettings(SettingsManager.CONFIG_FILE_PATH, DataClasses.Config.loadConstantsIntoConfig(), false);
        }

        public static bool Save(Config config)
        {
            return saveConfigSettings(SettingsManager.CONFIG_FILE_PATH, config, false);
        }
        public static bool Save(Config config, bool status)
        {

            return saveConfigSettings(SettingsManager.CONFIG_FILE_PATH, config, status);
        }

        /// <summary>
        /// Overwrites the file, which holds the one value getSQLMappingValuesFromSettingsFile reads back.
        /// </summary>
        public static void saveSQLMappingValuesToSettingsFile(string encryptedString)
        {
            File.WriteAllText(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH,Constants.SQL_MAP_CONFIG_FILE_NAME), encryptedString);
        }

        public static void saveObjectToSettingsFile(string filePath, Object obj)
        {
            File.WriteAllText(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, filePath),
               JsonConvert.SerializeObject(obj));
           
        }

        /// <summary>
        /// Config files hold Base64 of UTF-8 JSON. For example, "{}" is stored as "e30=".
        /// </summary>
        public static string readConfigSettings(String filePath)
        {

            // A missing file or non-Base64 text throws here; the callers below catch the error and
            // log it.
            return Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(filePath)));

        }

        public static Config loadConfigSettings(String filePath)
        {
            return JsonConvert.DeserializeObject<Config>(readConfigSettings(filePath));
        }

        public static void writeConfigSettings(String filePath, string settings)
        {
            try
            {
                // UTF-8 keeps non-ASCII characters, such as an accented folder name.
                File.WriteAllText(filePath, Convert.ToBase64String(Encoding.UTF8.GetBytes(settings)));   
            }
            catch(Exception ex)
            {
                Logger.LogError(ex, false);
                // Logged and rethrown so that saveConfigSettings can catch it and report failure
                // by returning false.
                throw ex;
            }
        }

        /// <summary>
        /// Returns false instead of throwing; showStatus only adds a confirmation message on
        /// success.
        /// </summary>
        public static bool saveConfigSettings(string configFilePath, Config settings, bool showStatus)
        {
            try
            {
                writeConfigSettings(configFilePath, JsonConvert.SerializeObject(settings));
                if (showStatus)
                {
                    Logger.DisplayLogInfo("Save Complete.", "Info");
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Error Saving Config.");
                return false;
            }
            return true;
        }
        public static string getSQLMappingValuesFromSettingsFile()
        {
            // Returns null when the directory or the file is absent; otherwise the text comes back
            // exactly as saved.
            if (Directory.Exists(Constants.SETTINGS_DIRECTORY_PATH) &&
                File.Exists(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.SQL_MAP_CONFIG_FILE_NAME)))
            {
                return File.ReadAllText(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.SQL_MAP_CONFIG_FILE_NAME));
            }
            else return null;
        }

        public static Boolean Update(string key, string val)
        {
            try
            {
                dynamic dynamicSettingObjects = JsonConvert.DeserializeObject(readConfigSettings(CONFIG_FILE_PATH));
                // The key is set at the top level of the JSON as a string. The object then passes
                // through Config, so any key that Config has no member for is lost on save.
                dynamicSettingObjects[key] = val;
                if (!SettingsManager.Save(dynamicSettingObjects.ToObject<Config>()))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                return false;
            }
            return true;
        }

        internal static string GetConfigForKey(string key)
        {
            try
            {
                dynamic dynamicSettingObjects = JsonConvert.DeserializeObject(readConfigSettings(CONFIG_FILE_PATH));
                return dynamicSettingObjects[key];
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                // Any read, decode or parse error yields an empty string.
                return "";
            }
        }

        internal static Config GetConfig()
        {
            try
            {
                // Returns null on any failure, so callers must check the result before using it.
                return JsonConvert.DeserializeObject<Config>(readConfigSettings(CONFIG_FILE_PATH));
                
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                return null;
            }
        }


    }
}
