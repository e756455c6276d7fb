using System;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// One QVD field and the destination column it loads into.
    /// </summary>
    public class SQLColumn
    {
        public string COLUMN_NAME { get; set; }
        public string destColumnName { get; set; }
        public Type DATA_TYPE { get; set; }
        public bool isNullable { get; set; }
        public bool isKeyColumn { get; set; }
        public bool isIncrementalDateColumn { get; set; }
        public bool mustIncludeColumn { get; set; }
        public int maxColumnSize { get; set; }
    }
}
