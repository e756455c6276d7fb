// Stand-in for a Looker instance's API (/api/<version>/...): login with an API client id and secret, the
// session's workspace, database connections, projects and LookML models kept in memory from what is sent,
// and the list of SQL dialects, which is fixed as the service's is.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace GalsaVo.StubServer
{
    public class LookerService : IStubService
    {
        // The one API client that the login knows.
        public string ClientId = "galsavo-looker-client";
        public string ClientSecret = "galsavo-looker-secret";

        /// <summary>
        /// Only these six dialects, each with four fields, are listed, while Looker's dialect_info
        /// lists every dialect the instance supports and gives more detail for each.
        /// </summary>
        private static readonly object[] Dialects =
        {
            new { name = "mssql_2008", label = "Microsoft SQL Server 2008+", default_port = "1433", installed = true },
            new { name = "mysql", label = "MySQL", default_port = "3306", installed = true },
            new { name = "postgres", label = "PostgreSQL 9.5+", default_port = "5432", installed = true },
            new { name = "redshift", label = "Amazon Redshift", default_port = "5439", installed = true },
            new { name = "snowflake", label = "Snowflake", default_port = "443", installed = true },
            new { name = "bigquery_standard_sql", label = "Google BigQuery Standard SQL", default_port = (string)null, installed = true }
        };

        // Workspace of each session, by token.
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        public readonly List<JObject> Connections = new List<JObject>();
        public readonly List<JObject> Projects = new List<JObject>();
        public readonly List<JObject> Models = new List<JObject>();

        public bool Handle(HttpListenerContext context, string body)
        {
            Match match = Regex.Match(context.Request.Url.AbsolutePath, @"^/api/[\d.]+/(\w+)$");
            if (!match.Success)
                return false;
            string resource = match.Groups[1].Value;
            string method = context.Request.HttpMethod;

            lock (sessions)
            {
                if (resource == "login" && method == "POST")
                {
                    Login(context, body);
                    return true;
                }
                string auth = context.Request.Headers["Authorization"] ?? "";
                string token = Regex.Replace(auth, "^(token|Bearer) ", "");
                if (!sessions.ContainsKey(token))
                    Error(context, 401, "Requires authentication.");
                else if (method == "GET")
                    List(context, resource);
                else if (method == "PATCH" && resource == "session")
                {
                    string workspace = (string)JObject.Parse(body)["workspace_id"];
                    if (workspace != "dev" && workspace != "production")
                        Error(context, 422, "Validation Failed", "workspace_id", "is invalid");
                    else
                    {
                        sessions[token] = workspace;
                        Reply(context, new { workspace_id = workspace, sudo_user_id = (string)null });
                    }
                }
                else if (method == "POST" && resource == "connections")
                    CreateConnection(context, JObject.Parse(body));
                else if (method == "POST" && resource == "projects")
                    CreateProject(context, JObject.Parse(body), sessions[token]);
                else if (method == "POST" && resource == "lookml_models")
                    CreateModel(context, JObject.Parse(body));
                else
                    Error(context, 404, "Not found");
            }
            return true;
        }

        private void Login(HttpListenerContext context, string body)
        {
            var form = (body + "&" + context.Request.Url.Query.TrimStart('?')).Split('&').Where(p => p != "")
                .Select(p => p.Split(new[] { '=' }, 2))
                .GroupBy(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')))
                .ToDictionary(g => g.Key, g => g.First().Length > 1 ? Uri.UnescapeDataString(g.First()[1].Replace('+', ' ')) : "");
            if (!form.TryGetValue("client_id", out string id) || !form.TryGetValue("client_secret", out string secret)
                || id != ClientId || secret != ClientSecret)
            {
                Error(context, 404, "Not found");
                return;
            }
            string token = Guid.NewGuid().ToString("N");
            // The session never expires here, although the reply gives expires_in 3600, whereas
            // Looker refuses an access token once that time has passed.
            sessions[token] = "production";
            Reply(context, new { access_token = token, token_type = "Bearer", expires_in = 3600 });
        }

        private void List(HttpListenerContext context, string resource)
        {
            switch (resource)
            {
                case "connections": Reply(context, Connections); break;
                case "projects": Reply(context, Projects); break;
                case "dialect_info": Reply(context, Dialects); break;
                default: Error(context, 404, "Not found"); break;
            }
        }

        private void CreateConnection(HttpListenerContext context, JObject sent)
        {
            string name = (string)sent["name"], dialect = (string)sent["dialect_name"];
            object dialectInfo = Dialects.FirstOrDefault(d => JObject.FromObject(d)["name"].ToString() == dialect);
            if (string.IsNullOrEmpty(name))
                Error(context, 422, "Validation Failed", "name", "is required");
            else if (Connections.Any(c => (string)c["name"] == name))
                Error(context, 422, "Validation Failed", "name", "already exists");
            else if (dialectInfo == null)
                Error(context, 422, "Validation Failed", "dialect_name", "is not a known dialect");
            else
            {
                var connection = new JObject
                {
                    ["name"] = name,
                    ["host"] = sent["host"],
                    ["port"] = sent["port"]?.ToString(),
                    ["database"] = sent["database"],
                    ["username"] = sent["username"],
                    ["schema"] = sent["schema"],
                    ["dialect_name"] = dialect,
                    ["dialect"] = JObject.FromObject(dialectInfo),
                    ["created_at"] = DateTime.UtcNow.ToString("o"),
                    ["example"] = false
                };
                Connections.Add(connection);
                Reply(context, connection);
            }
        }

        private void CreateProject(HttpListenerContext context, JObject sent, string workspace)
        {
            string name = (string)sent["name"];
            string id = (string)sent["id"] ?? name;
            if (workspace != "dev")
                Error(context, 422, "Validation Failed", "workspace", "projects can only be created in the dev workspace");
            else if (string.IsNullOrEmpty(name) || !Regex.IsMatch(id, "^[A-Za-z0-9_]+$"))
                Error(context, 422, "Validation Failed", "name", "must be letters, digits and underscores");
            else if (Projects.Any(p => (string)p["id"] == id))
                Error(context, 422, "Validation Failed", "name", "already exists");
            else
            {
                var project = new JObject { ["id"] = id, ["name"] = name, ["uses_git"] = false, ["is_example"] = false };
                Projects.Add(project);
                Reply(context, project);
            }
        }

        private void CreateModel(HttpListenerContext context, JObject sent)
        {
            string name = (string)sent["name"], project = (string)sent["project_name"];
            string[] allowed = sent["allowed_db_connection_names"]?.ToObject<string[]>() ?? new string[0];
            if (string.IsNullOrEmpty(name) || Models.Any(m => (string)m["name"] == name))
                Error(context, 422, "Validation Failed", "name", "is missing or already exists");
            else if (!Projects.Any(p => (string)p["id"] == project))
                Error(context, 422, "Validation Failed", "project_name", "is not a project");
            else if (allowed.Any(a => !Connections.Any(c => (string)c["name"] == a)))
                Error(context, 422, "Validation Failed", "allowed_db_connection_names", "names a missing connection");
            else
            {
                var model = new JObject
                {
                    ["name"] = name,
                    ["label"] = (string)sent["label"] ?? name,
                    ["project_name"] = project,
                    ["unlimited_db_connections"] = (bool?)sent["unlimited_db_connections"] ?? false,
                    ["allowed_db_connection_names"] = new JArray(allowed),
                    ["has_content"] = false,
                    ["explores"] = new JArray()
                };
                Models.Add(model);
                Reply(context, model);
            }
        }

        private static void Reply(HttpListenerContext context, object value)
        {
            StubServer.Reply(context, 200, JsonConvert.SerializeObject(value));
        }

        private static void Error(HttpListenerContext context, int status, string message, string field = null, string problem = null)
        {
            object body = field == null
                ? (object)new { message }
                : new { message, errors = new[] { new { field, code = "invalid", message = problem } } };
            StubServer.Reply(context, status, JsonConvert.SerializeObject(body));
        }
    }
}
