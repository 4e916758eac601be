/*
 * Sends StatisticRequest objects to a local HttpListener and checks what arrives and how a failed
 * answer surfaces. PostTo starts a one-shot server task, calls Send and then waits for the task to
 * report the method, content type and body it read.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Drametra.App;
using Xunit;

namespace UnitTests
{
    public class StatisticRequestTests
    {
        /// <summary>
        /// Answers one post on a loopback port with the given status and returns the body it got.
        /// </summary>
        private static string PostTo(int status, StatisticRequest request)
        {
            // Port 0 lets the system pick a free loopback port, which is freed again so
            // HttpListener can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // HttpListener prefixes must end with a slash.
            string url = "http://127.0.0.1:" + port + "/UpdateInfo/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                var server = Task.Run(() =>
                {
                    // GetContext blocks until Send connects, so the task answers exactly one
                    // request.
                    var context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = status;
                    context.Response.Close();
                    return context.Request.HttpMethod + " " + context.Request.ContentType + " " + body;
                });
                // The finally block waits for the server even when Send throws, so the listener is
                // not disposed while the task still uses it; the wait is capped at ten seconds.
                try
                {
                    request.Send(url);
                }
                finally
                {
                    server.Wait(10000);
                }
                return server.Result;
            }
        }

        [Fact]
        public void SendPostsTheRequestAsJson()
        {
            var request = new StatisticRequest
            {
                ClientName = "Default",
                Clicks = new List<ClickStatisticItem> { new ClickStatisticItem { ID = 7, ClickType = "BuyNow", Count = 2 } },
                Times = new List<TimeStatisticItem>()
            };

            string received = PostTo(200, request);

            // Send sets the content type to application/json with a charset suffix, so only its
            // start is compared.
            Assert.StartsWith("POST application/json", received);
            // DataContractJsonSerializer writes each member under its property name, so the JSON
            // keys match the C# names.
            Assert.Contains("\"ClientName\":\"Default\"", received);
            Assert.Contains("\"ClickType\":\"BuyNow\"", received);
        }

        [Fact]
        public void SendThrowsWhenTheServerRefuses()
        {
            // A 500 status makes WebClient throw WebException out of Send, before PostTo can
            // return.
            Assert.Throws<WebException>(() => PostTo(500, new StatisticRequest()));
        }
    }
}
