/*
 * Tests posting the app event to the Indigo end point against an HttpListener that plays the
 * server; Dispose closes the listener after each test. The cases cover the post made at start,
 * PostFunc's parsed reply and its error messages, and no post when FrontEnd is empty.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Indigo;
using MELNOVIK.Indigo.Models;
using MELNOVIK.Services;
using Newtonsoft.Json.Linq;
using StandIn;
using Xunit;

namespace BrivaNor.Tests
{
    public class IndigoTests : IDisposable
    {
        private const string EndPoint = "http://localhost:5091/indigo/appevent";

        private HttpListener _listener;

        /// <summary>
        /// Listens on the URL's host and port, takes the first post and answers it as given.
        /// </summary>
        private Task<(string Url, string Body)> Listen(string url, int status, string contentType = null, string body = "")
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
            _listener.Start();
            return Answer(status, contentType, body);
        }

        private async Task<(string, string)> Answer(int status, string contentType, string body)
        {
            var context = await _listener.GetContextAsync();
            string posted;
            using (var reader = new StreamReader(context.Request.InputStream))
            {
                posted = reader.ReadToEnd();
            }
            // The status and content type are set before writing, since the first write sends the
            // headers.
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return (context.Request.Url.ToString(), posted);
        }

        public void Dispose()
        {
            _listener?.Close();
        }

        [Fact]
        public async Task StartPostsTheAppEventToTheEndPoint()
        {
            Task<(string Url, string Body)> posted = null;
            Host.Start(() =>
            {
                var app = new App();
                // Listening starts after new App() but before Host.Start calls SendStart, so a
                // post made on start finds the port open.
                posted = Listen(SimpleIoc.Default.GetInstance<StringService>()["IndigoEndPoint"], 200);
                return app;
            });
            var strings = SimpleIoc.Default.GetInstance<StringService>();

            // WaitAsync turns a missing post into a timeout after ten seconds instead of a hang.
            var (url, body) = await posted.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(strings["IndigoEndPoint"], url);
            Assert.Equal(strings["IndigoFrontEnd"], (string)JObject.Parse(body)["FrontEnd"]);
        }

        [Fact]
        public async Task PostFuncReturnsTheReply()
        {
            var posted = Listen(EndPoint, 200, "application/json", "{\"Id\":7}");

            var reply = await new CustomHttp().PostFunc<AppEvent, JObject>(EndPoint, new AppEvent { FrontEnd = "Front" });

            Assert.Equal(7, (int)reply["Id"]);
            Assert.Equal("{\"FrontEnd\":\"Front\"}", (await posted).Body);
        }

        /// <summary>
        /// Three reply kinds: a JSON error gives ExceptionType and Message joined by a colon, plain
        /// text is used as it is, and an empty body gives the status line, so a 500 gives 500
        /// Internal Server Error.
        /// </summary>
        [Theory]
        [InlineData(500, "application/json", "{\"ExceptionType\":\"ArgumentException\",\"Message\":\"No such front end\"}", "ArgumentException: No such front end")]
        [InlineData(601, "text/plain", "Session expired", "Session expired")]
        [InlineData(500, null, "", "500 Internal Server Error")]
        public async Task AnErrorReplyGivesItsMessage(int status, string contentType, string body, string message)
        {
            _ = Listen(EndPoint, status, contentType, body);

            var error = await Assert.ThrowsAsync<Exception>(() => new CustomHttp().PostFunc<AppEvent, JObject>(EndPoint, new AppEvent()));

            Assert.Equal(message, error.Message);
        }

        [Fact]
        public async Task NothingIsPostedWithNoFrontEnd()
        {
            var posted = Listen(EndPoint, 200);
            // AppEvent.Instance is static, so this value stays set for later tests.
            AppEvent.Instance.FrontEnd = "";

            new IndigoIntegrationService { IndigoEndPoint = EndPoint }.registerAppEvent();

            // Passes when the one-second delay finishes first, meaning no request arrived.
            Assert.NotSame(posted, await Task.WhenAny(posted, Task.Delay(1000)));
        }
    }
}
