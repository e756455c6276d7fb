using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using Newtonsoft.Json;
using RestSharp;
using static GalsaVo.Core.DataClasses.LookerAttributes;

namespace GalsaVo.Core.Services
{
    /// <summary>
    /// Client of a Looker instance's API, at the root named by the LOOKER_API_ROOT setting. The
    /// constructor logs in with an API client id and secret; TOKEN stays null when the login is
    /// refused. Each call returns null when the service refuses it; the get calls also fill their
    /// holder (projects, connections, dialects), which starts empty.
    /// </summary>
    class Looker
    {
        public string TOKEN;
        public Projects projects = new Projects { projectProperties = new ProjectProperty[0] };
        public Connections connections = new Connections { connectionProperties = new ConnectionProperty[0] };
        public Dialects dialects = new Dialects { dialectProperties = new DialectProperty[0] };

        public Looker(string clientId, string clientSecret)
        {
            var request = new RestRequest(Method.POST);
            request.AddParameter("client_id", clientId);
            request.AddParameter("client_secret", clientSecret);
            TOKEN = Read<AuthenticationToken>(request, "login")?.access_token;
        }

        public ProjectProperty[] getProjects()
        {
            ProjectProperty[] result = Send<ProjectProperty[]>(Method.GET, "projects");
            if (result != null)
                projects.projectProperties = result;
            return result;
        }

        public ConnectionProperty[] getConnections()
        {
            ConnectionProperty[] result = Send<ConnectionProperty[]>(Method.GET, "connections");
            if (result != null)
                connections.connectionProperties = result;
            return result;
        }

        public DialectProperty[] getDialects()
        {
            DialectProperty[] result = Send<DialectProperty[]>(Method.GET, "dialect_info");
            if (result != null)
                dialects.dialectProperties = result;
            return result;
        }

        public ConnectionProperty createConnection(string name, string host, string port, string database, string username, string password, string dialect)
        {
            return Send<ConnectionProperty>(Method.POST, "connections",
                new { name, host, port, database, username, password, dialect_name = dialect });
        }

        /// <summary>
        /// Projects are made in the session's development workspace. With autoCreateLookML a LookML
        /// model of the same name is made in the project, allowed to use the given connection.
        /// </summary>
        public ProjectProperty createProject(string name, string id, bool autoCreateLookML, string connectionName)
        {
            if (Send<Session>(Method.PATCH, "session", new { workspace_id = "dev" }) == null)
                return null;

            ProjectProperty project = Send<ProjectProperty>(Method.POST, "projects", new { name, id });
            if (project != null && autoCreateLookML)
            {
                LookMLModelProperty model = Send<LookMLModelProperty>(Method.POST, "lookml_models",
                    new { name = project.id, label = project.name, project_name = project.id, unlimited_db_connections = false, allowed_db_connection_names = new[] { connectionName } });
                if (model == null)
                    return null;
            }
            return project;
        }

        private T Send<T>(Method method, string path, object body = null) where T : class
        {
            var request = new RestRequest(method);
            request.AddHeader("Authorization", "token " + TOKEN);
            if (body != null)
                request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);
            return Read<T>(request, path);
        }

        private static T Read<T>(RestRequest request, string path) where T : class
        {
            IRestResponse response = new RestClient(Constants.EXTERNAL_CONFIG.LOOKER_API_ROOT.TrimEnd('/') + "/" + path).Execute(request);
            if (!response.IsSuccessful)
            {
                Logger.LogError(string.Format("Looker refused {0} {1}: {2}", request.Method, path, response.ErrorMessage ?? response.Content));
                return null;
            }
            return JsonConvert.DeserializeObject<T>(response.Content);
        }
    }
}
