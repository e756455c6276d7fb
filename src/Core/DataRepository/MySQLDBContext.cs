using GalsaVo.Core.DataClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace GalsaVo.Core.DataRepository
{
    /// <summary>
    /// Builds the multi-row INSERT that DataTableContext runs for MySQL and PostgreSQL. The caller runs the
    /// text without parameters, so each value is written as a quoted literal that the column type converts.
    /// </summary>
    internal class MySQLDBContext
    {
        public static string BulkInsert(ref DataTable dataTable, string destTableName)
        {
            List<string> columns = new List<string>();
            foreach (DataColumn column in dataTable.Columns)
            {
                columns.Add(DataTableContext.quoteName(column.ColumnName));
            }
            List<string> rows = new List<string>();
            foreach (DataRow row in dataTable.Rows)
            {
                List<string> values = new List<string>();
                foreach (object value in row.ItemArray)
                {
                    values.Add(getSQLLiteral(value));
                }
                rows.Add(string.Join(", ", values));
            }
            return string.Format(DataInterfaceQueries.QUERY_INSERT, destTableName, string.Join(", ", columns), string.Join("), (", rows));
        }

        private static string getSQLLiteral(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "NULL";
            }
            string text = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            // MySQL reads a backslash in a literal as an escape; PostgreSQL keeps it as it is.
            if (Constants.EXTERNAL_CONFIG.DATABASE_TYPE == "MYSQL")
            {
                text = text.Replace("\\", "\\\\");
            }
            return "'" + text.Replace("'", "''") + "'";
        }
    }
}
