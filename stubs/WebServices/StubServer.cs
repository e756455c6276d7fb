// Stand-in for the outside web services (Azure AD, Power BI REST API, Salesforce, Looker API): one small
// HTTP server on 127.0.0.1 that keeps what it is sent in memory and answers from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GalsaVo.StubServer
{
    /// <summary>One outside service: answers the requests whose path it knows, returns false for the others.</summary>
    public interface IStubService
    {
        bool Handle(HttpListenerContext context, string body);
    }

    public class StubServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly List<IStubService> Services = new List<IStubService>();
        public int Port { get; }
        public string Root => "http://127.0.0.1:" + Port;

        public StubServer(int port)
        {
            Port = port;
            listener.Prefixes.Add(Root + "/");
            // Each outside service registers here.
            Services.Add(new SalesforceService());
            Services.Add(new LookerService());
            Services.Add(new PowerBIService());
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                bool handled = false;
                lock (Services)
                {
                    foreach (var service in Services)
                        if (handled = service.Handle(context, body)) break;
                }
                if (!handled) Reply(context, 404, "{\"error\":\"not found\"}");
            }
            catch (Exception ex)
            {
                try { Reply(context, 500, "{\"error\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"); } catch (Exception) { }
            }
        }

        public static void Reply(HttpListenerContext context, int status, string body, string contentType = "application/json")
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 1 && args[0] == "--port" ? int.Parse(args[1]) : 8765;
            using (var server = new StubServer(port))
            {
                server.Start();
                Console.WriteLine("Stand-in services listening on " + server.Root);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
