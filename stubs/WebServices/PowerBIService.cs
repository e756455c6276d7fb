// Stand-in for the Azure AD token endpoint (client-credentials grant, POST /{tenant}/oauth2/token) and the Power BI
// REST API (/v1.0/myorg/groups...): workspaces, push datasets with their tables and rows, and reports, kept in memory.
// Clients and workspaces come from the test (AddClient, AddWorkspace, AddReport) or from a JSON file named at start:
//   --powerbi seed.json   {"clients":{"<app id>":"<secret>"},"workspaces":[{"name":"Sales","reports":[{"name":"R","file":"r.pbix"}]}]}
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalsaVo.StubServer
{
    public class PowerBIService : IStubService
    {
        public class Report { public string id; public string name; [JsonIgnore] public byte[] content; }
        public class Dataset
        {
            public string id;
            public string name;
            public JArray tables;
            public JArray relationships = new JArray();
            public Dictionary<string, List<JObject>> rows = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        }
        public class Workspace
        {
            public string id = Guid.NewGuid().ToString();
            public string name;
            public List<Dataset> datasets = new List<Dataset>();
            public List<Report> reports = new List<Report>();
        }

        public readonly List<Workspace> Workspaces = new List<Workspace>();
        private readonly Dictionary<string, string> clients = new Dictionary<string, string>();
        private readonly Dictionary<string, DateTime> tokens = new Dictionary<string, DateTime>();
        /// <summary>Seconds a token lasts; the service refuses it after that.</summary>
        public int TokenLifetime = 3599;
        /// <summary>"METHOD last-path-part" pairs (e.g. "DELETE rows") answered 429, as the service does past its request limits.</summary>
        public readonly HashSet<string> Busy = new HashSet<string>();

        public PowerBIService()
        {
            string[] args = Environment.GetCommandLineArgs();
            int i = Array.IndexOf(args, "--powerbi");
            if (i >= 0 && i + 1 < args.Length) Load(args[i + 1]);
        }

        public void Load(string seedFile)
        {
            JObject seed = JObject.Parse(File.ReadAllText(seedFile));
            foreach (var client in (JObject)seed["clients"] ?? new JObject())
                AddClient(client.Key, (string)client.Value);
            foreach (JObject ws in (JArray)seed["workspaces"] ?? new JArray())
            {
                Workspace workspace = AddWorkspace((string)ws["name"]);
                foreach (JObject report in (JArray)ws["reports"] ?? new JArray())
                    AddReport(workspace, (string)report["name"], File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(seedFile)), (string)report["file"])));
            }
        }

        public void AddClient(string appId, string secret) { lock (this) clients[appId] = secret; }

        public Workspace AddWorkspace(string name)
        {
            var workspace = new Workspace { name = name };
            lock (this) Workspaces.Add(workspace);
            return workspace;
        }

        public Report AddReport(Workspace workspace, string name, byte[] content)
        {
            var report = new Report { id = Guid.NewGuid().ToString(), name = name, content = content };
            lock (this) workspace.reports.Add(report);
            return report;
        }

        public bool Handle(HttpListenerContext context, string body)
        {
            string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            string method = context.Request.HttpMethod;
            lock (this)
            {
                if (parts.Length == 3 && parts[1] == "oauth2" && parts[2] == "token" && method == "POST")
                {
                    IssueToken(context, body);
                    return true;
                }
                if (parts.Length < 3 || parts[0] != "v1.0" || parts[1] != "myorg" || parts[2] != "groups") return false;

                string auth = context.Request.Headers["Authorization"] ?? "";
                if (!auth.StartsWith("Bearer ") || !tokens.TryGetValue(auth.Substring(7), out DateTime expires) || expires <= DateTime.UtcNow)
                    return Error(context, 403, "TokenNotValid", "The access token is missing, was not issued here or has expired.");
                if (Busy.Contains(method + " " + parts[parts.Length - 1]))
                    return Error(context, 429, "TooManyRequests", "Too many requests.");

                if (parts.Length == 3 && method == "GET")
                    return Value(context, Workspaces.Select(w => new { w.id, w.name }));
                Workspace workspace = parts.Length > 3 ? Workspaces.FirstOrDefault(w => w.id == parts[3]) : null;
                if (workspace == null) return Error(context, 404, "WorkspaceNotFound", "No such workspace.");

                if (parts.Length == 5 && parts[4] == "reports" && method == "GET")
                    return Value(context, workspace.reports.Select(r => new { r.id, r.name }));
                if (parts.Length == 7 && parts[4] == "reports" && parts[6] == "Export" && method == "GET")
                {
                    Report report = workspace.reports.FirstOrDefault(r => r.id == parts[5]);
                    if (report == null) return Error(context, 404, "ReportNotFound", "No such report.");
                    context.Response.StatusCode = 200;
                    context.Response.ContentType = "application/zip";
                    context.Response.ContentLength64 = report.content.Length;
                    context.Response.OutputStream.Write(report.content, 0, report.content.Length);
                    context.Response.OutputStream.Close();
                    return true;
                }

                if (parts.Length == 5 && parts[4] == "datasets" && method == "GET")
                    return Value(context, workspace.datasets.Select(d => new { d.id, d.name }));
                if (parts.Length == 5 && parts[4] == "datasets" && method == "POST")
                    return CreateDataset(context, workspace, body);

                if (parts.Length == 9 && parts[4] == "datasets" && parts[6] == "tables" && parts[8] == "rows")
                {
                    Dataset dataset = workspace.datasets.FirstOrDefault(d => d.id == parts[5]);
                    string table = Uri.UnescapeDataString(parts[7]);
                    if (dataset == null || !dataset.rows.ContainsKey(table)) return Error(context, 404, "ItemNotFound", "No such dataset or table.");
                    if (method == "POST")
                    {
                        JArray rows = JObject.Parse(body)["rows"] as JArray;
                        if (rows == null) return Error(context, 400, "InvalidRequest", "The body holds no rows array.");
                        // Rows are appended with no limit on how many one request may carry and
                        // with no check of their columns against the table's, unlike the Power BI
                        // service, which limits rows per request.
                        dataset.rows[table].AddRange(rows.OfType<JObject>());
                    }
                    else if (method == "DELETE")
                        dataset.rows[table].Clear();
                    else return false;
                    StubServer.Reply(context, 200, "{}");
                    return true;
                }
            }
            return false;
        }

        private void IssueToken(HttpListenerContext context, string body)
        {
            var form = body.Split('&').Where(p => p.Length > 0).Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
            form.TryGetValue("client_id", out string appId);
            form.TryGetValue("client_secret", out string secret);
            form.TryGetValue("grant_type", out string grant);
            if (grant != "client_credentials" || appId == null || !clients.TryGetValue(appId, out string known) || known != secret)
            {
                StubServer.Reply(context, 401, JsonConvert.SerializeObject(new { error = "invalid_client", error_description = "Unknown client or wrong secret." }));
                return;
            }
            string token = Guid.NewGuid().ToString("N");
            tokens.Add(token, DateTime.UtcNow.AddSeconds(TokenLifetime));
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            form.TryGetValue("resource", out string resource);
            StubServer.Reply(context, 200, JsonConvert.SerializeObject(new
            {
                token_type = "Bearer", expires_in = TokenLifetime.ToString(), ext_expires_in = TokenLifetime.ToString(), expires_on = (now + TokenLifetime).ToString(),
                not_before = now.ToString(), resource, access_token = token
            }));
        }

        private bool CreateDataset(HttpListenerContext context, Workspace workspace, string body)
        {
            JObject definition = JObject.Parse(body);
            JArray tables = definition["tables"] as JArray;
            if (string.IsNullOrEmpty((string)definition["name"]) || tables == null || tables.Count == 0)
                return Error(context, 400, "InvalidRequest", "A dataset needs a name and at least one table.");
            var dataset = new Dataset { id = Guid.NewGuid().ToString(), name = (string)definition["name"], tables = tables };
            foreach (JObject table in tables)
            {
                if (string.IsNullOrEmpty((string)table["name"]) || dataset.rows.ContainsKey((string)table["name"]))
                    return Error(context, 400, "InvalidRequest", "Each table needs a name of its own.");
                dataset.rows[(string)table["name"]] = new List<JObject>();
            }
            foreach (JObject relationship in definition["relationships"] as JArray ?? new JArray())
            {
                if (!HasColumn(tables, (string)relationship["fromTable"], (string)relationship["fromColumn"])
                    || !HasColumn(tables, (string)relationship["toTable"], (string)relationship["toColumn"]))
                    return Error(context, 400, "InvalidRequest", "A relationship names a table or column the dataset lacks.");
                dataset.relationships.Add(relationship);
            }
            workspace.datasets.Add(dataset);
            StubServer.Reply(context, 201, JsonConvert.SerializeObject(new { id = dataset.id, name = dataset.name, defaultRetentionPolicy = "None" }));
            return true;
        }

        private static bool HasColumn(JArray tables, string table, string column)
        {
            return tables.OfType<JObject>().Any(t => (string)t["name"] == table
                && ((t["columns"] as JArray) ?? new JArray()).OfType<JObject>().Any(c => (string)c["name"] == column));
        }

        private static bool Value(HttpListenerContext context, object items)
        {
            StubServer.Reply(context, 200, JsonConvert.SerializeObject(new { value = items }));
            return true;
        }

        private static bool Error(HttpListenerContext context, int status, string code, string message)
        {
            StubServer.Reply(context, status, JsonConvert.SerializeObject(new { error = new { code, message } }));
            return true;
        }
    }
}
