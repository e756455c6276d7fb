/*
 * Gives the shapes that Looker JSON replies are read into: tokens, dashboards, spaces and folders,
 * projects, connections, dialects, LookML models, explores and sessions. All of them are nested
 * inside LookerAttributes. Property names are written in the snake case of the JSON keys, so
 * Newtonsoft.Json binds them by name; only _readonly needs an attribute. Most flags are
 * Nullable<bool>, so a missing key reads as null, while the LookML model, explore and session
 * types use plain bool. The list types keep their arrays under a named property instead of being
 * arrays themselves.
 */
using GalsaVo.Core.DataClasses;
using System;

namespace GalsaVo.Core.DataClasses
{
    /// <summary>
    /// The outer class has no members of its own, so callers name the nested types as
    /// LookerAttributes.Dashboards and so on.
    /// </summary>
    public class LookerAttributes
    {

        public LookerAttributes()
        {
        }

        /// <summary>
        /// expires_in stays null when the reply lacks the key, so check HasValue before using it in
        /// arithmetic.
        /// </summary>
        public class AuthenticationToken
        {
            public string access_token { get; set; }
            public string token_type { get; set; }
            public Nullable<int> expires_in { get; set; }

            public AuthenticationToken()
            {
            }
        }

        /// <summary>
        /// Newtonsoft.Json fills this wrapper only from a JSON object with a dashboardProperties
        /// key. A bare JSON array binds to DashboardProperties[] instead.
        /// </summary>
        public class Dashboards
        {
            public DashboardProperties[] dashboardProperties { get; set; }

            public Dashboards()
            {
            }
        }

        /// <summary>
        /// hidden and refresh_interval_to_i are typed string here, while _readonly is a
        /// Nullable&lt;bool&gt;, so only _readonly reads as a flag.
        /// </summary>
        public class DashboardProperties
        {
            public string content_metadata_id { get; set; }
            public string description { get; set; }
            public string hidden { get; set; }
            public string id { get; set; }

            public string query_timezone { get; set; }

            /// <summary>
            /// The underscore keeps the name legal, since readonly is a C# keyword; the attribute
            /// binds it to the service's key, readonly.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("readonly")]
            public Nullable<bool> _readonly { get; set; }
            public string refresh_interval { get; set; }
            public string refresh_interval_to_i { get; set; }
            public string title { get; set; }
            public string user_id { get; set; }

            /// <summary>
            /// Space and Folder have identical members but are distinct types, so each is bound
            /// from its own key and one cannot be assigned to the other.
            /// </summary>
            public Space space { get; set; }
            public Folder folder { get; set; }

            public string content_favorite_id { get; set; }

            public Model model { get; set; }

            /// <summary>
            /// Bound from the nested object under the key can. Keys with no matching property in
            /// DashboardOptions are ignored under Newtonsoft.Json's default settings.
            /// </summary>
            public DashboardOptions can { get; set; }

        }

        /// <summary>
        /// Has the same members in the same order as Folder below. created_at stays a string here,
        /// while ConnectionProperty types its created_at as DateTime.
        /// </summary>
        public class Space
        {
            public string name { get; set; }
            public string parent_id { get; set; }
            public string id { get; set; }
            public string content_metadata_id { get; set; }
            public string created_at { get; set; }
            public string creator_id { get; set; }

            /// <summary>
            /// Nullable, so a reply without child_count gives null rather than zero.
            /// </summary>
            public Nullable<int> child_count { get; set; }

            public string external_id { get; set; }

            public Nullable<bool> is_embed { get; set; }
            public Nullable<bool> is_embed_shared_root { get; set; }
            public Nullable<bool> is_embed_users_root { get; set; }
            public Nullable<bool> is_personal { get; set; }
            public Nullable<bool> is_personal_descendant { get; set; }
            public Nullable<bool> is_shared_root { get; set; }
            public Nullable<bool> is_users_root { get; set; }

            public SpaceOptions can { get; set; }
        }

        /// <summary>
        /// Member for member the same as FolderOptions, but a separate type, so values of the two
        /// are not interchangeable.
        /// </summary>
        public class SpaceOptions
        {
            public Nullable<bool> index { get; set; }
            public Nullable<bool> show { get; set; }
            public Nullable<bool> create { get; set; }
            public Nullable<bool> see_admin_spaces { get; set; }
            public Nullable<bool> update { get; set; }
            public Nullable<bool> destroy { get; set; }
            public Nullable<bool> move_content { get; set; }
            public Nullable<bool> edit_content { get; set; }
        }



