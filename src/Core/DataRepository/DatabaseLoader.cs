/*
 * Reads QVD files through QVDReader and either loads their rows into SQL Server tables or writes
 * them out as delimited text or an Excel workbook. For the database path,
 * IncrementalConvertLoadQVD builds a DataTable from the table's column mapping and adds two
 * load-audit columns. It then creates or truncates the target table and reads records in batches
 * of LIM_BATCH_DATA_PUSH_SIZE, passing each batch to uploadQVDChunk, which converts values,
 * filters incremental rows against the stored ETL config and pushes them. SetupETLConfigTable
 * writes the config rows that the incremental path reads back. The file converters share the same
 * batch-and-append loop, and CreateXLS runs convertQVDToDelimitedFile first and then reads its
 * CSV. Progress goes to HomeScreen.progressBarForm unless CMD_LINE_EXECUTION is set, in which case
 * it goes to the console.
 */
using GalsaVo.Core.Helpers;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using GalsaVo.Core.DataClasses;
using CsvHelper;
using System.Text.RegularExpressions;
using System.IO;
using GalsaVo.Core.UI;
using System.Net.NetworkInformation;

namespace GalsaVo.Core.DataRepository
{
    /// <summary>
    /// All members are static, so nothing is kept per instance; the two static fields below are
    /// shared by every caller in the process.
    /// </summary>
    class DatabaseLoader
    {
        /// <summary>
        /// Maps a destination column name to the next numeric suffix getUpdatedColumnName will hand
        /// out for it. IncrementalConvertLoadQVD replaces it with an empty dictionary at the start
        /// of each load, so suffixes restart at 1 for every table.
        /// </summary>
        static Dictionary<string, int> repeatingColumnCountIndexes = new Dictionary<string, int>();
        /// <summary>
        /// Holds the popup created by showWaitScreen; the using block there disposes it once the
        /// dialog closes.
        /// </summary>
        static WaitScreenPopup waitScreen;

