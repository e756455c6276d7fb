/*
 * Pairs a list of SQLTable mappings with an integer load type, both stored exactly as the
 * constructor receives them.
 */
using GalsaVo.Core.Helpers;
using System.Collections.Generic;

namespace GalsaVo.Core.DataClasses
{
    class DatabaseMappingInfo
    {
        public List<SQLTable> QVD_SQL_DATA_MAPPING ;

        public int loadType;
        public DatabaseMappingInfo(List<SQLTable> qvdSqlDataMapping, int loadType)
        {
            QVD_SQL_DATA_MAPPING = qvdSqlDataMapping;
            this.loadType = loadType;
        }
    }
}