        public class Folder
        {
            public string name { get; set; }
            public string parent_id { get; set; }
            public string id { get; set; }
            public string content_metadata_id { get; set; }
            public string created_at { get; set; }
            public string creator_id { get; set; }

            public Nullable<int> child_count { get; set; }

            public string external_id { get; set; }

            public Nullable<bool> is_embed { get; set; }
            public Nullable<bool> is_embed_shared_root { get; set; }
            public Nullable<bool> is_embed_users_root { get; set; }
            public Nullable<bool> is_personal { get; set; }
            public Nullable<bool> is_personal_descendant { get; set; }
            public Nullable<bool> is_shared_root { get; set; }
            public Nullable<bool> is_users_root { get; set; }
            public FolderOptions can { get; set; }
        }

        public class FolderOptions
        {
            public Nullable<bool> index { get; set; }
            public Nullable<bool> show { get; set; }
            public Nullable<bool> create { get; set; }
            public Nullable<bool> see_admin_spaces { get; set; }
            public Nullable<bool> update { get; set; }
            public Nullable<bool> destroy { get; set; }
            public Nullable<bool> move_content { get; set; }
            public Nullable<bool> edit_content { get; set; }
        }


        /// <summary>
        /// Only id and label are bound; any other keys in the model object are dropped.
        /// </summary>
        public class Model
        {
            public string id { get; set; }
            public string label { get; set; }
        }

        public class DashboardOptions
        {
            public Nullable<bool> download { get; set; }
            public Nullable<bool> see_aggregate_table_lookml { get; set; }
            public Nullable<bool> index { get; set; }
            public Nullable<bool> run { get; set; }
            public Nullable<bool> show { get; set; }
            public Nullable<bool> see_lookml { get; set; }
            public Nullable<bool> import { get; set; }
            public Nullable<bool> schedule { get; set; }
            public Nullable<bool> render { get; set; }
        }


        /// <summary>
        /// A wrapper like Dashboards: its array sits under projectProperties, so a plain JSON array
        /// of projects binds to ProjectProperty[] and not to this type.
        /// </summary>
        public class Projects
        {
            public ProjectProperty[] projectProperties { get; set; }

        }

        public class ProjectProperty
        {
            /// <summary>
            /// ProjectProperty has no parameterless constructor, so Newtonsoft.Json builds it
            /// through this one. It matches the name and id keys to the parameters, then sets the
            /// remaining properties.
            /// </summary>
            public ProjectProperty(string name, string id)
            {
                this.name = name;
                this.id = id;
            }

            public string id { get; set; }
            public string name { get; set; }

            public string git_remote_url { get; set; }

            public string git_username { get; set; }

            public string git_production_branch_name { get; set; }

            public string git_username_user_attribute { get; set; }

            public string git_password_user_attribute { get; set; }

            public string git_service_name { get; set; }

            public string git_application_server_http_port { get; set; }

            public string git_application_server_http_scheme { get; set; }

            public string pull_request_mode { get; set; }

            public Nullable<bool> validation_required { get; set; }

            public Nullable<bool> git_release_mgmt_enabled { get; set; }

            public Nullable<bool> allow_warnings { get; set; }
            public Nullable<bool> uses_git { get; set; }
            public Nullable<bool> is_example { get; set; }


            public ProjectOptions can { get; set; }

        }

        public class ProjectOptions
        {
            public Nullable<bool> webhook_deploy { get; set; }
            public Nullable<bool> show_manifest { get; set; }
            public Nullable<bool> index { get; set; }
            public Nullable<bool> show { get; set; }
            public Nullable<bool> validate { get; set; }
            public Nullable<bool> link_to_service { get; set; }
            public Nullable<bool> update { get; set; }
            public Nullable<bool> view_git_deploy_key { get; set; }
            public Nullable<bool> show_branches { get; set; }
            public Nullable<bool> deploy_ref_to_production { get; set; }
        }

        /// <summary>
        /// The same wrapper pattern: a JSON object needs a connectionProperties key to fill it.
        /// </summary>
        public class Connections
        {
            public ConnectionProperty[] connectionProperties { get; set; }

        }

        public class ConnectionProperty
        {
            public string name { get; set; }
            public Snippet[] snippets { get; set; }
            public string host { get; set; }
            public string port { get; set; }
            public string database { get; set; }

            public string db_timezone { get; set; }

            public string query_timezone { get; set; }

