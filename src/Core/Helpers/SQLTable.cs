/*
 * Describes where one QVD file lands in SQL: the source name and path, the destination table and
 * schema, the columns, and how loads write to it.
 */
using System.Collections.Generic;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// Mapping of one QVD file to a destination SQL table.
    /// </summary>
    public class SQLTable
    {
        public static class ETLDataLoadType
        {
            public const int TLD = 0;
            public const int APND = 1;
            public const int INC = 2;
        }

        public string tableName { get; set; }
        public string tableSchema { get; set; }
        public string sourceQVDName { get; set; }
        public string sourceQVDPath { get; set; }
        public List<SQLColumn> columns { get; set; }
        /// <summary>
        /// Holds one of the ETLDataLoadType codes 0, 1 or 2.
        /// </summary>
        public int dataLoadType { get; set; }
        public bool doNotUpdateSchema { get; set; }
    }
}
