/*
 * Plain data classes for the saved configuration, nested as ConfigStructure, then
 * CurrentEnvironment, then a list of Database entries, each holding its tables, relationships and
 * a dataset id. A Table pairs a source name with a destination name, carries rebuild and autojoin
 * flags and lists its measures. SQLColumnConversionStatus is a separate record of one column's
 * target type, default type and status. The parameterless constructors assign nothing, so every
 * list starts as null until a deserializer or caller fills it.
 */
using GalsaVo.Core.Helpers;
using System.Collections.Generic;

namespace GalsaVo.Core.DataClasses
{
    public class ConfigStructure
    {
        public CurrentEnvironment currentEnvironment;
        public ConfigStructure() { }
    }

    #region Supporting Classes

    public class SQLColumnConversionStatus
    {
        private string columnName;
        private string targetDataType;
        private string defaultType;
        private string status;

        public string ColumnName { get => columnName; set => columnName = value; }
        public string TargetDataType { get => targetDataType; set => targetDataType = value; }
        public string DefaultType { get => defaultType; set => defaultType = value; }
        public string Status { get => status; set => status = value; }
    }
    public class CurrentEnvironment
    {
        public List<Database> databaseList;
        public CurrentEnvironment() { }
    }

    public class Database
    {
        public string name;
        public List<Table> tables;
        public string datasetID;
        public List<Relationship> relationships;
        public Database() { }
    }

    public class Table
    {
        public System.String source { get; set; }
        public System.String destination { get; set; }
        public System.Boolean rebuild { get; set; }
        public System.Boolean autojoin { get; set; }
        public List<Measure> measures;
        public Table() { }
    }

    /// <summary>
    /// Same shape as Database, except that its tables are TableDataSetBean entries and it has no
    /// datasetID.
    /// </summary>
    public class DatabaseDataSetBean
    {
        public string name;
        public List<TableDataSetBean> tables;
        public List<Relationship> relationships;
        public DatabaseDataSetBean() { }
    }
    
    #endregion

}
