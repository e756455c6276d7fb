/*
 * Loads a CSV into BigQuery by going over the file twice. First CsvHelper reads the header row to
 * build a schema of string columns. Then the whole file is uploaded with that row skipped, and the
 * job is polled until it ends. Progress goes to the splash object passed in. A missing file
 * reaches the caller as FileNotFoundException; any other failure is logged and gives false.
 */
using CsvHelper;
using GalsaVo.Core.Helpers;
using Google.Apis.Auth.OAuth2;
using Google.Cloud.BigQuery.V2;
using System;
using System.Globalization;
using System.IO;

namespace GalsaVo.Core.DataUploader
{
    /// <summary>
    /// Loads a CSV file into a Google BigQuery table. The header row gives the table's columns, all of
    /// them text; the dataset is made when it is missing.
    /// </summary>
    class BigQueryLoadFromFile
    {
        public bool LoadFromFile(string projectId, string datasetId, string tableId, string csvPath, string credentialsPath, CommandLineSplash progress)
        {
            try
            {
                progress.UpdateProgressStatus("Connecting to Google BigQuery");
                GoogleCredential credential = GoogleCredential.FromFile(credentialsPath);
                BigQueryClient client = BigQueryClient.Create(projectId, credential);
                // An existing dataset is reused, so repeated loads do not fail here.
                client.GetOrCreateDataset(datasetId);
                progress.UpdateProgressBar(2, 25);

                TableSchemaBuilder schema = new TableSchemaBuilder();
                using (var reader = new CsvReader(new StreamReader(csvPath), CultureInfo.InvariantCulture))
                {
                    // Only the first record is read, and each of its fields becomes one column
                    // name.
                    reader.Read();
                    foreach (string column in reader.Parser.Record)
                        schema.Add(column, BigQueryDbType.String);
                }

                progress.UpdateProgressStatus("Loading " + tableId);
                using (FileStream stream = File.OpenRead(csvPath))
                {
                    // SkipLeadingRows = 1 keeps the header out of the rows. ThrowOnAnyError turns
                    // job errors into an exception that the general handler logs.
                    client.UploadCsv(datasetId, tableId, schema.Build(), stream, new UploadCsvOptions { SkipLeadingRows = 1 })
                          .PollUntilCompleted()
                          .ThrowOnAnyError();
                }
                progress.UpdateProgressBar(2, 100);
                progress.UpdateProgressStatus("Loaded " + datasetId + "." + tableId);
                return true;
            }
            catch (FileNotFoundException)
            {
                // A missing key file is reported by the caller.
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, false);
                return false;
            }
        }
    }
}
