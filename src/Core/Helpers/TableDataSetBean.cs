using System.Collections.Generic;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// A table of a Power BI push dataset definition.
    /// </summary>
    public class TableDataSetBean
    {
        public string name { get; set; }
        public List<PowerBIColumn> columns { get; set; }
        public List<Measure> measures { get; set; }
    }
}
