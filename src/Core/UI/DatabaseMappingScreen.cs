/*
 * Builds one tab for each QVD file selected on HomeScreen, showing the file's header details and a
 * grid of controls that map its fields to SQL Server columns, and turns the edited controls back
 * into SQLTable objects. On load, addTabElementsByQVD sends each file through addTabFromCache when
 * the shared QVD_SQL_DATA_MAPPING already holds a table for it, or through addTabFromScratch when
 * it doesn't. Both paths ask the database whether the target table exists and has an ETL config
 * row, and they lock the controls when that table is kept. Each tab's controls are kept in
 * qvdHeaderControlMapping, and CopyControlToSQLTables rebuilds QVD_SQL_MAPPING from that list
 * whenever a table name, a load type or a menu item or button asks for it. Both the OK and Cancel
 * buttons store the result in QVD_SQL_DATA_MAPPING before closing; OK first requires an Inc Date
 * column on every table whose load type index is 2.
 */
using GalsaVo.Core.DataClasses;
using GalsaVo.Core.DataRepository;
using GalsaVo.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static GalsaVo.Core.DataClasses.Constants;

namespace GalsaVo.Core.UI
{
    public partial class DatabaseMappingScreen : Form
    {
        /// <summary>
        /// Read once for each form instance and used for the group box colours and the form font;
        /// the grids and the header table call ThemeManager.getThemeColors again each time they are
        /// made.
        /// </summary>
        private readonly QCTheme currentTheme = ThemeManager.getThemeColors(EXTERNAL_CONFIG.CURRENT_THEME);

        /// <summary>
        /// Column count of every mapping grid. Column 0 holds the row number, and columns 1 to 11
        /// hold the header labels and the row controls that RefreshControls places at col + 1 to
        /// col + 11; column 8 is left empty.
        /// </summary>
        private int LENGTH_COLUMNS = 12;

        /// <summary>
        /// Holds one entry for each built tab, in tab order and in the same order as tabsAdded.
        /// CopyControlToSQLTables walks this list, and ComboBox_loadType_SelectedIndexChanged
        /// compares its count with tabsAdded to tell whether a tab is still being built.
        /// </summary>
        public static List<ColumnControlMapping> qvdHeaderControlMapping;
        /// <summary>
        /// Created with the configured connection string when the form is made; each tab uses it to
        /// check for, read and drop its target table and to read the ETL config row for its QVD.
        /// </summary>
        DataTableContext dataTableContext = new DataTableContext(EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING);
        /// <summary>
        /// Working list of SQLTable objects for this screen. When QVD_SQL_DATA_MAPPING already
        /// exists, addTabElementsByQVD points this name at it, so both names then refer to one list
        /// and clearing either one clears both.
        /// </summary>
        public static List<SQLTable> QVD_SQL_MAPPING;
        /// <summary>
        /// InitialiseLocationVariables overwrites these starting values before the constructor
        /// sizes the form.
        /// </summary>
        private int MAPPING_WIDTH = 1480, MAPPING_HEIGHT = 850;

        /// <summary>
        /// A tab's name is added here before its controls reach qvdHeaderControlMapping, so while a
        /// tab is being built the two counts differ by one.
        /// </summary>
        public static List<string> tabsAdded;
        public static List<string> qvdsSelected;
        /// <summary>
        /// Index at which the next tab page is inserted, which is also the number of tabs built so
        /// far; each addTab method uses it as the index of its own page and increments it at the
        /// end.
        /// </summary>
        public int qvdCount = 0;
        /// <summary>
        /// Grid of the tab being built. RefreshControls adds controls to whatever this field holds,
        /// so each addTab method must assign its new grid here before it places any rows.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel_sqlMapper;

        WaitScreenPopup waitScreen;
        public DatabaseMappingScreen()
        {
            // The wait popup is started on a separate task before the designer controls exist, so
            // it is already showing while the form and, later, its tabs are built;
            // QlikSQLTableMapper_Load closes it.
            var t = new Task(showWaitScreen);
            t.Start();
            InitializeComponent();
            InitialiseLocationVariables();
            // Set after InitialiseLocationVariables, so the designer's client size of 1375 by 746
            // is replaced by an outer size of 1500 by 850.
            Size = new Size(MAPPING_WIDTH, MAPPING_HEIGHT);
            Font = currentTheme.fontFace;
        }
        /// <summary>
        /// Runs on the task's thread. ShowDialog blocks that thread until the popup is closed, and
        /// the using block then disposes it. waitScreen is assigned before the dialog opens, and
        /// the Load handler polls that field.
        /// </summary>
        private void showWaitScreen()
        {
            using (waitScreen = new WaitScreenPopup())
            {
                waitScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                waitScreen.StartPosition = FormStartPosition.CenterScreen;
                waitScreen.ShowDialog();
            }
        }

        public int colMappingX;
        public int colMappingY;
        public int headerX;
        public int headerY;
        public int sizeMappingH;
        public int sizeMappingW;
        public int sizeHeaderH;
        public int sizeHeaderW;
        public int locLoadTypeX;
        public int locLoadTypeY;
        public int sizeLoadTypeH;
        public int sizeLoadTypeW;
        public int locDestTableX;
        public int locDestTableY;
        public int sizeDestTableH;
        public int sizeDestTableW;
        public int loclDestTableX;
        public int loclDestTableY;
        public int sizelDestTableH;
        public int sizelDestTableW;

        public int sizeQvdDetailH;
        public int sizeQvdDetailW;

