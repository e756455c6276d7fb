/*
 * Shows and tests the connection string for the database type named in
 * Constants.EXTERNAL_CONFIG.DATABASE_TYPE. getConnectionString and setConnectionString map that
 * type to one config field, and both the constructor and the Connect handler go through them.
 * Connect stores the typed text first, then asks DataTableContext for a connection and checks the
 * ETL config table. Any exception puts the old string back and logs the error.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.DataRepository;
using GalsaVo.Core.Helpers;
using System;
using System.Data;
using System.Windows.Forms;

namespace GalsaVo.Core.UI
{
    /// <summary>
    /// Login to the database of the current DATABASE_TYPE. The connection string is kept only when it
    /// opens; the connection is then the current one and the ETL config table is in place.
    /// </summary>
    public partial class MSSQLServerLoginScreen : Form
    {
        public MSSQLServerLoginScreen()
        {
            InitializeComponent();
            label_msSqlServerLogin_databaseType.Text = "Database Type : " + Constants.EXTERNAL_CONFIG.DATABASE_TYPE;
            // The box starts with whatever the config field currently holds for this type; a null
            // field shows as an empty box.
            textBox_msSqlServerLogin_connString.Text = getConnectionString();
        }

        private void button_msSqlServerLogin_connect_Click(object sender, EventArgs e)
        {
            // Read before anything is written, so a failed attempt restores the exact earlier
            // value and not the text the user typed.
            string previousConnectionString = getConnectionString();
            try
            {
                // getTargetDatabaseConnection takes no argument, so the string is stored in the
                // config field before the connection is requested rather than passed in.
                setConnectionString(textBox_msSqlServerLogin_connString.Text.Trim());
                IDbConnection connection = DataTableContext.getTargetDatabaseConnection();
                // Open and then Close only prove the string works; the connection kept below is
                // therefore closed.
                connection.Open();
                connection.Close();
                // If this check throws, control goes to the catch: the string is rolled back and
                // CURRENT_MSSQL_CONNECTION is left unchanged.
                DatabaseLoader.checkETLConfigTable();
                Constants.CURRENT_MSSQL_CONNECTION = connection;
                // Reached only on success; on failure the dialog stays open so the string can be
                // corrected.
                Close();
            }
            catch (Exception ex)
            {
                setConnectionString(previousConnectionString);
                Logger.LogError(ex, "Connection Error");
            }
        }

        private void button_msSqlServerLogin_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private static string getConnectionString()
        {
            switch (Constants.EXTERNAL_CONFIG.DATABASE_TYPE)
            {
                case "POSTGRESQL":
                    return Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING;
                case "MYSQL":
                    return Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING;
                case "MSSQL":
                    return Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING;
                default:
                    // The match is exact and case-sensitive, so "mssql" in lower case, like any
                    // other unlisted value, reads SQL_SERVER_CONN_STRING.
                    return Constants.EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING;
            }
        }

        private static void setConnectionString(string connectionString)
        {
            // This mapping must stay the same as getConnectionString's, or the rollback in the
            // Connect handler would restore a different field from the one that was changed.
            switch (Constants.EXTERNAL_CONFIG.DATABASE_TYPE)
            {
                case "POSTGRESQL":
                    Constants.EXTERNAL_CONFIG.POSTGRESQL_SERVER_CONN_STRING = connectionString;
                    break;
                case "MYSQL":
                    Constants.EXTERNAL_CONFIG.MYSQL_SERVER_CONN_STRING = connectionString;
                    break;
                case "MSSQL":
                    Constants.EXTERNAL_CONFIG.MSSQL_SERVER_CONN_STRING = connectionString;
                    break;
                default:
                    Constants.EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING = connectionString;
                    break;
            }
        }
    }
}
