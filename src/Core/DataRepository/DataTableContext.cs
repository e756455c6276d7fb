/*
 * Loads DataTable rows into SQL Server, MySQL or PostgreSQL and builds the DDL and lookup queries
 * those loads need, choosing the dialect on every call from
 * Constants.EXTERNAL_CONFIG.DATABASE_TYPE. A run usually starts with
 * createETLConfigTableIfNOTExists, because it rewrites the static schema names in
 * DataInterfaceQueries, and every later load, check and lookup reads those names. Tables are then
 * created by createTableIfNOTExists from a DataTable's columns. They are filled by bulkLoad or,
 * for keyed upserts, by insertOrAppendByKey, which merges on SQL Server and deletes then inserts
 * on the other two. Most methods open a fresh connection from getTargetDatabaseConnection instead
 * of using their connection argument, so each statement runs in its own session unless a method
 * keeps one open.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.Helpers;
using GalsaVo.Core.Interfaces;
using Dapper;
using MySql.Data.MySqlClient;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime;

using static Dapper.SqlMapper;

namespace GalsaVo.Core.DataRepository
{
    /// <summary>
    /// This class can be used to create tables, create columns, truncate and load data into tables etc.
    /// </summary>
    internal class DataTableContext : IDataTableContext
    {
        /// <summary>
        /// Shared by every instance because it is static. It maps a repeated column name to the
        /// next numeric suffix that getUpdatedColumnName will hand out. checkTableColumnNameMatch
        /// replaces it with an empty dictionary on each call, so suffix numbering restarts for
        /// every comparison.
        /// </summary>
        private static Dictionary<string, int> repeatingColumnCountIndexes = new Dictionary<string, int>();

        private IDbConnection _connection;

        /// <summary>
        /// The connection-string constructor sets this to a new connection for the configured
        /// database type. The methods below take a connection argument or open their own.
        /// </summary>
        public IDbConnection Connection
        {
            get
            {
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }

        private SqlTransaction _transaction;

        public SqlTransaction Transaction
        {
            get
            {
                return _transaction;
            }
            set
            {
                _transaction = value;
            }
        }

        private string _tableName;

        public string DestinationTableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
            }
        }

        /// <summary>
        /// Creates a new instance of DataTableContext for methods which do not need a SQLTransactions and can be used for activities which can be done outside a Transaction
        /// </summary>
        public DataTableContext()
        {
        }

        /// <summary>
        /// Creates a new instance of DataTableContext for methods which need a SQLTransactions
        /// </summary>
        public DataTableContext(string connectionString)
        {
            // getTargetDatabaseConnection picks the connection kind and its connection-string
            // setting from the configured database type.
            Connection = getTargetDatabaseConnection();
        }
        /// <summary>
        /// Prepares the control and QC schemas and returns true only when the ETL config table had
        /// to be created. The comparison runs before the control schema is reset to its default. So
        /// if the QC schema was set equal to the control schema (as the MySQL branch does), it also
        /// falls back to its default. Any other DATABASE_TYPE keeps the SQL Server create script
        /// and creates no schema.
        /// </summary>
        public bool createETLConfigTableIfNOTExists(IDbConnection dbConnection)
        {
            // The MySQL branch sets both schema names to its database; the others use the default
            // control schema and the table schema chosen in the window (the default when none was).
            if (DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME == DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA)
            {
                DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME = DataInterfaceQueries.DEFAULT_QC_SQL_TABLE_SCHEMA_NAME;
            }
            DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA = DataInterfaceQueries.DEFAULT_ETL_CTRL_TABLE_SCHEMA;
            string createConfigqueryScript = DataInterfaceQueries.QUERY_MSSQL_ETL_CONFIG_TABLE;
            if (Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "MSSQL")
            {
                // Both schemas must exist before the overload below creates the config table in
                // the control schema. createSchemaIfNOTExists checks first, so repeat calls change
                // nothing.
                createSchemaIfNOTExists(dbConnection, DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA);
                createSchemaIfNOTExists(dbConnection, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
            }
            else if (Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "MYSQL")
            {
                // In MySQL a schema and a database are the same thing, so both names become the
                // connected database's name. Later qualified names and existence checks then point
                // at that database.
                DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA = dbConnection.Database;
                DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME = dbConnection.Database;
                createConfigqueryScript = DataInterfaceQueries.QUERY_MYSQL_ETL_CONFIG_TABLE;
            }
            else if (Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "POSTGRESQL")
            {
                // Runs on the dbConnection argument itself, with no existence check, so repeat
                // calls succeed only when QUERY_POSTGRESQL_CREATE_SCHEMA tolerates a schema that
                // already exists.
                dbConnection.Execute(string.Format(DataInterfaceQueries.QUERY_POSTGRESQL_CREATE_SCHEMA, DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA));
                dbConnection.Execute(string.Format(DataInterfaceQueries.QUERY_POSTGRESQL_CREATE_SCHEMA, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME));
                createConfigqueryScript = DataInterfaceQueries.QUERY_POSTGRESQL_ETL_CONFIG_TABLE;
            }

            // Passes the schema name just settled, so the existence check and the create script
            // agree on where the table lives.
            return createETLConfigTableIfNOTExists(dbConnection, DataInterfaceQueries.ETL_CONFIG_TABLE_NAME, DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA, createConfigqueryScript);
        }
        /// <summary>
        /// Sends every row to the dialect-specific copy under the QC schema. SQL Server errors are
        /// logged and rethrown, so the caller still sees the failure. MySQL and PostgreSQL
        /// exceptions pass through without being logged here.
        /// </summary>
        public void truncateAndLoad(IDbConnection dbConnection, string tableName, DataTable dataTable)
        {
            try
            {
                copyDataTableToTargetSQLServer(dbConnection, tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, dataTable);
            }
            catch (SqlException ex)
            {
                Helpers.Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Passing an empty schema makes both steps use a bare bracketed name such as [T]. The copy
        /// always takes the SQL Server bulk-copy path, so dbConnection must be a SqlConnection.
        /// </summary>
        public void createAndLoadTempTable(IDbConnection dbConnection, string tableName, DataTable dataTable)
        {
            try
            {
                createTableIfNOTExists(dbConnection, tableName, "", dataTable);
                copyDataTableToMSSQLServer(dbConnection, tableName, "", dataTable);
            }
            catch (SqlException ex)
            {
                Helpers.Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Calls the same dialect-specific copy as truncateAndLoad, under the QC schema, and logs
        /// and rethrows only SqlException.
        /// </summary>
        public void appendLoad(IDbConnection dbConnection, string tableName, DataTable dataTable)
        {
            try
            {

                copyDataTableToTargetSQLServer(dbConnection, tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, dataTable);
            }
            catch (SqlException ex)
            {
                Helpers.Logger.LogError(ex);
                throw;
            }
        }
        /// <summary>
        /// Runs the configured truncate statement on its own fresh connection, quoting the name for
        /// the dialect, for example [qc].[sales] on SQL Server.
        /// </summary>
        public void truncateDestinationTable(IDbConnection dbConnection, string tableName, string schemaName)
        {

            using (var connection = getTargetDatabaseConnection())
            {
                string query = string.Format(DataInterfaceQueries.QUERY_TRUNCATE_DESTINATION, getQualifiedTableName(schemaName, tableName));
                connection.Execute(query);

            }
        }
        /// <summary>
        /// Dispatches on DATABASE_TYPE. Every branch passes
        /// DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, so the schemaName argument does not reach
        /// the copy. Unknown types take the SQL Server bulk copy.
        /// </summary>
        public void copyDataTableToTargetSQLServer(IDbConnection dbConnection, string tableName, string schemaName, DataTable dataTable)
        {
            switch (Constants.EXTERNAL_CONFIG.DATABASE_TYPE)
            {
                case "POSTGRESQL":
                    copyDataTableToPostgreSQLServer(dbConnection, tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, dataTable);
                    break;
                case "MYSQL":
                    copyDataTableToMySQLServer(dbConnection, tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, dataTable);
                    break;
                case "MSSQL":
                    copyDataTableToMSSQLServer(dbConnection, tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, dataTable);
                    break;
                default:
                    copyDataTableToMSSQLServer(dbConnection, tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, dataTable);
                    break;
            }
        }
        /// <summary>
        /// Assigning the using variable to the dbConnection parameter replaces the caller's
        /// connection only inside this method, and the fresh connection is disposed at the end of
        /// the block. The whole table goes over as one statement, built by
        /// MySQLDBContext.BulkInsert against the quoted, schema-qualified name.
        /// </summary>
        private void copyDataTableToPostgreSQLServer(IDbConnection dbConnection, string tableName, string schemaName, DataTable dataTable)
        {
            using (dbConnection = getTargetDatabaseConnection())
            {
                string destTableName = getQualifiedTableName(schemaName, tableName);
                string query = MySQLDBContext.BulkInsert(ref dataTable, destTableName);
                dbConnection.Execute(query);

            }
        }
        /// <summary>
        /// Same as the PostgreSQL copy but with the bare table name, which resolves against the
        /// database the MySQL connection string names.
        /// </summary>
        private void copyDataTableToMySQLServer(IDbConnection dbConnection, string tableName, string schemaName, DataTable dataTable)
        {
            using (dbConnection = getTargetDatabaseConnection())
            {
                string destTableName = tableName;
                string query = MySQLDBContext.BulkInsert(ref dataTable, destTableName);
                dbConnection.Execute(query);

            }
        }
        /// <summary>
        /// The cast needs a SqlConnection; any other connection type throws InvalidCastException
        /// here. Columns are mapped by name, so the DataTable's column order need not match the
        /// table's. Every DataTable column name must exist in the destination.
        /// </summary>
        private void copyDataTableToMSSQLServer(IDbConnection dbConnection, string tableName, string schemaName, DataTable dataTable)
        {
            using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy((SqlConnection)dbConnection))
            {
                // Zero removes the bulk copy time limit, so a large load is never stopped by a
                // timeout.
                sqlBulkCopy.BulkCopyTimeout = 0;
                // An empty schema gives [T], as createAndLoadTempTable uses; otherwise the name is
                // [schema].[T].
                if (string.IsNullOrEmpty(schemaName))
                {
                    sqlBulkCopy.DestinationTableName = string.Format("[{0}]", tableName);
                }
                else
                {
                    sqlBulkCopy.DestinationTableName = string.Format("[{0}].[{1}]", schemaName, tableName);
                }
                foreach (var col in dataTable.Columns)
                {
                    sqlBulkCopy.ColumnMappings.Add(col.ToString(), col.ToString());
                }

                sqlBulkCopy.WriteToServer(dataTable);
            }
        }
        /// <summary>
        /// MySQL and PostgreSQL use the by-schema definition query, while SQL Server and any other
        /// type use the plain one. The table is always looked up in the QC schema.
        /// </summary>
        internal SQLTable getTableByName(string tableName)
        {
            return getTableSchemaByName(Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "MYSQL" || Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "POSTGRESQL" ? DataInterfaceQueries.QUERY_GET_TABLE_DEFINITION_BY_SCHEMA : DataInterfaceQueries.QUERY_GET_TABLE_DEFINITION, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, tableName);
        }

        /// <summary>
        /// This method creates a SQL table if it doesn't exists, else does nothing
        /// </summary>

        public bool createTableIfNOTExists(IDbConnection dbConnection, string tableName, string schemaName, DataTable dataTable)
        {
            // The statement is built before the existence check. SQL Server gets [T] or
            // [schema].[T], MySQL gets the bare name in backticks, and PostgreSQL gets the quoted,
            // qualified name. For any other DATABASE_TYPE the statement stays empty.
            string createTableQuery = string.Empty;
            if (Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "MSSQL")
            {
                string destTableName = string.IsNullOrEmpty(schemaName) ? string.Format("[{0}]", tableName) : string.Format("[{0}].[{1}]", schemaName, tableName);
                createTableQuery = CreateTABLE(destTableName, dataTable);
            }
            else if (Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "MYSQL")
            {
                string destTableName = tableName;
                createTableQuery = CreateMySqlTABLE(destTableName, dataTable);
            }
            else if (Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "POSTGRESQL")
            {
                createTableQuery = CreatePostgreSqlTABLE(getQualifiedTableName(schemaName, tableName), dataTable);
            }
            //if the table does not exist, then create the table
            if (!checkIfTableExists(dbConnection, tableName, schemaName))
            {
                Helpers.Logger.LogThis("INFO", $"{schemaName}.{tableName} doesn't exist in the database. Creating new one.");

                using (var connection = getTargetDatabaseConnection())
                {
                    //create the table
                    connection.Execute(createTableQuery);
                }


                return true;
            }
            else
            {
                Helpers.Logger.LogThis("INFO", $"{schemaName}.{tableName} already exists in the database.");
                return false;
            }
        }

        /// <summary>
        /// Compares column names as sets, ignoring order, because both lists are sorted before
        /// SequenceEqual. Repeated names in sqlTable are renamed as getUpdatedColumnName numbers
        /// them. For example, incoming A, A, A becomes A, A_1, A_2 and matches only an existing
        /// table with exactly those three columns.
        /// </summary>
        internal bool checkTableColumnNameMatch(SQLTable existingTable, SQLTable sqlTable)
        {
            List<string> existingColumns = new List<string>();
            List<string> currentColumns = new List<string>();
            // Resetting the shared dictionary here makes numbering start at _1 for every
            // comparison; otherwise suffixes from earlier calls would carry over.
            repeatingColumnCountIndexes = new Dictionary<string, int>();
            foreach (var row in existingTable.columns)
            {
                existingColumns.Add(row.destColumnName);
            }
            foreach (var row in sqlTable.columns)
            {
                // Only a name already in currentColumns is renamed, so the first occurrence keeps
                // its plain name.
                if (currentColumns.Contains(row.destColumnName))
                {
                    currentColumns.Add(getUpdatedColumnName(row.destColumnName));
                }
                else
                {
                    currentColumns.Add(row.destColumnName);
                }

            }
            currentColumns.Sort();
            existingColumns.Sort();
            return currentColumns.SequenceEqual(existingColumns);

        }

        /// <summary>
        /// Returns name_N, where N starts at 1 and rises by one for each repeat of the same name.
        /// Trace for A: there is no entry, so the counter is 1; it returns A_1 and stores 2. The
        /// next call reads 2, returns A_2 and stores 3.
        /// </summary>
        private string getUpdatedColumnName(string destColumnName)
        {
            int initialCounter = 1;
            if (repeatingColumnCountIndexes.ContainsKey(destColumnName))
            {
                // Replaces the default of 1 with the stored next suffix.
                repeatingColumnCountIndexes.TryGetValue(destColumnName, out initialCounter);
            }
            string columnName = string.Format("{0}_{1}", destColumnName, initialCounter);
            repeatingColumnCountIndexes[destColumnName] = ++initialCounter;
            return columnName;
        }

        /// <summary>
        /// This method drops an existing Table if it exists
        /// </summary>

        public void dropTableIfExists(IDbConnection dbConnection, string tableName, string schemaName)
        {
            // Checking first makes dropping a missing table a no-op instead of a database error.
            // The drop itself runs on a new connection.
            if (checkIfTableExists(dbConnection, tableName, schemaName))
            {
                using (var connection = getTargetDatabaseConnection())
                {
                    String query = string.Format(DataInterfaceQueries.QUERY_DROP_TABLE, getQualifiedTableName(schemaName, tableName));
                    connection.Execute(query);
                }
            }


        }
        /// <summary>
        /// Returns false only when the table exists and the alter statement throws; a missing table
        /// counts as success. The name is always bracket-quoted, which is SQL Server syntax.
        /// </summary>
        public bool alterColumnDataType(IDbConnection dbConnection, string tableName, string schemaName, string columnName, string dataType)
        {
            if (checkIfTableExists(dbConnection, tableName, schemaName))
            {
                try
                {
                    using (var connection = getTargetDatabaseConnection())
                    {
                        String query = string.Format(DataInterfaceQueries.QUERY_ALTER_TABLE_DATA_TYPE, string.Format("[{0}].[{1}]", schemaName, tableName), columnName, dataType);
                        connection.Execute(query);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged at INFO level and swallowed, so updateDataTypes can
                    // record the column and move on to the next one.
                    Helpers.Logger.LogThis("INFO", $"{columnName} - Data Type Conversion : {ex.Message}");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Same create-if-missing flow as createTableIfNOTExists, but with a script supplied by the
        /// caller. Returns true only when it created the table.
        /// </summary>
        internal bool createETLConfigTableIfNOTExists(IDbConnection connection, string tableName, string schemaName, string queryCreateTable)
        {
            //if the table does not exist, then create the table
            if (!checkIfTableExists(connection, tableName, schemaName))
            {

                Helpers.Logger.LogThis("INFO", $"{schemaName}.{tableName} doesn't exist in the database. Creating new one.");

                using (var connObj = getTargetDatabaseConnection())
                {
                    //create the table
                    connObj.Execute(queryCreateTable);
                }

                return true;
            }
            else
            {
                Helpers.Logger.LogThis("INFO", $"[{schemaName}].[{tableName}] already exists in the database.");

                return false;
            }
        }
        /// <summary>
        /// Creates the schema only when checkIfSchemaExists does not report exactly one match. The
        /// statement is QUERY_CREATE_SCHEMA with the name inserted as given.
        /// </summary>
        public void createSchemaIfNOTExists(IDbConnection dbConnection, string resourceName)
        {
            if (!checkIfSchemaExists(dbConnection, resourceName))
            {
                using (var connection = getTargetDatabaseConnection())
                {
                    string query = CreateSchemaQuery(resourceName);
                    connection.Execute(query);
                }
            }
        }
        /// <summary>
        /// Upserts the rows by key. On SQL Server the rows are bulk copied into a session temp
        /// table and merged into the QC-schema table with QUERY_MERGE_SQL_TABLES; MySQL and
        /// PostgreSQL go to replaceRowsByKey instead. Any exception is logged with a failure note
        /// and rethrown.
        /// </summary>
        internal void insertOrAppendByKey(IDbConnection connection, DataTable dataTable, string tablename, List<SQLColumn> keyColumns, List<SQLColumn> columns)
        {
            using (var targetConnection = getTargetDatabaseConnection())
            {
                try
                {

                    // Opened explicitly and kept open for the whole method. The '#' temp table
                    // exists only within this session, and replaceRowsByKey needs an open
                    // connection to begin its transaction.
                    targetConnection.Open();
                    if (Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "MYSQL" || Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "POSTGRESQL")
                    {
                        replaceRowsByKey(targetConnection, dataTable, tablename, keyColumns);
                        return;
                    }
                    // Joins "#TmpTable_" to ten MMddHHmmss digits with one more underscore, so the
                    // name holds two underscores in a row. The leading '#' makes it a SQL Server
                    // local temp table.
                    string tempTable = String.Format("{0}_{1}", "#TmpTable_", DateTime.Now.ToString("MMddHHmmss"));

                    // With keys id and columns id and name, the four strings are: "TARGET.[id] =
                    // SOURCE.[id]"; "TARGET.[id] = SOURCE.[id] , TARGET.[name] = SOURCE.[name]";
                    // "[id], [name]"; and "SOURCE.[id], SOURCE.[name]". The update list covers
                    // every DataTable column, keys included.
                    string listOfColumnsForMerge = getMergeConditionFromKeys(keyColumns, " AND ");
                    string listOfColumnsInUpdate = getUpdateStatementFromColumns(dataTable.Columns, " , ");
                    string listOfColumnsInSource = getListOfColumnNames(dataTable.Columns, "");
                    string listOfColumnsInInsert = getListOfColumnNames(dataTable.Columns, "SOURCE");
                    Helpers.Logger.LogInfo("Incrementally loading the table based on the keys - " + listOfColumnsInSource);
                    Helpers.Logger.LogInfo("Creating the table  " + string.Format("[{0}]", tempTable) + "");
                    // CreateTABLE gives the temp table the DataTable's own column names and types,
                    // so the bulk copy below maps one to one by name.
                    string createTempTable = CreateTABLE(string.Format("[{0}]", tempTable), dataTable);
                    targetConnection.Execute(createTempTable);
                    Helpers.Logger.LogInfo(string.Format("[{0}]", tempTable) + " created.  Loading data..");
                    // Same bulk copy settings as copyDataTableToMSSQLServer, but aimed at the temp
                    // table on this open connection, so the rows are in the same session as the
                    // merge.
                    using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy((SqlConnection)targetConnection))
                    {
                        sqlBulkCopy.BulkCopyTimeout = 0;
                        sqlBulkCopy.DestinationTableName = string.Format("[{0}]", tempTable);
                        foreach (var col in dataTable.Columns)
                        {
                            sqlBulkCopy.ColumnMappings.Add(col.ToString(), col.ToString());
                        }

                        sqlBulkCopy.WriteToServer(dataTable);
                    }
                    Helpers.Logger.LogInfo(string.Format("[{0}]", tempTable) + " loaded successfully with the delta records. Merging table with " + string.Format("[{0}].[{1}]", DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, tablename));
                    // From here tempTable holds the schema-qualified bracketed form, which fills
                    // placeholders 1 and 6 of the merge template.
                    tempTable = string.Format("[{0}].[{1}]", DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, tempTable);
                    // The argument order must match QUERY_MERGE_SQL_TABLES. The final argument,
                    // unnumbered below, fills placeholder 6 with the same qualified temp name as
                    // placeholder 1.
                    String queryInsertUpdate = string.Format(
                        DataInterfaceQueries.QUERY_MERGE_SQL_TABLES,
                        //0
                        string.Format("[{0}].[{1}]", DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, tablename),
                        //1
                        tempTable,
                        //2
                        listOfColumnsForMerge,
                        //3
                        listOfColumnsInUpdate,
                        //4
                        listOfColumnsInSource,
                        //5
                        listOfColumnsInInsert,
                        tempTable
                        );
                    Helpers.Logger.LogInfo("Merge Query : " + queryInsertUpdate);
                    // ExecuteScalar runs the whole merge batch, and its return value is discarded.
                    targetConnection.ExecuteScalar(queryInsertUpdate);
                    Helpers.Logger.LogInfo("Merge Success!");
                }
                catch (Exception ex)
                {
                    Helpers.Logger.LogError(ex);
                    Helpers.Logger.LogInfo("Merge Failure!");
                    throw;
                }
                finally
                {
                    // Runs after success, after failure, and after the early return for MySQL and
                    // PostgreSQL.
                    targetConnection.Close();
                }

            }
        }
        /// <summary>
        /// MySQL and PostgreSQL take no MERGE of this form: the delta goes into a work table, the target rows
        /// holding the same keys are deleted and the delta is inserted in their place.
        /// </summary>
        private void replaceRowsByKey(IDbConnection targetConnection, DataTable dataTable, string tablename, List<SQLColumn> keyColumns)
        {
            // With no rows there is nothing to replace, so no work table is created or dropped.
            if (dataTable.Rows.Count == 0)
                return;
            string schemaName = DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME;
            // The work table name is tmptable_ plus ten MMddHHmmss digits. It stays unquoted until
            // getQualifiedTableName wraps it below.
            string tempTable = String.Format("{0}_{1}", "tmptable", DateTime.Now.ToString("MMddHHmmss"));
            string target = getQualifiedTableName(schemaName, tablename);
            string source = getQualifiedTableName(schemaName, tempTable);
            List<string> keyConditions = new List<string>();
            foreach (SQLColumn column in keyColumns)
            {
                // Each key gives one correlated condition. For key id on PostgreSQL with schema s
                // and table t: "s"."tmptable_…"."id" = "s"."t"."id". The DELETE below joins the
                // conditions with AND.
                keyConditions.Add(String.Format("{0}.{2} = {1}.{2}", source, target, quoteName(column.destColumnName)));
            }
            List<string> columnNames = new List<string>();
            foreach (DataColumn column in dataTable.Columns)
            {
                // The insert lists only the DataTable's columns, so any other target columns get
                // their defaults.
                columnNames.Add(quoteName(column.ColumnName));
            }
            try
            {
                // Creates the work table from the DataTable and fills it through the same dialect
                // copy the other loads use.
                createTableIfNOTExists(targetConnection, tempTable, schemaName, dataTable);
                copyDataTableToTargetSQLServer(targetConnection, tempTable, schemaName, dataTable);
                // The delete and the insert share one transaction. If the insert fails, disposing
                // without a commit rolls back the delete, so the target never keeps half of a
                // delta.
                using (IDbTransaction transaction = targetConnection.BeginTransaction())
                {
                    // Removes every target row whose key matches some work-table row, so the
                    // insert below does not duplicate existing keys.
                    targetConnection.Execute(String.Format("DELETE FROM {0} WHERE EXISTS (SELECT 1 FROM {1} WHERE {2})", target, source, String.Join(" AND ", keyConditions)), transaction: transaction);
                    targetConnection.Execute(String.Format("INSERT INTO {0} ({2}) SELECT {2} FROM {1}", target, source, String.Join(", ", columnNames)), transaction: transaction);
                    transaction.Commit();
                }
                Helpers.Logger.LogInfo("Merge Success!");
            }
            finally
            {
                // The work table is dropped whether the replace succeeded or threw; any exception
                // still propagates to insertOrAppendByKey.
                dropTableIfExists(targetConnection, tempTable, schemaName);
            }
        }

        /// <summary>
        /// Quotes an identifier for the configured dialect: double quotes for PostgreSQL, backticks
        /// for MySQL, and brackets for SQL Server and anything else. The name is wrapped exactly as
        /// given.
        /// </summary>
        internal static string quoteName(string name)
        {
            switch (Constants.EXTERNAL_CONFIG.DATABASE_TYPE)
            {
                case "POSTGRESQL":
                    return "\"" + name + "\"";
                case "MYSQL":
                    return "`" + name + "`";
                default:
                    return "[" + name + "]";
            }
        }

        /// <summary>
        /// For schema qc and table sales this gives [qc].[sales] on SQL Server and `qc`.`sales` on
        /// MySQL.
        /// </summary>
        private static string getQualifiedTableName(string schemaName, string tableName)
        {
            return quoteName(schemaName) + "." + quoteName(tableName);
        }

        /// <summary>
        /// Despite the parameter name, this receives every DataTable column and builds the MERGE
        /// update list. Quoting is brackets only, because only the SQL Server merge path calls it.
        /// </summary>
        private string getUpdateStatementFromColumns(DataColumnCollection keyColumns, string joinType)
        {
            string columnFormat = "TARGET.[{0}] = SOURCE.[{0}]";
            List<string> columnCollection = new List<string>();
            foreach (DataColumn column in keyColumns)
            {
                columnCollection.Add(String.Format(columnFormat, column.ColumnName));
            }
            return String.Join(joinType, columnCollection);
        }
        /// <summary>
        /// Builds the MERGE condition from the key columns' destination names; an empty key list
        /// yields an empty string.
        /// </summary>
        private string getMergeConditionFromKeys(List<SQLColumn> keyColumns, string joinType)
        {
            string columnFormat = "TARGET.[{0}] = SOURCE.[{0}]";
            List<string> columnCollection = new List<string>();
            foreach (SQLColumn column in keyColumns)
            {
                columnCollection.Add(String.Format(columnFormat, column.destColumnName));
            }
            return String.Join(joinType, columnCollection);
        }
        /// <summary>
        /// An empty prefix gives [a], [b], and the prefix SOURCE gives SOURCE.[a], SOURCE.[b].
        /// </summary>
        private string getListOfColumnNames(DataColumnCollection keyColumns, string prefix)
        {
            string columnFormat = prefix == "" ? "[{0}]" : prefix + ".[{0}]";
            List<string> columnCollection = new List<string>();
            foreach (DataColumn column in keyColumns)
            {
                columnCollection.Add(String.Format(columnFormat, column.ColumnName));
            }
            return String.Join(", ", columnCollection);
        }

        /// <summary>
        /// Runs on the given SqlConnection, which must already be open for ExecuteNonQuery. Columns
        /// and values are joined verbatim, so each value must already be a SQL literal such as 'x'
        /// or 5. A zero timeout lets the command run without a time limit.
        /// </summary>
        public void insertRow(SqlConnection dbConnection, string tableName, string schemaName, String[] columns, String[] values)
        {
            String query = string.Format(DataInterfaceQueries.QUERY_INSERT, string.Format("[{0}].[{1}]", schemaName, tableName), String.Join(",", columns), String.Join(",", values));
            using (var sqlCommand = new SqlCommand(query, dbConnection))
            {
                sqlCommand.CommandTimeout = 0;
                sqlCommand.ExecuteNonQuery();
            }
        }
        private string CreateSchemaQuery(string resourceName)
        {
            return string.Format(DataInterfaceQueries.QUERY_CREATE_SCHEMA, resourceName);
        }
        /// <summary>
        /// Looks up the stored config row whose src_qvd matches; the result is null when no row
        /// matches.
        /// </summary>
        internal dynamic getETLConfig(ETLConfig etlConfig)
        {
            //Getting the config from DB
            return searchObjectsInDB(DataInterfaceQueries.QUERY_ETL_CONFIG_SEARCH, etlConfig.src_qvd, etlConfig);
        }
        /// <summary>
        /// Returns true only when the scalar reads as exactly 1. The result is converted to text
        /// and parsed, so any numeric type works, while text that does not parse leaves the flag at
        /// 0. The query must return a non-null scalar.
        /// </summary>
        public bool checkIfTableExists(IDbConnection dbConnection, string tableName, string schemaName)
        {
            long tableFlag = 0;
            using (var connection = getTargetDatabaseConnection())
            {
                String query = string.Format(DataInterfaceQueries.QUERY_CHECK_IF_TABLE_EXISTS, schemaName, tableName);
                Int64.TryParse(connection.ExecuteScalar(query).ToString(), out tableFlag);
            }
            return tableFlag == 1;
        }
        /// <summary>
        /// Unlike checkIfTableExists, this casts the scalar straight to Int32, so the query must
        /// return an int; a long or decimal count throws InvalidCastException. Only a count of
        /// exactly 1 counts as existing.
        /// </summary>
        public bool checkIfSchemaExists(IDbConnection dbConnection, string schemaName)
        {
            int schemaRowCount = 0;
            using (var connection = getTargetDatabaseConnection())
            {
                String query = string.Format(DataInterfaceQueries.QUERY_CHECK_IF_SCHEMA_EXISTS, schemaName);
                schemaRowCount = (Int32)connection.ExecuteScalar(query);
            }
            return (schemaRowCount == 1);
        }

        /// <summary>
        /// Reads the largest incDateColumn value from the QC-schema table. A null scalar returns a
        /// fixed fallback date parsed from a literal, and any non-DateTime value throws on the
        /// cast.
        /// </summary>
        internal DateTime getMaxDateFromTable(IDbConnection connection, string tablename, string incDateColumn)
        {
            // The inner braces are a plain block; the finally disposes the connection instead of a
            // using statement.
            var targetConnection = getTargetDatabaseConnection();
            {
                try
                {
                    String query = string.Format(DataInterfaceQueries.QUERY_GET_MAX_TABLE_INC_DATE, incDateColumn, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, tablename);
                    var result = targetConnection.ExecuteScalar(query);
                    if (result != null)
                    { return (DateTime)result; }
                    else
                    { return DateTime.Parse("1900/01/01"); }
                }
                finally
                {
                    targetConnection?.Dispose();
                }
            }
        }
        /// <summary>
        /// Replaces the stored config for config.src_qvd. When a row is found it is deleted by
        /// src_qvd and the new one is inserted; otherwise the config is simply inserted. The delete
        /// and the insert run on separate connections with no shared transaction.
        /// </summary>
        internal void updateETLConfig(ETLConfig config)
        {
            if (searchObjectsInDB(DataInterfaceQueries.QUERY_ETL_CONFIG_SEARCH, config.src_qvd, config) != null)
            {
                // The interpolated string turns {{0}} into a literal {0}, which
                // deleteObjectsFromDB fills in. Single quotes are doubled first, so a'b becomes
                // 'a''b' in the WHERE clause.
                deleteObjectsFromDB($"DELETE FROM {getQualifiedTableName(DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA, DataInterfaceQueries.ETL_CONFIG_TABLE_NAME)} WHERE src_qvd = '{{0}}'", config.src_qvd?.Replace("'", "''"));
                insertObjectIntoDB(DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA + "." + DataInterfaceQueries.ETL_CONFIG_TABLE_NAME, config);
            }
            else
            {
                insertObjectIntoDB(getQualifiedTableName(DataInterfaceQueries.ETL_CTRL_TABLE_SCHEMA, DataInterfaceQueries.ETL_CONFIG_TABLE_NAME), config);
            }
        }


        /// <summary>
        /// Builds a SQL Server CREATE TABLE from a schema table shaped like GetSchemaTable output.
        /// Rows with IsHidden true are skipped, and AllowDBNull false adds NOT NULL. primaryKeys
        /// holds row indexes into schema. When it is null or empty, rows with IsKey true are used
        /// instead, and if there are none no constraint is written.
        /// </summary>
        public static string GetCreateSQL(string tableName, DataTable schema, int[] primaryKeys)
        {
            var sql = "CREATE TABLE [" + tableName + "] (\n";

            // columns
            foreach (DataRow col in schema.Rows)
            {
                if (schema.Columns.Contains("IsHidden") && (bool)col["IsHidden"])
                    continue;
                sql += "\t[" + col["ColumnName"] + "] " + SQLGetType(col);
                if (schema.Columns.Contains("AllowDBNull") && !(bool)col["AllowDBNull"]) sql += " NOT NULL";
                sql += ",\n";
            }

            // remove ",\n" and then add "\n"
            sql = sql.TrimEnd(',', '\n') + "\n";

            // primary keys
            string keySql = ", CONSTRAINT PK_" + tableName + " PRIMARY KEY CLUSTERED (";
            // Example: keys at rows 0 and 2, named Id and Code, give ", CONSTRAINT PK_T PRIMARY
            // KEY CLUSTERED (Id, Code)" plus a newline, once the trailing comma and space are
            // trimmed.
            var keysSpecified = primaryKeys != null && primaryKeys.Length > 0;
            if (keysSpecified)
            {
                foreach (var key in primaryKeys) keySql += schema.Rows[key]["ColumnName"] + ", ";
            }
            else
            {
                var pks = string.Join(", ", GetPrimaryKeys(schema));
                keySql += pks;
                // Without explicit keys, the constraint is written only when at least one IsKey
                // row was found.
                keysSpecified = pks.Length > 0;
            }

            keySql = keySql.TrimEnd(',', ' ', '\n') + ")\n";
            if (keysSpecified) sql += keySql;

            // close columns definition
            sql += ")";

            return sql;
        }
        /// <summary>
        /// Tries to alter each column to the type SQLGetType gives for size 255, precision 18 and
        /// scale 2; for example, String becomes VARCHAR(255) and Decimal becomes DECIMAL(18,2).
        /// Each column whose alter fails is returned with its lowercased target type and varchar as
        /// the default. An empty list means every alter succeeded or the table was missing.
        /// </summary>
        internal List<SQLColumnConversionStatus> updateDataTypes(IDbConnection connection, SQLTable sqlTable)
        {
            List<SQLColumnConversionStatus> failureList = new List<SQLColumnConversionStatus>();
            foreach (var column in sqlTable.columns)
            {
                DataColumn currColumn = new DataColumn();
                SQLColumnConversionStatus colStatus = new SQLColumnConversionStatus();
                // Both branches use destColumnName, so incremental date columns are named the same
                // way as the rest.
                if (column.isIncrementalDateColumn)
                {
                    currColumn.ColumnName = column.destColumnName;
                }
                else
                {
                    currColumn.ColumnName = column.destColumnName;
                }
                currColumn.DataType = column.DATA_TYPE;

                // SQLGetType throws for a type it does not map, and that exception is not caught
                // here.
                if (!alterColumnDataType(connection, sqlTable.tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, currColumn.ColumnName, SQLGetType(column.DATA_TYPE, 255, 18, 2)))
                {
                    colStatus.ColumnName = currColumn.ColumnName;
                    colStatus.TargetDataType = SQLGetType(column.DATA_TYPE, 255, 18, 2).ToLower();
                    colStatus.DefaultType = "varchar";
                    colStatus.Status = string.Format("Could not convert {0} to {1}. Defaulting to varchar.", currColumn.ColumnName, SQLGetType(column.DATA_TYPE, 255, 18, 2));
                    failureList.Add(colStatus);

                }
            }
            return failureList;
        }
        /// <summary>
        /// Builds a SQL Server CREATE TABLE from a DataTable's columns through
        /// SQLGetType(DataColumn). With primary key columns the constraint text ends in "))",
        /// closing both the key list and the table; without them a single ")" closes the table.
        /// With one INT column a and no key, the result is CREATE TABLE [T] (, newline, [a] INT,
        /// newline, ).
        /// </summary>
        public static string GetCreateFromDataTableSQL(string tableName, DataTable table)
        {
            string keySql;
            var sql = "CREATE TABLE [" + tableName + "] (\n";

            // columns
            foreach (DataColumn col in table.Columns)
            {
                sql += "[" + col.ColumnName + "] " + SQLGetType(col) + ",\n";
            }

            // remove ",\n" and then add "\n"
            sql = sql.TrimEnd(',', '\n') + "\n";

            // primary keys
            if (table.PrimaryKey.Length > 0)
            {
                keySql = "CONSTRAINT [PK_" + tableName + "] PRIMARY KEY CLUSTERED (";
                foreach (DataColumn col in table.PrimaryKey)
                {
                    keySql += "[" + col.ColumnName + "],";


                }
                keySql = keySql.TrimEnd(',') + "))\n";

                sql = sql + keySql;
            }

            if (table.PrimaryKey.Length == 0 && !sql.EndsWith(")"))
            {
                sql = sql + ")";
            }



            return sql;
        }
        /// <summary>
        /// Builds an ALTER TABLE that adds a foreign key from the relation's child columns to its
        /// parent columns, with NO ACTION on update and delete. An unnamed relation gets the name
        /// FK_child_parent. Column names are written unquoted, one per line.
        /// </summary>
        public static string GetCreateFromDatSetRelations(DataRelation relation)
        {
            string tableName = relation.ChildTable.TableName;
            string tableRelatedTo = relation.ParentTable.TableName;
            var sql = "ALTER TABLE [" + tableName + "] ADD CONSTRAINT \n";
            if (String.IsNullOrEmpty(relation.RelationName))
            {
                sql += "FK_" + tableName + "_" + tableRelatedTo;
            }
            else
            {
                sql += relation.RelationName;
            }
            sql += " FOREIGN KEY \n(\n";

            for (int i = 0; i < relation.ChildKeyConstraint.Columns.Length; i++)
            {
                sql += relation.ChildKeyConstraint.Columns[i].ColumnName;
                // A comma follows every column but the last, so columns a and b give a, then b,
                // each on its own line; a single column never gets a comma.
                if (relation.ChildKeyConstraint.Columns.Length > 1 & i < relation.ChildKeyConstraint.Columns.Length - 1)
                {
                    sql += ",";
                }
                sql += "\n";
            }

            sql = sql + "\n) REFERENCES " + tableRelatedTo + "\n(\n";
            for (int i = 0; i < relation.ParentKeyConstraint.Columns.Length; i++)
            {
                sql += relation.ParentKeyConstraint.Columns[i].ColumnName;
                if (relation.ParentKeyConstraint.Columns.Length > 1 & i < relation.ParentKeyConstraint.Columns.Length - 1)
                {
                    sql += ",";
                }
                sql += "\n";
            }
            sql += ") \n ON UPDATE NO ACTION  \n ON DELETE NO ACTION";

            return sql;
        }

        /// <summary>
        /// TLD goes to truncateAndLoad, APND and INC go to appendLoad, and any other code falls
        /// back to truncateAndLoad.
        /// </summary>
        internal void bulkLoad(IDbConnection connection, DataTable dataTable, string tablename, int dataLoadType)
        {
            switch (dataLoadType)
            {
                case SQLTable.ETLDataLoadType.TLD:
                    truncateAndLoad(connection, tablename, dataTable);
                    break;
                case SQLTable.ETLDataLoadType.APND:
                    appendLoad(connection, tablename, dataTable);
                    break;
                case SQLTable.ETLDataLoadType.INC:
                    //Implementing a work around for incremental insert and update
                    appendLoad(connection, tablename, dataTable);
                    break;
                default:
                    truncateAndLoad(connection, tablename, dataTable);
                    break;
            }
        }
        /// <summary> 
        /// Gets the primary keys from the schema table 
        /// </summary> 
        /// <param name="schema">Generic list which is returned by GetSchemaTable(IDbCommand)</param> 
        public static string[] GetPrimaryKeys(DataTable schema)
        {
            // When the schema has no IsKey column the result is an empty array, which GetCreateSQL
            // reads as no key.
            var keys = new List<string>();
            foreach (DataRow row in schema.Rows)
            {
                if (schema.Columns.Contains("IsKey") && (bool)row["IsKey"])
                    keys.Add(row["ColumnName"].ToString());
            }
            return keys.ToArray();
        }

        /// <summary> 
        /// Gets the equivalent SQL data type of the current (provider specific) type
        /// </summary> 
        /// <param name="type">Data type representation from schema (GetSchemaTable()["DataType"])</param>
        /// <param name="columnSize">Column size representation from schema (GetSchemaTable()["ColumnSize"])</param>
        /// <param name="numericPrecision">Numeric precision representation from schema (GetSchemaTable()["NumericPrecision"])</param>
        /// <param name="numericScale">Numeric scale representation from schema (GetSchemaTable()["NumericScale"])</param>
        public static string SQLGetType(object type, int columnSize, int numericPrecision, int numericScale)
        {
            // Matches on the type's full name. Strings: size -1 gives VARCHAR(255), a size above
            // 8000 gives VARCHAR(MAX), and any other size is used as is. Decimals: a scale above 0
            // gives DECIMAL(p,s); otherwise a precision above 10 gives BIGINT and anything smaller
            // gives INT, so precision 18 with scale 0 yields BIGINT. Any unlisted type, such as
            // System.Byte[], throws.
            switch (type.ToString())
            {
                case "System.String":
                    return "VARCHAR(" + (columnSize == -1 ? "255" : columnSize > 8000 ? "MAX" : columnSize.ToString()) + ")";
                case "System.Decimal":
                    if (numericScale > 0)
                        return "DECIMAL(" + numericPrecision + "," + numericScale + ")";
                    else if (numericPrecision > 10)
                        return "BIGINT";
                    else
                        return "INT";
                case "System.Double":
                case "System.Single":
                    return "REAL";
                case "System.Int64":
                    return "BIGINT";
                case "System.Int16":
                case "System.Int32":
                    return "INT";
                case "System.DateTime":
                    return "DATETIME";
                case "System.Boolean":
                    return "BIT";
                case "System.Byte":
                    return "TINYINT";
                case "System.Guid":
                    return "UNIQUEIDENTIFIER";
                default:
                    throw new Exception(type.ToString() + " not implemented.");
            }
        }
        /// <summary>
        /// Builds a SQL Server CREATE TABLE for an already quoted name such as [s].[T]. Columns are
        /// bracket-quoted. Strings and any unlisted type become nvarchar of MaxLength, or of
        /// DataInterfaceQueries.MAX_DEFAULT_MSSQL_VARCHAR_COLUMN_LEN when MaxLength is -1.
        /// </summary>
        public static string CreateTABLE(string tableName, DataTable table)
        {
            string sqlsc;
            sqlsc = "CREATE TABLE " + tableName + " (";
            for (int i = 0; i < table.Columns.Count; i++)
            {
                sqlsc += "\n [" + table.Columns[i].ColumnName + "] ";
                string columnType = table.Columns[i].DataType.ToString();
                switch (columnType)
                {
                    case "System.Int32":
                        sqlsc += " int ";
                        break;
                    case "System.Int64":
                        sqlsc += " bigint ";
                        break;
                    case "System.Int16":
                        sqlsc += " smallint";
                        break;
                    case "System.Byte":
                        sqlsc += " tinyint";
                        break;
                    case "System.Decimal":
                        sqlsc += " decimal(18,2) ";
                        break;
                    case "System.DateTime":
                        sqlsc += " datetime ";
                        break;
                    case "System.String":
                    default:
                        sqlsc += string.Format(" nvarchar({0}) ", table.Columns[i].MaxLength == -1 ? DataInterfaceQueries.MAX_DEFAULT_MSSQL_VARCHAR_COLUMN_LEN : table.Columns[i].MaxLength.ToString());
                        break;
                }
                // A Unique column is written as PRIMARY KEY, and its AutoIncrement and AllowDBNull
                // settings are then not written.
                if (table.Columns[i].Unique)
                    sqlsc += " PRIMARY KEY ";
                else
                {
                    if (table.Columns[i].AutoIncrement)
                        sqlsc += " IDENTITY(" + table.Columns[i].AutoIncrementSeed.ToString() + "," + table.Columns[i].AutoIncrementStep.ToString() + ") ";
                    if (!table.Columns[i].AllowDBNull)
                        sqlsc += " NOT NULL ";
                }
                sqlsc += ",";
            }
            // Substring drops the comma after the last column before the closing parenthesis.
            return sqlsc.Substring(0, sqlsc.Length - 1) + "\n)";
        }
        /// <summary>
        /// MySQL variant that wraps the name in backticks, so callers pass it bare. Strings and
        /// unlisted types become TEXT, and an AutoIncrement column is also made the primary key.
        /// Unique is not read here.
        /// </summary>
        public static string CreateMySqlTABLE(string tableName, DataTable table)
        {
            string sqlsc;
            sqlsc = "CREATE TABLE `" + tableName + "` (";
            for (int i = 0; i < table.Columns.Count; i++)
            {
                sqlsc += "\n `" + table.Columns[i].ColumnName + "` ";
                string columnType = table.Columns[i].DataType.ToString();
                switch (columnType)
                {
                    case "System.Int32":
                        sqlsc += " INT ";
                        break;
                    case "System.Int64":
                        sqlsc += " BIGINT ";
                        break;
                    case "System.Int16":
                        sqlsc += " SMALLINT ";
                        break;
                    case "System.Byte":
                        sqlsc += " TINYINT ";
                        break;
                    case "System.Decimal":
                        sqlsc += " DECIMAL(18,2) ";
                        break;
                    case "System.DateTime":
                        sqlsc += " DATETIME ";
                        break;
                    case "System.String":
                    default:
                        sqlsc += string.Format(" TEXT ");
                        break;
                }
                if (table.Columns[i].AutoIncrement)
                    sqlsc += " AUTO_INCREMENT PRIMARY KEY ";
                if (!table.Columns[i].AllowDBNull)
                    sqlsc += " NOT NULL ";
                sqlsc += ",";
            }
            return sqlsc.Substring(0, sqlsc.Length - 1) + "\n)";
        }
        /// <summary>
        /// PostgreSQL variant that uses the name as given, so callers pass it already quoted and
        /// qualified. Byte maps to SMALLINT and Decimal to NUMERIC with no precision. Only
        /// AllowDBNull is read; Unique and AutoIncrement are not.
        /// </summary>
        public static string CreatePostgreSqlTABLE(string tableName, DataTable table)
        {
            string sqlsc;
            sqlsc = "CREATE TABLE " + tableName + " (";
            for (int i = 0; i < table.Columns.Count; i++)
            {
                sqlsc += "\n \"" + table.Columns[i].ColumnName + "\" ";
                string columnType = table.Columns[i].DataType.ToString();
                switch (columnType)
                {
                    case "System.Int32":
                        sqlsc += " INTEGER ";
                        break;
                    case "System.Int64":
                        sqlsc += " BIGINT ";
                        break;
                    case "System.Int16":
                    case "System.Byte":
                        sqlsc += " SMALLINT ";
                        break;
                    case "System.Decimal":
                        sqlsc += " NUMERIC ";
                        break;
                    case "System.DateTime":
                        sqlsc += " TIMESTAMP ";
                        break;
                    case "System.String":
                    default:
                        sqlsc += " TEXT ";
                        break;
                }
                if (!table.Columns[i].AllowDBNull)
                    sqlsc += " NOT NULL ";
                sqlsc += ",";
            }
            return sqlsc.Substring(0, sqlsc.Length - 1) + "\n)";
        }

        /// <summary> 
        /// Gets the equivalent SQL data type of the current (provider specific) type
        /// </summary> 
        /// <param name="schemaRow">A schema row (GetSchemaTable().Rows[x])</param> 
        public static string SQLGetType(DataRow schemaRow)
        {
            // ColumnSize, NumericPrecision and NumericScale are read through ToString and
            // Int32.Parse, so each must hold a numeric value; DBNull makes the parse throw
            // FormatException.
            return SQLGetType(schemaRow["DataType"], Int32.Parse(schemaRow["ColumnSize"].ToString()), Int32.Parse(schemaRow["NumericPrecision"].ToString()), Int32.Parse(schemaRow["NumericScale"].ToString()));
        }

        /// <summary> 
        /// Gets the equivalent SQL data type of the current (provider specific) type
        /// </summary> 
        /// <param name="column">A data column</param> 
        public static string SQLGetType(DataColumn column)
        {
            // The fixed precision 10 and scale 2 make every Decimal column DECIMAL(10,2). A string
            // with MaxLength -1 becomes VARCHAR(255).
            return SQLGetType(column.DataType, column.MaxLength, 10, 2);
        }

        /// <summary>
        /// Copies the whole table into tableName on a new SQL Server connection. The copy holds a
        /// table lock, fires insert triggers and runs inside one internal transaction, so a failure
        /// rolls it back as a unit. No column mappings are set, so columns are matched by position,
        /// not by name.
        /// </summary>
        public static void BulkInsertDataTable(string connectionString, string tableName, DataTable table)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlBulkCopy bulkCopy = new SqlBulkCopy(
                    conn,
                    SqlBulkCopyOptions.TableLock |
                    SqlBulkCopyOptions.FireTriggers |
                    SqlBulkCopyOptions.UseInternalTransaction,
                    null
                    )
                { DestinationTableName = tableName };
                conn.Open();
                bulkCopy.WriteToServer(table);
                conn.Close();
            }
        }

        /// <summary>
        /// Maps a .NET type name to a SQL type name; anything unlisted, including System.String,
        /// becomes varchar.
        /// </summary>
        internal static string getSQLTypeFromDnetType(string dnetColumnType)
        {
            switch (dnetColumnType)
            {
                case "System.Int32":
                    return "int";
                case "System.Int64":
                    return "bigint";
                case "System.Int16":
                    return "smallint";
                case "System.Byte":
                    return "tinyint";
                case "System.Decimal":
                    return "decimal";
                case "System.DateTime":
                    return "datetime";
                case "System.String":
                default:
                    return "varchar";
            }
        }

        /// <summary>
        /// Reverses getSQLTypeFromDnetType using information_schema-style names, but the round trip
        /// is not exact. System.Byte goes to tinyint and comes back as Int16, and real returns
        /// Decimal. "integer" and "timestamp without time zone" are the PostgreSQL spellings, and
        /// unknown names become string.
        /// </summary>
        internal static Type getDnetTypeFromSQLType(string sqlColumnType)
        {
            switch (sqlColumnType)
            {
                case "int":
                case "integer":
                    return typeof(int);
                case "bigint":
                    return typeof(long);
                case "smallint":
                    return typeof(Int16);
                case "tinyint":
                    return typeof(Int16);
                case "decimal":
                    return typeof(Decimal);
                case "real":
                    return typeof(Decimal);
                case "numeric":
                    return typeof(Decimal);
                case "datetime":
                case "timestamp without time zone":
                    return typeof(DateTime);
                case "varchar":
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Dapper buffers Query results by default, so every row is read before the connection is
        /// disposed at the end of the using block.
        /// </summary>
        public List<Object> getListObjectsFromDB(string tableName)
        {
            IEnumerable<Object> ls = new List<Object>();
            using (var connection = getTargetDatabaseConnection())
            {
                String query = "SELECT * FROM " + tableName;
                ls = connection.Query<Object>(query);
            }
            return ls.ToList();
        }


        /// <summary>
        /// Returns a new, unopened connection for the configured database type on each call; the
        /// caller owns and disposes it. Dapper opens a closed connection for each command and
        /// closes it afterwards, so most methods here never call Open. Unknown types fall back to
        /// SqlConnection with SQL_SERVER_CONN_STRING.
        /// </summary>
        public static IDbConnection getTargetDatabaseConnection()
        {
            switch (Constants.EXTERNAL_CONFIG.DATABASE_TYPE)
            {
                case "POSTGRESQL":
                    return new NpgsqlConnection(Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING);
                case "MYSQL":
                    return new MySqlConnection(Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING);
                case "MSSQL":
                    return new SqlConnection(Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING);
                default:
                    return new SqlConnection(Constants.EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING);
            }
        }
        /// <summary>
        /// Every branch builds a context whose Connection comes from getTargetDatabaseConnection,
        /// so all four give the same connection kind for the current type.
        /// </summary>
        public static DataTableContext getTargetDatabaseContext()
        {
            switch (Constants.EXTERNAL_CONFIG.DATABASE_TYPE)
            {
                case "POSTGRESQL":
                    return new DataTableContext(Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING);
                case "MYSQL":
                    return new DataTableContext(Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING);
                case "MSSQL":
                    return new DataTableContext(Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING);
                default:
                    return new DataTableContext(Constants.EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING);
            }
        }
        public int insertObjectIntoDB(string tableName, object obj)
        {
            int insertRes;
            using (var connection = getTargetDatabaseConnection())
            {
                string insertQuery = generateInsertQuery(obj, tableName);
                insertRes = connection.Execute(insertQuery, obj);
            }
            return insertRes;
        }
        public object searchObjectsInDB(string searchQuery, string searchFilter, object obj)
        {
            using (var connection = getTargetDatabaseConnection())
            {
                return connection.Query<object>(string.Format(searchQuery, searchFilter?.Replace("'", "''")), new { brdCd = searchFilter }).SingleOrDefault();
            }
        }

        /// <summary>
        /// Loads column metadata for SCHEMA_NAME.tableName into a SQLTable. Two fixed column names
        /// are left out. is_nullable YES sets isNullable, and data_type maps through
        /// getDnetTypeFromSQLType.
        /// </summary>
        public SQLTable getTableSchemaByName(string searchQuery, string SCHEMA_NAME, string tableName)
        {
            IEnumerable<dynamic> schemaObject = null;
            SQLTable table = new SQLTable() { tableName = tableName, tableSchema = SCHEMA_NAME };
            table.columns = new List<SQLColumn>();
            using (var connection = getTargetDatabaseConnection())
            {
                // The template is lowercased before formatting, so the inserted names keep their
                // own case. They are also passed as the @schema and @table parameters.
                schemaObject = connection.Query<dynamic>(string.Format(searchQuery.ToLower(), SCHEMA_NAME, tableName), new { schema = SCHEMA_NAME, table = tableName }).ToList();
            }
            table.columns = new List<SQLColumn>();
            foreach (var columnRow in schemaObject)
            {
                if (columnRow.column_name != "bic_prcss_dttm" && columnRow.column_name != "bic_dest_load_id")
                {
                    SQLColumn column = new SQLColumn();
                    column.COLUMN_NAME = columnRow.column_name;
                    column.destColumnName = columnRow.column_name;
                    column.DATA_TYPE = getDnetTypeFromSQLType(columnRow.data_type);
                    column.isNullable = columnRow.is_nullable == "YES";
                    table.columns.Add(column);
                }
            }
            return table;
        }


        /// <summary>
        /// The filter is inserted as given, so the caller must escape quotes first, as
        /// updateETLConfig does. Returns the number of affected rows.
        /// </summary>
        public int deleteObjectsFromDB(string searchQuery, string searchFilter)
        {
            int deleteRes;
            using (var connection = getTargetDatabaseConnection())
            {
                deleteRes = connection.Execute(string.Format(searchQuery, searchFilter));
            }
            return deleteRes;
        }
        public string generateInsertQuery(object sourceType, string tableName)
        {
            MemberInfo[] methods = sourceType.GetType().GetMembers();
            List<string> columns = new List<string>();
            List<string> sqlParameters = new List<string>();
            for (int i = 0; i < methods.Length; i++)
            {
                if (methods[i].MemberType.ToString().ToLower().Contains("property"))
                {
                    columns.Add(methods[i].Name);
                    sqlParameters.Add("@" + methods[i].Name);
                }
            }
            return string.Format(DataInterfaceQueries.QUERY_INSERT, tableName, string.Join(",", columns.ToArray()), string.Join(",", sqlParameters.ToArray()));
        }
    }


}
