// Stand-in for the vendor's registration web service (the address CommonData.WebserviceUrl gives):
// it runs on this machine only, for tests, and refuses every registration request.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SoftRegService
{
    /// <summary>
    /// HttpListener on a free loopback port. A request for any host reaches it through the proxy
    /// setting that points at Address; it answers every request with the refusal below.
    /// </summary>
    public sealed class RefusingRegistrationService : IDisposable
    {
        /// <summary>Refusal text of the answer &lt;error&gt;...&lt;/error&gt;.</summary>
        public const string RefusalText = "The registration request was refused.";

        private readonly HttpListener m_listener = new HttpListener();

        private readonly Thread m_thread;

        private int m_requests;

        public RefusingRegistrationService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // "+" takes requests for any host name: the request names the service's host, not this one.
            m_listener.Prefixes.Add("http://+:" + port + "/");
            m_listener.Start();
            Address = new Uri("http://127.0.0.1:" + port + "/");
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        /// <summary>Address to point the proxy setting at.</summary>
        public Uri Address { get; }

        /// <summary>Requests answered so far.</summary>
        public int Requests => m_requests;

        /// <summary>Form data of the last request.</summary>
        public string LastRequestData { get; private set; }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (var reader = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    LastRequestData = reader.ReadToEnd();
                }
                byte[] answer = Encoding.UTF8.GetBytes("<error>" + RefusalText + "</error>");
                context.Response.StatusCode = 200;
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                Interlocked.Increment(ref m_requests);
            }
        }

        public void Dispose()
        {
            m_listener.Close();
        }
    }
}
