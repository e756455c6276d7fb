/*
 * Shapes of JSON bodies exchanged with the Power BI REST service; the lower-case property names
 * match the JSON keys. Rootobject holds an array of update details, and each one pairs a
 * datasource selector, made of a type and the current connection details, with the new connection
 * details to apply. Workspace, report and dataset entries carry only an id and a name.
 */
namespace GalsaVo.Core.Helpers
{
    class PowerBIServiceApiModels
    {
    }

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

    /// <summary>
    /// One type serves as both the selector's current connection and the update's new connection.
    /// </summary>
    public class Connectiondetails
    {
        public string server { get; set; }
        public string database { get; set; }
        public string url { get; set; }
    }

    /// <summary>
    /// Bodies of the Power BI list calls: every list comes back as a "value" array.
    /// </summary>
    public class WorkspaceInfo
    {
        public WorkspaceResponseObject[] value { get; set; }
    }

    public class WorkspaceResponseObject
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class ReportObject
    {
        public PBI_Report[] value { get; set; }
    }

    public class DataSetResponseObject
    {
        public PBI_DataSet[] value { get; set; }
    }

    public class PBI_Report
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class PBI_DataSet
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
