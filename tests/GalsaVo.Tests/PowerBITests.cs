/*
 * Tests the Power BI destination end to end against an in-process StubServer that answers the
 * token requests and the Power BI REST calls. Each test gets its own server on a free loopback
 * port and its own temporary settings folder. The constructor points the static Constants and
 * EXTERNAL_CONFIG at both, so every test starts from the same global settings. Sign-in runs
 * through the login page's private click handlers, and tasks run through HomeScreen's private
 * command-line runner, both reached by reflection. Failure paths are set up by adding a call to
 * the service's Busy set, which makes that call fail.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.Services;
using GalsaVo.Core.UI;
using GalsaVo.StubServer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>Power BI service destination, against the local Azure AD and Power BI stand-in.</summary>
    public class PowerBITests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test has its own folder for settings
        /// and QVDs, and Dispose deletes it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galsavo-pbi-" + Guid.NewGuid().ToString("N"));
        private readonly StubServer.StubServer server;
        private readonly PowerBIService pbi;
        /// <summary>
        /// Twelve rows, from ("1", "Name1") to ("12", "Name12"). With the push size of 5 set below,
        /// they go up in three batches of 5, 5 and 2.
        /// </summary>
        private static readonly string[][] People = Enumerable.Range(1, 12).Select(i => new[] { i.ToString(), "Name" + i }).ToArray();

        public PowerBITests()
        {
            Directory.CreateDirectory(dir);
            // Listening on port 0 makes the OS choose a free loopback port. The listener is
            // stopped just before the stub server binds that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new StubServer.StubServer(port);
            server.Start();
            // Single throws unless the server hosts exactly one PowerBIService.
            pbi = server.Services.OfType<PowerBIService>().Single();
            // These are the credentials the config below presents. A test that sends a different
            // secret is refused.
            pbi.AddClient("app-id", "app-secret");

            // These statics outlive a test and some tests change them (relationship detection,
            // type conversion, current workspace), so they are all set again here. Clearing TOKEN
            // means the first call must fetch a new token.
            Constants.CMD_LINE_EXECUTION = true;
            Constants.SETTINGS_DIRECTORY_PATH = dir;
            Constants.TOKEN = null;
            // The shared config object is changed in place through this reference.
            Config config = Constants.EXTERNAL_CONFIG;
            config.API_POWERBI_ROOT = server.Root + "/v1.0/myorg";
            // The {0} placeholder is left for the code under test to fill in.
            config.AZURE_TOKEN_URL = server.Root + "/{0}/oauth2/token";
            config.TENANT_ID = "tenant";
            config.AZURE_APP_ID = "app-id";
            config.AZURE_APP_SECRET = "app-secret";
            config.AZURE_CRED_LOGIN = false;
            config.MILLISECONDS = 0;
            // A push size of 5 makes the 12 sample rows need more than one batch.
            config.LIM_POWERBI_ROW_DATA_PUSH_SIZE = 5;
            config.DETECT_POWERBI_RELATIONSHIPS = false;
            config.POWERBI_ENFORCE_DATATYPE_CONVERSION = false;
            // Every test starts signed out.
            HomeScreen.POWERBI_SERVICE_SIGNIN = false;
        }

        public void Dispose()
        {
            // The server is stopped before the folder is deleted.
            server.Dispose();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SignIn_ListsTheWorkspacesAndTheChosenOnesDatasetsAndReports()
        {
            var sales = pbi.AddWorkspace("Sales");
            pbi.AddReport(sales, "Monthly", new byte[] { 1 });
            pbi.AddWorkspace("Finance");

            OnPage(page =>
            {
                // Choosing the user login shows its panel in place of the service principal's.
                page.Show();
                // Setting index 0 and then index 1 makes sure the selection really changes, so the
                // change handler runs even if the box already showed index 1.
                var loginType = HomeScreenTests.Field<ComboBox>(page, "comboBox_powerBIServiceLoginType");
                loginType.SelectedIndex = 0;
                loginType.SelectedIndex = 1;
                Assert.True(HomeScreenTests.Field<GroupBox>(page, "groupBox_credentialLogin").Visible);
                Assert.False(HomeScreenTests.Field<GroupBox>(page, "groupBox_servicePrincipalLogin").Visible);
                loginType.SelectedIndex = 0;

                // An empty field stops the connect: nothing is asked of the service.
                var before = Constants.CURRENT_POWERBI_USER_INFO = new PBIUser();
                // The previous line stored a fresh PBIUser as a marker. The handler replaces it
                // with a new value or null once it has talked to the service.
                HomeScreenTests.Field<TextBox>(page, "textbox_tenantId").Text = "";
                // Here the handler is expected to change nothing, so the wait stops after two
                // seconds rather than thirty. The assert then checks that the marker is still in
                // place.
                DateTime end = DateTime.Now.AddSeconds(2);
                Click(page, "btn_settings_connect_Click", () => Constants.CURRENT_POWERBI_USER_INFO != before || DateTime.Now > end);
                Assert.Same(before, Constants.CURRENT_POWERBI_USER_INFO);
                HomeScreenTests.Field<TextBox>(page, "textbox_tenantId").Text = "tenant";

                // A list that cannot be read is no sign-in.
                pbi.Busy.Add("GET datasets");
                // Busy "GET datasets" makes the stub fail the dataset listing. The handler then
                // clears the user info and the sign-in flag.
                Click(page, "btn_settings_connect_Click", () => Constants.CURRENT_POWERBI_USER_INFO != before);
                Assert.Null(Constants.CURRENT_POWERBI_USER_INFO);
                Assert.False(HomeScreen.POWERBI_SERVICE_SIGNIN);
                pbi.Busy.Clear();

                // The click counts as finished once the details grid has a data source.
                Click(page, "btn_settings_connect_Click", () => HomeScreenTests.Field<DataGridView>(page, "dataGridView_workspaceDetails").DataSource != null);

                Assert.Equal(new object[] { "Sales", "Finance" }, HomeScreenTests.Field<ComboBox>(page, "comboBox_msPowerbiService_listOfWorkspaces").Items.Cast<object>());
                // With no workspace chosen yet, the first one listed (Sales) becomes the current
                // one.
                Assert.Equal(sales.id, Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID);
                var grid = (List<LoginScreenData>)HomeScreenTests.Field<DataGridView>(page, "dataGridView_workspaceDetails").DataSource;
                // Only the Sales report appears in the grid. Finance's content is not listed, and
                // Sales has no datasets.
                Assert.Equal(new[] { "Report Monthly" }, grid.Select(row => row.Type + " " + row.Name));
            });
        }

        [Fact]
        public void SignIn_WithAWrongSecret_GetsNoTokenEvenAfterAnEarlierSignIn()
        {
            pbi.AddWorkspace("Sales");
            // This first token comes from the correct secret. Task.Run runs the async call on the
            // thread pool, so blocking on Result waits only for that call.
            Assert.NotNull(Task.Run(() => PushToPBI.getTokenAsync()).Result);
            var before = Constants.CURRENT_POWERBI_USER_INFO = new PBIUser();

            OnPage(page =>
            {
                HomeScreenTests.Field<TextBox>(page, "textbox_clientSecret").Text = "wrong";
                Click(page, "btn_settings_connect_Click", () => Constants.CURRENT_POWERBI_USER_INFO != before);
            });

            // The failed sign-in also drops the token left by the earlier successful one.
            Assert.Null(Constants.TOKEN);
            Assert.Null(Constants.CURRENT_POWERBI_USER_INFO);
            Assert.False(HomeScreen.POWERBI_SERVICE_SIGNIN);
        }

        [Fact]
        public void Task_CreatesOneDatasetWhoseTableHoldsEveryRowOfTheQvd()
        {
            var sales = pbi.AddWorkspace("Sales");
            string qvd = Qvd("People", new[] { "ID", "Name" }, People);
            // The token of an earlier sign-in has run out by the time the task runs.
            pbi.TokenLifetime = 2;
            Assert.NotNull(Task.Run(() => PushToPBI.getTokenAsync()).Result);
            Thread.Sleep(2100);

            // Passing reload as false means the task creates a new dataset and appends rows.
            Assert.True(RunTask(sales, "Staff", false, qvd));

            var dataset = Assert.Single(sales.datasets);
            Assert.Equal("Staff", dataset.name);
            // Every QVD row arrives in order and with the same values.
            Assert.Equal(People, dataset.rows["People"].Select(row => new[] { (string)row["ID"], (string)row["Name"] }));

            // The batch upload sends every row, a push size at a time; the API call answers a GET.
            PushToPBI.uploadDataBatch(sales.id, new Table { source = qvd, destination = "People" }, People.ToList(), Task.Run(() => PushToPBI.getTokenAsync()).Result, dataset.id);
            // The direct batch upload appends a second copy of the 12 rows, so the table then
            // holds 24.
            Assert.Equal(2 * People.Length, dataset.rows["People"].Count);
            // The raw GET of the workspace's datasets, sent with an empty body, returns text that
            // contains the new dataset's id.
            Assert.Contains(dataset.id, PushToPBI.GetApiResponse(Constants.EXTERNAL_CONFIG.API_POWERBI_ROOT + "/groups/" + sales.id + "/datasets", Task.Run(() => PushToPBI.getTokenAsync()), "", "GET"));

            // Rows the service refuses fail the task.
            pbi.Busy.Add("POST rows");
            // Busy "POST rows" makes every row push fail, so the task reports false.
            Assert.False(RunTask(sales, "Later", false, qvd));
        }

        [Fact]
        public void Task_WithTypeConversion_KeepsSignAndDecimalPointAndSendsTextInADateColumnAsItIs()
        {
            var sales = pbi.AddWorkspace("Sales");
            Constants.EXTERNAL_CONFIG.POWERBI_ENFORCE_DATATYPE_CONVERSION = true;

            // Amount is declared INTEGER but "-1,234" is not an integer in canonical form, so
            // QvdFile stores it as text. Day is declared DATE yet holds text.
            Assert.True(RunTask(sales, "Typed", false, QvdFile.WriteTyped(Path.Combine(dir, "Sales.qvd"), "Sales", new[] { "Amount", "Day" }, new[] { "INTEGER", "DATE" },
                new[] { "-1,234", "n/a" }, new[] { "1.5", "n/a" })));

            // With conversion on, "-1,234" becomes "-1234", keeping its sign and dropping the
            // thousands separator. "1.5" keeps its decimal point, and "n/a" passes through the
            // DATE column unchanged.
            Assert.Equal(new[] { "-1234 n/a", "1.5 n/a" }, Assert.Single(sales.datasets).rows["Sales"].Select(row => row["Amount"] + " " + row["Day"]));
        }

        [Fact]
        public void Task_Reload_EmptiesTheTableFirstAndCreatesADatasetNotYetThere()
        {
            var sales = pbi.AddWorkspace("Sales");
            string qvd = Qvd("People", new[] { "ID", "Name" }, People);

            // The second reload of Staff empties its table before pushing, so the count stays at
            // 12 rather than 24. Archive does not exist yet, so the reload creates it.
            Assert.True(RunTask(sales, "Staff", true, qvd));
            Assert.True(RunTask(sales, "Staff", true, qvd));
            Assert.True(RunTask(sales, "Archive", true, qvd));

            Assert.Equal(new[] { "Staff", "Archive" }, sales.datasets.Select(d => d.name));
            Assert.All(sales.datasets, d => Assert.Equal(People.Length, d.rows["People"].Count));

            // A table that cannot be emptied fails the reload, and no rows go onto the old ones.
            pbi.Busy.Add("DELETE rows");
            // Busy "DELETE rows" makes emptying the table fail, so the reload returns false.
            Assert.False(RunTask(sales, "Staff", true, qvd));
            // Staff still holds exactly its earlier 12 rows, so nothing was appended after the
            // failed delete.
            Assert.Equal(People.Length, sales.datasets[0].rows["People"].Count);
        }

        [Fact]
        public void Task_WithRelationshipDetection_JoinsTwoQvdsOnTheirSharedField()
        {
            var sales = pbi.AddWorkspace("Sales");
            Constants.EXTERNAL_CONFIG.DETECT_POWERBI_RELATIONSHIPS = true;

            // CustomerID is the only field name the two QVDs share.
            Assert.True(RunTask(sales, "Shop", false,
                Qvd("Customers", new[] { "CustomerID", "Name" }, new[] { "1", "Ann" }, new[] { "2", "Bob" }),
                Qvd("Orders", new[] { "OrderID", "CustomerID" }, new[] { "10", "2" })));

            var relationship = Assert.Single(Assert.Single(sales.datasets).relationships);
            // The relationship runs from Customers to Orders, joining CustomerID to CustomerID.
            Assert.Equal("Customers Orders CustomerID CustomerID",
                $"{relationship["fromTable"]} {relationship["toTable"]} {relationship["fromColumn"]} {relationship["toColumn"]}");
        }

        [Fact]
        public void Backup_WritesEveryReportOfTheChosenWorkspaceToTheFolder()
        {
            var sales = pbi.AddWorkspace("Sales");
            // Each report's content (i, 42) is different, so a file holding the wrong report's
            // bytes fails the check.
            var reports = Enumerable.Range(1, 4).Select(i => pbi.AddReport(sales, "Report" + i, new byte[] { (byte)i, 42 })).ToList();
            Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID = sales.id;

            // Wait returns false if the download takes longer than 30 seconds, which fails the
            // test instead of hanging it.
            Assert.True(Task.Run(() => PushToPBI.downloadPowerBIDataSetAsync(dir, Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID)).Wait(30000));

            // Each report is saved as its report name plus ".pbix" in the folder that was passed
            // in.
            Assert.All(reports, r => Assert.Equal(r.content, File.ReadAllBytes(Path.Combine(dir, r.name + ".pbix"))));
        }

        [Fact]
        public void JsonBox_SaveWritesTheFileTheLoadKeeps_AndRefusesTextThatIsNotJson()
        {
            var sales = pbi.AddWorkspace("Sales");
            string qvd = Qvd("People", new[] { "ID", "Name" }, People);
            // The saved config sends the People QVD to table "Crew" in dataset "Hand", names that
            // differ from the defaults so the later checks can tell which config was used.
            string saved = JsonConvert.SerializeObject(new { databaseList = new[] { new { name = "Hand", tables = new[] { new { source = qvd, destination = "Crew" } } } } });
            string file = Path.Combine(dir, Constants.PBI_CONFIG_FILE_NAME);
            // HomeScreen.sourceQvds is static, and the generated config is built from it.
            HomeScreen.sourceQvds = new List<TreeFileSelectedObject> { new TreeFileSelectedObject { qvdPath = qvd, qvdFileName = "People.qvd" } };
            HomeScreen form = HomeScreenTests.NewLayout();
            var box = HomeScreenTests.Field<TextBox>(form, "textbox_jsonConfiguration");
            // Enabling the advanced config and then resetting fills the box with the generated
            // config. That config does not count as a manual one.
            HomeScreenTests.Field<CheckBox>(form, "checkbox_msPowerbiService_enableAdvConfig").Checked = true;
            HomeScreenTests.Handler(form, "button_msPowerbiService_resetConfig_Click");
            Assert.Contains("databaseList", box.Text);
            Assert.False(Constants.CURRENT_POWERBI_DATASET_MANUAL_CONFIG);

            box.Text = saved;
            // Saving text from the box marks the config as manual.
            HomeScreenTests.Handler(form, "button_saveJsonConfig_Click");
            Assert.True(Constants.CURRENT_POWERBI_DATASET_MANUAL_CONFIG);
            box.Text = "{not json";
            // The saved text is not valid JSON. The check below shows that the file still holds
            // the earlier save.
            HomeScreenTests.Handler(form, "button_saveJsonConfig_Click");
            Assert.Equal(saved, File.ReadAllText(file));

            // The signed-in state is set directly here rather than through the login page.
            Assert.NotNull(Task.Run(() => PushToPBI.getTokenAsync()).Result);
            HomeScreen.POWERBI_SERVICE_SIGNIN = true;
            Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_ID = sales.id;
            Constants.EXTERNAL_CONFIG.CURRENT_WORKSPACE_NAME = "Sales";
            HomeScreenTests.Field<TextBox>(form, "textBox_msPowerBIService_datasetName").Text = "Staff";
            // A load that fails in a command-line run, which has no progress window, reports the failure and goes on.
            HomeScreen.progressBarForm = null;
            // Busy "POST datasets" makes creating the dataset fail. The handler is expected to
            // still finish and replace the marker.
            pbi.Busy.Add("POST datasets");
            var before = Constants.CURRENT_POWERBI_USER_INFO = new PBIUser();
            HomeScreenTests.Handler(form, "button_msPowerbiService_createPbiDataModel_Click");
            Assert.True(SpinWait.SpinUntil(() => Constants.CURRENT_POWERBI_USER_INFO != before, 30000));
            // The failed load leaves no dataset behind.
            Assert.Empty(sales.datasets);
            pbi.Busy.Clear();

            before = Constants.CURRENT_POWERBI_USER_INFO = new PBIUser();
            HomeScreenTests.Handler(form, "button_msPowerbiService_createPbiDataModel_Click");
            Assert.True(SpinWait.SpinUntil(() => Constants.CURRENT_POWERBI_USER_INFO != before, 30000));
            // The manual flag is static, so it is reset here before it can reach later tests.
            Constants.CURRENT_POWERBI_DATASET_MANUAL_CONFIG = false;

            var dataset = Assert.Single(sales.datasets);
            var table = Assert.Single(dataset.tables);
            // The dataset and table names come from the saved config, not from the "Staff" text
            // box or the QVD's own table name "People".
            Assert.Equal(new[] { "Hand", "Crew", "ID", "Name" }, new[] { dataset.name, (string)table["name"] }.Concat(table["columns"].Select(c => (string)c["name"])));
            Assert.Equal(People, dataset.rows["Crew"].Select(row => new[] { (string)row["ID"], (string)row["Name"] }));
        }

        [Fact]
        public void ConfigFromAFolder_PointsEachTableAtItsFile()
        {
            // The file is Sales.2020.qvd. The expected destination "Sales" keeps only the part of
            // the name before the first dot.
            string qvd = Qvd("Sales.2020", new[] { "ID" }, new[] { "1" });

            // The private static method is given the folder. It writes the config file there, with
            // one table for each QVD it finds.
            typeof(HomeScreen).GetMethod("updatePbiConfigFileWithOutPressKey", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { dir });

            var table = JsonConvert.DeserializeObject<CurrentEnvironment>(File.ReadAllText(Path.Combine(dir, Constants.PBI_CONFIG_FILE_NAME))).databaseList[0].tables.Single();
            Assert.Equal(new[] { qvd, "Sales" }, new[] { table.source, table.destination });
        }

        private string Qvd(string table, string[] fields, params string[][] rows)
        {
            // The file is written to the test folder as "<table>.qvd", and its path is returned.
            return QvdFile.Write(Path.Combine(dir, table + ".qvd"), table, fields, rows);
        }

        /// <summary>Runs a saved Power BI task the way the command line does; the task's type conversion is the config's.</summary>
        private static bool RunTask(PowerBIService.Workspace workspace, string dataset, bool reload, params string[] qvds)
        {
            // The runner reads the files to load from this static list.
            HomeScreen.sourceQvds = qvds.Select(q => new TreeFileSelectedObject { qvdPath = q, qvdFileName = Path.GetFileName(q) }).ToList();
            var destination = new MSPowerBIServiceDestination("", true, false, reload, dataset, null, "tenant", "app-id", "app-secret", workspace.name, workspace.id, Constants.EXTERNAL_CONFIG.POWERBI_ENFORCE_DATATYPE_CONVERSION);
            // The runner is private, so it is called by reflection with the task name and the
            // destination serialized to JSON, the same inputs a saved task provides.
            MethodInfo run = typeof(HomeScreen).GetMethod("executeRespectiveCmdlineTask", BindingFlags.NonPublic | BindingFlags.Static);
            // The call runs on the thread pool and the test blocks on its bool result.
            return Task.Run(() => (bool)run.Invoke(null, new object[] { "Microsoft PowerBI Service", JsonConvert.SerializeObject(destination) })).Result;
        }

        /// <summary>Opens the sign-in page on a thread of its own.</summary>
        private static void OnPage(Action<PowerBIServiceLogin> action)
        {
            Exception error = null;
            // WinForms controls need an STA thread, which the test thread may not be.
            var thread = new Thread(() =>
            {
                // Disposing the page closes it. Any exception, failed asserts included, is kept
                // and rethrown on the test thread so that xUnit reports it.
                try { using (var page = new PowerBIServiceLogin()) action(page); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw error;
        }

        private static void Click(PowerBIServiceLogin page, string handler, Func<bool> done)
        {
            // The handler's awaits go on on the page's thread, as in the window, where this loop runs them.
            var context = new PageThread();
            // The context is installed on the page's thread, so continuations the handler posts
            // land in the Work queue.
            SynchronizationContext.SetSynchronizationContext(context);
            // The handler is called with a null sender. It returns to this method as soon as it
            // first awaits.
            typeof(PowerBIServiceLogin).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
            // The queue is pumped until done() holds or 30 seconds pass, waiting up to 10 ms for
            // each item. A timeout does not throw; the caller's asserts catch it.
            for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; )
                if (context.Work.TryTake(out Action work, 10))
                    work();
        }

        private class PageThread : SynchronizationContext
        {
            public readonly System.Collections.Concurrent.BlockingCollection<Action> Work = new System.Collections.Concurrent.BlockingCollection<Action>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                // Post only queues the callback, and Click runs it later on the page thread. Send
                // is not overridden.
                Work.Add(() => callback(state));
            }
        }
    }
}
