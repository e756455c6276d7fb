/*
 * Groups the ETLConfig rows that belong to one named table.
 */
using System.Collections.Generic;

namespace GalsaVo.Core.Helpers
{
    class ETLConfigTable
    {
        public string tableName;
        public List<ETLConfig> rows = new List<ETLConfig>();
    }
}
