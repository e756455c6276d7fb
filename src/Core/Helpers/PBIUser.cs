using System.Collections.Generic;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// What the signed-in Power BI account can reach: its workspaces, each with its reports and datasets.
    /// </summary>
    public class PBIUser
    {
        public List<PBI_Workspace> listOfWorkspaces;
        public int workspaceCount;
    }

    public class PBI_Workspace
    {
        public string name;
        public string id;
        public int reportCount;
        public PBI_Report[] listOfPBIReports;
        public int datasetCount;
        public PBI_DataSet[] listOfDataSets;
    }

    /// <summary>
    /// One row of the workspace grid on the sign-in page.
    /// </summary>
    public class LoginScreenData
    {
        public string Type { get; set; }
        public string Name { get; set; }

        public LoginScreenData(string type, string name)
        {
            Type = type;
            Name = name;
        }
    }
}
