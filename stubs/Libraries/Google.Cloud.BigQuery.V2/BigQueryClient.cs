// Stand-in for the NuGet package Google.Cloud.BigQuery.V2 (and the TableSchema types of Google.Apis.Bigquery.v2
// it brings), which is not served here: only the members the program calls. Each project's datasets and tables
// are kept in the folder BIGQUERY_STORE under the settings folder (Constants.SETTINGS_DIRECTORY_PATH):
// <store>/<project>/<dataset>/ is a dataset and <table>.csv in it a table, its header row the schema.
using CsvHelper;
using GalsaVo.Core.DataClasses;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Bigquery.v2.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Google.Apis.Bigquery.v2.Data
{
    public class TableSchema
    {
        public IList<TableFieldSchema> Fields { get; set; }
    }

    public class TableFieldSchema
    {
        public string Name { get; set; }
        public string Type { get; set; }
    }
}

namespace Google.Cloud.BigQuery.V2
{
    public enum BigQueryDbType
    {
        /// <summary>
        /// The real enum has many more types; this stub has only String.
        /// </summary>
        String
    }

    public sealed class TableSchemaBuilder
    {
        private readonly List<TableFieldSchema> fields = new List<TableFieldSchema>();

        public void Add(string name, BigQueryDbType type)
        {
            fields.Add(new TableFieldSchema { Name = name, Type = type.ToString().ToUpperInvariant() });
        }

        public TableSchema Build()
        {
            return new TableSchema { Fields = fields.ToList() };
        }
    }

    public sealed class UploadCsvOptions
    {
        public int? SkipLeadingRows { get; set; }
    }

    /// <summary>
    /// The real class carries a name, type and value; this stub has none, and ExecuteQuery ignores
    /// any parameters passed.
    /// </summary>
    public sealed class BigQueryParameter
    {
    }

    public sealed class BigQueryDataset
    {
    }

    public sealed class BigQueryTable
    {
        public string ProjectId { get; }
        public string DatasetId { get; }
        public string TableId { get; }
        public string FullyQualifiedId => $"`{ProjectId}.{DatasetId}.{TableId}`";

        internal BigQueryTable(string projectId, string datasetId, string tableId)
        {
            ProjectId = projectId;
            DatasetId = datasetId;
            TableId = tableId;
        }

        public override string ToString() => FullyQualifiedId;
    }

    /// <summary>
    /// The real results can be enumerated row by row; this stub offers only TotalRows.
    /// </summary>
    public sealed class BigQueryResults
    {
        public ulong? TotalRows { get; }

        internal BigQueryResults(ulong totalRows)
        {
            TotalRows = totalRows;
        }
    }

    /// <summary>A load job. The stand-in runs it when it is made; the error, if any, is kept for ThrowOnAnyError.</summary>
    public sealed class BigQueryJob
    {
        private readonly GoogleApiException error;

        internal BigQueryJob(GoogleApiException error)
        {
            this.error = error;
        }

        /// <summary>
        /// The real client polls the service until the job finishes; this stub returns at once,
        /// because the job has already run.
        /// </summary>
        public BigQueryJob PollUntilCompleted() => this;

        public BigQueryJob ThrowOnAnyError()
        {
            if (error != null) throw error;
            return this;
        }
    }

    public class BigQueryClient
    {
        public string ProjectId { get; }

        private BigQueryClient(string projectId)
        {
            ProjectId = projectId;
        }

        /// <summary>
        /// When credential is null, the real client falls back to Application Default Credentials;
        /// this stub ignores credential entirely and contacts no service.
        /// </summary>
        public static BigQueryClient Create(string projectId, GoogleCredential credential = null)
        {
            if (string.IsNullOrEmpty(projectId)) throw new ArgumentException("projectId");
            return new BigQueryClient(projectId);
        }

        private static string StoreFolder =>
            Path.Combine(Constants.SETTINGS_DIRECTORY_PATH, "BIGQUERY_STORE");

        private static string DatasetFolder(string projectId, string datasetId) => Path.Combine(StoreFolder, projectId, datasetId);

        private static string TableFile(string projectId, string datasetId, string tableId) =>
            Path.Combine(DatasetFolder(projectId, datasetId), tableId + ".csv");

        private static GoogleApiException NotFound(string what) =>
            new GoogleApiException("bigquery", "Not found: " + what) { HttpStatusCode = HttpStatusCode.NotFound };

