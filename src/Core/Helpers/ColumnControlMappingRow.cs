/*
 * Builds the WinForms controls for one mapping-grid column from an SQLColumn and reads them back
 * into a new SQLColumn. Each control's name ends in the row number, so the controls of different
 * rows have distinct names. The original SQLColumn is kept so copyToSQLColumn can tell whether the
 * user changed the type.
 */
using GalsaVo.Core.DataRepository;
using System.Windows.Forms;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// The controls of one column in the mapping grid, filled from its SQLColumn.
    /// </summary>
    public class ColumnControlMappingRow
    {
        /// <summary>
        /// The only types the list offers. A column whose .NET type maps to anything else starts
        /// with no type selected.
        /// </summary>
        private static readonly string[] SQL_COLUMN_TYPES = { "varchar", "int", "bigint", "smallint", "tinyint", "decimal", "datetime" };

        public TextBox columnName;
        public ComboBox columnType;
        public TextBox destColumnName;
        public TextBox maxColumnSize;
        public CheckBox trimColumn;
        public TextBox decimalPrecision;
        public CheckBox isKeyColumn;
        public CheckBox mustIncludeColumn;
        public CheckBox isNullable;
        public RadioButton isIncrementalDateColumn;
        private readonly SQLColumn sqlColumn;

        public ColumnControlMappingRow(SQLColumn sqlColumn, int row)
        {
            this.sqlColumn = sqlColumn;
            columnName = new TextBox() { Name = "columnName_" + row, Width = 200, Text = sqlColumn.COLUMN_NAME };
            columnType = new ComboBox() { Name = "columnType_" + row, Width = 100, DropDownStyle = ComboBoxStyle.DropDownList };
            columnType.Items.AddRange(SQL_COLUMN_TYPES);
            columnType.SelectedItem = DataTableContext.getSQLTypeFromDnetType(sqlColumn.DATA_TYPE.ToString());
            destColumnName = new TextBox() { Name = "destColumnName_" + row, Width = 200, Text = sqlColumn.destColumnName };
            // A size of zero or less shows an empty box.
            maxColumnSize = new TextBox() { Name = "maxColumnSize_" + row, Width = 60, Text = sqlColumn.maxColumnSize > 0 ? sqlColumn.maxColumnSize.ToString() : "" };
            trimColumn = new CheckBox() { Name = "trimColumn_" + row };
            decimalPrecision = new TextBox() { Name = "decimalPrecision_" + row, Width = 60, Text = "2" };
            isKeyColumn = new CheckBox() { Name = "isKeyColumn_" + row, Checked = sqlColumn.isKeyColumn };
            // Records are loaded field by field in order, so every column starts included.
            mustIncludeColumn = new CheckBox() { Name = "mustIncludeColumn_" + row, Checked = true };
            isNullable = new CheckBox() { Name = "isNullable_" + row, Checked = sqlColumn.isNullable };
            isIncrementalDateColumn = new RadioButton() { Name = "isIncrementalDateColumn_" + row, Checked = sqlColumn.isIncrementalDateColumn };
        }

        /// <summary>
        /// An unchanged type keeps the column's own .NET type (a Double stays Double although it shows as varchar).
        /// </summary>
        public SQLColumn copyToSQLColumn()
        {
            int size;
            // TryParse leaves size at 0 when the text is not a number, e.g. "" or "abc".
            int.TryParse(maxColumnSize.Text, out size);
            // Picking a different type, e.g. decimal instead of the shown int, takes the .NET type
            // getDnetTypeFromSQLType gives for decimal.
            return new SQLColumn()
            {
                COLUMN_NAME = columnName.Text,
                destColumnName = destColumnName.Text,
                DATA_TYPE = columnType.Text == DataTableContext.getSQLTypeFromDnetType(sqlColumn.DATA_TYPE.ToString()) ? sqlColumn.DATA_TYPE : DataTableContext.getDnetTypeFromSQLType(columnType.Text),
                maxColumnSize = size,
                isKeyColumn = isKeyColumn.Checked,
                mustIncludeColumn = mustIncludeColumn.Checked,
                isNullable = isNullable.Checked,
                isIncrementalDateColumn = isIncrementalDateColumn.Checked
            };
        }
    }
}