        /// <summary>
        /// Fixed pixel layout for the controls made for each tab: header box at (8, 6) sized 1200
        /// by 150, mapping box at (8, 160) sized 1460 by 535, QVD detail table 920 by 200, target
        /// table label at (930, 40), its text box at (1020, 40) and the load type box at (930, 80).
        /// It must run before any tab is built, because the factory methods read these fields.
        /// </summary>
        private void InitialiseLocationVariables()
        {
            MAPPING_WIDTH = 1500;
            MAPPING_HEIGHT = 850;
            headerX = 8;
            headerY = 6;
            sizeHeaderH = 150;
            sizeHeaderW = 1200;
            colMappingX = 8;
            colMappingY = 160;
            sizeMappingH = 535;
            sizeMappingW = 1460;

            sizeQvdDetailH = 200;
            sizeQvdDetailW = 920;


            locLoadTypeX = 930;
            locLoadTypeY = 80;
            sizeLoadTypeH = 21;
            sizeLoadTypeW = 200;

            loclDestTableX = 930;
            loclDestTableY = 40;
            sizelDestTableH = 21;
            sizelDestTableW = 200;

            locDestTableX = 1020;
            locDestTableY = 40;
            sizeDestTableH = 21;
            sizeDestTableW = 200;
        }

        /// <summary>
        /// Fills the even row indexes with blue: row 0, the header, and the rows numbered "2. ",
        /// "4. " and so on.
        /// </summary>
        private void TableLayoutPanel_sqlMapper_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            if (e.Row % 2 == 0)
            {
                Graphics g = e.Graphics;
                Rectangle rectangle = e.CellBounds;
                g.FillRectangle(Brushes.Blue, rectangle);
            }
        }

