/*
 * Talks to the Power BI REST API: it gets and caches an access token, creates push datasets,
 * pushes rows into their tables, deletes table rows, and exports a workspace's reports to .pbix
 * files on disk. getTokenAsync keeps the token in Constants.TOKEN and its expiry in
 * tokenExpiresOn, and renews it through GetAuthenticationAccessTokenAsync. connectAndCreateAsync
 * and downloadPowerBIDataSetAsync fetch their own token, while the other senders take one as an
 * argument. Rows arrive as lists of string arrays whose cells line up by position with the fields
 * that QVDMetaData reads from a table's source. getJsonFromList turns those rows into a JSON body,
 * converting date and integer cells on the way, and AddRows posts that body. Endpoint URLs come
 * from format strings in Constants, filled with the API root, the workspace, the dataset and the
 * table.
 */
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using GalsaVo.Core;
using GalsaVo.Core.DataClasses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Net;
using Microsoft.Rest;
using System.Linq;
using System.Text.RegularExpressions;
using GalsaVo.Core.Helpers;
using RestSharp;
using Logger = GalsaVo.Core.Helpers.Logger;

namespace GalsaVo.Core.Services
{

    /// <summary>
    /// Its fields and methods are all static, so the cached token and its expiry are shared by
    /// every caller in the process.
    /// </summary>
    class PushToPBI
    {

        public static string databaseName; // For Creating dataSets

        /// <summary>
        /// Starts at DateTime.MinValue, so the first getTokenAsync check finds it passed and
        /// fetches a token even when Constants.TOKEN already holds one.
        /// </summary>
        private static DateTime tokenExpiresOn; // UTC time at which Constants.TOKEN runs out

        /*
         * Provide previously loaded dataset to PowerBI
         * as json string.
         */
        public static async Task<string> connectAndCreateAsync(string jsonDataSet, string groupID)
        {
            // Any failure, whether in fetching the token or in creating the dataset, is logged and
            // becomes a null result, so callers check for null rather than catch.
            try
            {
                Console.WriteLine("Loading to Power BI");


                var token = await getTokenAsync();

                // The dataset endpoint is filled from the API root and the workspace id. The
                // result is the id the service gives the new dataset, or null when CreateDataset
                // fails.
                return CreateDataset(string.Format(Constants.API_POWERBI_POST_DATASETS, Constants.API_POWERBI_ROOT, groupID), token, jsonDataSet);
            }
            catch (Exception e)
            {
                Logger.LogError(e);
                return null;
            }
        }

        public static async Task<string> getTokenAsync()
        {
            // The token is cached process-wide in Constants.TOKEN and fetched again once it is
            // null or empty or has run out.
            if (String.IsNullOrEmpty(Constants.TOKEN) || DateTime.UtcNow >= tokenExpiresOn)
            {
                // GetAuthenticationAccessTokenAsync also writes Constants.TOKEN itself, so this
                // assignment stores the same value again.
                Constants.TOKEN = await GetAuthenticationAccessTokenAsync();
            }
            return Constants.TOKEN;
        }

