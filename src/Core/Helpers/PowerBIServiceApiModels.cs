namespace GalsaVo.Core.Helpers
{
    class PowerBIServiceApiModels
    {
    }

    /// <summary>
    /// Property names keep the JSON key casing, since Newtonsoft.Json uses member names unchanged.
    /// </summary>
    public class Rootobject
    {
        public Updatedetail[] updateDetails { get; set; }
    }

    public class Updatedetail
    {
        public Datasourceselector datasourceSelector { get; set; }
        public Connectiondetails connectionDetails { get; set; }
    }

    public class Datasourceselector
    {
        public string datasourceType { get; set; }
        public Connectiondetails connectionDetails { get; set; }
    }

    public class Connectiondetails
    {
        public string server { get; set; }
        public string database { get; set; }
        public string url { get; set; }
    }
}
