using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.UI;
using GalsaVo.StubServer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>Google BigQuery, Salesforce and Looker pages of the main window, against their local stand-ins.</summary>
    public class CloudDestinationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galsavo-cloud-" + Guid.NewGuid().ToString("N"));
        private readonly string cwd = Environment.CurrentDirectory, settings = Constants.SETTINGS_DIRECTORY_PATH, logs = Constants.LOG_FOLDER_NAME;
        private readonly Config config = Constants.EXTERNAL_CONFIG;
        private readonly StubServer.StubServer server;
        private readonly HomeScreen form = HomeScreenTests.NewLayout();

        public CloudDestinationTests()
        {
            Directory.CreateDirectory(dir);
            // The pages write their CSV under the working folder, the BigQuery stand-in its tables under the settings.
            Environment.CurrentDirectory = Constants.SETTINGS_DIRECTORY_PATH = dir;
            Constants.LOG_FOLDER_NAME = Path.Combine(dir, "Logs");
            Constants.EXTERNAL_CONFIG = new Config();
            Constants.CMD_LINE_EXECUTION = true;
            Constants.CURRENT_LOOKER_INSTANCE = null;
            HomeScreen.sourceQvds = new List<TreeFileSelectedObject> { new TreeFileSelectedObject { qvdFileName = "Orders.qvd",
                qvdPath = QvdFile.Write(Path.Combine(dir, "Orders.qvd"), "Orders", new[] { "ID", "Name" }, new[] { "1", "Alpha" }, new[] { "2", "Beta, Gamma" }) } };
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new StubServer.StubServer(port);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            form.Dispose();
            Environment.CurrentDirectory = cwd;
            Constants.SETTINGS_DIRECTORY_PATH = settings;
            Constants.LOG_FOLDER_NAME = logs;
            Constants.EXTERNAL_CONFIG = config;
            Constants.CMD_LINE_EXECUTION = true;
            Constants.CURRENT_LOOKER_INSTANCE = null;
            Directory.Delete(dir, true);
        }

        private void Type(params string[] boxesAndTexts)
        {
            for (int i = 0; i < boxesAndTexts.Length; i += 2)
                HomeScreenTests.Field<TextBox>(form, boxesAndTexts[i]).Text = boxesAndTexts[i + 1];
        }

        /// <summary>Clicks a page's Load Data button. The upload ends on a failure's message, or on the success's message once the
        /// progress window is closed. From the success's message on, a window may be used only on its own thread, as on Windows
        /// under a debugger (not sooner: Mono's message box on the worker uses the other windows). A file ticked in the tree
        /// meanwhile leaves the upload alone.</summary>
        private List<string> LoadData(string handler)
        {
            bool ended = false, check = Control.CheckForIllegalCrossThreadCalls;
            List<string> messages;
            try
            {
                messages = HomeScreenTests.RunJob(form, handler, shown => ended = shown.Last() != "Conversion Successful."
                    || (Control.CheckForIllegalCrossThreadCalls = true) && HomeScreen.progressBarForm.IsDisposed,
                    () => HomeScreenTests.TickInTree(form, HomeScreen.sourceQvds[0].qvdPath));
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = check;
            }
            Assert.True(ended, "the progress window stayed open");
            return messages;
        }

        [Fact]
        public void BigQuery_LoadData_StoresQvdRowsWithHeaderAsSchema()
        {
            string key = Path.Combine(dir, "key.json");
            File.WriteAllText(key, ServiceAccountKey());
            Type("textBox_googleBigQuery_project_id", "proj", "textBox_googleBigQuery__dataset_id", "sales", "textBox_googleBigQuery__file_path", key);

            Assert.Equal(new[] { "Conversion Successful." }, LoadData("button_googleBigQuery_loadData_Click"));

            Assert.Equal(new[] { "ID,Name", "1,Alpha", "2,\"Beta, Gamma\"" },
                File.ReadAllLines(Path.Combine(dir, "BIGQUERY_STORE", "proj", "sales", "Orders.csv")));
        }

        [Fact]
        public void BigQuery_LoadData_MissingOrBadKeyFileFails()
        {
            string notAKey = Path.Combine(dir, "notakey.json");
            File.WriteAllText(notAKey, "{\"type\":\"service_account\",\"private_key\":\"none\"}");
            Type("textBox_googleBigQuery_project_id", "proj", "textBox_googleBigQuery__dataset_id", "sales", "textBox_googleBigQuery__file_path", Path.Combine(dir, "missing.json"));

            Assert.Equal(new[] { "Connection File Not Found" }, LoadData("button_googleBigQuery_loadData_Click"));
            Type("textBox_googleBigQuery__file_path", notAKey);
            Assert.Equal(new[] { "Conversion was not Successful. Check the logs" }, LoadData("button_googleBigQuery_loadData_Click"));
            Assert.False(Directory.Exists(Path.Combine(dir, "BIGQUERY_STORE")));
        }

        [Fact]
        public void Salesforce_LoadData_UploadsRowsAndRefusesWrongPassword()
        {
            var service = server.Services.OfType<SalesforceService>().Single();
            Type("textBox_Salesforce_ConsumerKey", service.ConsumerKey, "textBox_Salesforce_ConsumerSecret", service.ConsumerSecret,
                "textBox_Salesforce_Username", service.Username, "textBox_Salesforce_Password", "wrong",
                "textBox_Salesforce_InstanceUrl", server.Root, "textBox_Salesforce_FolderId", "00lFolder");

            Assert.Equal(new[] { "Conversion was not Successful. Check the logs" }, LoadData("button_Salesforce_loadData_Click"));
            Assert.Empty(service.DataSets);

            Type("textBox_Salesforce_Password", service.Password);
            Assert.Equal(new[] { "Conversion Successful." }, LoadData("button_Salesforce_loadData_Click"));
            var dataSet = service.DataSets["00lFolder/Orders"];
            Assert.Equal(new[] { "ID", "Name" }, dataSet.Columns);
            Assert.Equal(new[] { new[] { "1", "Alpha" }, new[] { "2", "Beta, Gamma" } }, dataSet.Rows);
        }

        /// <summary>Clicks the Looker login screen's Login with the given secret.</summary>
        private void LookerLogin(string secret)
        {
            Constants.EXTERNAL_CONFIG.LOOKER_API_ROOT = server.Root + "/api/4.0";
            using (var login = new LookerLoginScreen())
            {
                HomeScreenTests.Field<TextBox>(login, "textbox_clientId").Text = server.Services.OfType<LookerService>().Single().ClientId;
                var secretBox = HomeScreenTests.Field<TextBox>(login, "textbox_clientSecret");
                secretBox.Text = secret;
                Assert.NotEqual('\0', secretBox.PasswordChar);
                HomeScreenTests.Handler(login, "button_lookerLogin_login_Click");
            }
        }

        [Fact]
        public void Looker_LoginWithWrongSecret_ConnectsNothing()
        {
            bool selectionShown = false;
            Action answered = HomeScreenTests.Answer<LookerSelectionScreen>(screen => selectionShown = true);
            LookerLogin("wrong");
            answered();

            Assert.Null(Constants.CURRENT_LOOKER_INSTANCE);
            Assert.False(selectionShown);
        }

        [Fact]
        public void Looker_Login_OpensTheSelectionWhereAConnectionAndAProjectAreCreated()
        {
            var service = server.Services.OfType<LookerService>().Single();
            string[] dialects = null, projects = null;
            Action answered = HomeScreenTests.Answer<LookerSelectionScreen>(screen =>
            {
                Func<string, Control> box = name => HomeScreenTests.Field<Control>(screen, name);
                dialects = ((ComboBox)box("comboBox_looker_newConn_dialectName")).Items.Cast<string>().ToArray();
                foreach (var field in new[] { "name:bad", "host:db.local", "port:1433", "database:sales", "username:sa", "password:pw" })
                    box("textBox_looker_newConn_" + field.Split(':')[0]).Text = field.Split(':')[1];
                box("comboBox_looker_newConn_dialectName").Text = "no_such_dialect";
                HomeScreenTests.Handler(screen, "button_looker_createConn_Click");
                box("textBox_looker_newConn_name").Text = "warehouse";
                box("comboBox_looker_newConn_dialectName").Text = "mssql_2008";
                HomeScreenTests.Handler(screen, "button_looker_createConn_Click");
                box("textBox_looker_projectName").Text = "Sales Model";
                box("textBox_looker_projectID").Text = "sales_model";
                ((CheckBox)box("checkBox_looker_autoCreateLookML")).Checked = true;
                HomeScreenTests.Handler(screen, "button_lookerSelectionScreen_createProject_Click");
                projects = ((ComboBox)box("comboBox_lookerLogin_projectList")).Items.Cast<string>().ToArray();
                HomeScreenTests.Handler(screen, "button_lookerSelectionScreen_ok_Click");
            });
            LookerLogin(service.ClientSecret);
            answered();

            Assert.NotNull(Constants.CURRENT_LOOKER_INSTANCE);
            Assert.Contains("mssql_2008", dialects);
            Assert.Single(service.Connections);
            // the connection listed after the reload, chosen for the Looker page
            var connection = Constants.CURRENT_LOOKER_CONNECTION;
            Assert.Equal(new[] { "warehouse", "db.local", "1433", "sales", "sa" },
                new[] { connection.name, connection.host, connection.port, connection.database, connection.username });
            Assert.Equal(new[] { "Sales Model" }, projects);
            Assert.Equal("sales_model", (string)service.Models.Single()["project_name"]);
        }

        /// <summary>A service-account key file as the cloud console gives it, with a new RSA key in PKCS#8 PEM.</summary>
        private static string ServiceAccountKey()
        {
            RSAParameters k;
            using (var rsa = new RSACryptoServiceProvider(1024)) k = rsa.ExportParameters(true);
            byte[] rsaKey = Der(0x30, Int(new byte[] { 0 }), Int(k.Modulus), Int(k.Exponent), Int(k.D), Int(k.P), Int(k.Q), Int(k.DP), Int(k.DQ), Int(k.InverseQ));
            byte[] algorithm = Der(0x30, Der(0x06, new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01 }), new byte[] { 0x05, 0x00 });
            string pem = "-----BEGIN PRIVATE KEY-----\n"
                + Convert.ToBase64String(Der(0x30, Int(new byte[] { 0 }), algorithm, Der(0x04, rsaKey)), Base64FormattingOptions.InsertLineBreaks)
                + "\n-----END PRIVATE KEY-----\n";
            return JsonConvert.SerializeObject(new
            {
                type = "service_account", project_id = "proj", private_key_id = "key1", private_key = pem,
                client_email = "loader@proj.iam.gserviceaccount.com", client_id = "1", token_uri = "http://127.0.0.1:9/token"
            });
        }

        private static byte[] Int(byte[] value)
        {
            value = value.SkipWhile(b => b == 0).DefaultIfEmpty((byte)0).ToArray();
            return Der(0x02, (value[0] & 0x80) != 0 ? new byte[] { 0 } : new byte[0], value);
        }

        private static byte[] Der(byte tag, params byte[][] parts)
        {
            byte[] body = parts.SelectMany(p => p).ToArray();
            byte[] length = body.Length < 0x80 ? new[] { (byte)body.Length }
                : body.Length < 0x100 ? new byte[] { 0x81, (byte)body.Length } : new byte[] { 0x82, (byte)(body.Length >> 8), (byte)body.Length };
            return new[] { tag }.Concat(length).Concat(body).ToArray();
        }
    }
}
