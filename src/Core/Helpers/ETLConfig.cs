using System;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// One row of the ETL config table. Every public property is a column of that table
    /// (DataTableContext.generateInsertQuery inserts them all).
    /// </summary>
    class ETLConfig
    {
        public ETLConfig(string src_qvd, string dest_table, string load_type, string load_keys, string inc_date, DateTime max_date, string active)
        {
            this.src_qvd = src_qvd;
            this.dest_table = dest_table;
            this.load_type = load_type;
            this.load_keys = load_keys;
            this.inc_date = inc_date;
            this.max_date = max_date;
            this.active = active;
        }

        public string src_qvd { get; set; }
        public string dest_table { get; set; }
        public string load_type { get; set; }
        public string load_keys { get; set; }
        public string inc_date { get; set; }
        public DateTime max_date { get; set; }
        public string active { get; set; }
    }
}
