/*
 * Integration tests that push QVD files into live MySQL and PostgreSQL databases through the
 * page's private load, check and login paths, reached by reflection. Every test instance has its
 * own temp folder and a random QVD name, so its target table and etl_load_config rows don't clash
 * with other cases. All settings live in static Constants and DataInterfaceQueries fields, so a
 * test must call UseDatabase before anything opens a connection or builds Table(). The usual order
 * is UseDatabase, SelectQvd, a mapping from ColumnControlMapping.loadQvdHeaderSQLMapping, then
 * Load, Rows and ConfigRows. Dispose drops the table and config rows and puts back the culture,
 * batch size and folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dapper;
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.DataRepository;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.UI;
using Newtonsoft.Json;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>
    /// Loads into MariaDB and PostgreSQL on 127.0.0.1 (tests/start-databases.sh); GALSAVO_TEST_MYSQL and
    /// GALSAVO_TEST_POSTGRES give other connection strings.
    /// </summary>
    public class SqlDestinationTests : IDisposable
    {
        /// <summary>
        /// Types lines up with Fields by position and is always passed whole, even when SelectQvd
        /// trims Fields to a shorter row width.
        /// </summary>
        static readonly string[] Fields = { "ID", "Name", "Amount", "Stamp", "Price" };
        static readonly string[] Types = { "INTEGER", null, null, "TIMESTAMP", "MONEY" };
        /// <summary>
        /// A fractional part adds part of a day: a row with Day2 + ".5" is expected back at noon on
        /// Day2's date.
        /// </summary>
        const string Day1 = "45000", Day2 = "45010"; // 2023-03-15 and 2023-03-25

        /// <summary>
        /// xUnit builds a new instance for every test case, so each Theory row gets its own folder
        /// and QVD name.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "galsavo-sql-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The QVD name decides the table name through GetTableNameFromQVDFileName, and it is the
        /// suffix that Dispose matches with LIKE.
        /// </summary>
        readonly string qvdName = "orders" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".qvd";
        /// <summary>
        /// This is read before the constructor switches the culture, so Dispose can restore the
        /// caller's culture.
        /// </summary>
        readonly CultureInfo culture = CultureInfo.CurrentCulture;
        /// <summary>
        /// Tests may lower the batch size, for example to 2 in the incremental test, so the
        /// starting value is kept for Dispose.
        /// </summary>
        readonly int batchSize = Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE;

        public SqlDestinationTests()
        {
            Directory.CreateDirectory(dir);
            // With the invariant culture, numeric strings such as "2.5" are written with a dot;
            // the incremental test switches to de-DE later to show the load doesn't depend on it.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Constants.CMD_LINE_EXECUTION = true;
        }

        public void Dispose()
        {
            // The connection goes to whichever database type the test left set, which is the one
            // the test loaded into.
            using (var connection = DataTableContext.getTargetDatabaseConnection())
            {
                connection.Execute("DROP TABLE IF EXISTS " + Table());
                // The leading % also catches the "other_" and "staff_" entries that some tests add
                // next to the main file.
                connection.Execute("DELETE FROM " + DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA + ".etl_load_config WHERE src_qvd LIKE @qvdNames", new { qvdNames = "%" + qvdName });
            }
            CultureInfo.CurrentCulture = culture;
            Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE = batchSize;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// An environment variable overrides the local default for each database.
        /// </summary>
        static string ConnectionString(string type)
        {
            return type == "MYSQL"
                ? Environment.GetEnvironmentVariable("GALSAVO_TEST_MYSQL") ?? "Server=127.0.0.1;Port=3306;Database=galsavo_test;Uid=galsavo;Pwd=galsavo;SslMode=None"
                : Environment.GetEnvironmentVariable("GALSAVO_TEST_POSTGRES") ?? "Host=127.0.0.1;Port=5432;Database=galsavo_test;Username=galsavo;Password=galsavo";
        }

        // As the page leaves it: the database type, its connection string and the schema box's default.
        static void UseDatabase(string type)
        {
            // Both connection strings are always set, so a later switch of DATABASE_TYPE, such as
            // the one a task file makes, still finds its server.
            Constants.EXTERNAL_CONFIG.DATABASE_TYPE = type;
            Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING = ConnectionString("MYSQL");
            Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING = ConnectionString("POSTGRESQL");
            Constants.EXTERNAL_CONFIG.MSSQL_ENFORCE_DATATYPE_CONVERSION = true;
            // The schemas are reset on every call because the login and command-line tests change
            // them.
            DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA = "bic_ctrl";
            DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME = "bic_s";
        }

        // A later version rewrites the file that an earlier load read.
        void SelectQvd(params string[][] rows)
        {
            // Every call writes to the same path, so a second SelectQvd overwrites the file the
            // earlier load read.
            string path = QvdFile.WriteTyped(Path.Combine(dir, qvdName), "Orders", Fields.Take(rows[0].Length).ToArray(), Types, rows);
            // This replaces the whole source list, so the mapping built next covers only this
            // file.
            HomeScreen.sourceQvds = new List<TreeFileSelectedObject> { new TreeFileSelectedObject { qvdFileName = qvdName, qvdPath = path } };
        }

        // The load button's path after the mapping is built: config rows, then the load task.
        static void Load(List<SQLTable> mapping)
        {
            Constants.QVD_SQL_DATA_MAPPING = mapping;
            // The config rows must exist before the private load task runs; if setup fails, the
            // test stops here and not inside the load.
            Assert.True(DatabaseLoader.SetupETLConfigTable());
            typeof(HomeScreen).GetMethod("LoadDatatoSQLDatabaseTask", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        // The data check the load button runs when conversion is not enforced, with its wait screen.
        static void Validate(List<SQLTable> mapping)
        {
            Constants.QVD_SQL_DATA_MAPPING = mapping;
            // The page's private static waitScreen field gets a new popup before the check runs.
            typeof(HomeScreen).GetField("waitScreen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new WaitScreenPopup());
            typeof(HomeScreen).GetMethod("preProcessDataTypesTask", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        string Table()
        {
            // Both parts are quoted by DataTableContext.quoteName for the current database type;
            // Rows and Dispose both use this name.
            return DataTableContext.quoteName(DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME) + "." + DataTableContext.quoteName(QVDMetaData.GetTableNameFromQVDFileName(qvdName));
        }

        List<dynamic> Rows()
        {
            using (var connection = DataTableContext.getTargetDatabaseConnection())
                return connection.Query("SELECT * FROM " + Table() + " ORDER BY id").ToList();
        }

        long ConfigRows()
        {
            // Convert.ToInt64 accepts whichever integral type each provider returns for COUNT(*).
            using (var connection = DataTableContext.getTargetDatabaseConnection())
                return Convert.ToInt64(connection.ExecuteScalar("SELECT COUNT(*) FROM " + DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA + ".etl_load_config WHERE src_qvd = @qvdName", new { qvdName }));
        }

        [Theory, InlineData("MYSQL"), InlineData("POSTGRESQL")]
        public void Load_WritesEveryRowWithAuditColumnsAndOneConfigRow(string type)
        {
            UseDatabase(type);
            Constants.EXTERNAL_CONFIG.SQL_OPTIONS_TRUNCATE_DEST = true;
            // The rows test an ID below the 32-bit range, a quote and a backslash in a name, a
            // non-ASCII character, a fractional day, and negative and fractional money.
            SelectQvd(new[] { "-5000000001", "Ann", "2.5", Day1, "1234.56" }, new[] { "2", "O'Hara \\ Co", "-1", Day2 + ".5", "4100.75" }, new[] { "3", "Zoë", "0.125", Day1, "-0.01" });
            // The page's check of the values when conversion is not enforced keeps a 64-bit integer column.
            List<SQLTable> validated = ColumnControlMapping.loadQvdHeaderSQLMapping();
            // The check works on its own mapping; the load below builds a new one, so the check's
            // type choice isn't passed on to it.
            Validate(validated);
            Assert.Equal(typeof(long), validated[0].columns[0].DATA_TYPE);

            Load(ColumnControlMapping.loadQvdHeaderSQLMapping());

            var rows = Rows();
            // All three rows arrive, so none is lost by splitting into batches or by escaping.
            Assert.Equal(3, rows.Count);
            var first = (IDictionary<string, object>)rows[0];
            // The two audit columns are added after the QVD's columns, and every name comes back
            // in lower case.
            Assert.Equal(new[] { "id", "name", "amount", "stamp", "price", "bic_prcss_dttm", "bic_dest_load_id" }, first.Keys);
            // Amount has no declared type and comes back as the text "2.5", a whole day comes back
            // at midnight, and MONEY comes back as a decimal.
            Assert.Equal(new object[] { -5000000001L, "Ann", "2.5", new DateTime(2023, 3, 15), 1234.56m }, first.Values.Take(5));
            Assert.Equal("O'Hara \\ Co", (string)rows[1].name);
            Assert.Equal("Zoë", (string)rows[2].name);
            Assert.Equal(new DateTime(2023, 3, 25, 12, 0, 0), (DateTime)rows[1].stamp);
            // One load writes the same bic_dest_load_id on every row.
            Assert.Single(rows.Select(r => (string)r.bic_dest_load_id).Distinct());
            // Only one config row is kept per source file.
            Assert.Equal(1, ConfigRows());
        }

        [Theory, InlineData("MYSQL"), InlineData("POSTGRESQL")]
        public void TruncateAndLoadTwiceKeepsOneCopy_AppendDoublesIt(string type)
        {
            UseDatabase(type);
            SelectQvd(new[] { "1", "Ann", "2.5", Day1 }, new[] { "2", "Bob", "3", Day2 });
            Constants.EXTERNAL_CONFIG.SQL_OPTIONS_TRUNCATE_DEST = true;
            Load(ColumnControlMapping.loadQvdHeaderSQLMapping());
            // Truncating before the second load leaves one copy of the data, not two.
            Load(ColumnControlMapping.loadQvdHeaderSQLMapping());
            Assert.Equal(2, Rows().Count);

            Constants.EXTERNAL_CONFIG.SQL_OPTIONS_TRUNCATE_DEST = false;
            Load(ColumnControlMapping.loadQvdHeaderSQLMapping());
            // Append mode adds a third copy on top of the table that was truncated and loaded, so
            // sorted ids read 1, 1, 2, 2.
            Assert.Equal(new long[] { 1, 1, 2, 2 }, Rows().Select(r => Convert.ToInt64((object)r.id)));
            // Three loads still leave a single config row, so reruns update that row instead of
            // adding one.
            Assert.Equal(1, ConfigRows());
        }

        /// <summary>
        /// ID (column 0) is the key and Stamp (column 3) is the incremental date, so the rows need
        /// at least four columns.
        /// </summary>
        static List<SQLTable> IncrementalMapping()
        {
            List<SQLTable> mapping = ColumnControlMapping.loadQvdHeaderSQLMapping();
            mapping[0].dataLoadType = SQLTable.ETLDataLoadType.INC;
            mapping[0].columns[0].isKeyColumn = true;
            mapping[0].columns[3].isIncrementalDateColumn = true;
            return mapping;
        }

        // Rows not later than max_date of the config row are skipped; later ones replace the rows of the same key.
        [Theory, InlineData("MYSQL"), InlineData("POSTGRESQL")]
        public void IncrementalLoadAddsOnlyNewerRowsByKey(string type)
        {
            UseDatabase(type);
            SelectQvd(new[] { "1", "Ann", "1", Day1 }, new[] { "2", "Bob", "2", Day1 }, new[] { "3", "Cy", "3", Day1 });
            Load(IncrementalMapping());
            Assert.Equal(3, Rows().Count);

            using (var connection = DataTableContext.getTargetDatabaseConnection())
                connection.Execute("UPDATE " + DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA + ".etl_load_config SET max_date = @max WHERE src_qvd = @qvdName", new { max = new DateTime(2023, 3, 20), qvdName });
            SelectQvd(new[] { "2", "Bob2", "2", Day1 }, new[] { "3", "Cy2", "3", Day2 }, new[] { "4", "Di", "4", Day2 });
            // de-DE uses a comma as its decimal separator; the load must still read the serial
            // dates and compare them with max_date.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Load(IncrementalMapping());

            Assert.Equal(new[] { "Ann", "Bob", "Cy2", "Di" }, Rows().Select(r => (string)r.name));
            Assert.Equal(1, ConfigRows());

            // Without key columns the newer rows are appended, each batch once.
            Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE = 2;
            SelectQvd(new[] { "5", "Ed", "5", Day2 }, new[] { "6", "Fay", "6", Day2 }, new[] { "7", "Gus", "7", Day2 });
            List<SQLTable> withoutKeys = IncrementalMapping();
            withoutKeys[0].columns[0].isKeyColumn = false;
            Load(withoutKeys);
            Assert.Equal(new[] { "Ann", "Bob", "Cy2", "Di", "Ed", "Fay", "Gus" }, Rows().Select(r => (string)r.name));
        }

        [Theory, InlineData("MYSQL"), InlineData("POSTGRESQL")]
        public void ConfigRowOfEachTableHoldsOnlyItsOwnKeys(string type)
        {
            UseDatabase(type);
            SelectQvd(new[] { "1", "Ann", "1", Day1 });
            Constants.QVD_SQL_DATA_MAPPING = IncrementalMapping();
            // The second table has no columns, so its config row gets the defaults.
            Constants.QVD_SQL_DATA_MAPPING.Add(new SQLTable { sourceQVDName = "other_" + qvdName, tableName = "other", columns = new List<SQLColumn>() });

            // One call writes a row for each table in the mapping.
            Assert.True(DatabaseLoader.SetupETLConfigTable());

            using (var connection = DataTableContext.getTargetDatabaseConnection())
            {
                var rows = connection.Query("SELECT load_type, load_keys, inc_date FROM " + DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA + ".etl_load_config WHERE src_qvd LIKE @qvdNames ORDER BY src_qvd", new { qvdNames = "%" + qvdName })
                    .Select(r => (string)r.load_type + "|" + (string)r.load_keys + "|" + (string)r.inc_date);
                // Sorted by src_qvd, the "orders" row comes before "other_"; the incremental row
                // lists only its own key and date column.
                Assert.Equal(new[] { "INC|id|stamp", "TLD||N/A" }, rows);
            }
        }

        // Through the page's login button; after a MySQL login the others take the schema in the box again.
        [Theory, InlineData("MYSQL", "Access denied"), InlineData("POSTGRESQL", "password authentication failed")]
        public void Login_BadConnectionStringFailsWithItsMessage(string type, string message)
        {
            UseDatabase(type);
            // The connection is cleared so the check after the failed attempt can see it was not
            // set.
            Constants.CURRENT_MSSQL_CONNECTION = null;
            HomeScreen form = HomeScreenTests.NewLayout();
            HomeScreenTests.Field<TextBox>(form, "textBox_msSqlServer_destSchema").Text = "vc_box";
            // The schema box holds "vc_box" while both schema fields already hold the MySQL
            // database name.
            DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA = DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME = "galsavo_test"; // as a MySQL login leaves them
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is captured to read the connection error, and the finally block
            // restores it.
            Console.SetOut(output);
            try
            {
                Action answered = HomeScreenTests.Answer<MSSQLServerLoginScreen>(login =>
                {
                    TextBox connectionString = (TextBox)login.Controls.Find("textBox_msSqlServerLogin_connString", true)[0];
                    // The login screen opens filled with the configured connection string.
                    Assert.Equal(ConnectionString(type), connectionString.Text);

                    // The later password key in the string takes the place of the earlier one, so
                    // the login fails.
                    connectionString.Text = ConnectionString(type) + ";Password=wrong";
                    HomeScreenTests.Handler(login, "button_msSqlServerLogin_connect_Click");
                    Assert.Contains("Connection Error: ", output.ToString());
                    Assert.Contains(message, output.ToString());
                    Assert.Null(Constants.CURRENT_MSSQL_CONNECTION);
                    // A failed login leaves the stored connection string unchanged.
                    Assert.Equal(ConnectionString(type), type == "MYSQL" ? Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING : Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING);

                    connectionString.Text = ConnectionString(type);
                    // With the right string the login succeeds, which the asserts after answered()
                    // confirm.
                    HomeScreenTests.Handler(login, "button_msSqlServerLogin_connect_Click");
                });
                HomeScreenTests.Handler(form, "button_msSqlServer_loginToDBServer_Click");
                answered();
                Assert.Equal("galsavo_test", Constants.CURRENT_MSSQL_CONNECTION.Database);
                // MySQL keeps its database as the schema, while PostgreSQL takes the schema typed
                // in the box.
                Assert.Equal(type == "MYSQL" ? "galsavo_test" : "vc_box", DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        // Data Load Options opened again from the page shows every file's table name and load type as left; the settings still save.
        [Fact]
        public void MappingScreenReopenedKeepsEveryFile()
        {
            UseDatabase("POSTGRESQL");
            SelectQvd(new[] { "1", "Ann", "2.5", Day1 });
            // A second, one-column file makes the screen show two rows of controls.
            HomeScreen.sourceQvds.Add(new TreeFileSelectedObject { qvdFileName = "staff_" + qvdName, qvdPath = QvdFile.Write(Path.Combine(dir, "staff_" + qvdName), "Staff", new[] { "ID" }, new[] { "1" }) });
            string[] names = new[] { "vc_", "vc_staff_" }.Select(n => n + QVDMetaData.GetTableNameFromQVDFileName(qvdName)).ToArray();
            // With no mapping the screen builds one from the source files, and a live connection
            // is set before the button is clicked.
            Constants.QVD_SQL_DATA_MAPPING = null;
            Constants.CURRENT_MSSQL_CONNECTION = DataTableContext.getTargetDatabaseConnection();
            HomeScreen form = HomeScreenTests.NewLayout();
            for (int visit = 0; visit < 2; visit++)
            {
                Action answered = HomeScreenTests.Answer<DatabaseMappingScreen>(screen =>
                {
                    Control[] tables = screen.Controls.Find("textBox_msSqlServer_destTable", true), loadTypes = screen.Controls.Find("comboBox_loadType", true);
                    // Values are typed only on the first visit; the second visit only checks that
                    // they survived.
                    for (int i = 0; i < 2 && visit == 0; i++)
                    {
                        tables[i].Text = names[i];
                        ((ComboBox)loadTypes[i]).SelectedIndex = SQLTable.ETLDataLoadType.APND;
                    }
                    Assert.Equal(names, tables.Select(t => t.Text));
                    Assert.All(loadTypes, c => Assert.Equal(SQLTable.ETLDataLoadType.APND, ((ComboBox)c).SelectedIndex));
                    HomeScreenTests.Handler(screen, "button_msSQLServer_LoadQVDtoDB_Click");
                });
                HomeScreenTests.Handler(form, "button_msSQLServer_dataLoadOptions_Click");
                answered();
            }

            // Loaded as incremental by key into the first table: opened again, its rows are the table's with the config row's flags.
            List<SQLTable> saved = Constants.QVD_SQL_DATA_MAPPING, loaded = IncrementalMapping().Take(1).ToList();
            loaded[0].tableName = names[0];
            Load(loaded);
            // With the two-file mapping back, the reopened screen must show the key checkbox on
            // column 1 and the date radio button on column 4, taken from the config row.
            Constants.QVD_SQL_DATA_MAPPING = saved;
            Action reopened = HomeScreenTests.Answer<DatabaseMappingScreen>(screen =>
            {
                Assert.True(((CheckBox)screen.Controls.Find("isKeyColumn_1", true)[0]).Checked);
                Assert.True(((RadioButton)screen.Controls.Find("isIncrementalDateColumn_4", true)[0]).Checked);
            });
            HomeScreenTests.Handler(form, "button_msSQLServer_dataLoadOptions_Click");
            // Dispose drops only the table named after the QVD, not the one with the "vc_" prefix,
            // so that table is dropped here.
            using (var connection = DataTableContext.getTargetDatabaseConnection())
                connection.Execute("DROP TABLE " + DataTableContext.quoteName(DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME) + "." + DataTableContext.quoteName(names[0]));
            reopened();

            string configFile = Path.Combine(dir, "galsavo.config");
            Assert.True(SettingsManager.saveConfigSettings(configFile, Constants.EXTERNAL_CONFIG, false));
            // The saved settings file doesn't keep the mapping screen, so it reads back as null.
            Assert.Null(SettingsManager.loadConfigSettings(configFile).DATABASE_MAPPING_SCREEN);
        }

        [Theory, InlineData("MySQL Server", "MYSQL"), InlineData("PostgreSQL Server", "POSTGRESQL")]
        public void CommandLineTaskLoads(string destination, string type)
        {
            UseDatabase(type);
            SelectQvd(new[] { "1", "Ann", "2.5", Day1 }, new[] { "2", "Bob", "3", Day2 });
            // The destination is the page's display name, and the same name is later passed to
            // standardizeSourceAndLower.
            GalsaVoTask task = new GalsaVoTask(HomeScreen.sourceQvds, destination);
            // Saved from the page: PostgreSQL's mapping was built before the schema was typed, MySQL's task has none yet.
            HomeScreen form = HomeScreenTests.NewLayout();
            HomeScreenTests.Field<TextBox>(form, "textBox_msSqlServer_dbConnString").Text = ConnectionString(type);
            Constants.QVD_SQL_DATA_MAPPING = type == "MYSQL" ? null : ColumnControlMapping.loadQvdHeaderSQLMapping();
            HomeScreenTests.Field<TextBox>(form, "textBox_msSqlServer_destSchema").Text = "vc_h"; // MySQL loads into its database
            // The key made by standardizeSourceAndLower picks which destination controls the page
            // reads into the task's config.
            task.destinationConfig = typeof(HomeScreen).GetMethod("GenerateDestinationConfigurationObject", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { LexicalFunctions.standardizeSourceAndLower(destination) });
            string taskFile = Path.Combine(dir, "sql.bict");
            task.saveGalsaVoTask(taskFile, task, false);
            // The settings are overwritten and the sources cleared, so the asserts below can show
            // that MainAsync restored them from the task file alone.
            Constants.EXTERNAL_CONFIG.DATABASE_TYPE = "MSSQL";
            Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING = Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING = "";
            HomeScreen.sourceQvds = null;

            ((System.Threading.Tasks.Task)typeof(HomeScreen).GetMethod("MainAsync", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "-task", taskFile } })).Wait();

            Assert.Equal(type, Constants.EXTERNAL_CONFIG.DATABASE_TYPE);
            // MySQL loads into its database, while PostgreSQL uses the schema typed in the box
            // after its mapping was built.
            Assert.Equal(type == "MYSQL" ? "galsavo_test" : "vc_h", DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
            Assert.Equal(2, Rows().Count);
            Assert.Equal(1, ConfigRows());
        }
    }
}