        /// <summary>
        /// Writes the new token and its expiry into the shared fields and returns Constants.TOKEN.
        /// When a step fails, the error is logged and whatever Constants.TOKEN held before is
        /// returned, which can be an expired token or null.
        /// </summary>
        public static async Task<string> GetAuthenticationAccessTokenAsync()
        {
            TokenObject tokenObj;
            try
            {
                // Chooses between signing a user in through the MSAL interactive flow and the
                // client-credentials grant, in which the app signs in with its own secret.
                if (Constants.EXTERNAL_CONFIG.AZURE_CRED_LOGIN)
                {
                    // The .default scope asks for the permissions already granted to the app for
                    // the Power BI service.
                    string[] scopes = new string[] { "https://analysis.windows.net/powerbi/api/.default" };

                    var app = PublicClientApplicationBuilder.Create(Constants.EXTERNAL_CONFIG.AZURE_APP_ID).Build();

                    var accounts = await app.GetAccountsAsync();

                    try
                    {
                        // Shows a sign-in prompt each time this path runs. Because getTokenAsync
                        // caches the token until it runs out, the prompt comes back only after
                        // expiry.
                        var result = await app.AcquireTokenInteractive(scopes)
                          .ExecuteAsync();

                        Constants.TOKEN = result.AccessToken;
                        // ExpiresOn is a DateTimeOffset. Converting it to UTC keeps it comparable
                        // with DateTime.UtcNow in getTokenAsync.
                        tokenExpiresOn = result.ExpiresOn.UtcDateTime;
                    }
                    catch (MsalUiRequiredException e)
                    {
                        // A failed interactive sign-in leaves Constants.TOKEN and tokenExpiresOn
                        // as they were.
                        Logger.LogError(e);
                    }

                }
                else
                {
                    string url = string.Format(Constants.EXTERNAL_CONFIG.AZURE_TOKEN_URL, Constants.EXTERNAL_CONFIG.TENANT_ID);
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // These are the form fields of the OAuth 2.0 client-credentials grant, sent
                    // URL-encoded. The token is requested for the API named by
                    // Constants.RESOURCE_URI.
                    dict.Add("grant_type", "client_credentials");
                    dict.Add("client_id", Constants.EXTERNAL_CONFIG.AZURE_APP_ID);
                    dict.Add("client_secret", Constants.EXTERNAL_CONFIG.AZURE_APP_SECRET);
                    dict.Add("resource", Constants.RESOURCE_URI);

                    HttpClient client = new HttpClient();
                    HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, url)
                    {
                        Content = new FormUrlEncodedContent(dict)
                    };
                    HttpResponseMessage res = await client.SendAsync(req);

                    string result = res.Content.ReadAsStringAsync().Result;
                    // The body is parsed whatever the status code. A reply that has no
                    // access_token field leaves the token null.
                    tokenObj = JsonConvert.DeserializeObject<TokenObject>(result);

                    Constants.TOKEN = tokenObj.access_token;
                    // expires_in arrives as text holding a number of seconds, so "3599" sets the
                    // expiry 3599 seconds from now. A null value converts to 0, so the expiry is
                    // now and the next getTokenAsync call fetches a token again.
                    tokenExpiresOn = DateTime.UtcNow.AddSeconds(Convert.ToDouble(tokenObj.expires_in));
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }

            return Constants.TOKEN;
        }

        /// <summary>
        /// Exports each report of a workspace into the folder at path, one .pbix file per report,
        /// named after the report. The folder must already exist, because GetFiles on it throws
        /// otherwise.
        /// </summary>
        public static async Task downloadPowerBIDataSetAsync(string path, string groupID)
        {
            string token = await getTokenAsync();

            //Set PBI endpoint for REST API
            var reports = WebRequests.SendApiRequest(string.Format(Constants.API_POWERBI_GET_REPORTS, Constants.API_POWERBI_ROOT, groupID), "GET", token);
            // The list of reports is read from the value field of the reply.
            ReportObject pbiReports = JsonConvert.DeserializeObject<ReportObject>(reports);

            string filename = string.Empty;
            string reportName = string.Empty;
            int countOfReports = pbiReports.value.Length;
            DirectoryInfo dest = new DirectoryInfo(path);
            int downloadedReports = dest.GetFiles().Length;
            // Builds a regex character class of every character the file system forbids in a file
            // name. The characters are escaped so that none of them acts as regex syntax.
            Regex illegalInFileName = new Regex(String.Format("[{0}]", Regex.Escape(new String(System.IO.Path.GetInvalidFileNameChars()))), RegexOptions.Compiled);
            foreach (PBI_Report report in pbiReports.value)
            {
                // The match is case-sensitive and can sit anywhere in the name. Matching reports
                // are not exported.
                if (!report.name.Contains("Usage Metrics Report"))
                {
                    Logger.LogThis("INFO", "Exporting " + report.name + " : " + report.id);
                    // Strips the forbidden characters, so "Sales/Q1" is saved as "SalesQ1.pbix".
                    // Two names that differ only in stripped characters map to one file, and
                    // exportReport skips the second because the file already exists.
                    reportName = illegalInFileName.Replace(report.name, "");
                    filename = System.IO.Path.Combine(path, reportName + ".pbix");
                    // Each export is wrapped in LanguageUtils.IgnoreErrors and runs with a token
                    // that has not run out, as a long backup outlasts one.
                    token = await getTokenAsync();
                    // exportReport is synchronous, so the reports download one after another.
                    LanguageUtils.IgnoreErrors(() => exportReport(report.id, filename, groupID, token));

                }
            }
            downloadedReports = dest.GetFiles().Length;

        }