        private void QlikSQLTableMapper_Load(object sender, EventArgs e)
        {
            // One try covers every tab. An exception from any file, for example FileInfo.Length on
            // a QVD path that no longer exists, stops the loop in addTabElementsByQVD; files after
            // it get no tab, while the tabs already built stay.
            try
            {
                addTabElementsByQVD();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            // The popup is closed even when building the tabs fails, because the exception is
            // logged rather than rethrown. It is made on the task's thread: its window must be
            // there before it can be closed.
            while (waitScreen == null || !waitScreen.IsHandleCreated) System.Threading.Thread.Sleep(10);
            waitScreen.SafeClose();
        }

        /// <summary>
        /// Resets every static list that belongs to the screen on each load, so tabs from an
        /// earlier open are not carried over. Only QVD_SQL_DATA_MAPPING survives between opens, and
        /// it decides which path each file takes.
        /// </summary>
        private void addTabElementsByQVD()
        {

            tabControl_qlikSQlTableMapper.TabPages.Clear();
            qvdsSelected = new List<string>();
            tabsAdded = new List<string>();
            qvdHeaderControlMapping = new List<ColumnControlMapping>();
            QVD_SQL_MAPPING = new List<SQLTable>();
            // With no saved mapping, a new empty shared list is made and QVD_SQL_MAPPING stays a
            // separate empty list, so every file goes through addTabFromScratch.
            if (QVD_SQL_DATA_MAPPING == null)
            {
                QVD_SQL_DATA_MAPPING = new List<SQLTable>();
            }
            else
            {
                QVD_SQL_MAPPING = QVD_SQL_DATA_MAPPING;
            }
            foreach (TreeFileSelectedObject t in HomeScreen.sourceQvds)
            {
                qvdsSelected.Add(t.qvdFileName);
            }


            tabsAdded.Clear();
            qvdCount = 0;
            // Tabs follow the order of HomeScreen.sourceQvds. A file counts as cached when a saved
            // SQLTable has exactly the same sourceQVDName; the string comparison is
            // case-sensitive.
            foreach (TreeFileSelectedObject qvdFileSelected in HomeScreen.sourceQvds)
            {
                if (QVD_SQL_MAPPING.Exists((x) => x.sourceQVDName == qvdFileSelected.qvdFileName))
                {
                    SQLTable sqlTable = getSQLTableForQVDFile(qvdFileSelected);
                    if (sqlTable != null)
                    {
                        addTabFromCache(sqlTable);
                    }
                }
                else
                {
                    addTabFromScratch(qvdFileSelected);
                }
            }
        }

        /// <summary>
        /// Returns the first saved table whose sourceQVDName equals the file name, or null when
        /// none does; the caller has already checked for a match with Exists.
        /// </summary>
        private SQLTable getSQLTableForQVDFile(TreeFileSelectedObject qvdFileSelected)
        {
            foreach (SQLTable t in QVD_SQL_MAPPING)
            {
                if (t.sourceQVDName == qvdFileSelected.qvdFileName) return t;
            }
            return null;
        }
        /// <summary>
        /// Rebuilds a tab from a saved SQLTable and keeps its columns, names and load type. If the
        /// database table is kept, the database columns, the ETL key and date settings and the ETL
        /// load type take over, and the controls are locked.
        /// </summary>
        private void addTabFromCache(SQLTable sqlTable)
        {
            int col = 0;
            int row = 0;
            int row1 = 0;
            List<SQLColumn> ll = sqlTable.columns;
            // Inserting a string creates a page titled with the QVD name at index qvdCount; the
            // lines below reach that page through the same index.
            tabControl_qlikSQlTableMapper.TabPages.Insert(qvdCount, sqlTable.sourceQVDName);
            tabsAdded.Add(sqlTable.sourceQVDName);
            tabControl_qlikSQlTableMapper.Dock = DockStyle.Fill;
            GroupBox groupBox_fileHeaderDetails = GetFileHeaderDetailsGroupBox();
            GroupBox groupBox_qvdSQLColumnConversion = GetQvdSQLColumnConversionGroupBox();
            tabControl_qlikSQlTableMapper.TabPages[qvdCount].BackColor = ThemeManager.getThemeColors(EXTERNAL_CONFIG.CURRENT_THEME).backColor;
            tabControl_qlikSQlTableMapper.TabPages[qvdCount].Controls.Add(groupBox_fileHeaderDetails);
            tabControl_qlikSQlTableMapper.TabPages[qvdCount].Controls.Add(groupBox_qvdSQLColumnConversion);
            row = row1;
            ColumnControlMapping qs = new ColumnControlMapping();
            qs.copyFromSQLTable(sqlTable);
            // doNotUpdateSchema takes the result of this first check only; the drops below change
            // ifTableExists but not this flag.
            bool ifTableExists = dataTableContext.checkIfTableExists(dataTableContext.Connection, sqlTable.tableName, DataRepository.DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
            sqlTable.doNotUpdateSchema = ifTableExists;

            ETLConfig eTLConfig = new ETLConfig(sqlTable.sourceQVDName, "", "", "", "", DateTime.Now, "");
            var dtObject = dataTableContext.getETLConfig(eTLConfig);

            // A table with no ETL config row is dropped and treated as new. Because of this,
            // eTLConfig is non-null wherever ifTableExists is still true further down, and the
            // load_keys split relies on that.
            if (dtObject != null)
            {
                eTLConfig = new ETLConfig(dtObject.src_qvd, dtObject.dest_table, dtObject.load_type, dtObject.load_keys, dtObject.inc_date, dtObject.max_date, dtObject.active);
            }
            else
            {
                eTLConfig = null;
                dataTableContext.dropTableIfExists(dataTableContext.Connection, sqlTable.tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
                ifTableExists = false;
            }
            // Reads the QVD's metadata from the saved path for the header display table.
            QVDMetaData qlikMetaData = new QVDMetaData(sqlTable.sourceQVDPath);
            groupBox_fileHeaderDetails.Controls.Add(AddQVDHeaderDisplayTable(sqlTable, qlikMetaData));

            qs.dataLoadType = GetLoadTypeComboBox();
            qs.destTableName = getTableNameText(sqlTable.tableName);
            groupBox_fileHeaderDetails.Controls.Add(getTableNameLabel());
            // Setting SelectedIndex raises SelectedIndexChanged, which leaves QVD_SQL_MAPPING as it
            // is while a tab is being built. The saved load type is overridden below when the
            // table is kept.
            qs.dataLoadType.SelectedIndex = sqlTable.dataLoadType;
            // Key Column Check Logic
            if (ifTableExists)
            {
                // The kept table must have the same column names as the saved mapping, as judged
                // by checkTableColumnNameMatch. If it does, the database's column definitions
                // replace the saved ones; if not, the table is dropped and the tab behaves as it
                // does for a new table.
                SQLTable ss = dataTableContext.getTableByName(sqlTable.tableName);
                if (dataTableContext.checkTableColumnNameMatch(ss, sqlTable))
                {
                    sqlTable.columns = ss.columns;
                }
                else
                {

                    ifTableExists = false;
                    dataTableContext.dropTableIfExists(dataTableContext.Connection, sqlTable.tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
                }

            }
            if (ifTableExists)
            {
                // load_keys is a comma-separated list, and each entry must equal a destColumnName
                // exactly, with no trimming or case folding: "ID,CODE" marks ID and CODE as keys,
                // while "ID, CODE" looks for " CODE". In the same way, inc_date must equal a
                // destColumnName exactly to mark the date column.
                var loadKeys = eTLConfig.load_keys.Split(',').ToList();
                foreach (SQLColumn sqlColumn in sqlTable.columns)
                {
                    if (loadKeys.Exists((x) => x == sqlColumn.destColumnName))
                    {
                        sqlColumn.isKeyColumn = true;
                    }
                    if (eTLConfig.inc_date == sqlColumn.destColumnName)
                    {
                        sqlColumn.isIncrementalDateColumn = true;
                    }
                }
                // Maps the stored code onto the combo box index: TLD gives 0, APLD gives 1, INC
                // gives 2, and any other code falls back to 0. These indices depend on the item
                // order in DESTINATION_LOAD_TYPE_OPTIONS. The box is then disabled, so a kept
                // table's load type can't be changed on this screen.
                switch (eTLConfig.load_type)
                {
                    case "TLD":
                        qs.dataLoadType.SelectedIndex = 0;
                        break;
                    case "APLD":
                        qs.dataLoadType.SelectedIndex = 1;
                        break;
                    case "INC":
                        qs.dataLoadType.SelectedIndex = 2;
                        break;
                    default:
                        qs.dataLoadType.SelectedIndex = 0;
                        break;
                }
                qs.dataLoadType.Enabled = false;
            }



            groupBox_fileHeaderDetails.Controls.Add(qs.dataLoadType);
            groupBox_fileHeaderDetails.Controls.Add(qs.destTableName);

            // Each tab gets its own grid, stored in the field before RefreshControls runs.
            tableLayoutPanel_sqlMapper = new TableLayoutPanel() { AutoScroll = true, Padding = new Padding(5), Dock = DockStyle.Fill, ColumnCount = LENGTH_COLUMNS, BackColor = ThemeManager.getThemeColors(EXTERNAL_CONFIG.CURRENT_THEME).backColor };
            tableLayoutPanel_sqlMapper.ControlAdded += OnControlAdded;

            // Row 0 holds the header labels; columns 0 and 8 have none.
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("QVD Column Name"), 1, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Data Type"), 2, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("SQL Column Name"), 3, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Size"), 4, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Precision"), 5, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Is Key"), 6, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Must Include"), 7, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Needs Trim"), 9, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Is Nullable"), 10, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Inc Date"), 11, row);
            row = row1 + 1;
            // Mapping rows start at row 1. Each row gets a number label such as "1. " in column 0,
            // then its controls through RefreshControls, and its ColumnControlMappingRow is kept
            // in qs so copyToSQLTable can read the edits later.
            foreach (SQLColumn sqlColumn in sqlTable.columns)
            {
                tableLayoutPanel_sqlMapper.Controls.Add(GetRowLabelRegular(row + ". "), col, row);
                ColumnControlMappingRow sqlMappingControlRow1 = new ColumnControlMappingRow(sqlColumn, row);
                RefreshControls(sqlMappingControlRow1, col, row, ifTableExists);
                qs.mappingData.Add(sqlMappingControlRow1);
                row++;
            }
            // Adding qs only now, after every SelectedIndex change for this tab, brings the counts
            // of this list and tabsAdded back into step, so later load type changes rebuild
            // QVD_SQL_MAPPING.
            qvdHeaderControlMapping.Add(qs);
            groupBox_qvdSQLColumnConversion.Controls.Add(tableLayoutPanel_sqlMapper);
            qvdCount++;
        }
        /// <summary>
        /// Builds a tab for a file with no saved mapping. The table name comes from the QVD file
        /// name, the columns come from the QVD's fields, and the new SQLTable is stored in the
        /// shared lists. Unlike the cached path, this path leaves the load type box enabled when
        /// the table is kept.
        /// </summary>
        private void addTabFromScratch(TreeFileSelectedObject treeFileSelectedObject)
        {
            int col = 0;
            int row = 0;
            int row1 = 0;
            tabControl_qlikSQlTableMapper.TabPages.Insert(qvdCount, treeFileSelectedObject.qvdFileName);
            tabsAdded.Add(treeFileSelectedObject.qvdFileName);
            tabControl_qlikSQlTableMapper.Dock = DockStyle.Fill;
            GroupBox groupBox_fileHeaderDetails = GetFileHeaderDetailsGroupBox();
            GroupBox groupBox_qvdSQLColumnConversion = GetQvdSQLColumnConversionGroupBox();
            tabControl_qlikSQlTableMapper.TabPages[qvdCount].BackColor = ThemeManager.getThemeColors(EXTERNAL_CONFIG.CURRENT_THEME).backColor;
            tabControl_qlikSQlTableMapper.TabPages[qvdCount].Controls.Add(groupBox_fileHeaderDetails);
            tabControl_qlikSQlTableMapper.TabPages[qvdCount].Controls.Add(groupBox_qvdSQLColumnConversion);
            row = row1;
            ColumnControlMapping qs = new ColumnControlMapping();
            SQLTable sqlTable = new SQLTable()
            {
                tableName = QVDMetaData.GetTableNameFromQVDFileName(treeFileSelectedObject.qvdFileName),
                tableSchema = DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME,
                sourceQVDName = treeFileSelectedObject.qvdFileName,
                sourceQVDPath = treeFileSelectedObject.qvdPath,
            };
            qs.copyFromSQLTable(sqlTable);
            bool ifTableExists = dataTableContext.checkIfTableExists(dataTableContext.Connection, sqlTable.tableName, DataRepository.DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
            sqlTable.doNotUpdateSchema = ifTableExists;

            ETLConfig eTLConfig = new ETLConfig(sqlTable.sourceQVDName, "", "", "", "", DateTime.Now, "");
            var dtObject = dataTableContext.getETLConfig(eTLConfig);

            if (dtObject != null)
            {
                eTLConfig = new ETLConfig(dtObject.src_qvd, dtObject.dest_table, dtObject.load_type, dtObject.load_keys, dtObject.inc_date, dtObject.max_date, dtObject.active);
            }
            else
            {
                eTLConfig = null;
                dataTableContext.dropTableIfExists(dataTableContext.Connection, sqlTable.tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
                ifTableExists = false;
            }
            QVDMetaData qlikMetaData = new QVDMetaData(treeFileSelectedObject.qvdPath);
            groupBox_fileHeaderDetails.Controls.Add(AddQVDHeaderDisplayTable(sqlTable, qlikMetaData));

            qs.dataLoadType = GetLoadTypeComboBox();
            qs.destTableName = getTableNameText(sqlTable.tableName);
            // A new tab starts on index 0 unless a kept table's ETL config gives another load
            // type.
            qs.dataLoadType.SelectedIndex = 0;
            groupBox_fileHeaderDetails.Controls.Add(getTableNameLabel());
            // The load type is mapped here, before the column name check, and again after it; if
            // that check drops the table, the value set here stays in the box.
            if (ifTableExists)
            {
                switch (eTLConfig.load_type)
                {
                    case "TLD":
                        qs.dataLoadType.SelectedIndex = 0;
                        break;
                    case "APLD":
                        qs.dataLoadType.SelectedIndex = 1;
                        break;
                    case "INC":
                        qs.dataLoadType.SelectedIndex = 2;
                        break;
                    default:
                        qs.dataLoadType.SelectedIndex = 0;
                        break;
                }
            }


            groupBox_fileHeaderDetails.Controls.Add(qs.dataLoadType);
            groupBox_fileHeaderDetails.Controls.Add(qs.destTableName);
            tableLayoutPanel_sqlMapper = new TableLayoutPanel() { AutoScroll = true, Padding = new Padding(5), Dock = DockStyle.Fill, ColumnCount = LENGTH_COLUMNS, BackColor = ThemeManager.getThemeColors(EXTERNAL_CONFIG.CURRENT_THEME).backColor };
            tableLayoutPanel_sqlMapper.ControlAdded += OnControlAdded;

            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("QVD Column Name"), 1, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Data Type"), 2, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("SQL Column Name"), 3, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Size"), 4, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Precision"), 5, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Is Key"), 6, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Must Include"), 7, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Needs Trim"), 9, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Is Nullable"), 10, row);
            tableLayoutPanel_sqlMapper.Controls.Add(GetLabel_Bold("Inc Date"), 11, row);


            row = row1 + 1;

            // The column list follows the order of the fields in the QVD.
            sqlTable.columns = new List<SQLColumn>();
            SQLColumn stc = null;
            List<string> allKeys = new List<string>();
            // The rename counters restart for each new table, so suffixes are counted per table.
            repeatingColumnCountIndexes = new Dictionary<string, int>();
            // Example: if three fields all standardize to X, the first keeps X, the second finds X
            // in allKeys and becomes X_1, and the third becomes X_2.
            foreach (QvdField qvdField in qlikMetaData.QvdFields)
            {
                stc = new SQLColumn()
                {
                    COLUMN_NAME = qvdField.FieldName,
                    destColumnName = LexicalFunctions.generateStandardMSSQLColumnName(qvdField.FieldName),
                    DATA_TYPE = qlikMetaData.GetSQLColumnDataTypeForQVDField(qvdField),
                };
                // The standardized name is checked against allKeys once; the suffixed name is then
                // added as it is.
                if (allKeys.Contains(stc.destColumnName))
                {
                    stc.destColumnName = getUpdatedColumnName(stc.destColumnName);
                }
                allKeys.Add(stc.destColumnName);
                sqlTable.columns.Add(stc);
            }


            // Key Column Check Logic
            if (ifTableExists)
            {
                // Same column name check as on the cached path: a match replaces the columns built
                // from the QVD with the database's columns.
                SQLTable ss = dataTableContext.getTableByName(sqlTable.tableName);
                if (dataTableContext.checkTableColumnNameMatch(ss, sqlTable))
                {
                    sqlTable.columns = ss.columns;
                }
                else
                {
                    ifTableExists = false;
                    dataTableContext.dropTableIfExists(dataTableContext.Connection, sqlTable.tableName, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
                }

            }
            // Same marking of key and date columns as on the cached path, applied to whichever
            // column list is now in use.
            if (ifTableExists)
            {
                var loadKeys = eTLConfig.load_keys.Split(',').ToList();
                foreach (SQLColumn sqlColumn in sqlTable.columns)
                {
                    if (loadKeys.Exists((x) => x == sqlColumn.destColumnName))
                    {
                        sqlColumn.isKeyColumn = true;
                    }
                    if (eTLConfig.inc_date == sqlColumn.destColumnName)
                    {
                        sqlColumn.isIncrementalDateColumn = true;
                    }
                }
                switch (eTLConfig.load_type)
                {
                    case "TLD":
                        qs.dataLoadType.SelectedIndex = 0;
                        break;
                    case "APLD":
                        qs.dataLoadType.SelectedIndex = 1;
                        break;
                    case "INC":
                        qs.dataLoadType.SelectedIndex = 2;
                        break;
                    default:
                        qs.dataLoadType.SelectedIndex = 0;
                        break;
                }
            }

            row = row1 + 1;
            foreach (SQLColumn sqlColumn in sqlTable.columns)
            {
                tableLayoutPanel_sqlMapper.Controls.Add(GetRowLabelRegular(row + ". "), col, row);
                ColumnControlMappingRow sqlMappingControlRow1 = new ColumnControlMappingRow(sqlColumn, row);
                RefreshControls(sqlMappingControlRow1, col, row, ifTableExists);
                qs.mappingData.Add(sqlMappingControlRow1);
                row++;
            }
            // New tables are recorded in both lists (once when they are the same list) so a later
            // open of this screen takes the cached path for this file.
            QVD_SQL_MAPPING.Add(sqlTable);
            if (QVD_SQL_DATA_MAPPING != QVD_SQL_MAPPING) QVD_SQL_DATA_MAPPING.Add(sqlTable);
            qvdHeaderControlMapping.Add(qs);
            groupBox_qvdSQLColumnConversion.Controls.Add(tableLayoutPanel_sqlMapper);
            qvdCount++;
        }

        /// <summary>
        /// Appends a counter that starts at 1 for each name and grows by one per call, kept in
        /// repeatingColumnCountIndexes. Successive calls for CODE return CODE_1 and then CODE_2;
        /// the stored value is the next suffix to use.
        /// </summary>
        private static string getUpdatedColumnName(string destColumnName)
        {
            int incrementalCount = 1;
            if (repeatingColumnCountIndexes.ContainsKey(destColumnName))
            {
                repeatingColumnCountIndexes.TryGetValue(destColumnName, out incrementalCount);
            }
            string updatedName = string.Format("{0}_{1}", destColumnName, incrementalCount);
            repeatingColumnCountIndexes[destColumnName] = ++incrementalCount;
            return updatedName;
        }

        /// <summary>
        /// Sets the lock state and places one row's controls. With an existing table every field is
        /// read-only or disabled. Name, type and SQL name always go in columns 1 to 3, and key,
        /// must include and nullable in columns 6, 7 and 10. Size and trim (4 and 9) are added only
        /// when the type text contains "varchar", precision (5) only for "decimal", and inc date
        /// (11) only for "datetime".
        /// </summary>
        public void RefreshControls(ColumnControlMappingRow sqlMappingControlRow, int col, int row, bool ifTableExists)
        {

            RadioButtonColumnControl radioButtonMainColumnControl = new RadioButtonColumnControl();
            RadioButtonColumnControl radioButtonIncColumnControl = new RadioButtonColumnControl();
            sqlMappingControlRow.columnName.ReadOnly = ifTableExists;
            sqlMappingControlRow.columnType.Enabled = !ifTableExists;
            sqlMappingControlRow.destColumnName.ReadOnly = ifTableExists;
            sqlMappingControlRow.maxColumnSize.ReadOnly = ifTableExists;
            sqlMappingControlRow.trimColumn.Enabled = !ifTableExists;
            sqlMappingControlRow.decimalPrecision.ReadOnly = ifTableExists;
            sqlMappingControlRow.isKeyColumn.Enabled = !ifTableExists;
            sqlMappingControlRow.mustIncludeColumn.Enabled = !ifTableExists;
            sqlMappingControlRow.isNullable.Enabled = !ifTableExists;
            sqlMappingControlRow.isIncrementalDateColumn.Enabled = !ifTableExists;
            tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.columnName, col + 1, row);
            tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.columnType, col + 2, row);
            tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.destColumnName, col + 3, row);
            // ToLower makes the type checks case-insensitive, so "NVARCHAR" also gets the size and
            // trim controls.
            if (sqlMappingControlRow.columnType.Text.ToLower().Contains("varchar"))
            {
                tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.maxColumnSize, col + 4, row);
                tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.trimColumn, col + 9, row);
            }
            if (sqlMappingControlRow.columnType.Text.ToLower().Contains("decimal"))
            {
                tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.decimalPrecision, col + 5, row);
            }
            tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.isKeyColumn, col + 6, row);
            tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.mustIncludeColumn, col + 7, row);
            tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.isNullable, col + 10, row);
            // Only datetime rows get the inc date control, and only that control is registered
            // with a RadioButtonColumnControl.
            if (sqlMappingControlRow.columnType.Text.ToLower().Contains("datetime"))
            {
                tableLayoutPanel_sqlMapper.Controls.Add(sqlMappingControlRow.isIncrementalDateColumn, col + 11, row);
                radioButtonMainColumnControl.RegisterRadioButtonColumnControl(sqlMappingControlRow.isIncrementalDateColumn);
            }
        }

        private void OnControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control != null && e.Control.GetType().Equals(typeof(ComboBox)))
            {
            }
        }

        /// <summary>
        /// Header box for one tab, placed with the fixed coordinates from
        /// InitialiseLocationVariables and grown by AutoSize when its contents need more room.
        /// </summary>
        private GroupBox GetFileHeaderDetailsGroupBox()
        {
            return new GroupBox()
            {
                Location = new System.Drawing.Point(headerX, headerY),
                Name = "groupBox_fileHeaderDetails",
                Size = new System.Drawing.Size(sizeHeaderW, sizeHeaderH),
                TabIndex = 0,
                TabStop = false,
                Text = "Qlik QVD File Details",
                AutoSize = true,
                BackColor = currentTheme.backColor,
                ForeColor = currentTheme.foreColor
            };
        }

        /// <summary>
        /// Dock Fill makes this box take the tab page's remaining space, so docking rather than the
        /// Location and Size given here decides its bounds.
        /// </summary>
        private GroupBox GetQvdSQLColumnConversionGroupBox()
        {
            return new GroupBox()
            {
                Location = new System.Drawing.Point(colMappingX, colMappingY),
                Name = "groupBox_qvdSQLColumnConversion",
                Size = new System.Drawing.Size(sizeMappingW, sizeMappingH),
                Dock = DockStyle.Fill,
                TabStop = false,
                Text = "QVD to SQL Columns",
                Anchor = AnchorStyles.Left|AnchorStyles.Right,
                BackColor = currentTheme.backColor,
                ForeColor = currentTheme.foreColor
            };
        }

        /// <summary>
        /// DropDownList allows only the DESTINATION_LOAD_TYPE_OPTIONS items, in array order, which
        /// the 0, 1 and 2 index mapping relies on. The change handler is attached here, so every
        /// later SelectedIndex assignment in the addTab methods raises it.
        /// </summary>
        private ComboBox GetLoadTypeComboBox()
        {
            var comboBox = new ComboBox()
            {
                Padding = new Padding(15),
                Location = new System.Drawing.Point(locLoadTypeX, locLoadTypeY),
                Name = "comboBox_loadType",
                Size = new System.Drawing.Size(sizeLoadTypeW, sizeLoadTypeH),
                DropDownStyle = ComboBoxStyle.DropDownList,
                
                TabIndex = 0
            };
            comboBox.FormattingEnabled = true;
            comboBox.Items.AddRange(DESTINATION_LOAD_TYPE_OPTIONS);
            comboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_loadType_SelectedIndexChanged);
            return comboBox;
        }
        /// <summary>
        /// Text is set in the initializer before TextChanged is attached, so the initial table name
        /// raises no event; after that, each edit rebuilds QVD_SQL_MAPPING on every keystroke.
        /// </summary>
        private TextBox getTableNameText(string tableName)
        {
            var textBox = new TextBox()
            {
                Location = new Point(locDestTableX, locDestTableY),
                Name = "textBox_msSqlServer_destTable",
                Size = new Size(sizeDestTableW, sizeDestTableH),
                TabIndex = 43,
                Text = tableName,
                Anchor = AnchorStyles.Top|AnchorStyles.Left
            };
            textBox.Visible = true;
            textBox.BringToFront();
            textBox.TextChanged += textBox_msSqlServer_destTable_TextChanged;
            return textBox;
        }
        private Label getTableNameLabel()
        {
            var label = new Label()
            {
                AutoSize = true,
                Location = new Point(loclDestTableX, loclDestTableY),
                Name = "label_msSqlServer_tableName",
                Size = new Size(sizelDestTableW, sizelDestTableH),
                TabIndex = 42,
                Anchor = AnchorStyles.Top|AnchorStyles.Left
            };
            label.BringToFront();
            label.Text = "Target Table : ";
            label.Visible = true;
            return label;
        }

        private void textBox_msSqlServer_destTable_TextChanged(object sender, EventArgs e)
        {
            CopyControlToSQLTables();
        }

        private void ComboBox_loadType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A tab being built is in tabsAdded but not yet in qvdHeaderControlMapping.
            if (qvdHeaderControlMapping.Count == tabsAdded.Count) CopyControlToSQLTables();
            ComboBox comboBox = (ComboBox)sender;
            Control parentComponent = comboBox.Parent;
        }

        /// <summary>
        /// Rebuilds the mapping from the controls, then logs the event arguments' text at INFO
        /// level.
        /// </summary>
        private void ColumnType_SelectedIndexChanged(object sender, EventArgs e)
        {

            CopyControlToSQLTables();
            MapSQLColumntoTableRow(e);
        }

        private void MapSQLColumntoTableRow(EventArgs e)
        {
            Logger.LogThis("INFO", e.ToString());
        }

        /// <summary>
        /// Four columns, with labels in columns 0 and 2 and values in columns 1 and 3, over four
        /// rows. The record count uses "N0", so 1234567 shows as 1,234,567 under a culture with
        /// comma separators. A sourceFileSize of -1 is shown as N/A.
        /// </summary>
        private Control AddQVDHeaderDisplayTable(SQLTable sqlTable, QVDMetaData qlikMetaData)
        {
            TableLayoutPanel tableLayoutPanel_qvdHeader = new TableLayoutPanel() { AutoScroll = true, Dock = DockStyle.Left, Padding = new Padding(5), ColumnCount = 4, Size = new Size(sizeQvdDetailW, sizeQvdDetailH), BackColor = ThemeManager.getThemeColors(EXTERNAL_CONFIG.CURRENT_THEME).backColor };


            tableLayoutPanel_qvdHeader.Controls.Add(GetLabel_Bold("QVD Filename : "), 0, 0);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabel_Bold("QVD Filepath : "), 0, 1);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabel_Bold("No of Columns : "), 0, 2);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabel_Bold("No of Records : "), 0, 3);

            tableLayoutPanel_qvdHeader.Controls.Add(GetLabel_Bold("Data Size : "), 2, 0);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabel_Bold("Source File Size : "), 2, 1);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabel_Bold("Create Time : "), 2, 2);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabel_Bold("Author : "), 2, 3);

            tableLayoutPanel_qvdHeader.Controls.Add(GetLabelRegular(sqlTable.sourceQVDName), 1, 0);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabelRegular(sqlTable.sourceQVDPath), 1, 1);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabelRegular((qlikMetaData.QvdNoOfFields).ToString()), 1, 2);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabelRegular((qlikMetaData.QvdNoOfRecords).ToString("N0")), 1, 3);


            // FileInfo.Length reads the file on disk at this moment and throws if the file is
            // missing; the byte count is formatted by getFileSize.
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabelRegular(getFileSize(new FileInfo(sqlTable.sourceQVDPath).Length)), 3, 0);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabelRegular((qlikMetaData.sourceFileSize).ToString() == "-1" ? "N/A" : qlikMetaData.sourceFileSize.ToString()), 3, 1);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabelRegular((qlikMetaData.QvdCreateTime).ToString()), 3, 2);
            tableLayoutPanel_qvdHeader.Controls.Add(GetLabelRegular((qlikMetaData.CreatorDoc)), 3, 3);

            return tableLayoutPanel_qvdHeader;
        }

        /// <summary>
        /// Sizes above 1 MiB (1,048,576 bytes) are shown in MB and all others in KB, rounded to two
        /// places with decimal Math.Round's default to-even rounding. For example, 2,500,000 bytes
        /// gives 2.38 MB, exactly 1,048,576 gives 1024 KB, and 512 gives 0.5 KB.
        /// </summary>
        private string getFileSize(long size)
        {
            if (size > (1024 * 1024)) return Math.Round((decimal)size / (1024 * 1024), 2).ToString() + " MB";
            return Math.Round((decimal)size / 1024, 2).ToString() + " KB";
        }


        /// <summary>
        /// Uses the regular style, the same font as the other label factories.
        /// </summary>
        private Control GetLabel_Bold(string columnName)
        {
            return new Label()
            {
                Text = columnName,
                Font = new Font("Century Gothic", 8.25F, FontStyle.Regular)

            };
        }

        /// <summary>
        /// Fixed 30-pixel width for the "1. " row numbers.
        /// </summary>
        private Control GetRowLabelRegular(string columnName)
        {
            return new Label()
            {
                Text = columnName,
                Width = 30,
                Font = new Font("Century Gothic", 8.25F, FontStyle.Regular)

            };
        }
        /// <summary>
        /// Width grows with the text at 10 pixels per character, so a 40-character path gets 400
        /// pixels; a null text throws, because its Length is read.
        /// </summary>
        private Control GetLabelRegular(string columnName)
        {
            return new Label()
            {
                Text = columnName,
                Width = columnName.Length * 10,
                Font = new Font("Century Gothic", 8.25F, FontStyle.Regular)

            };
        }



        /// <summary>
        /// Does the same work as CopyControlToSQLTables: one SQLTable per tab, in tab order.
        /// </summary>
        private void SaveAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            QVD_SQL_MAPPING.Clear();
            foreach (ColumnControlMapping columnControlDetails in qvdHeaderControlMapping)
            {
                QVD_SQL_MAPPING.Add(columnControlDetails.copyToSQLTable());
            }
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyControlToSQLTables();
        }

        /// <summary>
        /// Like Save, but any exception from the copy is logged instead of reaching the menu.
        /// </summary>
        private void LoadDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CopyControlToSQLTables();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Clears and refills QVD_SQL_MAPPING from every tab's controls and returns that same list
        /// object, not a copy. When QVD_SQL_MAPPING is the same list as QVD_SQL_DATA_MAPPING, the
        /// clear also empties the shared mapping until the loop refills it. With no tabs built, the
        /// result is empty.
        /// </summary>
        private List<SQLTable> CopyControlToSQLTables()
        {
            QVD_SQL_MAPPING.Clear();
            foreach (ColumnControlMapping columnControlDetails in qvdHeaderControlMapping)
            {
                QVD_SQL_MAPPING.Add(columnControlDetails.copyToSQLTable());
            }
            return QVD_SQL_MAPPING;
        }

        private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CancelLoadandClose();
        }

        /// <summary>
        /// Every exit from the screen ends here: HomeScreen.LOAD_PBI_DS is set to false before the
        /// form closes, whether or not the mapping was accepted.
        /// </summary>
        private void CancelLoadandClose()
        {
            HomeScreen.LOAD_PBI_DS = false;
            Close();
        }

        private void CloseWithoutSavingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CancelLoadandClose();
        }


        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CancelLoadandClose();
        }

        /// <summary>
        /// OK: first stores the controls into QVD_SQL_DATA_MAPPING, then checks each table whose
        /// load type index is 2 for an Inc Date column. The form closes only when no table is
        /// missing one. Otherwise the table names are reported through DisplayLogInfo, or through
        /// ConsoleLogInfo when CMD_LINE_EXECUTION is set, and the form stays open with the mapping
        /// already stored.
        /// </summary>
        private void button_msSqlServer_getParams_Click(object sender, EventArgs e)
        {
            // When the two lists were separate, this clear empties the old shared list. The
            // assignment below then makes QVD_SQL_DATA_MAPPING and QVD_SQL_MAPPING one list from
            // here on.
            if (QVD_SQL_DATA_MAPPING != null)
            {
                QVD_SQL_DATA_MAPPING.Clear();
            }
            QVD_SQL_DATA_MAPPING = CopyControlToSQLTables();
            List<string> incConfigList = new List<string>();
            foreach (var table in QVD_SQL_DATA_MAPPING)
            {
                // Index 2 is the position that the ETL code INC maps to when tabs are built.
                if (table.dataLoadType == 2)
                {
                    if (!checkIfIncDateSelected(table))
                    {
                        incConfigList.Add(table.tableName);
                    }
                }
            }
            if (incConfigList.Count == 0)
            {
                CancelLoadandClose();
            }
            else
            {
                if (!CMD_LINE_EXECUTION)
                {
                    Logger.DisplayLogInfo("Please select Inc Date column for the following Tables " + String.Join(", ", incConfigList.ToArray()));
                }
                else
                {
                    Logger.ConsoleLogInfo("Please select Inc Date column for the following Tables " + String.Join(", ", incConfigList.ToArray()));
                }
            }
        }

        /// <summary>
        /// Returns true at the first column flagged as the incremental date column, and false for a
        /// table with no flagged column, including a table with no columns.
        /// </summary>
        private bool checkIfIncDateSelected(SQLTable table)
        {
            foreach (SQLColumn column in table.columns)
            {
                if (column.isIncrementalDateColumn == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cancel: stores the current controls into QVD_SQL_DATA_MAPPING the same way OK does, but
        /// skips the Inc Date check and always closes.
        /// </summary>
        private void button_msSQLServer_LoadQVDtoDB_Click(object sender, EventArgs e)
        {
            if (QVD_SQL_DATA_MAPPING != null)
            {
                QVD_SQL_DATA_MAPPING.Clear();
            }
            QVD_SQL_DATA_MAPPING = CopyControlToSQLTables();

            CancelLoadandClose();
        }
    }
}
