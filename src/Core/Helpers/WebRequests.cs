using System;
using System.IO;
using System.Net;

namespace GalsaVo.Core.Helpers
{
    class WebRequests
    {
        /// <summary>
        /// Sends a request without a body, authorized by the bearer token, and returns the response
        /// text. An error status throws WebException.
        /// </summary>
        public static string SendApiRequest(string url, string method, string bearerToken)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Headers.Add("Authorization", String.Format("Bearer {0}", bearerToken));
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