            public string schema { get; set; }

            public Nullable<int> max_connections { get; set; }

            public string max_billing_gigabytes { get; set; }

            public Nullable<bool> ssl { get; set; }

            public Nullable<bool> verify_ssl { get; set; }

            public string tmp_db_name { get; set; }

            public string jdbc_additional_params { get; set; }

            public Nullable<int> pool_timeout { get; set; }

            /// <summary>
            /// A non-nullable DateTime, so when the key is missing the property stays at
            /// DateTime.MinValue.
            /// </summary>
            public DateTime created_at { get; set; }

            public Nullable<int> user_id { get; set; }

            public string[] user_attribute_fields { get; set; }

            public string maintenance_cron { get; set; }

            public Nullable<int> last_regen_at { get; set; }

            public string last_reap_at { get; set; }

            public Nullable<bool> sql_runner_precache_tables { get; set; }

            public string after_connect_statements { get; set; }
            public Dialect dialect { get; set; }
            public string dialect_name { get; set; }
            public Nullable<bool> example { get; set; }
            public Nullable<bool> managed { get; set; }
            public Nullable<bool> pdts_enabled { get; set; }
            public string username { get; set; }
            public Nullable<bool> uses_oauth { get; set; }
            public string pdt_context_override { get; set; }
            public string tunnel_id { get; set; }
            public ConnectionPropertyOptions can { get; set; }


            /// <summary>
            /// With no access modifier this constructor is private. Outside code, and
            /// Newtonsoft.Json's default construction, therefore go through the seven-argument
            /// constructor below.
            /// </summary>
            ConnectionProperty()
            {
            }

            /// <summary>
            /// Every argument but password lands in a public property. password goes only into the
            /// private field below, which default serialization does not write out.
            /// </summary>
            public ConnectionProperty(string name, string host, string port, string database, string username, string password, string dialect_name)
            {
                this.name = name;
                this.host = host;
                this.port = port;
                this.database = database;
                this.username = username;
                this.password = password;
                this.dialect_name = dialect_name;

            }

            string password;
        }

        /// <summary>
        /// The dialect object nested inside a connection. DialectProperty, used by Dialects, is a
        /// different type with its own members.
        /// </summary>
        public class Dialect
        {
            public Nullable<bool> supports_cost_estimate { get; set; }
            public Nullable<bool> automatically_run_sql_runner_snippets { get; set; }
            public string[] connection_tests { get; set; }
            public Nullable<bool> supports_inducer { get; set; }
            public Nullable<bool> supports_multiple_databases { get; set; }
            public Nullable<bool> supports_persistent_derived_tables { get; set; }
            public Nullable<bool> has_ssl_support { get; set; }
            public string name { get; set; }
            public string label { get; set; }
            public Nullable<bool> supports_streaming { get; set; }
            public string persistent_table_indexes { get; set; }
            public string persistent_table_sortkeys { get; set; }
            public string persistent_table_distkey { get; set; }
        }

        public class ConnectionPropertyOptions
        {
            public Nullable<bool> index { get; set; }
            public Nullable<bool> index_limited { get; set; }
            public Nullable<bool> show { get; set; }
            public Nullable<bool> cost_estimate { get; set; }
            public Nullable<bool> access_data { get; set; }
            public Nullable<bool> explore { get; set; }
            public Nullable<bool> refresh_schemas { get; set; }
            public Nullable<bool> destroy { get; set; }
            public Nullable<bool> test { get; set; }
            public Nullable<bool> create { get; set; }
            public Nullable<bool> update { get; set; }
        }

        /// <summary>
        /// can refers to SnippetOptions, which has no members, so any object under can yields an
        /// empty instance.
        /// </summary>
        public class Snippet
        {
            public string name { get; set; }
            public string label { get; set; }
            public string sql { get; set; }
            public SnippetOptions can { get; set; }
        }

        public class SnippetOptions
        {
        }

        /// <summary>
        /// Wraps DialectProperty items under dialectProperties, following the same pattern as the
        /// other list types.
        /// </summary>
        public class Dialects
        {
            public DialectProperty[] dialectProperties { get; set; }

        }

        public class DialectProperty
        {
            public Nullable<int> default_max_connections { get; set; }
            public string default_port { get; set; }
            public Nullable<bool> installed { get; set; }
            public string label { get; set; }
            public string label_for_database_equivalent { get; set; }
            public string name { get; set; }
            public Supported_Options supported_options { get; set; }
            public DialectPropertyOptions can { get; set; }
        }

