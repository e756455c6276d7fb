using GalsaVo.Core.DataClasses;
using GalsaVo.Core.DataRepository;
using GalsaVo.Core.DataUploader;
using GalsaVo.Core.Services;
using GalsaVo.StubServer;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using Xunit;

namespace GalsaVo.Tests
{
    /// <summary>Google BigQuery, Salesforce and Looker destinations, against their local stand-ins.</summary>
    public class CloudDestinationTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "galsavo-cloud-" + Guid.NewGuid().ToString("N"));
        private readonly StubServer.StubServer server;

        public CloudDestinationTests()
        {
            Directory.CreateDirectory(dir);
            Constants.CMD_LINE_EXECUTION = true;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new StubServer.StubServer(port);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>The CSV the pages make from a QVD before they upload it.</summary>
        private string OrdersCsv()
        {
            string qvd = QvdFile.Write(Path.Combine(dir, "Orders.qvd"), "Orders", new[] { "ID", "Name" },
                new[] { "1", "Alpha" }, new[] { "2", "Beta, Gamma" });
            return DatabaseLoader.converQVDToDelimitedFileCsvHelperWithOutProgressBar(qvd, ",", "csv", dir);
        }

        [Fact]
        public void BigQuery_LoadFromFile_StoresQvdRowsWithHeaderAsSchema()
        {
            Constants.SETTINGS_DIRECTORY_PATH = dir;
            string key = Path.Combine(dir, "key.json");
            File.WriteAllText(key, ServiceAccountKey());

            Assert.True(new BigQueryLoadFromFile().LoadFromFile("proj", "sales", "Orders", OrdersCsv(), key, new CommandLineSplash()));

            Assert.Equal(new[] { "ID,Name", "1,Alpha", "2,\"Beta, Gamma\"" },
                File.ReadAllLines(Path.Combine(dir, "BIGQUERY_STORE", "proj", "sales", "Orders.csv")));
        }

        [Fact]
        public void BigQuery_LoadFromFile_BadKeyFileFails()
        {
            Constants.SETTINGS_DIRECTORY_PATH = dir;
            string csv = OrdersCsv(), notAKey = Path.Combine(dir, "notakey.json");
            File.WriteAllText(notAKey, "{\"type\":\"service_account\",\"private_key\":\"none\"}");
            var loader = new BigQueryLoadFromFile();

            // A missing key file reaches the page's "Connection File Not Found" catch; an unreadable one gives false.
            Assert.Throws<FileNotFoundException>(() => loader.LoadFromFile("proj", "sales", "Orders", csv, Path.Combine(dir, "missing.json"), new CommandLineSplash()));
            Assert.False(loader.LoadFromFile("proj", "sales", "Orders", csv, notAKey, new CommandLineSplash()));
            Assert.False(Directory.Exists(Path.Combine(dir, "BIGQUERY_STORE")));
        }

        [Fact]
        public void Salesforce_LoadFromFile_UploadsRowsAndRefusesWrongPassword()
        {
            var service = server.Services.OfType<SalesforceService>().Single();
            string csv = OrdersCsv();

            Assert.False(new Salesforce().LoadFromFile(service.ConsumerKey, service.ConsumerSecret, service.Username, "wrong",
                server.Root, "00lFolder", "Orders", csv, new CommandLineSplash()));
            Assert.Empty(service.DataSets);

            Assert.True(new Salesforce().LoadFromFile(service.ConsumerKey, service.ConsumerSecret, service.Username, service.Password,
                server.Root, "00lFolder", "Orders", csv, new CommandLineSplash()));
            var dataSet = service.DataSets["00lFolder/Orders"];
            Assert.Equal(new[] { "ID", "Name" }, dataSet.Columns);
            Assert.Equal(new[] { new[] { "1", "Alpha" }, new[] { "2", "Beta, Gamma" } }, dataSet.Rows);
        }

        [Fact]
        public void Looker_WrongSecretGivesNoToken()
        {
            var service = server.Services.OfType<LookerService>().Single();
            Constants.EXTERNAL_CONFIG.LOOKER_API_ROOT = server.Root + "/api/4.0";

            Assert.Null(new Looker(service.ClientId, "wrong").TOKEN);
            Assert.NotNull(new Looker(service.ClientId, service.ClientSecret).TOKEN);
        }

        [Fact]
        public void Looker_CreatedConnectionAndProjectAreListed()
        {
            var service = server.Services.OfType<LookerService>().Single();
            Constants.EXTERNAL_CONFIG.LOOKER_API_ROOT = server.Root + "/api/4.0";
            var looker = new Looker(service.ClientId, service.ClientSecret);

            Assert.Contains("mssql_2008", looker.getDialects().Select(d => d.name));
            Assert.Null(looker.createConnection("bad", "db.local", "1433", "sales", "sa", "pw", "no_such_dialect"));
            Assert.Equal("warehouse", looker.createConnection("warehouse", "db.local", "1433", "sales", "sa", "pw", "mssql_2008").name);
            looker.getConnections();
            var connection = looker.connections.connectionProperties.Single();
            Assert.Equal(new[] { "warehouse", "db.local", "1433", "sales", "sa" },
                new[] { connection.name, connection.host, connection.port, connection.database, connection.username });

            Assert.Equal("sales_model", looker.createProject("Sales Model", "sales_model", true, "warehouse").id);
            Assert.Equal(new[] { "Sales Model" }, looker.getProjects().Select(p => p.name));
            Assert.Equal("sales_model", (string)service.Models.Single()["project_name"]);
        }

        /// <summary>A service-account key file as the cloud console gives it, with a new RSA key in PKCS#8 PEM.</summary>
        private static string ServiceAccountKey()
        {
            RSAParameters k;
            using (var rsa = new RSACryptoServiceProvider(1024)) k = rsa.ExportParameters(true);
            byte[] rsaKey = Der(0x30, Int(new byte[] { 0 }), Int(k.Modulus), Int(k.Exponent), Int(k.D), Int(k.P), Int(k.Q), Int(k.DP), Int(k.DQ), Int(k.InverseQ));
            byte[] algorithm = Der(0x30, Der(0x06, new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01 }), new byte[] { 0x05, 0x00 });
            string pem = "-----BEGIN PRIVATE KEY-----\n"
                + Convert.ToBase64String(Der(0x30, Int(new byte[] { 0 }), algorithm, Der(0x04, rsaKey)), Base64FormattingOptions.InsertLineBreaks)
                + "\n-----END PRIVATE KEY-----\n";
            return JsonConvert.SerializeObject(new
            {
                type = "service_account", project_id = "proj", private_key_id = "key1", private_key = pem,
                client_email = "loader@proj.iam.gserviceaccount.com", client_id = "1", token_uri = "http://127.0.0.1:9/token"
            });
        }

        private static byte[] Int(byte[] value)
        {
            value = value.SkipWhile(b => b == 0).DefaultIfEmpty((byte)0).ToArray();
            return Der(0x02, (value[0] & 0x80) != 0 ? new byte[] { 0 } : new byte[0], value);
        }

        private static byte[] Der(byte tag, params byte[][] parts)
        {
            byte[] body = parts.SelectMany(p => p).ToArray();
            byte[] length = body.Length < 0x80 ? new[] { (byte)body.Length }
                : body.Length < 0x100 ? new byte[] { 0x81, (byte)body.Length } : new byte[] { 0x82, (byte)(body.Length >> 8), (byte)body.Length };
            return new[] { tag }.Concat(length).Concat(body).ToArray();
        }
    }
}
