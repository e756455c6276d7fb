/*
 * Declares a contract for moving DataTable contents into a SQL Server database and managing tables
 * there: schema and table checks and creation, truncation, dropping, bulk and row loads, plus
 * object-level insert, search and delete. Most members take their own connection argument
 * alongside the Connection and Transaction properties, so the contract leaves open which
 * connection an implementation actually uses.
 */
using GalsaVo.Core.Helpers;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace GalsaVo.Core.Interfaces
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly.
    /// </summary>
    interface IDataTableContext
    {
        IDbConnection Connection { get; set; }
        string DestinationTableName { get; set; }
        /// <summary>
        /// Typed to SqlClient, unlike the IDbConnection members, which ties transactions to SQL
        /// Server.
        /// </summary>
        SqlTransaction Transaction { get; set; }


        bool alterColumnDataType(IDbConnection dbConnection, string tableName, string schemaName, string columnName, string dataType);
        void appendLoad(IDbConnection dbConnection, string tableName, DataTable dataTable);
        bool checkIfSchemaExists(IDbConnection dbConnection, string schemaName);
        bool checkIfTableExists(IDbConnection dbConnection, string tableName, string schemaName);
        void copyDataTableToTargetSQLServer(IDbConnection dbConnection, string tableName, string schemaName, DataTable dataTable);
        void createAndLoadTempTable(IDbConnection dbConnection, string tableName, DataTable dataTable);
        bool createETLConfigTableIfNOTExists(IDbConnection dbConnection);
        void createSchemaIfNOTExists(IDbConnection dbConnection, string resourceName);
        bool createTableIfNOTExists(IDbConnection dbConnection, string tableName, string schemaName, DataTable dataTable);
        int deleteObjectsFromDB(string searchQuery, string searchFilter);
        void dropTableIfExists(IDbConnection dbConnection, string tableName, string schemaName);
        string generateInsertQuery(object sourceType, string tableName);
        List<object> getListObjectsFromDB(string tableName);
        SQLTable getTableSchemaByName(string searchQuery, string SCHEMA_NAME, string tableName);
        int insertObjectIntoDB(string tableName, object obj);
        /// <summary>
        /// Takes a SqlConnection rather than an IDbConnection, and receives column names and values
        /// as separate string arrays.
        /// </summary>
        void insertRow(SqlConnection dbConnection, string tableName, string schemaName, string[] columns, string[] values);
        object searchObjectsInDB(string searchQuery, string searchFilter, object obj);
        void truncateAndLoad(IDbConnection dbConnection, string tableName, DataTable dataTable);
        void truncateDestinationTable(IDbConnection dbConnection, string tableName, string schemaName);
    }
}
