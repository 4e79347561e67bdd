/*
 * Sends JSON POST requests and turns each reply into either a deserialized result or an exception.
 * PostFunc serializes the arguments, posts them through the instance's single HttpClient, and
 * passes any non-success response to ExceptionFromErrorResponse. That helper builds the message
 * from a 601 body, from a JSON error's ExceptionType and Message, or from the status code and
 * reason phrase.
 */
using System;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
namespace MELNOVIK.Indigo
{
    public class CustomHttp
    {
        private readonly HttpClient _client;
        public CustomHttp()
        {
            // With an infinite timeout a request waits until the server answers or the connection
            // fails, and replies of up to 1,000,000,000 bytes can be buffered.
            _client = new HttpClient(new HttpClientHandler())
            {
                Timeout = Timeout.InfiniteTimeSpan,
                MaxResponseContentBufferSize = 1000000000
            };
        }
        
        /// <summary>
        /// post to the url
        /// </summary>
        public async Task<TResp> PostFunc<TArgs, TResp>(string uriString, TArgs args)
        {
            var uri = new Uri(uriString);
            var content = new StringContent(JsonConvert.SerializeObject(args), Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(uri, content);

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<TResp>(await response.Content.ReadAsStringAsync());
            }
            else
            {
                throw ExceptionFromErrorResponse(response);
            }
        }

        private static Exception ExceptionFromErrorResponse(HttpResponseMessage response)
        {
            // Status 601 carries the error's text in its body.
            if (response.StatusCode == (HttpStatusCode)601)
            {
                return new Exception(response.Content.ReadAsStringAsync().Result);
            }
            if (response.Content.Headers.ContentType?.MediaType == "application/json")
            {
                var reader = new StreamReader(response.Content.ReadAsStreamAsync().Result);
                var message = reader.ReadToEnd();
                // The cast requires a JSON object body; a body such as
                // {"ExceptionType":"X","Message":"m"} yields "X: m", while a missing field becomes
                // an empty part.
                var errorObject = (JObject)JsonConvert.DeserializeObject(message);
                var exceptionTypeName = (string)errorObject["ExceptionType"];
                var exceptionMessage = (string)errorObject["Message"];
                return new Exception(exceptionTypeName + ": " + exceptionMessage);
            }
            // Any other error reply names its status.
            return new Exception($"{(int)response.StatusCode} {response.ReasonPhrase}");
        }
    }
}
