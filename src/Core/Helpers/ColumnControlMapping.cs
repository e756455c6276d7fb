/*
 * Links one mapping tab's controls to an SQLTable. copyFromSQLTable must run before
 * copyToSQLTable. That method takes the table name and load type from the controls, takes schema,
 * source file and doNotUpdateSchema from the stored table, and adds one SQLColumn per row in
 * mappingData order. loadQvdHeaderSQLMapping builds the same kind of list with no controls, from
 * each selected file's QVD header.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.DataRepository;
using GalsaVo.Core.UI;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// The controls of one tab of the mapping screen: load type, target table name and one row per column.
    /// </summary>
    public class ColumnControlMapping
    {
        public ComboBox dataLoadType;
        public TextBox destTableName;
        public List<ColumnControlMappingRow> mappingData;
        private SQLTable sourceTable;

        public ColumnControlMapping()
        {
            mappingData = new List<ColumnControlMappingRow>();
        }

        public void copyFromSQLTable(SQLTable sqlTable)
        {
            // Only the reference is kept, so later changes to that object show up in
            // copyToSQLTable.
            sourceTable = sqlTable;
        }

        public SQLTable copyToSQLTable()
        {
            // Reads Text and SelectedIndex, so both controls must be set. A combo box with nothing
            // selected gives dataLoadType -1.
            SQLTable sqlTable = new SQLTable()
            {
                tableName = destTableName.Text,
                tableSchema = sourceTable.tableSchema,
                sourceQVDName = sourceTable.sourceQVDName,
                sourceQVDPath = sourceTable.sourceQVDPath,
                dataLoadType = dataLoadType.SelectedIndex,
                doNotUpdateSchema = sourceTable.doNotUpdateSchema,
                columns = new List<SQLColumn>()
            };
            foreach (ColumnControlMappingRow row in mappingData)
            {
                sqlTable.columns.Add(row.copyToSQLColumn());
            }
            return sqlTable;
        }

        /// <summary>
        /// The mapping the screen would show for the selected files, read from their QVD headers: every
        /// field included, repeated column names suffixed _1, _2, and the load type of the truncate/append
        /// choice.
        /// </summary>
        public static List<SQLTable> loadQvdHeaderSQLMapping()
        {
            List<SQLTable> mapping = new List<SQLTable>();
            // One table per file selected on the home screen, in selection order.
            foreach (TreeFileSelectedObject qvdFile in HomeScreen.sourceQvds)
            {
                QVDMetaData qvdMetaData = new QVDMetaData(qvdFile.qvdPath);
                SQLTable sqlTable = new SQLTable()
                {
                    tableName = QVDMetaData.GetTableNameFromQVDFileName(qvdFile.qvdFileName),
                    tableSchema = DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME,
                    sourceQVDName = qvdFile.qvdFileName,
                    sourceQVDPath = qvdFile.qvdPath,
                    dataLoadType = Constants.EXTERNAL_CONFIG.SQL_OPTIONS_TRUNCATE_DEST ? SQLTable.ETLDataLoadType.TLD : SQLTable.ETLDataLoadType.APND,
                    columns = new List<SQLColumn>()
                };
                List<string> columnNames = new List<string>();
                foreach (QvdField qvdField in qvdMetaData.QvdFields)
                {
                    string baseName = LexicalFunctions.generateStandardMSSQLColumnName(qvdField.FieldName);
                    string destColumnName = baseName;
                    // A taken name gets suffixes from 1 upward. For example, fields A, A_1, A give
                    // A, A_1 and then A_2, because A_1 is already taken.
                    for (int i = 1; columnNames.Contains(destColumnName); i++)
                    {
                        destColumnName = baseName + "_" + i;
                    }
                    // Every name added, suffixed or not, is checked against the fields that
                    // follow.
                    columnNames.Add(destColumnName);
                    // COLUMN_NAME keeps the field name as it is in the file. Only destColumnName
                    // is standardized and made unique.
                    sqlTable.columns.Add(new SQLColumn()
                    {
                        COLUMN_NAME = qvdField.FieldName,
                        destColumnName = destColumnName,
                        DATA_TYPE = qvdMetaData.GetSQLColumnDataTypeForQVDField(qvdField),
                        mustIncludeColumn = true
                    });
                }
                mapping.Add(sqlTable);
            }
            return mapping;
        }
    }
}
