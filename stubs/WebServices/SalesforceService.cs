// Stand-in for Salesforce: the OAuth 2.0 token endpoint (username-password flow) and the analytics external
// data upload (the InsightsExternalData header, its InsightsExternalDataPart parts, then Action "Process").
// A processed upload becomes a data set in memory: the CSV's header and rows under its folder and name.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace GalsaVo.StubServer
{
    public class SalesforceService : IStubService
    {
        // The one connected app and user that the token endpoint knows.
        public string ConsumerKey = "galsavo-consumer-key";
        public string ConsumerSecret = "galsavo-consumer-secret";
        public string Username = "user@galsavo.test";
        public string Password = "galsavo-password";

        public class DataSet
        {
            public string Folder, Name;
            public string[] Columns;
            public List<string[]> Rows = new List<string[]>();
        }

        private class Upload
        {
            public string Folder, Alias, Format, Operation, Action = "None";
            public SortedDictionary<int, byte[]> Parts = new SortedDictionary<int, byte[]>();
        }

        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly Dictionary<string, Upload> uploads = new Dictionary<string, Upload>();
        /// <summary>Processed data sets by "folder/name".</summary>
        public readonly Dictionary<string, DataSet> DataSets = new Dictionary<string, DataSet>();

        public bool Handle(HttpListenerContext context, string body)
        {
            string path = context.Request.Url.AbsolutePath;
            string method = context.Request.HttpMethod;
            if (path == "/services/oauth2/token" && method == "POST")
            {
                Token(context, body);
                return true;
            }
            Match match = Regex.Match(path, @"^/services/data/v[\d.]+/sobjects/(InsightsExternalData|InsightsExternalDataPart)(?:/(\w+))?$");
            if (!match.Success)
                return false;

            lock (uploads)
            {
                string auth = context.Request.Headers["Authorization"] ?? "";
                if (!auth.StartsWith("Bearer ") || !tokens.Contains(auth.Substring(7)))
                    StubServer.Reply(context, 401, "[{\"message\":\"Session expired or invalid\",\"errorCode\":\"INVALID_SESSION_ID\"}]");
                else if (match.Groups[1].Value == "InsightsExternalData" && method == "POST" && !match.Groups[2].Success)
                    CreateUpload(context, JObject.Parse(body));
                else if (match.Groups[1].Value == "InsightsExternalDataPart" && method == "POST" && !match.Groups[2].Success)
                    AddPart(context, JObject.Parse(body));
                else if (match.Groups[1].Value == "InsightsExternalData" && method == "PATCH" && match.Groups[2].Success)
                    Process(context, match.Groups[2].Value, JObject.Parse(body));
                else
                    Refuse(context, 405, "METHOD_NOT_ALLOWED", "HTTP Method '" + method + "' not allowed");
            }
            return true;
        }

        private void Token(HttpListenerContext context, string body)
        {
            var form = body.Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            string Get(string key) => form.TryGetValue(key, out string value) ? value : null;

            if (Get("grant_type") != "password")
                StubServer.Reply(context, 400, "{\"error\":\"unsupported_grant_type\",\"error_description\":\"grant type not supported\"}");
            else if (Get("client_id") != ConsumerKey || Get("client_secret") != ConsumerSecret)
                StubServer.Reply(context, 400, "{\"error\":\"invalid_client_id\",\"error_description\":\"client identifier invalid\"}");
            else if (Get("username") != Username || Get("password") != Password)
                StubServer.Reply(context, 400, "{\"error\":\"invalid_grant\",\"error_description\":\"authentication failure\"}");
            else
            {
                string token = Guid.NewGuid().ToString("N");
                lock (uploads) tokens.Add(token);
                // The reply lacks the id and signature fields that Salesforce returns with a
                // token, and a token issued here never expires.
                StubServer.Reply(context, 200, JsonConvert.SerializeObject(new
                {
                    access_token = token,
                    instance_url = "http://" + context.Request.Url.Authority,
                    token_type = "Bearer",
                    issued_at = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString()
                }));
            }
        }

        private void CreateUpload(HttpListenerContext context, JObject header)
        {
            var upload = new Upload
            {
                Folder = (string)header["EdgemartContainer"] ?? "",
                Alias = (string)header["EdgemartAlias"],
                Format = (string)header["Format"],
                Operation = (string)header["Operation"],
                Action = (string)header["Action"] ?? "None"
            };
            // Only Format Csv and Operation Overwrite or Append get past these checks, while
            // Salesforce also takes the Binary format and the Delete and Upsert operations.
            if (upload.Alias == null || !Regex.IsMatch(upload.Alias, "^[A-Za-z][A-Za-z0-9_]*$"))
                Refuse(context, 400, "FIELD_CUSTOM_VALIDATION_EXCEPTION", "EdgemartAlias must begin with a letter and hold only letters, digits and underscores");
            else if (upload.Format != "Csv")
                Refuse(context, 400, "INVALID_OR_NULL_FOR_RESTRICTED_PICKLIST", "bad value for restricted picklist field: Format");
            else if (upload.Operation != "Overwrite" && upload.Operation != "Append")
                Refuse(context, 400, "INVALID_OR_NULL_FOR_RESTRICTED_PICKLIST", "bad value for restricted picklist field: Operation");
            else if (upload.Action != "None")
                Refuse(context, 400, "FIELD_CUSTOM_VALIDATION_EXCEPTION", "Action must be None until the parts are sent");
            else
            {
                string id = "06V" + (uploads.Count + 1).ToString("D12");
                uploads[id] = upload;
                Created(context, id);
            }
        }

        private void AddPart(HttpListenerContext context, JObject part)
        {
            string id = (string)part["InsightsExternalDataId"];
            int number = (int?)part["PartNumber"] ?? 0;
            if (id == null || !uploads.TryGetValue(id, out Upload upload))
                Refuse(context, 400, "INVALID_CROSS_REFERENCE_KEY", "invalid cross reference id");
            else if (upload.Action != "None")
                Refuse(context, 400, "FIELD_CUSTOM_VALIDATION_EXCEPTION", "The upload is already being processed");
            else if (number < 1 || upload.Parts.ContainsKey(number))
                Refuse(context, 400, "DUPLICATE_VALUE", "PartNumber must be a new number from 1");
            else
            {
                upload.Parts[number] = Convert.FromBase64String((string)part["DataFile"] ?? "");
                Created(context, id + "P" + number);
            }
        }

        private void Process(HttpListenerContext context, string id, JObject change)
        {
            if (!uploads.TryGetValue(id, out Upload upload))
                Refuse(context, 404, "NOT_FOUND", "The requested resource does not exist");
            else if ((string)change["Action"] != "Process" || upload.Action != "None")
                Refuse(context, 400, "FIELD_CUSTOM_VALIDATION_EXCEPTION", "Only an upload not yet processed can be processed");
            else if (upload.Parts.Count == 0 || upload.Parts.Keys.Last() != upload.Parts.Count)
                Refuse(context, 400, "FIELD_CUSTOM_VALIDATION_EXCEPTION", "The parts must be numbered 1 to n");
            else
            {
                // The data set is built at once on this request and no Status is kept, unlike
                // Salesforce, which queues the upload and reports its progress in the header
                // record's Status field.
                upload.Action = "Process";
                List<string[]> records = ParseCsv(Encoding.UTF8.GetString(upload.Parts.Values.SelectMany(p => p).ToArray()));
                string key = upload.Folder + "/" + upload.Alias;
                lock (DataSets)
                {
                    if (upload.Operation == "Overwrite" || !DataSets.ContainsKey(key))
                        DataSets[key] = new DataSet { Folder = upload.Folder, Name = upload.Alias, Columns = records.FirstOrDefault() ?? new string[0] };
                    DataSets[key].Rows.AddRange(records.Skip(1));
                }
                StubServer.Reply(context, 204, "");
            }
        }

        private static void Created(HttpListenerContext context, string id)
        {
            StubServer.Reply(context, 201, JsonConvert.SerializeObject(new { id, success = true, errors = new string[0] }));
        }

        private static void Refuse(HttpListenerContext context, int status, string errorCode, string message)
        {
            StubServer.Reply(context, status, JsonConvert.SerializeObject(new[] { new { message, errorCode } }));
        }

        /// <summary>Reads CSV text: fields split by commas, a quoted field may hold commas, quotes ("") and line breaks.</summary>
        private static List<string[]> ParseCsv(string text)
        {
            var records = new List<string[]>();
            var record = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { record.Add(field.ToString()); field.Clear(); }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    record.Add(field.ToString()); field.Clear();
                    records.Add(record.ToArray()); record.Clear();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || record.Count > 0)
            {
                record.Add(field.ToString());
                records.Add(record.ToArray());
            }
            return records;
        }
    }
}