        public BigQueryDataset GetOrCreateDataset(string datasetId)
        {
            Directory.CreateDirectory(DatasetFolder(ProjectId, datasetId));
            // The real call returns the dataset's resource; here the object is empty and only the
            // folder exists.
            return new BigQueryDataset();
        }

        public BigQueryTable GetTable(string projectId, string datasetId, string tableId)
        {
            if (!File.Exists(TableFile(projectId, datasetId, tableId)))
                throw NotFound($"Table {projectId}:{datasetId}.{tableId}");
            return new BigQueryTable(projectId, datasetId, tableId);
        }

        /// <summary>Loads the CSV into the table (appending, the service's default), after the leading rows to skip.</summary>
        public BigQueryJob UploadCsv(string datasetId, string tableId, TableSchema schema, Stream input, UploadCsvOptions options = null)
        {
            if (!Directory.Exists(DatasetFolder(ProjectId, datasetId)))
                return new BigQueryJob(NotFound($"Dataset {ProjectId}:{datasetId}"));
            string file = TableFile(ProjectId, datasetId, tableId);
            string[] columns = schema.Fields.Select(f => f.Name).ToArray();
            if (File.Exists(file) && !ReadHeader(file).SequenceEqual(columns))
                return new BigQueryJob(new GoogleApiException("bigquery", "Provided Schema does not match Table " + tableId));

            var rows = new List<string[]>();
            using (var reader = new CsvReader(new StreamReader(input), CultureInfo.InvariantCulture))
            {
                // UploadCsvOptions here has only SkipLeadingRows, so no write disposition can be
                // chosen, unlike the real options.
                int skip = options?.SkipLeadingRows ?? 0;
                while (reader.Read())
                {
                    if (skip-- > 0) continue;
                    string[] row = Enumerable.Range(0, reader.Parser.Count).Select(i => reader.GetField(i)).ToArray();
                    if (row.Length != columns.Length)
                        return new BigQueryJob(new GoogleApiException("bigquery",
                            $"Error while reading data, error message: CSV table has {row.Length} columns, expected {columns.Length}"));
                    rows.Add(row);
                }
            }

            // Checked again just before writing, because the header row is written only when the
            // file does not exist yet.
            bool isNew = !File.Exists(file);
            using (var writer = new StreamWriter(file, true))
            using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture))
            {
                if (isNew) WriteRow(csv, columns);
                foreach (string[] row in rows) WriteRow(csv, row);
            }
            return new BigQueryJob(null);
        }

        /// <summary>Answers from the stored rows of the table named after FROM: the row count, cut by LIMIT.</summary>
        public BigQueryResults ExecuteQuery(string sql, IEnumerable<BigQueryParameter> parameters)
        {
            Match from = Regex.Match(sql, @"\bFROM\s+`?([\w\-]+)[\.:]([\w\-]+)(?:\.([\w\-]+))?`?", RegexOptions.IgnoreCase);
            if (!from.Success) throw new GoogleApiException("bigquery", "Syntax error: no table named in " + sql);
            BigQueryTable table = from.Groups[3].Success
                ? GetTable(from.Groups[1].Value, from.Groups[2].Value, from.Groups[3].Value)
                : GetTable(ProjectId, from.Groups[1].Value, from.Groups[2].Value);

            // Unlike the real service, no SQL runs: only the table after FROM and an optional
            // LIMIT are read, and any WHERE clause is ignored. For example, a LIMIT of 5 on a
            // table of 3 rows gives 3.
            ulong count = (ulong)ReadRows(TableFile(table.ProjectId, table.DatasetId, table.TableId), out _).Count;
            Match limit = Regex.Match(sql, @"\bLIMIT\s+(\d+)", RegexOptions.IgnoreCase);
            if (limit.Success) count = Math.Min(count, ulong.Parse(limit.Groups[1].Value));
            return new BigQueryResults(count);
        }

        private static void WriteRow(CsvWriter csv, string[] row)
        {
            foreach (string field in row) csv.WriteField(field);
            csv.NextRecord();
        }

        private static string[] ReadHeader(string file)
        {
            ReadRows(file, out string[] header);
            return header;
        }

        private static List<string[]> ReadRows(string file, out string[] header)
        {
            var rows = new List<string[]>();
            header = new string[0];
            using (var reader = new CsvReader(new StreamReader(file), CultureInfo.InvariantCulture))
            {
                while (reader.Read())
                    rows.Add(Enumerable.Range(0, reader.Parser.Count).Select(i => reader.GetField(i)).ToArray());
            }
            if (rows.Count > 0)
            {
                header = rows[0];
                rows.RemoveAt(0);
            }
            return rows;
        }
    }
}
