/*
 * Uploads a CSV to Salesforce analytics in four REST steps: a password-grant token request; an
 * InsightsExternalData header record; one InsightsExternalDataPart per 10 MB slice of the file,
 * sent as Base64; and a PATCH setting Action to Process. When the service refuses any step, the
 * failure is logged and the method returns false. Requests after login go to the instance_url
 * returned with the token, not to the URL passed in. Any exception is also logged and gives false.
 */
using GalsaVo.Core.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.IO;

namespace GalsaVo.Core.DataUploader
{
    /// <summary>
    /// Uploads a CSV file to Salesforce analytics as an external data set: a token by the OAuth 2.0
    /// username-password flow, the upload header, the file in parts, then the request to process it.
    /// </summary>
    class Salesforce
    {
        /// <summary>
        /// Every object URL below is built with this API version.
        /// </summary>
        private const string API_VERSION = "v52.0";
        // The service takes parts of at most 10 MB.
        private const int PART_SIZE = 10 * 1024 * 1024;

        public bool LoadFromFile(string consumerKey, string consumerSecret, string username, string password, string instanceUrl, string folderId, string datasetName, string csvPath, CommandLineSplash progress)
        {
            try
            {
                progress.UpdateProgressStatus("Connecting to Salesforce");
                var tokenRequest = new RestRequest(Method.POST);
                tokenRequest.AddParameter("grant_type", "password");
                tokenRequest.AddParameter("client_id", consumerKey);
                tokenRequest.AddParameter("client_secret", consumerSecret);
                tokenRequest.AddParameter("username", username);
                tokenRequest.AddParameter("password", password);
                // A trailing slash is trimmed so the token path is joined with exactly one slash.
                IRestResponse tokenResponse = new RestClient(instanceUrl.TrimEnd('/') + "/services/oauth2/token").Execute(tokenRequest);
                if (!tokenResponse.IsSuccessful)
                {
                    Logger.LogError("Salesforce login refused: " + tokenResponse.Content);
                    return false;
                }
                JObject token = JObject.Parse(tokenResponse.Content);
                string accessToken = (string)token["access_token"];
                // The token answer's instance_url may differ from the login URL, and all later
                // requests use it.
                string objectsUrl = ((string)token["instance_url"]).TrimEnd('/') + "/services/data/" + API_VERSION + "/sobjects/";

                progress.UpdateProgressStatus("Uploading " + datasetName);
                JObject header = Send(objectsUrl + "InsightsExternalData", Method.POST, accessToken,
                    new { Format = "Csv", EdgemartAlias = datasetName, EdgemartContainer = folderId, Operation = "Overwrite", Action = "None" });
                if (header == null)
                    return false;
                string uploadId = (string)header["id"];

                using (FileStream file = File.OpenRead(csvPath))
                {
                    byte[] buffer = new byte[PART_SIZE];
                    int partNumber = 0, read;
                    // Part numbers start at 1. Each part is at most PART_SIZE bytes, and the last
                    // one is usually shorter.
                    while ((read = file.Read(buffer, 0, PART_SIZE)) > 0)
                    {
                        partNumber++;
                        if (Send(objectsUrl + "InsightsExternalDataPart", Method.POST, accessToken,
                            new { DataFile = Convert.ToBase64String(buffer, 0, read), InsightsExternalDataId = uploadId, PartNumber = partNumber }) == null)
                            return false;
                        // Parts fill progress up to 90%. For example, after 10 MB of a 40 MB file,
                        // 10,485,760 × 90 / 41,943,040 gives 22 in integer division. Math.Max
                        // keeps the divisor at least 1.
                        progress.UpdateProgressBar(2, (float)(file.Position * 90 / Math.Max(1, file.Length)));
                    }
                }

                // Sent only after every part was accepted; it asks the service to process the
                // uploaded parts.
                if (Send(objectsUrl + "InsightsExternalData/" + uploadId, Method.PATCH, accessToken, new { Action = "Process" }) == null)
                    return false;
                progress.UpdateProgressBar(2, 100);
                progress.UpdateProgressStatus("Uploaded " + datasetName);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, false);
                return false;
            }
        }

        /// <summary>
        /// Sends one JSON request with the access token. Returns the answer, or null when the service refuses it.
        /// </summary>
        private static JObject Send(string url, Method method, string accessToken, object body)
        {
            var request = new RestRequest(method);
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);
            IRestResponse response = new RestClient(url).Execute(request);
            if (!response.IsSuccessful)
            {
                Logger.LogError(string.Format("Salesforce refused {0} {1}: {2}", method, url, response.Content));
                return null;
            }
            // A successful empty body becomes an empty JObject, so callers see only refusals as
            // null.
            return string.IsNullOrEmpty(response.Content) ? new JObject() : JObject.Parse(response.Content);
        }
    }
}
