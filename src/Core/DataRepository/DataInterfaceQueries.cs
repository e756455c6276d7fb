/*
 * Holds SQL text templates and the control-table schema names used to build statements for SQL
 * Server, MySQL and PostgreSQL targets. Most templates are composite format strings whose {n}
 * slots take values in order. The ETL config statements instead concatenate the schema property
 * each time they are read. The two schema names start at fixed defaults and can be replaced
 * through static properties, and every later read sees the replacement.
 */
using GalsaVo.Core.Helpers;

namespace GalsaVo.Core.DataRepository
{
    class DataInterfaceQueries
    {

        internal const string DEFAULT_ETL_CTRL_TABLE_SCHEMA = "bic_ctrl";
        internal const string DEFAULT_QC_SQL_TABLE_SCHEMA_NAME = "bic_s";
        static string mssql_etl_ctrl_schema = DEFAULT_ETL_CTRL_TABLE_SCHEMA;
        static string mssql_schema_name = DEFAULT_QC_SQL_TABLE_SCHEMA_NAME;

        /// <summary>
        /// Setting this changes every expression-bodied query below on its next read, because those
        /// properties concatenate the schema each time they are accessed.
        /// </summary>
        public static string ETL_CTRL_TABLE_SCHEMA { get => mssql_etl_ctrl_schema; set => mssql_etl_ctrl_schema = value; }
        public static string QC_SQL_TABLE_SCHEMA_NAME { get => mssql_schema_name; set => mssql_schema_name = value; }

        /// <summary>
        /// {0} is the schema and {1} the table name; the query yields 1 when the table exists and 0
        /// otherwise.
        /// </summary>
        public static string QUERY_CHECK_IF_TABLE_EXISTS = "SELECT CASE WHEN EXISTS((SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '{1}' AND TABLE_SCHEMA = '{0}')) THEN 1 ELSE 0 END";
        public static string QUERY_CHECK_IF_SCHEMA_EXISTS = "SELECT CASE WHEN EXISTS((SELECT * FROM sys.schemas WHERE name = '{0}')) THEN 1 ELSE 0 END";
        public static string QUERY_TRUNCATE_DESTINATION = "TRUNCATE TABLE {0}";
        public static string QUERY_CREATE_SCHEMA = "CREATE SCHEMA {0}"; //CREATE SCHEMA xyz
        public static string ETL_CONFIG_TABLE_NAME = "etl_load_config";
        public static string QUERY_MSSQL_ETL_CONFIG_TABLE => "CREATE TABLE " + ETL_CTRL_TABLE_SCHEMA + "." + ETL_CONFIG_TABLE_NAME + " ( cfg_id int IDENTITY(1,1) NOT NULL, src_qvd nvarchar(100) NULL, dest_table nvarchar(100) NULL, load_type nvarchar(100) NULL, load_keys nvarchar(100) NULL, inc_date nvarchar(100) NULL, max_date datetime NULL, active nvarchar(1) NULL )";
        /// <summary>
        /// A field initializer, so this text is built once; unlike the SQL Server and PostgreSQL
        /// versions it takes no schema and backtick-quotes the table name.
        /// </summary>
        public static string QUERY_MYSQL_ETL_CONFIG_TABLE = "CREATE TABLE `" + ETL_CONFIG_TABLE_NAME + "` ( cfg_id int(11) NOT NULL AUTO_INCREMENT primary key, src_qvd nvarchar(100) NULL, dest_table nvarchar(100) NULL, load_type nvarchar(100) NULL, load_keys nvarchar(100) NULL, inc_date nvarchar(100) NULL, max_date datetime NULL, active nvarchar(1) NULL )";
        public static string QUERY_POSTGRESQL_ETL_CONFIG_TABLE => "CREATE TABLE " + ETL_CTRL_TABLE_SCHEMA + "." + ETL_CONFIG_TABLE_NAME + " ( cfg_id serial primary key, src_qvd varchar(100) NULL, dest_table varchar(100) NULL, load_type varchar(100) NULL, load_keys varchar(100) NULL, inc_date varchar(100) NULL, max_date timestamp NULL, active varchar(1) NULL )";
        /// <summary>
        /// The double quotes make {0} a quoted identifier, so PostgreSQL keeps its case, and IF NOT
        /// EXISTS makes a repeated run a no-op.
        /// </summary>
        public static string QUERY_POSTGRESQL_CREATE_SCHEMA = "CREATE SCHEMA IF NOT EXISTS \"{0}\"";
        public static string QUERY_INSERT = "INSERT INTO {0}({1}) VALUES ({2})";
        /// <summary>
        /// {0} is the source QVD name, placed inside single quotes.
        /// </summary>
        public static string QUERY_ETL_CONFIG_SEARCH => "select * from " + ETL_CTRL_TABLE_SCHEMA + "." + ETL_CONFIG_TABLE_NAME + " where src_qvd = '{0}'";
        public static string QUERY_ALTER_TABLE_DATA_TYPE = "alter table {0} alter column {1} {2}";
        public static string QUERY_DROP_TABLE = "drop table {0}";
        /// <summary>
        /// {0} is the column, {1} the schema and {2} the table, with the last two wrapped in
        /// brackets.
        /// </summary>
        internal static string QUERY_GET_MAX_TABLE_INC_DATE = "SELECT MAX({0})  FROM [{1}].[{2}]";
        /// <summary>
        /// Matches on the bracketed string [schema].[table], with {0} the schema and {1} the table.
        /// </summary>
        public static string QUERY_GET_TABLE_DEFINITION = "SELECT ORDINAL_POSITION    , COLUMN_NAME    , DATA_TYPE    , CHARACTER_MAXIMUM_LENGTH    , IS_NULLABLE FROM INFORMATION_SCHEMA.COLUMNS WHERE '[' + TABLE_SCHEMA + '].[' + TABLE_NAME + ']' = '[{0}].[{1}]'";
        public static string QUERY_GET_TABLE_DEFINITION_BY_SCHEMA = "SELECT ORDINAL_POSITION, COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, IS_NULLABLE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = @schema AND TABLE_NAME = @table ORDER BY ORDINAL_POSITION";
        /// <summary>
        /// {0} is the target table, {1} the source, {2} the join condition, {3} the SET list, {4}
        /// the insert columns, {5} the insert values and {6} the table dropped after the merge in
        /// the same batch.
        /// </summary>
        public static string QUERY_MERGE_SQL_TABLES = "MERGE {0} AS TARGET USING {1} AS SOURCE ON({2}) " +
                "WHEN MATCHED " +
                " THEN UPDATE SET {3} " +
                "WHEN NOT MATCHED BY TARGET THEN INSERT({4}) VALUES({5}); " +
                "DROP TABLE {6};";

        internal static string MAX_DEFAULT_MSSQL_VARCHAR_COLUMN_LEN = "255";

    }
}
