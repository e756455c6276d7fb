using System.Collections.Generic;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// Body of a Power BI "add rows" request: one dictionary per row, keyed by column name.
    /// </summary>
    public class TableData
    {
        public List<Dictionary<string, string>> rows { get; set; }
    }
}