        /// <summary>
        /// Downloads one report as a .pbix through the export endpoint. It streams the reply to
        /// disk in 1024-byte chunks, so the whole file is never held in memory.
        /// </summary>
        public static void exportReport(string reportId, string filename, string groupID, string token)
        {
            // An existing file is never overwritten, so a rerun only fetches reports not yet on
            // disk.
            if (!System.IO.File.Exists(@filename))
            {
                Console.WriteLine("LOG Exporting " + filename);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(String.Format(Constants.API_POWERBI_EXPORT_REPORTS, Constants.API_POWERBI_ROOT, groupID, reportId));
                request.Method = "GET";
                request.KeepAlive = true;
                int bytesRead;
                int bufferSize = 1024;
                byte[] buffer = new byte[bufferSize];
                request.ContentLength = 0;
                request.Headers.Add("MediaType", "application/zip");
                request.Headers.Add("Authorization", String.Format("Bearer {0}", token));
                // Timeout is in milliseconds, so 21,470,000 ms is about 5.96 hours.
                request.Timeout = 21470000;
                // GetResponse runs before File.Create, so a failed request creates no file and
                // that report is tried again on the next run. The download goes to a ".part" file
                // that takes the report's name only once complete.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Console.WriteLine("Response Desc :" + response.StatusDescription);

                // File.Create truncates any .part file left by an earlier broken download, so the
                // write starts from an empty file.
                using (FileStream fileStream = File.Create(filename + ".part"))
                {
                    // Read response into buffer, writing to file as we go
                    while ((bytesRead = response.GetResponseStream().Read(buffer, 0, bufferSize)) != 0)
                    {
                        fileStream.Write(buffer, 0, bytesRead);
                    }
                }
                // The rename happens only after the whole body is written. The existence check at
                // the top is what keeps File.Move from finding the target name taken.
                File.Move(filename + ".part", filename);
                // Closing the response closes its stream and frees the connection for the next call.
                response.Close();
                Console.WriteLine("LOG Exporting " + filename);
                Logger.LogThis("LOG.", "Completed export for " + filename);
                Console.WriteLine("LOG." + "Completed export for " + filename);
            }
            else
            {
                Logger.LogThis("LOG.", filename + " already exists!");

            }
        }