        /// <summary>
        /// Any exception that escapes IncrementalConvertLoadQVD is logged here and turned into
        /// false, so a caller only ever gets a boolean.
        /// </summary>
        public static bool loadQVDtoPBIDBSource(SQLTable sqlTable, DateTime loadDateTime, Guid loadGuid)
        {
            try
            {
                return IncrementalConvertLoadQVD(sqlTable, loadDateTime, loadGuid);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Builds one ETLConfig row for each mapping in QVD_SQL_DATA_MAPPING and writes the rows
        /// only after the whole loop has finished. An early return therefore stores nothing from
        /// this call. Load types map to the codes "TLD", "APLD" and "INC"; any other type is stored
        /// as "TLD".
        /// </summary>
        public static bool SetupETLConfigTable()
        {
            DataTableContext dataTableContext = null;

            try
            {
                // This context serves the lookups and writes in this method. checkETLConfigTable
                // opens its own context to make sure the config table exists first.
                dataTableContext = new DataTableContext(Constants.EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING);
                checkETLConfigTable();

                ETLConfigTable etlConfigTable = new ETLConfigTable { tableName = DataInterfaceQueries.ETL_CONFIG_TABLE_NAME };

                // Every branch of the switch below sets loadType, so this starting value is never
                // the one stored.
                string loadType = "TLD";

                foreach (SQLTable item in Constants.QVD_SQL_DATA_MAPPING)
                {
                    // "N/A" stands for no incremental date column and is stored as-is for every
                    // non-incremental table. keyColumnNames stays empty for those tables, so their
                    // key string is "".
                    string incrementalDateCol = "N/A";
                    List<string> keyColumnNames = new List<string>();
                    switch (item.dataLoadType)
                    {
                        case SQLTable.ETLDataLoadType.TLD:
                            loadType = "TLD";
                            break;
                        case SQLTable.ETLDataLoadType.APND:
                            loadType = "APLD";
                            break;
                        case SQLTable.ETLDataLoadType.INC:
                            {
                                loadType = "INC";

                                // Carries only the source QVD name, with the other text fields
                                // blank, and is given to getETLConfig to find an existing config
                                // row for that QVD.
                                ETLConfig etlConf = new ETLConfig(item.sourceQVDName, "", "", "", "", DateTime.Now, "");
                                if (dataTableContext.getETLConfig(etlConf) == null)
                                {
                                    // If several columns are flagged as the incremental date, the
                                    // last one wins. Key columns are collected in mapping order,
                                    // so key columns A then B are later joined as "A,B".
                                    foreach (SQLColumn sqlColumn in item.columns)
                                    {
                                        if (sqlColumn.isIncrementalDateColumn)
                                        {
                                            incrementalDateCol = sqlColumn.destColumnName;
                                        }
                                        if (sqlColumn.isKeyColumn)
                                        {
                                            keyColumnNames.Add(sqlColumn.destColumnName);
                                        }
                                    }
                                    // Returning here skips the write loop, so no row from this
                                    // call reaches the database, including rows for tables already
                                    // processed.
                                    if (incrementalDateCol == "N/A" || incrementalDateCol == null)
                                    {
                                        Logger.DisplayLogInfo("Please select a valid Incremental Date Column for " + item.sourceQVDName);
                                        return false;
                                    }
                                } else
                                {
                                    // An incremental table that already has a config row gets no
                                    // new row, so its stored row and the date it holds are left
                                    // unchanged.
                                    continue;
                                }
                                break;
                            }
                        default:
                            loadType = "TLD";
                            break;
                    }

                    // Each new row starts with the date 1900-01-01 and the flag "Y".
                    // Non-incremental rows carry an empty key list and "N/A" as the date column.
                    ETLConfig etlConfig = new ETLConfig(
                        item.sourceQVDName, item.tableName, loadType,
                        string.Join(",", keyColumnNames), incrementalDateCol,
                        DateTime.Parse("1900-01-01"), "Y"
                    );
                    etlConfigTable.rows.Add(etlConfig);
                }

                foreach (ETLConfig etlRow in etlConfigTable.rows)
                {
                    // Rows are written one at a time. Only a SqlException is caught below; any
                    // other exception leaves this method.
                    dataTableContext.updateETLConfig(etlRow);
                }
                return true;
            }
            catch (SqlException ex)
            {
                // The connection is closed before logging, so a failed write does not leave it
                // open.
                dataTableContext.Connection.Close();
                Logger.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes a CSV with convertQVDToDelimitedFile, loads it into a new worksheet with EPPlus,
        /// saves the .xlsx in destination and deletes the CSV. It returns true or throws; there is
        /// no catch.
        /// </summary>
        public static bool CreateXLS(string filename, string destination)
        {
            if (!Constants.CMD_LINE_EXECUTION)
            {
                HomeScreen.progressBarForm.UpdateProgressBarLabel(1, "Converting " + filename + "..");
            } else
            {
                Console.WriteLine("Converting " + filename + "..");
            }

            // The CSV lands at destination\<name>.csv, where the name is the part of the file name
            // before its first dot. The lines below rebuild the same path so they can read it
            // back.
            convertQVDToDelimitedFile(filename, ",", "csv", destination);

            if (!Constants.CMD_LINE_EXECUTION)
            {
                HomeScreen.progressBarForm.UpdateProgressBarLabel(1, "Saving " + filename + "..");
            }
            else
            {
                Console.WriteLine("Saving " + filename + "..");
            }

            string fullpath = Path.GetFullPath(filename);

            // The name is cut at its first dot: "C:\in\sales.2020.qvd" with destination "D:\out"
            // becomes "D:\out\sales", giving "D:\out\sales.csv" and "D:\out\sales.xlsx".
            if (filename.Contains("."))
                filename = Path.Combine(destination, Path.GetFileName(fullpath).Split('.')[0]);

            string fileCSV = filename + ".csv";

            string file = filename + ".xlsx";
            // Without truncate_destination, ExcelPackage opens the existing workbook and the new
            // sheet is added to it, with a time suffix when the name is taken.
            if (File.Exists(file) && Constants.MSEXCEL_FILE_DESTINATION_OBJECT.truncate_destination)
            {
                File.Delete(file);
            }

            // Excel holds a sheet name of at most 31 characters, so the name and its suffixed form are cut to fit.
            string worksheet = Path.GetFileName(filename);
            worksheet = worksheet.Substring(0, Math.Min(worksheet.Length, 31));
            // Passed to LoadFromText as its first-row-is-header flag. With false, the CSV's first
            // line, which holds the field names, is not marked as the table's header row.
            bool headers = false;
            // These settings match what convertQVDToDelimitedFile writes. Fields are
            // comma-separated, lines end with the platform newline written by WriteLine, quoted
            // fields use double quotes, and File.AppendText writes UTF-8.
            ExcelTextFormat excelTextFormat = new ExcelTextFormat();
            excelTextFormat.Delimiter = ',';
            excelTextFormat.EOL = Environment.NewLine;
            excelTextFormat.TextQualifier = '"';
            excelTextFormat.Encoding = System.Text.Encoding.UTF8;

            using (ExcelPackage pck = new ExcelPackage(new FileInfo(file)))
            {
                // A taken name is cut to 20 characters and given "_" plus a ten-digit MMddhhmmss
                // stamp (12-hour clock), which is exactly 31 characters. For example,
                // "quarterly_sales_by_region" becomes "quarterly_sales_by_r_" followed by the
                // stamp.
                var ws = pck.Workbook.Worksheets.Add(pck.Workbook.Worksheets[worksheet] == null ? worksheet : worksheet.Substring(0, Math.Min(worksheet.Length, 20)) + "_" + DateTime.Now.ToString("MMddhhmmss"));
                // Loading with a table style creates an Excel table over the loaded range, which
                // is why the next line can use Tables[0].
                ws.Cells["A1"].LoadFromText(new FileInfo(fileCSV), excelTextFormat, OfficeOpenXml.Table.TableStyles.Medium27, headers);
                ws.Tables[0].ShowRowStripes = Constants.MSEXCEL_FILE_DESTINATION_OBJECT.alternate_row_formatting;
                pck.Save();
            }
            // The CSV is removed only after the workbook is saved. If anything above throws, the
            // CSV stays where it is.
            File.Delete(fileCSV);

            if (!Constants.CMD_LINE_EXECUTION)
            {
                HomeScreen.progressBarForm.addProgressText("Finished!");
            }
            else
            {
                Console.WriteLine("Finished!");
            }
            return true;
        }

        /* Convert to New SQL DataTable and bulk insert */
        public static bool IncrementalConvertLoadQVD(SQLTable sqlTable, DateTime loadDateTime, Guid loadGuid)
        {
            // Loads the whole QVD into the reader up front, then streams its records to SQL Server
            // in batches over one open connection. It returns true after the last batch and false
            // when an exception is caught; the table is left with whatever batches were already
            // pushed.
            DataTableContext dataTableContext = null;


            try
            {
                // Running total of rows handed to uploadQVDChunk; it is passed along so each batch
                // can report progress against the QVD's record count.
                double recordCount = 0;
                List<SQLColumn> keyColumns = new List<SQLColumn>();
                List<string> keyColumnNames = new List<string>();
                List<string[]> data = new List<string[]>();
                string incrementalDateColumn = string.Empty;

                string targetTable;
                string srcQVDPath = sqlTable.sourceQVDPath;


                DataTable dataTable = new DataTable();

                QVDReader qvd_reader = new QVDReader();
                // The reader is reset before loading and again at the end. getHeaderInfo is only
                // read after RetrieveQvdData has loaded the file.
                qvd_reader.resetQVDReader();
                qvd_reader.RetrieveQvdData(srcQVDPath);

                QVDMetaData qvdTableHeader = qvd_reader.getHeaderInfo();

                dataTableContext = new DataTableContext(Constants.EXTERNAL_CONFIG.SQL_SERVER_CONN_STRING);
                // This single open connection is shared by the create, truncate and every batch
                // push. It is closed at the end or in either catch.
                dataTableContext.Connection.Open();

                // Holds the type name of every mapped column in mapping order, including columns
                // with mustIncludeColumn false. uploadQVDChunk looks up a raw row's field by the
                // same position, so field i is converted by the type of sqlTable.columns[i].
                string[] datatypeArray = new string[sqlTable.columns.Count];
                for (int i = 0; i < sqlTable.columns.Count; i++)
                {
                    datatypeArray[i] = sqlTable.columns[i].DATA_TYPE.ToString();
                }

                targetTable = sqlTable.tableName;

                if (!Constants.CMD_LINE_EXECUTION)
                {
                    HomeScreen.progressBarForm.UpdateProgressBarLabel(1, "Loading " + targetTable + "..");
                    HomeScreen.progressBarForm.addProgressText("Loading " + srcQVDPath + " into " + targetTable);
                    // The record count also goes to the console in UI mode.
                    Console.WriteLine("Total Records :" + qvdTableHeader.QvdNoOfRecords.ToString("N0"));
                    HomeScreen.progressBarForm.addProgressText("Total Records :" + qvdTableHeader.QvdNoOfRecords.ToString("N0"));
                    HomeScreen.progressBarForm.UpdateCurrentFileTotalRowCount((int)qvd_reader.getNoOfRecords());
                }
                else
                {
                    Console.WriteLine("Loading " + targetTable + "..");
                    Console.WriteLine("Loading " + srcQVDPath + " into " + targetTable);
                    Console.WriteLine("Total Records :" + qvdTableHeader.QvdNoOfRecords.ToString("N0"));
                }
                // A fresh dictionary makes duplicate-name suffixes start again at 1 for this
                // table.
                repeatingColumnCountIndexes = new Dictionary<string, int>();
                foreach (SQLColumn sqlColumn in sqlTable.columns)
                {
                    // Columns not marked mustIncludeColumn get no DataTable column and so are not
                    // created in a new target table.
                    if (!sqlColumn.mustIncludeColumn)
                    {
                        continue;
                    }

                    // A repeated destination name is renamed through getUpdatedColumnName, and the
                    // new name is written back into the mapping object, so later code sees the
                    // renamed column.
                    if (dataTable.Columns.Contains(sqlColumn.destColumnName))
                    {
                        sqlColumn.destColumnName = getUpdatedColumnName(sqlColumn.destColumnName);
                    }

                    DataColumn column = new DataColumn();
                    // The incremental date column is always typed DateTime, whatever its DATA_TYPE
                    // says. Its name, after any renaming, is the one uploadQVDChunk filters on; if
                    // several columns are flagged, the last one is used.
                    if (sqlColumn.isIncrementalDateColumn)
                    {
                        incrementalDateColumn = sqlColumn.destColumnName;

                        column.DataType = typeof(DateTime);
                    }
                    else
                    {
                        column.DataType = sqlColumn.DATA_TYPE;


                        if (sqlColumn.DATA_TYPE == typeof(string))
                        {
                            // MaxLength is set only for a positive size. Otherwise it stays at the
                            // DataColumn default of -1, which means no limit.
                            if (sqlColumn.maxColumnSize > 0)
                            {
                                column.MaxLength = sqlColumn.maxColumnSize;
                            }
                        }
                    }
                    column.ColumnName = sqlColumn.destColumnName;


                    if (sqlColumn.isKeyColumn)
                    {
                        keyColumns.Add(sqlColumn);
                        keyColumnNames.Add(sqlColumn.destColumnName);
                    }
                    column.AllowDBNull = sqlColumn.isNullable;

                    dataTable.Columns.Add(column);
                }

                // The two audit columns come after all mapped columns. Rows are added from raw
                // field arrays that have no values for them, so DataTable fills each one from its
                // DefaultValue. Every row of this load therefore carries loadDateTime and
                // loadGuid.
                DataColumn dcLoadTimeStamp = new DataColumn();
                dcLoadTimeStamp.ColumnName = "bic_prcss_dttm";
                dcLoadTimeStamp.DataType = typeof(System.DateTime);
                dcLoadTimeStamp.DefaultValue = loadDateTime;
                dataTable.Columns.Add(dcLoadTimeStamp);

                DataColumn dcDestLoadId = new DataColumn();
                dcDestLoadId.ColumnName = "bic_dest_load_id";
                dcDestLoadId.DefaultValue = loadGuid;
                dcDestLoadId.DataType = typeof(string);
                dataTable.Columns.Add(dcDestLoadId);

                // The full DataTable schema, audit columns included, is what a new table is
                // created from. A true result is logged as a table creation and clears
                // doNotUpdateSchema; false sets it.
                if (dataTableContext.createTableIfNOTExists(dataTableContext.Connection, targetTable, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME, dataTable))
                {
                    Logger.LogThis("INFO", "Creating the table - " + targetTable);
                    sqlTable.doNotUpdateSchema = false;
                }
                else
                {
                    sqlTable.doNotUpdateSchema = true;
                }

                // Truncation runs once, before any batch, so every batch adds to the emptied
                // table. A load type other than append or incremental loads as TLD.
                if (sqlTable.dataLoadType != SQLTable.ETLDataLoadType.APND && sqlTable.dataLoadType != SQLTable.ETLDataLoadType.INC)
                {
                    Logger.LogThis("INFO", "Truncating and Loading the table - " + targetTable);
                    dataTableContext.truncateDestinationTable(dataTableContext.Connection, targetTable, DataInterfaceQueries.QC_SQL_TABLE_SCHEMA_NAME);
                }

                // Rows are collected until the list reaches LIM_BATCH_DATA_PUSH_SIZE and are then
                // pushed. With a limit of 10000 and 25000 records, two full batches go out inside
                // the loop (recordCount 10000, then 20000) and the remaining 5000 go out after it
                // (25000).
                while (qvd_reader.hasRecord())
                {
                    string[] row = qvd_reader.getRecord();
                    data.Add(row);

                    if (data.Count < Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE)
                    {
                        continue;
                    }

                    recordCount = recordCount + data.Count;
                    uploadQVDChunk(data, incrementalDateColumn, dataTable, datatypeArray, dataTableContext, sqlTable, keyColumns, qvdTableHeader, recordCount);

                    // Clearing is safe because uploadQVDChunk has already copied every array into
                    // the DataTable and pushed or cleared it.
                    data.Clear();
                }

                // Pushes the final partial batch. When the record count is an exact multiple of
                // the limit, this list is empty and nothing more is sent.
                if (data.Count > 0)
                {
                    recordCount = recordCount + data.Count;
                    uploadQVDChunk(data, incrementalDateColumn, dataTable, datatypeArray, dataTableContext, sqlTable, keyColumns, qvdTableHeader, recordCount);

                    data.Clear();
                }
                // Reaching this point means every batch was handed over; the reader is reset and
                // the shared connection closed before reporting success.
                qvd_reader.resetQVDReader();
                dataTableContext.Connection.Close();

                return true;
            }
            catch (SqlException ex)
            {
                // SQL errors go to the console log and all other errors to LogError; both close
                // the shared connection and report false.
                dataTableContext.Connection.Close();
                Logger.ConsoleLogError(ex);
                return false;
            }
            catch (Exception ex)
            {
                dataTableContext.Connection.Close();
                Logger.LogError(ex);

                return false;
            }
        }

        /// <summary>
        /// Upload data at a specified limit size
        /// </summary>
        private static void uploadQVDChunk(IEnumerable<string[]> qvdValues, string incDateColumn, DataTable dataTable, string[] columnDatatypes, DataTableContext dataTableContext, SQLTable sqlTable, List<SQLColumn> keyColumns, QVDMetaData qvdTableHeader, double recordCount)
        {
            // For each raw row, it can first rewrite text fields to forms their column type
            // accepts, then adds the row to the shared DataTable, which parses the strings into
            // the column types. Incremental tables are then filtered against the stored max date
            // and merged or appended; all others are bulk-loaded. Finally it empties the table and
            // reports progress.
            double percentComplete = 0;
            foreach (string[] qvdValueRow in qvdValues)
            {
                try
                {
                    // Conversion runs only when this flag is set. Without it, the raw strings go
                    // to Rows.Add unchanged and the DataTable's own parsing decides whether they
                    // fit.
                    if(Constants.EXTERNAL_CONFIG.MSSQL_ENFORCE_DATATYPE_CONVERSION == true)
                    {
                        // Each field is matched to the type at the same position in
                        // columnDatatypes. Types not listed in the switch, such as string, are
                        // left as they are.
                        for (int tmpCntr = 0; tmpCntr < qvdValueRow.Length; tmpCntr++)
                        {
                            switch (columnDatatypes[tmpCntr])
                            {
                                case "System.Decimal":
                                case "System.Double":
                                    {
                                        // For decimal and double columns, an empty or unparseable
                                        // field becomes "0" and a parsable one is rewritten in the
                                        // current culture. Under a culture with comma thousands
                                        // and dot decimals, "1,234.50" becomes "1234.50".
                                        if(qvdValueRow[tmpCntr].Length > 0)
                                        {
                                            decimal tmpDeci;
                                            if (decimal.TryParse(qvdValueRow[tmpCntr], out tmpDeci))
                                            {
                                                qvdValueRow[tmpCntr] = tmpDeci.ToString();
                                            }
                                            else
                                            {
                                                qvdValueRow[tmpCntr] = "0";
                                            }
                                        }
                                        else
                                        {
                                            qvdValueRow[tmpCntr] = "0";
                                        }
                                    }
                                    break;
                                case "System.Single":
                                case "System.Int64":
                                case "System.Int16":
                                case "System.Int32":
                                    {
                                        if(qvdValueRow[tmpCntr].Length > 0)
                                        {
                                            // The rounding below uses Math.Round's default, which
                                            // rounds a midpoint to the even neighbour, so "2.5"
                                            // becomes "2" and "3.5" becomes "4".
                                            int tmpInt;
                                            decimal tmpDecimal;
                                            // Int64, Int16 and Single share this Int32 parse. A
                                            // value outside the Int32 range, or one with a
                                            // fraction such as "2.5", fails here and is parsed as
                                            // a decimal below; only text that is no number at all
                                            // reaches the digit filter.
                                            if (int.TryParse(qvdValueRow[tmpCntr], out tmpInt))
                                            {
                                                qvdValueRow[tmpCntr] = tmpInt.ToString();
                                            }
                                            else if (decimal.TryParse(qvdValueRow[tmpCntr], out tmpDecimal))
                                            {
                                                // Single keeps the fraction; the integer types round it.
                                                qvdValueRow[tmpCntr] = (columnDatatypes[tmpCntr] == "System.Single" ? tmpDecimal : Math.Round(tmpDecimal)).ToString();
                                            }
                                            else
                                            {
                                                // Every run of non-digits is removed and the
                                                // remaining digits are joined. So "$1.200" becomes
                                                // "1200". Only a value with no digits at all
                                                // becomes "0".
                                                string[] tmpArray = Regex.Split(qvdValueRow[tmpCntr], @"\D+");
                                                // Joining the split pieces keeps only the digits in
                                                // their original order; any sign or separator is
                                                // dropped with the other non-digits.
                                                string tmpDigits = string.Join("", tmpArray);
                                                if(tmpDigits.Length > 0)
                                                {
                                                    qvdValueRow[tmpCntr] = tmpDigits;
                                                }
                                                else
                                                {
                                                    qvdValueRow[tmpCntr] = "0";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // An empty field in a numeric column is stored as "0",
                                            // not as a null.
                                            qvdValueRow[tmpCntr] = "0";
                                        }
                                    }
                                    break;
                                case "System.DateTime":
                                    {
                                        // An empty field in a date column becomes "1900-01-01". A
                                        // field that is not text a date parser accepts gets one
                                        // more try as an OLE Automation day count, so "45000.5" is
                                        // read as a date at noon.
                                        if (qvdValueRow[tmpCntr].Length > 0)
                                        {
                                            DateTime tmpDatetime;
                                            if (DateTime.TryParse(qvdValueRow[tmpCntr], out tmpDatetime))
                                            {
                                                // The date and time of day are written in the
                                                // current culture's pattern. The DataTable parses
                                                // the result back when the row is added.
                                                qvdValueRow[tmpCntr] = tmpDatetime.ToString();
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // A field that is not a number makes Double.Parse
                                                    // throw, and a number outside the OLE date range
                                                    // makes FromOADate throw; both cases end in the
                                                    // fallback below.
                                                    double d = Double.Parse(qvdValueRow[tmpCntr]);
                                                    DateTime conv = DateTime.FromOADate(d);
                                                    qvdValueRow[tmpCntr] = conv.ToString();
                                                }
                                                catch (Exception)
                                                {
                                                    qvdValueRow[tmpCntr] = "1900-01-01";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            qvdValueRow[tmpCntr] = "1900-01-01";
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure partway through a row is only logged. The row is still added below
                    // with the fields converted before the failure.
                    Logger.ConsoleLogError(ex);
                }

                // The string array is added positionally, field i into DataTable column i. A value
                // its column cannot take throws here, outside the try above, and that ends the
                // load in IncrementalConvertLoadQVD's catch.
                dataTable.Rows.Add(qvdValueRow);
            }

            if (sqlTable.dataLoadType == SQLTable.ETLDataLoadType.INC)
            {
                if (!string.IsNullOrEmpty(incDateColumn))
                {
                    // The config row is looked up by QVD name, and max_date is read late-bound
                    // through dynamic, so the name and type of that member are only checked at run
                    // time.
                    ETLConfig etlConf = new ETLConfig(sqlTable.sourceQVDName, "", "", "", "", DateTime.Now, "");
                    dynamic etlRowConfig = dataTableContext.getETLConfig(etlConf);
                    DateTime lastLoadedDate = etlRowConfig.max_date;
                    DataView dataView = new DataView(dataTable);

                    // Invariant formatting renders the date as MM/dd/yyyy HH:mm:ss, the form a
                    // #...# date literal in a DataView filter expects. Only rows strictly after
                    // the stored date pass, so rows on that exact date and time are left out.
                    dataView.RowFilter = string.Format("{0} > #{1}#", incDateColumn, lastLoadedDate.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    // ToTable copies the matching rows into a new table that the local variable
                    // now points to. The next line empties the caller's table, which would
                    // otherwise still hold the whole batch when the next one is added.
                    dataTable = dataView.ToTable();
                    dataView.Table.Rows.Clear();

                    // With key columns the filtered batch replaces the rows of the same keys; with
                    // none it is appended.
                    if (keyColumns.Count > 0)
                    {
                        dataTableContext.insertOrAppendByKey(dataTableContext.Connection, dataTable, sqlTable.tableName, keyColumns, sqlTable.columns);
                    }
                    else
                    {
                        // Without key columns, the filtered rows are bulk-loaded like an append.
                        dataTableContext.bulkLoad(dataTableContext.Connection, dataTable, sqlTable.tableName, sqlTable.dataLoadType);
                    }
                }
                else
                {
                    // An incremental table with no incremental date column has its batch rejected
                    // here, and the method returns without pushing anything or reporting progress.
                    Logger.DisplayLogInfo("Incremental Date cannot be empty. Cancelling Operation.");
                    return;
                }
            }
            else
            {
                // Non-incremental batches go straight to bulkLoad; truncation, if any, already
                // happened once before the first batch.
                dataTableContext.bulkLoad(dataTableContext.Connection, dataTable, sqlTable.tableName, sqlTable.dataLoadType);
            }

            // A zero total falls back to the size of the table just pushed.
            if (recordCount == 0)
                recordCount = dataTable.Rows.Count;

            // Progress is the running total over the QVD's record count, rounded to two places.
            // For example, 20000 of 25000 gives 80, and a value of 100 is shown as "Completed.".
            percentComplete = Math.Round((recordCount / (double)qvdTableHeader.QvdNoOfRecords) * 100, 2);
            // For an incremental table this clears the filtered copy, because the caller's table
            // was emptied earlier. For any other table it clears the caller's table so the next
            // batch starts empty.
            dataTable.Rows.Clear();

            if (!Constants.CMD_LINE_EXECUTION)
            {
                HomeScreen.progressBarForm.UpdateProgressBar(2, (float)percentComplete);
                HomeScreen.progressBarForm.UpdateProgressBarLabel(2, ((percentComplete < 100) ? percentComplete.ToString() : "Completed."));
                HomeScreen.progressBarForm.UpdateCurrentLoadedRowCount((int)recordCount);
            }
            else
            {
                Console.WriteLine((float)percentComplete);
                Console.WriteLine((percentComplete < 100) ? percentComplete.ToString() : "Completed.");
            }
        }

        /// <summary>
        /// ShowDialog blocks the calling thread until the popup closes, and the using block
        /// disposes the form afterwards.
        /// </summary>
        private static void showWaitScreen()
        {
            using (waitScreen = new WaitScreenPopup("Validating Data..Please Wait.."))
            {
                waitScreen.Location = Screen.PrimaryScreen.Bounds.Location;
                waitScreen.StartPosition = FormStartPosition.CenterScreen;
                waitScreen.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the name with the next suffix for it and then advances the counter. The first
        /// duplicate of "Date" gets "Date_1" and stores 2; the next gets "Date_2" and stores 3. The
        /// count lives in the static dictionary, so it runs across all calls until
        /// IncrementalConvertLoadQVD resets it.
        /// </summary>
        private static string getUpdatedColumnName(string destColumnName)
        {
            int i = 1;
            if (repeatingColumnCountIndexes.ContainsKey(destColumnName))
            {
                repeatingColumnCountIndexes.TryGetValue(destColumnName, out i);
            }
            string uniqueCol = string.Format("{0}_{1}", destColumnName, i);
            repeatingColumnCountIndexes[destColumnName] = i = i + 1;

            return uniqueCol;
        }

        /// <summary>
        /// Writes a .qvd file's field names and rows as delimited text at
        /// destination\&lt;name&gt;&lt;extension&gt;. Every field is quoted where needed, and each
        /// row can end with a load-time column. A file name not ending in .qvd returns false
        /// without writing anything.
        /// </summary>
        public static bool convertQVDToDelimitedFile(string filename, string delimiter, string extension /*format type*/, string destination)
        {
            double percentComplete = 0;

            if (!Constants.CMD_LINE_EXECUTION)
            {
                HomeScreen.progressBarForm.UpdateProgressBarLabel(1, "Converting " + filename + "..");
            }
            else
            {
                Console.WriteLine("Converting " + filename + "..");
            }

            List<string> columns = new List<string>();

            // The extension is normalised so "csv" and ".csv" both give ".csv". Dots inside it are
            // removed as well, so "tar.gz" gives ".targz".
            extension = extension.Replace(".", "");
            extension = "." + extension;

            // The .qvd check ignores case, so "DATA.QVD" is accepted.
            if (filename.ToLower().EndsWith(".qvd"))
            {

                string fullpath = Path.GetFullPath(filename);

                QVDReader qvd_reader = new GalsaVo.Core.Helpers.QVDReader();
                qvd_reader.RetrieveQvdData(fullpath);
                QVDMetaData qvdTableHeader = qvd_reader.getHeaderInfo();

                // A field holding the delimiter, a double quote or a line break is quoted with its
                // quotes doubled, as CsvHelper writes it, so CreateXLS loads it into one cell.
                Func<string, string> quote = f => f != null && (f.Contains(delimiter) || f.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0) ? "\"" + f.Replace("\"", "\"\"") + "\"" : f;
                foreach (QvdField item in qvdTableHeader.QvdFields)
                {
                    columns.Add(quote(item.FieldName));
                }

                // When the load-timestamp flag is set, the header gets a "LoadTimeStamp" column
                // and each row gets the same time value appended below, keeping the column counts
                // equal.
                if(Constants.MSEXCEL_FILE_DESTINATION_OBJECT.load_timestamp_addition == true)
                {
                    columns.Add("LoadTimeStamp");
                }

                if (filename.Contains("."))
                    filename = Path.Combine(destination, Path.GetFileName(fullpath).Split('.')[0]);

                // An existing output file (left by an earlier run that failed) is replaced, so
                // CreateXLS reads the file written here.
                File.Delete(filename + extension);
                // AppendText creates the file again after the delete above, and the header is its
                // first line.
                using (var txt = File.AppendText(filename + extension))
                {
                    txt.WriteLine(string.Join(delimiter, columns));
                }

                string[] row = null;
                double records = 0;
                List<string[]> data = new List<string[]>();
                // Taken once before the first row, so every row of the file carries the same
                // long-time string in the current culture, with no date part.
                string lts = DateTime.Now.ToLongTimeString();
                while (qvd_reader.hasRecord())
                {
                    // Each field goes through the quoting function before it is joined, so a value
                    // such as a,b is written as "a,b" and stays one field.
                    row = qvd_reader.getRecord().Select(quote).ToArray();
                    data.Add(row);

                    if (data.Count < Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE)
                        continue;

                    // The percentage is taken before this batch is added to records, so it
                    // reflects rows already written. With a limit of 10000 and 25000 records, the
                    // two full batches report 0 and 40, and the final figure after the remainder
                    // is 100.
                    percentComplete = Math.Round((records / (double)qvdTableHeader.QvdNoOfRecords) * 100, 2);

                    using (var txt = File.AppendText(filename + extension))
                    {
                        foreach (string[] line in data)
                        {
                            if(Constants.MSEXCEL_FILE_DESTINATION_OBJECT.load_timestamp_addition == true)
                            {
                                txt.WriteLine(string.Join(delimiter, line) + delimiter + lts);
                            }
                            else
                            {
                                txt.WriteLine(string.Join(delimiter, line));
                            }
                        }
                        records = records + data.Count;

                        // This console line is printed in both UI and command-line mode.
                        Console.WriteLine("Processing {0}% .. ", percentComplete);

                        if (!Constants.CMD_LINE_EXECUTION)
                        {
                            HomeScreen.progressBarForm.UpdateProgressBar(2, (float)percentComplete);
                            HomeScreen.progressBarForm.UpdateProgressBarLabel(2, ((percentComplete < 100) ? percentComplete.ToString() : "Completed."));
                        }
                        else
                        {
                            Console.WriteLine((float)percentComplete);
                            Console.WriteLine((percentComplete < 100) ? percentComplete.ToString() : "Completed.");
                        }
                    }
                    data.Clear();
                }

                // The percentage here is taken after the remainder is counted, so it reaches 100
                // when the rows read equal the header's record count. If the count is an exact
                // multiple of the limit, this block is skipped and the last figure shown is from
                // the loop.
                if (data.Count > 0)
                {
                    using (var txt = File.AppendText(filename + extension))
                    {
                        foreach (string[] line in data)
                        {
                            if (Constants.MSEXCEL_FILE_DESTINATION_OBJECT.load_timestamp_addition == true)
                            {
                                txt.WriteLine(string.Join(delimiter, line) + delimiter + lts);
                            }
                            else
                            {
                                txt.WriteLine(string.Join(delimiter, line));
                            }
                        }
                        records = records + data.Count;
                        percentComplete = Math.Round((records / (double)qvdTableHeader.QvdNoOfRecords) * 100, 2);
                        data.Clear();
                    }
                }

                Console.WriteLine("Processed {0} records : ", records);
                if (!Constants.CMD_LINE_EXECUTION)
                {
                    // The status line shows the output name without its extension and the total
                    // number of rows written.
                    HomeScreen.progressBarForm.UpdateProgressStatus("\n [" + System.IO.Path.GetFileName(filename) + "] - Processed " + records.ToString() + " record(s).");
                    HomeScreen.progressBarForm.UpdateProgressBar(2, (float)percentComplete);
                    HomeScreen.progressBarForm.UpdateProgressBarLabel(2, ((percentComplete < 100) ? percentComplete.ToString() : "Completed."));
                }
                else
                {
                    Console.WriteLine("\n [" + System.IO.Path.GetFileName(filename) + "] - Processed " + records.ToString() + " record(s).");
                    Console.WriteLine((float)percentComplete);
                    Console.WriteLine((percentComplete < 100) ? percentComplete.ToString() : "Completed.");
                }
                qvd_reader.resetQVDReader();
                return true;
            }
            // Reached only when the name does not end in .qvd.
            return false;
        }


        /// <summary>
        /// Does the same conversion as convertQVDToDelimitedFile, but CsvWriter handles quoting and
        /// fields are separated by the chosen delimiter. It adds no load-time column. Any exception
        /// is logged and reported as false.
        /// </summary>
        public static bool convertQVDToDelimitedFileCsvHelper(string filename, string delimiter, string extension /*format type*/, string destination)
        {
            try
            {
                double percentComplete = 0;

                if (!Constants.CMD_LINE_EXECUTION)
                {
                    HomeScreen.progressBarForm.UpdateProgressBarLabel(1, "Converting " + filename + "..");
                }
                else
                {
                    Console.WriteLine("Converting " + filename + "..");
                }

                List<string> columns = new List<string>();

                extension = extension.Replace(".", "");
                extension = "." + extension;

                if (filename.ToLower().EndsWith(".qvd"))
                {

                    string fullpath = Path.GetFullPath(filename);

                    QVDReader qvd_reader = new GalsaVo.Core.Helpers.QVDReader();
                    qvd_reader.RetrieveQvdData(fullpath);
                    QVDMetaData qvdTableHeader = qvd_reader.getHeaderInfo();

                    foreach (QvdField item in qvdTableHeader.QvdFields)
                    {
                        columns.Add(item.FieldName);
                    }

                    if (filename.Contains("."))
                        filename = Path.Combine(destination, Path.GetFileName(fullpath).Split('.')[0]);

                    // The delimiter from the argument replaces the culture's default, and
                    // invariant culture fixes how CsvWriter formats values.
                    var csvConfiguration = new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture) { Delimiter = delimiter };
                    // The destination is deleted only when truncate_destination is set. Otherwise
                    // an existing file is kept and the rows are appended to it.
                    if (File.Exists(filename + extension) && Constants.GENERIC_DELIMITED_FILE_DESTINATION_OBJECT.truncate_destination)
                    {
                        File.Delete(filename + extension);
                    }

                    // For CSV
                    //Append the csv header columns
                    if (!File.Exists(filename + extension))
                        using (var writer = new StreamWriter(filename + extension))
                        using (var csvWriter = new CsvWriter(writer, csvConfiguration))
                        {
                            // Only a new (or truncated) file gets this header row; appending keeps the
                            // file's header and adds the rows below. Fields are separated by the chosen
                            // delimiter, with invariant formatting.
                            foreach (string column in columns)
                            {
                                csvWriter.WriteField(column);
                            }
                            csvWriter.NextRecord();
                        }

                    string[] row = null;
                    double records = 0;
                    List<string[]> data = new List<string[]>();
                    while (qvd_reader.hasRecord())
                    {
                        row = qvd_reader.getRecord();
                        data.Add(row);

                        if (data.Count < Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE)
                            continue;

                        // Taken before this batch is counted, so the figure shows rows already
                        // written, just as in convertQVDToDelimitedFile.
                        percentComplete = Math.Round((records / (double)qvdTableHeader.QvdNoOfRecords) * 100, 2);

                        // For CSV
                        using (FileStream fs = File.Open(filename + extension, FileMode.Append))
                        using (StreamWriter writer = new StreamWriter(fs))
                        using (var csvWriter = new CsvWriter(writer, csvConfiguration))
                        {
                            foreach (string[] line in data)
                            {
                                foreach (string elem in line)
                                {
                                    csvWriter.WriteField(elem);
                                }
                                csvWriter.NextRecord();
                            }
                            records = records + data.Count;

                            Console.WriteLine("Processing {0}% .. ", percentComplete);

                            if (!Constants.CMD_LINE_EXECUTION)
                            {
                                HomeScreen.progressBarForm.UpdateProgressBar(2, (float)percentComplete);
                                HomeScreen.progressBarForm.UpdateProgressBarLabel(2, ((percentComplete < 100) ? percentComplete.ToString() : "Completed."));
                            }
                            else
                            {
                                Console.WriteLine((float)percentComplete);
                                Console.WriteLine((percentComplete < 100) ? percentComplete.ToString() : "Completed.");
                            }
                        }
                        data.Clear();
                    }

                    // Writes the final partial batch and recomputes the percentage after counting
                    // it.
                    if (data.Count > 0)
                    {
                        // For CSV
                        using (FileStream fs = File.Open(filename + extension, FileMode.Append))
                        using (StreamWriter writer = new StreamWriter(fs))
                        using (var csvWriter = new CsvWriter(writer, csvConfiguration))
                        {
                            foreach (string[] line in data)
                            {
                                foreach (string elem in line)
                                {
                                    csvWriter.WriteField(elem);
                                }
                                csvWriter.NextRecord();
                            }
                        }
                        records = records + data.Count;
                        percentComplete = Math.Round((records / (double)qvdTableHeader.QvdNoOfRecords) * 100, 2);
                        data.Clear();
                    }

                    Console.WriteLine("Processed {0} records : ", records);
                    if (!Constants.CMD_LINE_EXECUTION)
                    {
                        // The last percentage is printed as text as well as shown on the progress
                        // bar.
                        HomeScreen.progressBarForm.addProgressText("Processing " + percentComplete.ToString() + "% .. ");
                        HomeScreen.progressBarForm.UpdateProgressStatus("\n [" + System.IO.Path.GetFileName(filename) + "] - Processed " + records.ToString() + " record(s).");
                        HomeScreen.progressBarForm.UpdateProgressBar(2, (float)percentComplete);
                        HomeScreen.progressBarForm.UpdateProgressBarLabel(2, ((percentComplete < 100) ? percentComplete.ToString() : "Completed."));
                    }
                    else
                    {
                        Console.WriteLine("Processing " + percentComplete.ToString() + "% .. ");
                        Console.WriteLine("\n [" + System.IO.Path.GetFileName(filename) + "] - Processed " + records.ToString() + " record(s).");
                        Console.WriteLine((float)percentComplete);
                        Console.WriteLine((percentComplete < 100) ? percentComplete.ToString() : "Completed.");
                    }
                    // The reader is reset only on the success path; the catch below logs the error
                    // and returns false.
                    qvd_reader.resetQVDReader();
                    return true;
                }
                return false;
            } catch(Exception ex)
            {
                Logger.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Converts a .qvd file to CSV without touching the progress form and returns the full path
        /// of the file it wrote. It returns null for a name that does not end in .qvd or when an
        /// exception is caught and logged.
        /// </summary>
        public static string convertQVDToDelimitedFileCsvHelperWithOutProgressBar(string filename, string delimiter, string extension /*format type*/, string destination)
        {
            try
            {
                double percentComplete = 0;

                List<string> columns = new List<string>();

                extension = extension.Replace(".", "");
                extension = "." + extension;

                if (filename.ToLower().EndsWith(".qvd"))
                {

                    string fullpath = Path.GetFullPath(filename);

                    QVDReader qvd_reader = new GalsaVo.Core.Helpers.QVDReader();
                    qvd_reader.RetrieveQvdData(fullpath);
                    QVDMetaData qvdTableHeader = qvd_reader.getHeaderInfo();

                    foreach (QvdField item in qvdTableHeader.QvdFields)
                    {
                        columns.Add(item.FieldName);
                    }

                    if (filename.Contains("."))
                        filename = Path.Combine(destination, Path.GetFileName(fullpath).Split('.')[0]);

                    // An existing output file is never overwritten or appended to. The new file
                    // gets "_" plus a MMddhhmmss stamp, so "D:\out\sales.csv" becomes
                    // "D:\out\sales_" followed by the stamp and ".csv".
                    if (File.Exists(filename + extension))
                    {
                        filename = filename + "_" + DateTime.Now.ToString("MMddhhmmss");
                        // For CSV
                        using (var writer = new StreamWriter(filename + extension))
                        using (var csvWriter = new CsvWriter(writer, System.Globalization.CultureInfo.InvariantCulture, false))
                        {
                            foreach (string column in columns)
                            {
                                csvWriter.WriteField(column);
                            }
                            csvWriter.NextRecord();
                        }
                    }
                    else
                    {
                        // For CSV
                        using (var writer = new StreamWriter(filename + extension))
                        using (var csvWriter = new CsvWriter(writer, System.Globalization.CultureInfo.InvariantCulture, false))
                        {
                            foreach (string column in columns)
                            {
                                csvWriter.WriteField(column);
                            }
                            csvWriter.NextRecord();
                        }
                    }

                    string[] row = null;
                    double records = 0;
                    List<string[]> data = new List<string[]>();
                    while (qvd_reader.hasRecord())
                    {
                        row = qvd_reader.getRecord();
                        data.Add(row);

                        if (data.Count < Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE)
                            continue;

                        // Taken before this batch is counted; only the console sees it here.
                        percentComplete = Math.Round((records / (double)qvdTableHeader.QvdNoOfRecords) * 100, 2);

                        using (FileStream fs = File.Open(filename + extension, FileMode.Append))
                        using (StreamWriter writer = new StreamWriter(fs))
                        using (var csvWriter = new CsvWriter(writer, System.Globalization.CultureInfo.InvariantCulture, false))
                        {
                            foreach (string[] line in data)
                            {
                                foreach (string elem in line)
                                {
                                    csvWriter.WriteField(elem);
                                }
                                csvWriter.NextRecord();
                            }
                            records = records + data.Count;
                            Console.WriteLine("Processing {0}% .. ", percentComplete);
                        }
                        data.Clear();
                    }

                    if (data.Count > 0)
                    {
                        // For CSV
                        using (FileStream fs = File.Open(filename + extension, FileMode.Append))
                        using (StreamWriter writer = new StreamWriter(fs))
                        using (var csvWriter = new CsvWriter(writer, System.Globalization.CultureInfo.InvariantCulture, false))
                        {
                            foreach (string[] line in data)
                            {
                                foreach (string elem in line)
                                {
                                    csvWriter.WriteField(elem);
                                }
                                csvWriter.NextRecord();
                            }
                        }
                        records = records + data.Count;
                        percentComplete = Math.Round((records / (double)qvdTableHeader.QvdNoOfRecords) * 100, 2);
                        data.Clear();
                    }

                    Console.WriteLine("Processed {0} records : ", records);
                    qvd_reader.resetQVDReader();
                    // The returned path includes any timestamp suffix added above, so a caller can
                    // open exactly the file written.
                    return filename + extension;
                }
                return null;
            } catch (Exception ex)
            {
                Logger.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Writes a .qvd file as plain delimited text with fields joined as they are, with no
        /// quoting. It never overwrites an existing file and returns false for a name that does not
        /// end in .qvd.
        /// </summary>
        public static bool ConvertQVDToDelimitedFileWithoutProgressBar(string filename, string delimiter, string extension /*format type*/, string destination)
        {
            double percentComplete = 0;


            List<string> columns = new List<string>();

            extension = extension.Replace(".", "");
            extension = "." + extension;

            if (filename.ToLower().EndsWith(".qvd"))
            {

                string fullpath = Path.GetFullPath(filename);

                // The header names come from a QVDMetaData built straight from the file path. The
                // rows are read by a separate QVDReader further down, so the file is opened twice.
                QVDMetaData qvdTableHeader = new GalsaVo.Core.Helpers.QVDMetaData(fullpath);
                foreach (QvdField item in qvdTableHeader.QvdFields)
                {
                    columns.Add(item.FieldName);
                }

                if (filename.Contains("."))
                    filename = Path.Combine(destination, Path.GetFileName(fullpath).Split('.')[0]);

                // An existing output name gets a "_MMddhhmmss" suffix, and the header starts a new
                // file under that name.
                if (File.Exists(filename + extension))
                {
                    filename = filename + "_" + DateTime.Now.ToString("MMddhhmmss");
                    using (var txt = File.AppendText(filename + extension))
                    {
                        txt.WriteLine(string.Join(delimiter, columns));
                    }
                }
                else
                {
                    using (var txt = File.AppendText(filename + extension))
                    {
                        txt.WriteLine(string.Join(delimiter, columns));
                    }
                }


                QVDReader qvd_reader = new GalsaVo.Core.Helpers.QVDReader();
                qvd_reader.RetrieveQvdData(fullpath);

                string[] row = null;
                double records = 0;
                List<string[]> data = new List<string[]>();
                while (qvd_reader.hasRecord())
                {
                    row = qvd_reader.getRecord();
                    data.Add(row);

                    if (data.Count < Constants.EXTERNAL_CONFIG.LIM_BATCH_DATA_PUSH_SIZE)
                        continue;

                    // Taken before this batch is counted, so the printed figure shows rows already
                    // written.
                    percentComplete = Math.Round((records / (double)qvdTableHeader.QvdNoOfRecords) * 100, 2);

                    using (var txt = File.AppendText(filename + extension))
                    {
                        foreach (string[] line in data)
                        {
                            txt.WriteLine(string.Join(delimiter, line));
                        }
                        records = records + data.Count;
                        Console.WriteLine("Processing {0}% .. ", percentComplete);
                    }
                    data.Clear();
                }

                // Writes any rows left after the last full batch; no percentage is printed for
                // them.
                if (data.Count > 0)
                {
                    using (var txt = File.AppendText(filename + extension))
                    {
                        foreach (string[] line in data)
                        {
                            txt.WriteLine(string.Join(delimiter, line));
                        }
                        records = records + data.Count;
                        data.Clear();
                    }
                }

                Console.WriteLine("Processed {0} records : ", records);
                // The reader is reset after the last rows are written; the method then reports
                // success.
                qvd_reader.resetQVDReader();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Makes sure the ETL config table exists, using the target database context and
        /// connection. SetupETLConfigTable calls this before it reads or writes any config row.
        /// </summary>
        internal static void checkETLConfigTable()
        {
            DataTableContext context = DataTableContext.getTargetDatabaseContext();
            context.createETLConfigTableIfNOTExists(DataTableContext.getTargetDatabaseConnection());
        }
    }
}
