/*
 * Builds a Power BI push-dataset description from QVD files and then loads their rows into Power
 * BI. The config builders scan QVD files, pair tables that share a field name through
 * getRelationships, turn the result into Database objects with convertFromPBIDBList, and write it
 * as JSON to the settings folder. processQVDTransferAsync reads that JSON back. It then either
 * refreshes an existing dataset found by name, truncating every table before reloading, or creates
 * a new dataset from the schema that createCatalogAndTables builds. On both paths
 * pushQVDDataIntoPBICatalogAsync streams each QVD in batches through PushToPBI. Progress goes to
 * progressBarForm or to the console, as Constants.CMD_LINE_EXECUTION chooses, and several static
 * members such as isDatasetFound carry state between these calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Deployment.Application;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoClosingMessageBox;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.Services;
using BIConnectorUpdater;
using Google.Cloud.BigQuery.V2;
using Newtonsoft.Json;
using Syroot.Windows.IO;

namespace GalsaVo.Core.UI
{
   public partial class HomeScreen : Form, InterfaceBIConnectorUpdatable
   {
      /// <summary>
      /// Writes the Power BI config file for a chosen set of QVD files. Only files that pass
      /// checkValidFileExtension become tables. Relationships are looked for only between files
      /// whose names start with "dim" and files whose names start with "fct", ignoring case.
      /// sourceQvds[0] supplies the database name and the source folder for every table, so an
      /// empty list throws, and all files are expected to sit in that one folder.
      /// </summary>
      private static void updatePbiConfigFileFromSourceQVDList(List<TreeFileSelectedObject> sourceQvds)
      {

         CurrentEnvironment currentEnvironmentSettings = new CurrentEnvironment();
         List<DatabaseDataSetBean> listOfDatabaseBeans = new List<DatabaseDataSetBean>();
         DatabaseDataSetBean databaseSetBean = new DatabaseDataSetBean();
         databaseSetBean.name = sourceQvds[0].qvdParentFolder;

         TableDataSetBean tableSetBean = null;
         List<string> dimensions = new List<string>();
         List<string> facts = new List<string>();


         List<string> qvdList = new List<string>();
         List<TableDataSetBean> tableSetBeanList = new List<TableDataSetBean>();

         List<Relationship> relationships = new List<Relationship>();
         Relationship relationship = new Relationship();
         Console.WriteLine("Reading files...\n");

         string filePath = string.Empty;
         foreach (var singleFile in sourceQvds)
         {
            filePath = singleFile.qvdFileName;
            if (checkValidFileExtension(filePath))
            {
               Console.WriteLine(filePath);
               tableSetBean = new TableDataSetBean();
               // The file name; convertFromPBIDBList cuts the table name from it at its first dot.
               // For example, "dimCustomer.v2.qvd" gives "dimCustomer".
               tableSetBean.name = Path.GetFileName(filePath);
               tableSetBeanList.Add(tableSetBean);
               qvdList.Add(filePath);
               // A valid file whose name matches neither prefix still becomes a table but takes no
               // part in relationship discovery.
               if (Path.GetFileName(filePath).ToLower().StartsWith("dim"))
               {
                  dimensions.Add(filePath);
               }
               else if (Path.GetFileName(filePath).ToLower().StartsWith("fct"))
               {
                  facts.Add(filePath);
               }
            }
         }

         Dictionary<string, string> relations = new Dictionary<string, string>();
         // Each key is "factName|dimName", built from file names cut at their first dot, and each
         // value is the field name the two tables share.
         relations = getRelationships(dimensions, facts);
         Console.WriteLine("\n\t" + relations.Count.ToString() + " relationship(s) found.");

         PushToPBI.waitForClearRequest();

         Console.WriteLine("Creating configuration file");
         foreach (var relation in relations)
         {
            relationship = new Relationship();
            // For example, key "fctSales|dimCustomer" with value "CustomerID" gives fromTable
            // fctSales, toTable dimCustomer, CustomerID as both columns, and the name
            // "CustomerID_rel".
            relationship.fromTable = relation.Key.Split('|')[0];
            relationship.fromColumn = relation.Value;
            relationship.toTable = relation.Key.Split('|')[1];
            relationship.toColumn = relation.Value;
            relationship.name = relation.Value + "_rel";
            relationship.crossFilteringBehavior = "Automatic";
            relationships.Add(relationship);
         }
         databaseSetBean.name = sourceQvds[0].qvdParentFolder;
         databaseSetBean.tables = tableSetBeanList;
         databaseSetBean.relationships = relationships;

         listOfDatabaseBeans.Add(databaseSetBean);
         // The first item's parent folder becomes the folder that every table source path is
         // rebuilt from.
         currentEnvironmentSettings.databaseList = convertFromPBIDBList(listOfDatabaseBeans, sourceQvds[0].qvdParentFolder);
         // Any existing config file at this path is overwritten with the new JSON.
         File.WriteAllText(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.PBI_CONFIG_FILE_NAME), JsonConvert.SerializeObject(currentEnvironmentSettings));
         Console.WriteLine("Please verify the config file created before proceeding. ");
         Console.WriteLine("Please any key to proceed. ");
      }

      /// <summary>
      /// Does the same as updatePbiConfigFileFromSourceQVDList, but takes every top-level file in
      /// qvdFolder and needs no key press. Relationships are searched among all valid files on both
      /// sides, not only dim and fct files. The dimensions and facts lists are filled but never
      /// read.
      /// </summary>
      private static void updatePbiConfigFileWithOutPressKey(string qvdFolder)
      {

         CurrentEnvironment currentEnvironmentSettings = new CurrentEnvironment();
         List<DatabaseDataSetBean> listOfDatabaseBeans = new List<DatabaseDataSetBean>();
         DatabaseDataSetBean databaseSetBean = new DatabaseDataSetBean();
         databaseSetBean.name = Path.GetDirectoryName(qvdFolder);

         TableDataSetBean tableSetBean = null;
         List<string> dimensions = new List<string>();
         List<string> facts = new List<string>();


         List<string> qvdList = new List<string>();
         List<TableDataSetBean> tableSetBeanList = new List<TableDataSetBean>();

         List<Relationship> relationships = new List<Relationship>();
         Relationship relationship = new Relationship();
         Console.WriteLine("Reading files...\n");
         foreach (var singleFile in Directory.GetFiles(qvdFolder))
         {
            if (checkValidFileExtension(singleFile))
            {
               Console.WriteLine(singleFile);
               tableSetBean = new TableDataSetBean();
               tableSetBean.name = Path.GetFileName(singleFile);
               tableSetBeanList.Add(tableSetBean);
               qvdList.Add(singleFile);
               if (Path.GetFileName(singleFile).ToLower().StartsWith("dim"))
               {
                  dimensions.Add(singleFile);
               }
               else if (Path.GetFileName(singleFile).ToLower().StartsWith("fct"))
               {
                  facts.Add(singleFile);
               }
            }
         }

         Dictionary<string, string> relations = new Dictionary<string, string>();
         // The same list is passed as both sides, so each file is compared with every other file.
         // getRelationships skips a file paired with itself and keeps only one direction of each
         // pair.
         relations = getRelationships(qvdList, qvdList);
         Console.WriteLine("\n\t" + relations.Count.ToString() + " relationship(s) found.");

         PushToPBI.waitForClearRequest();

         Console.WriteLine("Creating configuration file");
         foreach (var relation in relations)
         {
            relationship = new Relationship();
            relationship.fromTable = relation.Key.Split('|')[0];
            relationship.fromColumn = relation.Value;
            relationship.toTable = relation.Key.Split('|')[1];
            relationship.toColumn = relation.Value;
            relationship.name = relation.Value + "_rel";
            relationship.crossFilteringBehavior = "Automatic";
            relationships.Add(relationship);
         }
         // The final database name is the folder path itself, which replaces the parent-directory
         // value set at the start.
         databaseSetBean.name = qvdFolder;
         databaseSetBean.tables = tableSetBeanList;
         databaseSetBean.relationships = relationships;

         listOfDatabaseBeans.Add(databaseSetBean);
         currentEnvironmentSettings.databaseList = convertFromPBIDBList(listOfDatabaseBeans, qvdFolder);
         File.WriteAllText(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.PBI_CONFIG_FILE_NAME), JsonConvert.SerializeObject(currentEnvironmentSettings));
      }

      /// <summary>
      /// Maps each DatabaseDataSetBean to a Database whose tables have autojoin and rebuild set
      /// true. Only the last database built in the loop is added to the returned one-item list, so
      /// an empty dbList returns a list holding a single null.
      /// </summary>
      private static List<Database> convertFromPBIDBList(List<DatabaseDataSetBean> dbList, string qvdFolder)
      {
         
         var allWorkSpaceDB = new List<Database>();
         Database database = null;
         Table table = null;
        
        foreach (var databaseDataSetBean in dbList)
         {
            
            database = new Database();
            database.name = databaseDataSetBean.name;
            database.tables = new List<Table>();
            foreach (TableDataSetBean tableDataSet in databaseDataSetBean.tables)
            {
               table = new Table();
               // The source path is rebuilt as folder + file name. The table name is the file
               // name cut at its first dot.
               table.source = Path.Combine(qvdFolder, tableDataSet.name);
               table.destination = tableDataSet.name.Split('.')[0];
               table.measures = tableDataSet.measures;
               table.autojoin = true;
               table.rebuild = true;
               database.tables.Add(table);
            }
            database.relationships = new List<Relationship>();
            // The bean's relationships list is assigned by reference, so the Database and the bean
            // share one list object.
            database.relationships = databaseDataSetBean.relationships;
         }

         allWorkSpaceDB.Add(database);
         return allWorkSpaceDB;
      }

      
      /// <summary>
      /// Unlike convertFromPBIDBList, this treats each table name as a full path and uses it
      /// unchanged as the source. The table name is that path's file name cut at its first dot, so
      /// "C:\q\fctSales.qvd" gives "fctSales". Like convertFromPBIDBList, it returns only the last
      /// database.
      /// </summary>
      private static List<Database> convertFromPBIDBListV2(List<DatabaseDataSetBean> dbList, string qvdFolder)
      {
         var currentWorkspaceDB = new List<Database>();
         Database database = null;
         Table table = null;
         foreach (var databaseDataSetBean in dbList)
         {
            database = new Database();
            database.tables = new List<Table>();
            foreach (TableDataSetBean tableDataSet in databaseDataSetBean.tables)
            {
               table = new Table();
               table.source = tableDataSet.name;
               table.measures = tableDataSet.measures;
               table.destination = Path.GetFileName(tableDataSet.name).Split('.')[0];
               table.autojoin = true;
               table.rebuild = true;
               database.tables.Add(table);
            }
            database.name = databaseDataSetBean.name;
            database.relationships = new List<Relationship>();
            database.relationships = databaseDataSetBean.relationships;
            
         }

         currentWorkspaceDB.Add(database);
         return currentWorkspaceDB;
      }

      /// <summary>
      /// Retrieves the relationships.
      /// </summary>
      /// <returns>The relationships.</returns>
      /// <param name="dims">Dims.</param>
      /// <param name="facts">Facts.</param>
      private static Dictionary<string, string> getRelationships(List<string> dims, List<string> facts)
      {
         // Fills the map by comparing the field names of each fact QVD with those of each dim QVD.
         // A pair already stored in either order is skipped, so each unordered pair of tables
         // keeps at most one relationship, on the first shared field found. The loop over the
         // fact's fields repeats the same comparison once per field, which leaves the result
         // unchanged.
         Dictionary<string, string> relationShips = new Dictionary<string, string>();
         QVDMetaData fact = null;
         QVDMetaData dim = null;


         //each fact
         List<string> factFields = null;
         List<string> dimFields = null;
         foreach (var factFile in facts)
         {
            if (checkValidFileExtension(factFile))
            {
               fact = new QVDMetaData(factFile);
            }

            // each Fact Fields
            foreach (var factField in fact.QvdFields)
            {

               // each Dim
               foreach (var dimFile in dims)
               {
                  string factFileName = Path.GetFileName(factFile).Split('.')[0];
                  string dimFileName = Path.GetFileName(dimFile).Split('.')[0];
                  // Names are compared without regard to case, so "FctSales.qvd" and
                  // "fctsales.qvd" count as the same table and are never paired.
                  if (factFileName.ToLower().Equals(dimFileName.ToLower()))
                  {
                     continue;
                  }

                  factFields = new List<string>();
                  dimFields = new List<string>();
                  if (checkValidFileExtension(factFile))
                  {
                     dim = new QVDMetaData(dimFile);
                  }


                  foreach (QvdField field in fact.QvdFields)
                  {
                     factFields.Add(field.FieldName);
                  }
                  foreach (QvdField field in dim.QvdFields)
                  {
                     dimFields.Add(field.FieldName);
                  }
                  //find intersection with matching key
                  var commonKeys = factFields.Intersect(dimFields);



                  // If fctSales and dimCustomer share CustomerID and Region, only CustomerID, the
                  // first in the fact's order, is stored, and the ContainsKey checks reject
                  // Region.
                  foreach (var ck in commonKeys)
                  {
                     // if key already exists continue
                     if (!relationShips.ContainsKey(factFileName + "|" + dimFileName)
                     && !relationShips.ContainsKey(dimFileName + "|" + factFileName))
                        relationShips.Add(factFileName + "|" + dimFileName, ck);

                  }
               }
            }

         }

         return relationShips;

      }




      /// <summary>
      /// Creates the configuration file.
      /// </summary>
      /// <param name="path">Path.</param>
      private static void createConfigurationFile(string path)
      {
         // Creates the default app config and an empty Power BI config in path, each only when
         // that file is missing, so existing settings are never overwritten here.
         Config configSettings = new Config(Constants.APP_CONFIG_FILE_NAME);
         string parentPath = Path.GetDirectoryName(path);

         string configFile = Path.Combine(path, Constants.APP_CONFIG_FILE_NAME);
         if (!File.Exists(Path.Combine(path, Constants.APP_CONFIG_FILE_NAME)))
         {
            File.WriteAllText(configFile, JsonConvert.SerializeObject(configSettings));
         }

         DatabaseDataSetBean pbiDatasetBean = new DatabaseDataSetBean();
         string pbiConfigFile = Path.Combine(path, Constants.PBI_CONFIG_FILE_NAME);
         if (!File.Exists(Path.Combine(path, Constants.PBI_CONFIG_FILE_NAME)))
         {
            File.WriteAllText(pbiConfigFile, JsonConvert.SerializeObject(pbiDatasetBean));
         }

      }

      /// <summary>
      /// Clears and reloads an existing dataset. A null or empty token returns false before
      /// anything changes. Only the first database in the saved config is used: each of its tables
      /// is truncated by destination name, then all are reloaded into datasetID. Any exception is
      /// logged and gives false.
      /// </summary>
      private static async Task<bool> refreshPowerBIDataSetAsync(string datasetID, string workspaceId)
      {
         try
         {


            var token = await PushToPBI.getTokenAsync();

            if (!string.IsNullOrEmpty(token))
            {
               if (!Constants.CMD_LINE_EXECUTION)
               {
                  progressBarForm.addProgressText("\n\nPurging old model data..");
               }
               else
               {
                  Console.WriteLine("\n\nPurging old data..");
               }
               // The table list comes from the config file on disk, so it must already match the
               // dataset's tables, or the truncate calls target names the dataset lacks.
               CurrentEnvironment env = readJsonConfigFile(Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.PBI_CONFIG_FILE_NAME));
               List<Database> listOfDatabases = env.databaseList;
               Database basedb = listOfDatabases[0];

               foreach (var table in basedb.tables)
               {
                  if (!Constants.CMD_LINE_EXECUTION)
                  {
                     progressBarForm.addProgressText("\n\n Truncating " + table.destination);
                  }
                  else
                  {
                     Console.WriteLine("\n\n Truncating {0}", table.destination);
                  }

                  string truncateResponse = string.Empty;
                  // A failed truncate call ends the refresh as failed, so no rows are added onto
                  // the old ones.
                  if (LanguageUtils.IgnoreErrors<string>(() => truncateResponse = PushToPBI.truncateTable(workspaceId, datasetID, table.destination, token), null) == null) return false;

                  if (!Constants.CMD_LINE_EXECUTION)
                  {
                     progressBarForm.addProgressText("\n Truncate Completed.");
                  }
                  else
                  {
                     Console.WriteLine("\n\n Truncate Completed.");
                  }
               }

               // The dataset id is set here, replacing whatever the config held, so that the
               // uploads in pushQVDDataIntoPBICatalogAsync go to the dataset just truncated.
               basedb.datasetID = datasetID;

               if (!Constants.CMD_LINE_EXECUTION)
               {
                  progressBarForm.addProgressText("\n\nReloading new data..");
               }
               else
               {
                  Console.WriteLine("\n\nReloading new data..");
               }
               return await pushQVDDataIntoPBICatalogAsync(basedb, workspaceId);
            }


            return false;
         }
         catch (Exception ex)
         {
            if (!Constants.CMD_LINE_EXECUTION) progressBarForm.addProgressText("\n There was an error during refresh." + ex.Message);
            Logger.LogError(ex);
            return false;
         }

      }



      /// <summary>
      /// Reads the whole file into one array sized from the file length, which is cast to Int32, so
      /// only files whose length fits in an int can be read.
      /// </summary>
      internal static byte[] ReadFile(string fileName)
      {
         FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read);
         Int32 fileSize = (Int32)f.Length;
         Byte[] buffer = new Byte[fileSize];
         fileSize = f.Read(buffer, 0, fileSize);
         f.Close();
         return buffer;
      }

      /// <summary>
      /// Does not contact the server. It prints messages, stores the URI in the static
      /// _qlikSenseServerUri and waits for a key press. ExtractTicketFromCookies reads that URI, so
      /// this must run first.
      /// </summary>
      private static void connectQlikSense()
      {
         Console.WriteLine("Connecting to QlikSense at https://qliksense.example/central");
         Console.WriteLine("Authenticating with userid (jdoe)..");
         var serverUri = new Uri("https://qliksense.example/central/");
         _qlikSenseServerUri = serverUri;

         Console.ReadKey();

      }

      /// <summary>
      /// Sends one GET to _qlikSenseServerUri with the current Windows credentials and collects the
      /// response cookies in cookieJar. It then returns the cookie named "X-Qlik-Session-Live", and
      /// First throws InvalidOperationException if that cookie was not set.
      /// </summary>
      private static Cookie ExtractTicketFromCookies()
      {
         //Fetch Session Cookies

         var cookieJar = new CookieContainer();

         var qlikHttpsClientHandler = new HttpClientHandler
         {
            UseDefaultCredentials = true,
            CookieContainer = cookieJar
         };

         var qlikHttpsClient = new HttpClient(qlikHttpsClientHandler);
         qlikHttpsClient.DefaultRequestHeaders.Add("X-Qlik-xrfkey", "ABCDEFG123456789");
         qlikHttpsClient.DefaultRequestHeaders.Add("User-Agent", "Windows");
         // The call blocks on Wait until the response arrives. The cookies stay readable after
         // disposal because cookieJar is held in a local variable.
         var responseTask = qlikHttpsClient.GetAsync(_qlikSenseServerUri);
         responseTask.Wait();
         qlikHttpsClient.Dispose();

         var cookies = cookieJar.GetCookies(_qlikSenseServerUri).Cast<Cookie>();

         return cookies.First(x => x.Name == "X-Qlik-Session-Live");
      }






      /// <summary>
      /// Moves QVD data into Power BI, using the config at filePath. With RELOAD_EXISTING_DATASET
      /// set, it looks in the current workspace for a dataset named PBI_DATASET_NAME and refreshes
      /// it. Otherwise it creates a new dataset and loads it, returning after the first database
      /// either way.
      /// </summary>
      private static async Task<bool> processQVDTransferAsync(string filePath, string currentWorkspaceId)
      {


         CurrentEnvironment env = readJsonConfigFile(filePath);
         List<Database> listOfDatabases = env.databaseList;
         foreach (var db in listOfDatabases)
         {


            if (Constants.EXTERNAL_CONFIG.RELOAD_EXISTING_DATASET)
            {
               // Reset for each database, so only a match in this database's pass counts.
               isDatasetFound = false;
               foreach (var ds in Constants.CURRENT_POWERBI_USER_INFO.listOfWorkspaces[Constants.CURRENT_POWERBI_WORKSPACE_INDEX].listOfDataSets)
               {
                  if (ds.name == Constants.EXTERNAL_CONFIG.PBI_DATASET_NAME)
                  {
                     isDatasetFound = true;
                     // Only the first dataset with a matching name is used. A failed refresh ends
                     // the transfer as failed.
                     if (await refreshPowerBIDataSetAsync(ds.id, currentWorkspaceId))
                     {
                        break;

                     }
                     if (!Constants.CMD_LINE_EXECUTION) progressBarForm.addProgressText("Could not refresh existing dataset.");
                     return false;
                  }
               }

            }
            else
            {
               if (!Constants.CMD_LINE_EXECUTION)
               {
                  progressBarForm.UpdateProgressBarLabel(1, "Creating " + db.name);
               }
               else
               {
                  Console.WriteLine("Creating {0}", db.name);
               }

               // The schema JSON comes from createCatalogAndTables. A null id means creation
               // failed, and the load is abandoned.
               db.datasetID = await PushToPBI.connectAndCreateAsync(createCatalogAndTables(db), currentWorkspaceId);
               if (db.datasetID != null)
               {
                  if (!Constants.CMD_LINE_EXECUTION)
                  {
                     progressBarForm.UpdateProgressStatus("Dataset Created : " + db.name);
                     progressBarForm.UpdateProgressStatus("Dataset ID : " + db.datasetID);
                  }
                  else
                  {
                     Console.WriteLine("Dataset Created : " + db.name);
                     Console.WriteLine("Dataset ID : " + db.datasetID);
                  }
                  return await pushQVDDataIntoPBICatalogAsync(db, currentWorkspaceId);

               }
               else
               {
                  if (!Constants.CMD_LINE_EXECUTION) progressBarForm.UpdateProgressStatus("Failed to create the dataset - " + db.name + ". Aborting Load.");
                  return false;
               }

            }

            // If no dataset matched the name, the reload setting is switched off in the shared
            // Constants and the method calls itself once to create a new dataset. That switch
            // stays in effect for any later call in the same process.
            if (!isDatasetFound)
            {
               Constants.EXTERNAL_CONFIG.RELOAD_EXISTING_DATASET = false;
               isDatasetFound = true;
               return await processQVDTransferAsync(filePath, currentWorkspaceId);
            }



         }
         return true;

      }

      #region Utility methods

      /// <summary>
      /// Builds the schema JSON for a new dataset. Each mapping becomes a table named after its
      /// destination, with one column per QVD field, typed by the name of the type that
      /// GetSQLColumnDataTypeForQVDField returns. A table with no measures gets one measure with
      /// expression TODAY(), and measureCount numbers these 0, 1, 2 across the tables of one call.
      /// </summary>
      private static string createCatalogAndTables(Database db)
      {
         Console.WriteLine("Creating the database and tables structure in PowerBI..");
         int measureCount = 0;
         string[] jsonFields = { };
         DatabaseDataSetBean dataSetCatalog = new DatabaseDataSetBean();

         dataSetCatalog.name = db.name;
         dataSetCatalog.tables = new List<TableDataSetBean>();
         dataSetCatalog.relationships = new List<Relationship>();
         dataSetCatalog.relationships = db.relationships;
         //Each table mapping
         foreach (Table mapping in db.tables)
         {
            TableDataSetBean tableBean = new TableDataSetBean();
            tableBean.name = mapping.destination;
            tableBean.columns = new List<PowerBIColumn>();
            // The source QVD is read for its header, so every mapping source must exist on disk at
            // this point.
            QVDMetaData qvdTableHeader = new QVDMetaData(mapping.source);
            tableBean.measures = new List<Measure>();
            // The mapping's measures list is shared by reference, not copied.
            tableBean.measures = mapping.measures;
            //each Qvd mapping
            foreach (QvdField field in qvdTableHeader.QvdFields)
            {
               PowerBIColumn pbiColumn = new PowerBIColumn();
               pbiColumn.name = field.FieldName;
               pbiColumn.dataType = qvdTableHeader.GetSQLColumnDataTypeForQVDField(field).Name;
               tableBean.columns.Add(pbiColumn);
            }

            if (tableBean.measures == null)
            {
               tableBean.measures = new List<Measure>();
               tableBean.measures.Add(new Measure
               {
                  name = "TestDateMeasure_" + measureCount++,
                  expression = "TODAY()"

               });
            }



            dataSetCatalog.tables.Add(tableBean);
         }


         return JsonConvert.SerializeObject(dataSetCatalog);

      }

      /// <summary>
      /// Deserializes the whole file into a CurrentEnvironment. The using block closes the reader
      /// even when deserialization throws.
      /// </summary>
      private static CurrentEnvironment readJsonConfigFile(string filePath)
      {
         CurrentEnvironment definition;
         using (StreamReader r = new StreamReader(filePath))
         {
            string json = r.ReadToEnd();
            definition = JsonConvert.DeserializeObject<CurrentEnvironment>(json);

         }

         return definition;
      }

      /// <summary>
      /// Streams each table's QVD rows into the dataset. Rows are collected into batches of up to
      /// LIM_POWERBI_ROW_DATA_PUSH_SIZE, and each batch is uploaded with a fresh token. A failed
      /// upload or any exception returns false at once, and batches already sent stay in the
      /// dataset.
      /// </summary>
      private static async Task<bool> pushQVDDataIntoPBICatalogAsync(Database db, string workspaceId)
      {
         {

            try
            {
               float filesLoaded = 0;
               float totalFiles = 0;
               float progressPerc = 0;
               // Sets the shared PushToPBI.databaseName before any upload, so that uploads refer
               // to this database.
               PushToPBI.databaseName = db.name;
               string token = await PushToPBI.getTokenAsync();
               totalFiles = db.tables.Count;
               foreach (var table in db.tables)
               {

                  filesLoaded++;
                  Console.WriteLine("Loading {0} into {1}", table.source, table.destination);
                  QVDReader qvdReader = new QVDReader();


                  qvdReader.RetrieveQvdData(table.source);
                  QVDMetaData qvdTableHeader = new QVDMetaData(table.source);
                  String[] record = null;

                  double recordCount = 0;
                  double progress = 0;
                  int i = 0;
                  int l = 0;

                  List<string[]> qvdValues = new List<string[]>();
                  if (!Constants.CMD_LINE_EXECUTION) progressBarForm.UpdateCurrentFileTotalRowCount((int)qvdReader.getNoOfRecords());
                  while (qvdReader.hasRecord())
                  {
                     record = qvdReader.getRecord();
                     l = record.Length;
                     i = 0;
                     for (i = 0; i < l; i++)
                     {

                        // Strips NUL characters from every value before it is queued for upload.
                        record[i] = record[i].Replace("\0", string.Empty);
                     }
                     qvdValues.Add(record);
                     // With a limit of 10000 and 25000 rows, two full batches of 10000 are sent
                     // here. The remaining 5000 rows go in the final upload after the loop.
                     if (qvdValues.Count >= Constants.EXTERNAL_CONFIG.LIM_POWERBI_ROW_DATA_PUSH_SIZE)
                     {
                        recordCount += qvdValues.Count;
                        // Progress is the share of the header's record count loaded so far. For
                        // example, 10000 of 25000 gives 40.
                        progress = Math.Round((recordCount / qvdTableHeader.QvdNoOfRecords) * 100, 2);
                        if (!PushToPBI.uploadData(workspaceId, table, qvdValues, await PushToPBI.getTokenAsync(), db.datasetID)) return false;
                        if (!Constants.CMD_LINE_EXECUTION)
                        {
                           progressBarForm.UpdateProgressBar(2, (float)progress);
                           progressBarForm.UpdateProgressBarLabel(2, progress >= 100 ? "Completed." : progress.ToString());
                           progressBarForm.UpdateCurrentLoadedRowCount((int)recordCount);
                        }
                        else
                        {
                           Console.WriteLine((float)progress);
                           Console.WriteLine(progress >= 100 ? "Completed." : progress.ToString());

                        }

                        // The list is cleared only after uploadData returns true, so a failed
                        // batch is never dropped silently and is never sent twice.
                        qvdValues.Clear();
                     }
                  }

                  // Sends the rows left over from the last partial batch. A table whose row count
                  // is an exact multiple of the limit has none left.
                  if (qvdValues.Count > 0)
                  {

                     if (!PushToPBI.uploadData(workspaceId, table, qvdValues, await PushToPBI.getTokenAsync(), db.datasetID)) return false;
                     recordCount += qvdValues.Count;
                     progress = Math.Round((recordCount / qvdTableHeader.QvdNoOfRecords) * 100, 2);
                     Console.WriteLine("Processed {0} records : ", recordCount);
                     if (!Constants.CMD_LINE_EXECUTION)
                     {
                        progressBarForm.UpdateProgressStatus("\n [" + table + "] - Processed " + recordCount.ToString() + " record(s).");
                        progressBarForm.UpdateProgressBar(2, (float)progress);
                        progressBarForm.UpdateProgressBarLabel(2, progress >= 100 ? "Completed." : progress.ToString());
                        progressBarForm.UpdateCurrentLoadedRowCount((int)recordCount);
                     }
                     else
                     {
                        Console.WriteLine("\n [" + table.destination + "] - Processed " + recordCount.ToString() + " record(s).");
                        Console.WriteLine((float)progress);
                        Console.WriteLine(progress >= 100 ? "Completed." : progress.ToString());

                     }


                     qvdValues.Clear();
                  }
                  // Overall progress counts finished tables. After 2 of 3 tables it is
                  // Math.Round(66.666…, 2) = 66.67.
                  progressPerc = (float)Math.Round((filesLoaded / totalFiles) * 100, 2);
                  if (!Constants.CMD_LINE_EXECUTION)
                  {
                     progressBarForm.UpdateProgressBar(1, progressPerc);

                     progressBarForm.UpdateProgressBarLabel(1, progressPerc >= 100 ? "Completed." : progressPerc + " %");

                  }
                  else
                  {
                     Console.WriteLine(progressPerc);

                     Console.WriteLine(progressPerc >= 100 ? "Completed." : progressPerc + " %");

                  }

                  // The reader is reset before the next table. A new QVDReader is also created for
                  // each table.
                  qvdReader.resetQVDReader();

                  if (!Constants.CMD_LINE_EXECUTION) progressBarForm.setOverallCompletionStatus(filesLoaded);


                  record = null;
               }
            }
            catch (Exception ex)
            {
               Logger.LogError(ex);
               return false;
            }

            return true;
         }
      }

      /// <summary>
      /// Reads every record of one QVD into memory. Unlike the upload path, it does not strip NUL
      /// characters. As a side effect, it stores the file's header in the static qvdHeaderInfo.
      /// </summary>
      public static List<string[]> readFromQVD(string qvd_name)
      {
         //Read
         QVDReader qvdReader = new QVDReader();

         qvdReader.RetrieveQvdData(qvd_name);
         String[] record = null;

         List<string[]> qvdRecords = new List<string[]>();

         while (qvdReader.hasRecord())
         {
            record = qvdReader.getRecord();
            qvdRecords.Add(record);
         }
         Console.WriteLine("Processed {0} records : ", qvdRecords.Count());
         // The header is taken after all records are read and before the reader is reset.
         qvdHeaderInfo = qvdReader.getHeaderInfo();
         qvdReader.resetQVDReader();
         return qvdRecords;
      }

      /// <summary>
      /// Writes each field's name, type, number format and both tag strings to the console. A null
      /// NumberFormat prints as an empty value because of the null-conditional call.
      /// </summary>
      private static void printHeaderValues(QVDMetaData qvdHeaderInfo)
      {
         foreach (var field in qvdHeaderInfo.QvdFields)
         {
            Console.WriteLine("Field :" + field.FieldName);
            Console.WriteLine("Type :" + field.fieldAttrType.ToString());
            Console.WriteLine("NumberFormat :" + field.NumberFormat?.ToString());
            Console.WriteLine("Tags :" + field.Tags.String);
            Console.WriteLine("Tags :" + field.Tags.String1);
         }
      }
      #endregion

      /// <summary>
      /// Copies the three BigQuery settings from the text boxes into Constants.EXTERNAL_CONFIG in
      /// memory only. If any box is empty it shows a message and returns false; values made only of
      /// spaces pass the check. settingsFile is computed, but nothing is written to disk here.
      /// </summary>
      private bool updateGoogleSettings()
      {
         string settingsFile = Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, Constants.APP_CONFIG_FILE_NAME);
         //BigQuery configuration data from UI
         if (textBox_googleBigQuery__dataset_id.Text == "" || textBox_googleBigQuery__file_path.Text == ""
             || textBox_googleBigQuery_project_id.Text == "")
         {
            Logger.DisplayLogInfo("Fields cannot be empty.");
            return false;
         }
         else
         {
            Constants.EXTERNAL_CONFIG.GOOGLE_PROJECT_ID = textBox_googleBigQuery_project_id.Text;
            Constants.EXTERNAL_CONFIG.GOOGLE_DATASET_ID = textBox_googleBigQuery__dataset_id.Text;
            Constants.EXTERNAL_CONFIG.GOOGLE_CREDENTIALS_FILE_PATH = textBox_googleBigQuery__file_path.Text;
            return true;
         }
      }
   }
}