        // Create the target dataset
        private static string CreateDataset(string powerBIDatasetsApiUrl, string token, string dataSetJson)
        {
            try
            {
                // Posts the dataset definition JSON and returns the id the service gives the new
                // dataset, read from the id field of the reply.
                HttpWebRequest request = WebRequest.Create(powerBIDatasetsApiUrl) as HttpWebRequest;
                request.KeepAlive = true;
                request.Method = "POST";
                request.ContentLength = 0;
                request.ContentType = "application/json";

                request.Headers.Add("Authorization", String.Format("Bearer {0}", token));

                byte[] byteArray = Encoding.UTF8.GetBytes(dataSetJson);

                // ContentLength must equal the UTF-8 byte count, not the character count: "é" is
                // one character but two bytes.
                request.ContentLength = byteArray.Length;

                Logger.LogThis("Dataset Json", dataSetJson);

                using (Stream dataStream = request.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                    // The body must be fully written and its stream closed before GetResponse
                    // sends the request and waits for the reply.
                    dataStream.Close();
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                    string newlyCreatedDataSetID;
                    using (var streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        var result = streamReader.ReadToEnd();
                        var data = JsonConvert.DeserializeObject<dynamic>(result);
                        newlyCreatedDataSetID = data["id"];
                        string newlyCreatedDataSetName = data["name"];
                        Console.WriteLine($"\nDataset {newlyCreatedDataSetName} created with ID: {newlyCreatedDataSetID}\n");
                    }

                    return newlyCreatedDataSetID;
                }
            }
            catch (HttpOperationException httpOperationException)
            {
                string exceptionMessage = string.Format("Request: {0}\r\nStatus: {1} ({2})\r\nResponse: {3}",
                    httpOperationException.Request.Content, httpOperationException.Response.StatusCode,
                    (int)httpOperationException.Response.StatusCode, httpOperationException.Response.Content);

                if (httpOperationException.Response.Headers.ContainsKey("RequestId"))
                {
                    string requestId = httpOperationException.Response.Headers["RequestId"].FirstOrDefault();
                    exceptionMessage += string.Format("\r\nRequestId: {0}", requestId);
                }

                GalsaVo.Core.Helpers.Logger.DisplayLogInfo(exceptionMessage);

                return null;
            }
            catch (Exception ex)
            {

                // Only the message is logged here, and the caller gets null instead of an
                // exception.
                GalsaVo.Core.Helpers.Logger.LogError(ex.Message);

                return null;
            }
        }
        /// <summary>
        /// Sends dataSetJson with the given HTTP verb and returns the raw text of the response. It
        /// waits for the token task by blocking on Result. Nothing is caught here, so
        /// HttpWebRequest's WebException for an error status reaches the caller.
        /// </summary>
        public static string GetApiResponse(string powerBIDatasetsApiUrl, Task<string> token, string dataSetJson, string method)
        {

            // Pauses for the configured delay before each request.
            waitForClearRequest();
            HttpWebRequest request = WebRequest.Create(powerBIDatasetsApiUrl) as HttpWebRequest;
            request.KeepAlive = true;
            request.Method = method;
            request.ContentLength = 0;
            request.ContentType = "application/json";

            request.Headers.Add("Authorization", String.Format("Bearer {0}", token.Result));

            byte[] byteArray = Encoding.UTF8.GetBytes(dataSetJson);

            request.ContentLength = byteArray.Length;
            string creationResult = string.Empty;

            // A request without a body (a GET) opens no request stream, which such a verb refuses.
            using (Stream dataStream = byteArray.Length > 0 ? request.GetRequestStream() : Stream.Null)
            {
                // On Stream.Null the write and the close do nothing, so an empty body goes through
                // the same path as a full one.
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    creationResult = streamReader.ReadToEnd();
                }
                return creationResult;
            }

        }