        /// <summary>
        /// The name keeps its underscore and capitals as written. Its can points at
        /// Supported_OptionsSettings, which is empty.
        /// </summary>
        public class Supported_Options
        {
            public Nullable<bool> additional_params { get; set; }
            public Nullable<bool> auth { get; set; }
            public Nullable<bool> host { get; set; }
            public Nullable<bool> project_name { get; set; }
            public Nullable<bool> schema { get; set; }
            public Nullable<bool> ssl { get; set; }
            public Nullable<bool> timezone { get; set; }
            public Nullable<bool> tmp_table { get; set; }
            public Nullable<bool> username_required { get; set; }
            public Nullable<bool> oauth_credentials { get; set; }
            public Supported_OptionsSettings can { get; set; }
        }

        /// <summary>
        /// Has no members; any keys in the matching JSON object are ignored and only an empty
        /// instance remains.
        /// </summary>
        public class Supported_OptionsSettings
        {
        }

        /// <summary>
        /// Empty like Supported_OptionsSettings, so DialectProperty.can holds only an empty
        /// instance.
        /// </summary>
        public class DialectPropertyOptions
        {
        }



        /// <summary>
        /// Keeps its array under lookMLModelProperties, like the other wrappers.
        /// </summary>
        public class LookMLModels
        {
            public LookMLModelProperty[] lookMLModelProperties { get; set; }
        }

        /// <summary>
        /// Its only constructor takes eight parameters named like the properties, so
        /// Newtonsoft.Json fills all eight through it.
        /// </summary>
        public class LookMLModelProperty
        {
            /// Self Constructor
            public LookMLModelProperty(bool has_content, string label, string name, string project_name, bool unlimited_db_connections, string[] allowed_db_connection_names, Explore[] explores, LookMLModelOptions can)
            {
                this.has_content = has_content;
                this.label = label;
                this.name = name;
                this.project_name = project_name;
                this.unlimited_db_connections = unlimited_db_connections;
                this.allowed_db_connection_names = allowed_db_connection_names;
                this.explores = explores;
                this.can = can;
            }

            /// <summary>
            /// has_content and unlimited_db_connections are plain bool, so a missing key reads as
            /// false rather than null.
            /// </summary>
            public bool has_content { get; set; }
            public string label { get; set; }
            public string name { get; set; }
            public string project_name { get; set; }
            public bool unlimited_db_connections { get; set; }
            public string[] allowed_db_connection_names { get; set; }
            public Explore[] explores { get; set; }
            public LookMLModelOptions can { get; set; }
        }

        /// <summary>
        /// Plain bool flags, unlike the Nullable&lt;bool&gt; option types above: a missing key
        /// reads as false, so false cannot be told apart from absent.
        /// </summary>
        public class LookMLModelOptions
        {
            public bool index { get; set; }
            public bool show { get; set; }
            public bool create { get; set; }
            public bool update { get; set; }
            public bool destroy { get; set; }
        }

        /// <summary>
        /// description is typed Object. Newtonsoft.Json stores a JSON string as a string, a JSON
        /// object as a JObject and null as null.
        /// </summary>
        public class Explore
        {
            public Object description { get; set; }
            public string label { get; set; }
            /// <summary>
            /// Here hidden is a bool, while DashboardProperties types its hidden as a string.
            /// </summary>
            public bool hidden { get; set; }
            public string group_label { get; set; }
            public string name { get; set; }
            public ExploreOptions can { get; set; }
        }

        /// <summary>
        /// Has no members, so Explore.can always deserializes to an empty instance.
        /// </summary>
        public class ExploreOptions
        {
        }





        /// <summary>
        /// Built through its three-parameter constructor. sudo_user_id stays Object so that a
        /// number, a string or null can all bind, and can reuses DialectOptions.
        /// </summary>
        public class Session
        {
            public Session(string workspace_id, Object sudo_user_id, DialectOptions can)
            {
                this.workspace_id = workspace_id;
                this.sudo_user_id = sudo_user_id;
                this.can = can;
            }

            public string workspace_id { get; set; }
            public Object sudo_user_id { get; set; }
            public DialectOptions can { get; set; }
        }

        /// <summary>
        /// Within this file only Session.can uses this type. view and update are plain bool and
        /// read false when absent.
        /// </summary>
        public class DialectOptions
        {
            public bool view { get; set; }
            public bool update { get; set; }
        }

    }
}
