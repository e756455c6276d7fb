namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// A column of a Power BI dataset table; dataType is a Power BI type name (Int64, Double, String…).
    /// </summary>
    public class PowerBIColumn
    {
        public string name { get; set; }
        public string dataType { get; set; }
    }
}
