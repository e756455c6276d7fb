namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// A DAX measure of a Power BI dataset table.
    /// </summary>
    public class Measure
    {
        public string name { get; set; }
        public string expression { get; set; }
    }
}