        // Create the target relationships
        private static string CreateRelationships(string powerBIDatasetsApiUrl, string token, string dataSetJson)
        {
            waitForClearRequest();
            HttpWebRequest request = WebRequest.Create(powerBIDatasetsApiUrl) as HttpWebRequest;
            request.KeepAlive = true;
            request.Method = "POST";
            request.ContentLength = 0;
            request.ContentType = "application/json";

            request.Headers.Add("Authorization", String.Format("Bearer {0}", token));

            byte[] byteArray = Encoding.UTF8.GetBytes(dataSetJson);

            request.ContentLength = byteArray.Length;

            using (Stream dataStream = request.GetRequestStream())
            {
                dataStream.Write(byteArray, 0, byteArray.Length);
                string newlyCreatedDataSetID;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();

                    var data = JsonConvert.DeserializeObject<dynamic>(result);
                    newlyCreatedDataSetID = data["id"];
                    string newlyCreatedDataSetName = data["name"];

                    Console.WriteLine(string.Format("Dataset {0} created with ID: {1}", newlyCreatedDataSetName, newlyCreatedDataSetID));
                }
                return newlyCreatedDataSetID;
            }
        }
        private static string GetJsonFromData(List<string[]> data, QVDMetaData headerInfo, string table_name)
        {
            DatabaseDataSetBean dataSetBean = new DatabaseDataSetBean();
            dataSetBean.name = databaseName;

            List<TableDataSetBean> tableBeans = new List<TableDataSetBean>();
            TableDataSetBean tableBean = new TableDataSetBean();
            tableBean.name = table_name;

            List<PowerBIColumn> pbiColumnsHeaders = new List<PowerBIColumn>();
            foreach (var headerInfoQvdField in headerInfo.QvdFields)
            {
                PowerBIColumn column = new PowerBIColumn();
                column.name = headerInfoQvdField.FieldName;
                column.dataType = headerInfo.GetSQLColumnDataTypeForQVDField(headerInfoQvdField).Name;
                pbiColumnsHeaders.Add(column);
            }

            tableBean.columns = pbiColumnsHeaders;
            tableBeans.Add(tableBean);
            dataSetBean.tables = tableBeans;



            return JsonConvert.SerializeObject(dataSetBean);

        }
        /// <summary>
        /// Splits the rows into chunks of at most LIM_POWERBI_ROW_DATA_PUSH_SIZE and posts each
        /// chunk with AddRows, in order.
        /// </summary>
        internal static void uploadDataBatch(string workspace, Table table, List<string[]> list, string token, string dataset)
        {
            int listCount = list.Count;
            int count = 0;
            // Field metadata is read once from the table's source, and its field list is passed
            // with every chunk, so all chunks share one column order.
            QVDMetaData qVDMetaData = new QVDMetaData(table.source);
            bool UploadUpdatedBatch = true;

            if (UploadUpdatedBatch)
            {
                // With 2,500 rows and a limit of 1,000, count takes 0, 1000 and 2000, and Math.Min
                // gives chunk sizes of 1000, 1000 and 500. With 1,000 rows or fewer, the whole
                // list goes in one call.
                if (listCount > Constants.EXTERNAL_CONFIG.LIM_POWERBI_ROW_DATA_PUSH_SIZE)
                    for (count = 0; count < listCount; count += Constants.EXTERNAL_CONFIG.LIM_POWERBI_ROW_DATA_PUSH_SIZE)
                        AddRows(workspace, dataset, table.destination, token, getJsonFromList(list.GetRange(count, Math.Min(Constants.EXTERNAL_CONFIG.LIM_POWERBI_ROW_DATA_PUSH_SIZE, listCount - count)), qVDMetaData.QvdFields, table));
                else
                    AddRows(workspace, dataset, table.destination, token, getJsonFromList(list, qVDMetaData.QvdFields, table));

            }
            else
            {
                if (listCount > Constants.EXTERNAL_CONFIG.LIM_POWERBI_ROW_DATA_PUSH_SIZE)
                {
                    for (count = 0; count + Constants.EXTERNAL_CONFIG.LIM_POWERBI_ROW_DATA_PUSH_SIZE < listCount; count = count + Constants.EXTERNAL_CONFIG.LIM_POWERBI_ROW_DATA_PUSH_SIZE)
                    {
                        AddRows(workspace, dataset, table.destination, token, getJsonFromList(list.GetRange(count, Constants.EXTERNAL_CONFIG.LIM_POWERBI_ROW_DATA_PUSH_SIZE), qVDMetaData.QvdFields, table));
                    }
                    if (listCount > count)
                    {
                        AddRows(workspace, dataset, table.destination, token, getJsonFromList(list.GetRange(count, listCount - count), qVDMetaData.QvdFields, table));
                    }
                }
                else
                {
                    AddRows(workspace, dataset, table.destination, token, getJsonFromList(list, qVDMetaData.QvdFields, table));
                }
            }
        }
        /// <summary>
        /// Sends all rows in one request without splitting them and returns the success flag from
        /// AddRows.
        /// </summary>
        internal static bool uploadData(string workspace, Table table, List<string[]> list, string token, string dataset)
        {
            QVDMetaData qVDMetaData = new QVDMetaData(table.source);
            return AddRows(workspace, dataset, table.destination, token, getJsonFromList(list, qVDMetaData.QvdFields, table));
        }
        /// <summary>
        /// Builds the add-rows body from a TableData whose rows list holds one dictionary per row,
        /// keyed by field name. Cell i of a row takes the name and type of qvdFields[i]. A row with
        /// more cells than fields therefore throws, and a field name that appears twice makes
        /// Dictionary.Add throw.
        /// </summary>
        private static string getJsonFromList(List<string[]> list, List<QvdField> qvdFields, Table table)
        {
            TableData data = new TableData();
            data.rows = new List<Dictionary<string, string>>();

            // Types are looked up through metadata read from table.source again, while names come
            // from the qvdFields argument. Both must list the same fields in the same order.
            QVDMetaData qVDMetaData = new QVDMetaData(table.source);
            int loopLimit = list.Count;

            string cellData = string.Empty;
            for (int i = 0; i < loopLimit; i++)
            {
                int qvdFieldTracker = 0;
                Dictionary<string, string> row = new Dictionary<string, string>();

                foreach (string s in list[i])
                {

                    // The type name is matched by substring below, so any type whose name contains
                    // "date" or "int", in any letter case, gets that handling.
                    var dataType = qVDMetaData.GetSQLColumnDataTypeForQVDField(qvdFields[qvdFieldTracker]).Name.ToString();


                    if (s != "")
                    {
                        cellData = s;
                        if (Constants.EXTERNAL_CONFIG.POWERBI_ENFORCE_DATATYPE_CONVERSION)
                        {

                            if (dataType.ToLower().Contains("date"))
                            {

                                if (DateTime.TryParse(s, out var tempDateVar))
                                {

                                    // A value that already parses as a date is kept as written,
                                    // with only its percent signs taken out.
                                    cellData = s.Replace("%", "");


                                }
                                else
                                {

                                    // Text that DateTime.TryParse rejects is read as an OLE
                                    // Automation serial day number, so "45000.5" becomes a short
                                    // date in the current culture. Text that is neither a date nor
                                    // a number is sent as it is.
                                    if (double.TryParse(s, out double d))
                                        cellData = DateTime.FromOADate(d).ToShortDateString();


                                }

                            }
                            else if (dataType.ToLower().Contains("int"))
                            {

                                // Percent signs are dropped first, so "45%" is sent as "45".
                                cellData = s.Replace("%", "");
                                if (int.TryParse(cellData, out var outputInt))
                                {
                                    // Writing the parsed value back out normalises it, so "+007"
                                    // becomes "7".
                                    cellData = outputInt.ToString();

                                }
                                else
                                {
                                    // Fallback that keeps the digits, the sign and the decimal
                                    // point, so "-1,234" becomes "-1234" and "1.5" stays "1.5".
                                    // Text with no digits at all becomes "0".
                                    var number = Regex.Replace(s, @"[^\d.-]", string.Empty);
                                    if (number.Any(char.IsDigit))
                                    {
                                        cellData = number;

                                    }
                                    else
                                    {
                                        cellData = "0";
                                    }

                                }

                            }

                            // With conversion on, a value of any type other than date or integer
                            // is sent as its original text.
                            row.Add(qvdFields[qvdFieldTracker].FieldName,
                            cellData);
                        }
                        else
                        {
                            // With conversion off, the text goes through unchanged. This branch
                            // advances the field counter itself, and continue skips the increment
                            // at the end of the loop.
                            row.Add(qvdFields[qvdFieldTracker].FieldName,
                              cellData);
                            qvdFieldTracker++;
                            continue;

                        }

                    }
                    else
                    {
                        // An empty cell becomes "01/01/1900" for date fields and "0" for integer
                        // fields. For any other type no key is added, so that column is left out
                        // of that row.
                        if (dataType.ToLower().Contains("date"))
                        {
                            cellData = "01/01/1900";
                            row.Add(qvdFields[qvdFieldTracker].FieldName,
                            cellData);

                        }
                        else if (dataType.ToLower().Contains("int"))
                        {
                            cellData = "0";
                            row.Add(qvdFields[qvdFieldTracker].FieldName,
                            cellData);
                        }
                    }
                    qvdFieldTracker++;

                }
                data.rows.Add(row);
            }
            string json = JsonConvert.SerializeObject(data);
            json = json.Replace("\0", string.Empty);
            // Writes the first 50 characters of the JSON and a count of the remaining rows to the
            // console. Math.Min keeps Substring within range when the JSON is shorter than 50
            // characters.
            Console.WriteLine(json.Substring(0, Math.Min(50, json.Length)) + " .. + " + (data.rows.Count - 1) + " more row(s).\n\n");
            return json.Replace("\0", "");
        }

        /// <summary>
        /// Returns false when building or sending the request throws or the service answers with an
        /// error status.
        /// </summary>
        private static bool AddRows(string workspaceId, string datasetId, string table, string token, string rowsJson)
        {
            try
            {
                // Posts to the rows endpoint of the given table in the workspace's dataset, the
                // same URL that truncateTable uses.
                string url = string.Format(Constants.API_POWERBI_ADD_ROWS_IN_GROUP, Constants.API_POWERBI_ROOT, workspaceId, datasetId, table);

                var restClient = new RestClient(url);
                restClient.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Authorization", string.Format("Bearer {0}", token));
                request.AddParameter("application/json", rowsJson ?? "", ParameterType.RequestBody);
                IRestResponse response = restClient.Execute(request);
                // IsSuccessful is false both for a transport failure and for a non-2xx status, and
                // both return false here without logging.
                if (!response.IsSuccessful) return false;


            }
            catch (Exception ex)
            {
                GalsaVo.Core.Helpers.Logger.LogError(ex);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes every row of a push dataset table. Returns the response text.
        /// </summary>
        public static string truncateTable(string workspaceId, string datasetId, string tableName, string token)
        {
            // Uses the same rows URL as AddRows, only with the DELETE verb, and the request is
            // sent by WebRequests.SendApiRequest.
            return WebRequests.SendApiRequest(string.Format(Constants.API_POWERBI_ADD_ROWS_IN_GROUP, Constants.API_POWERBI_ROOT, workspaceId, datasetId, tableName), "DELETE", token);
        }

        private static void AddRows_deprecated(string workspaceId, string datasetId, string table, string token, string rowsJson)
        {
            try
            {
                waitForClearRequest();
                string url = string.Format(Constants.API_POWERBI_ADD_ROWS_IN_GROUP, Constants.API_POWERBI_ROOT, workspaceId, datasetId, table);

                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.KeepAlive = true;
                request.Method = "POST";
                request.ContentLength = 0;
                request.ContentType = "application/json";
                request.Timeout = -1;
                request.KeepAlive = true;
                request.Headers.Add("Authorization", String.Format("Bearer {0}", token));

                byte[] byteArray = Encoding.UTF8.GetBytes(rowsJson);

                request.ContentLength = byteArray.Length;

                using (Stream dataStream = request.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                    request.GetResponse();

                    Console.WriteLine("Rows Added Successfully.\n");
                }
            }
            catch (Exception ex)
            {
                GalsaVo.Core.Helpers.Logger.LogError(ex);

            }
        }

        /// <summary>
        /// Lists the datasets of the configured current workspace and returns the id of the first
        /// entry in the value array of the reply. An empty list makes the index throw.
        /// </summary>
        public static string GetDataset(string token)
        {
            // Pauses for the configured delay before the request.
            waitForClearRequest();
            var url = $"https://api.powerbi.com/v1.0/" +
                      $"{Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID}/datasets";
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.KeepAlive = true;
            request.Method = "GET";
            request.ContentLength = 0;
            request.ContentType = "application/json";
            request.Headers.Add("Authorization", String.Format("Bearer {0}", token));

            string dataset = string.Empty;
            string name = string.Empty;
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    var data = JsonConvert.DeserializeObject<dynamic>(result);
                    dataset = data["value"][0]["id"];
                    name = data["value"][0]["name"];
                    Console.WriteLine(string.Format("Dataset {0} created with ID: {1}", name, dataset));
                    return dataset;

                }
            }
        }
        /// <summary>
        /// Blocks the calling thread for the configured number of milliseconds. Callers run it just
        /// before building a request, which spaces out calls made back to back.
        /// </summary>
        public static void waitForClearRequest()
        {
            System.Threading.Thread.Sleep(Constants.EXTERNAL_CONFIG.MILLISECONDS);
        }

        /// <summary>
        /// Matches the JSON reply of the token endpoint, with property names equal to its field
        /// names so that Newtonsoft maps them without attributes. Every value is a string, so
        /// expires_in is converted to a number where it is used.
        /// </summary>
        public class TokenObject
        {
            public string token_type { get; set; }
            public string scope { get; set; }
            public string expires_in { get; set; }
            public string ext_expires_in { get; set; }
            public string expires_on { get; set; }
            public string not_before { get; set; }
            public string resource { get; set; }
            public string access_token { get; set; }
            public string refresh_token { get; set; }
        }
    }
}
