/*
 * Builds HTTP requests to the cloud backend named in FRCloudOptions and sends them, with sync and
 * async forms of each step. Derived classes first call one of the builders: GetHttpWebRequest sets
 * the address, method, Accept header, timeout and Authorization header, and the Content and File
 * variants also write a JSON or multipart body before returning. The request is then passed to
 * Send, SendAsync, DownloadFile or DownloadFileAsync, which check the status code and either
 * return nothing, deserialize a JSON body, or buffer the body as a file. The only state kept is
 * the AuthService, whose user is read again for each request.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using FastReport.Auth;
using FastReport.Utils.Json.Serialization;
using FastReport.Cloud.FastReport.Models;

namespace FastReport.Cloud.FastReport
{
    abstract class HttpMessages
    {
        /// <summary>
        /// Media type strings available to derived classes; the method defaults below spell the
        /// same values out.
        /// </summary>
        protected const string APPLICATION_JSON = "application/json";
        protected const string XMULTIPART_FORM_DATA = "multipart/form-data";
        protected const string TEXT_PLAIN = "text/plain";

        /// <summary>
        /// One IdnMapping shared by every instance, used to turn a Unicode host name into its ASCII
        /// (punycode) form.
        /// </summary>
        static internal IdnMapping Idn { get; } = new IdnMapping();

        private readonly AuthService _authService;
        /// <summary>
        /// Chooses credentials from the current user, preferring the API key over the token. A key
        /// "k" gives "Basic " plus the Base64 of the UTF-8 bytes of "apikey:k", so the user name is
        /// always "apikey". A token "t" gives "Bearer t". Throws when both are null or empty, so no
        /// request is built without credentials.
        /// </summary>
        private void AddAuthenticationHeader(WebHeaderCollection headers)
        {
            string authStr;
            AuthService.AppUser user = _authService.User;

            if (!String.IsNullOrEmpty(user.ApiKey))
            {
                authStr = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("apikey:" + user.ApiKey));
            }
            else if (!String.IsNullOrEmpty(user.Token))
            {
                authStr = "Bearer " + user.Token;
            }
            else
            {
                throw new Exception("Auth not found");
            }

            headers.Add("Authorization", authStr);
        }
        protected HttpWebRequest GetHttpWebRequest(string url, string method = "GET", string accept = "application/json")
        {
            // The host can be written with or without a scheme and with surrounding slashes.
            // Without a scheme, the UriBuilder default scheme is used.
            string backendHost = FRCloudOptions.Instance.BackendHost;

            var builder = new UriBuilder();
            if (backendHost.StartsWith("http://"))
            {
                builder.Scheme = "http://";
                builder.Host = backendHost.Substring(7).Trim('/');
            }
            else if (backendHost.StartsWith("https://"))
            {
                builder.Scheme = "https://";
                builder.Host = backendHost.Substring(8).Trim('/');
            }
            else
            {
                builder.Host = backendHost.Trim('/');
            }

            // A port written into the host ("127.0.0.1:5000", which UriBuilder has put in brackets)
            // goes to the port.
            string hostAndPort = builder.Host.Trim('[', ']');
            int portStart = hostAndPort.LastIndexOf(':');
            if (portStart > 0)
            {
                builder.Port = int.Parse(hostAndPort.Substring(portStart + 1));
                builder.Host = hostAndPort.Substring(0, portStart);
            }

            builder.Host = Idn.GetAscii(builder.Host);

            // Splits the relative URL into path and query. With "api/reports?skip=0" the path is
            // "api/reports" and the query is "skip=0". If there is no '?', or there are several,
            // the query is set to empty.
            string[] urlParts = url.Split('?');

            builder.Path = urlParts[0];
            builder.Query = urlParts.Length == 2 ? urlParts[1] : "";

            var request = (HttpWebRequest)HttpWebRequest.CreateHttp(builder.ToString());

            request.Method = method;
            request.Accept = accept;
            // Timeout in milliseconds, so 5 seconds for the response.
            request.Timeout = 5000;
            // The Authorization header is added on every request, so a change to the AuthService
            // user applies to the next request built.
            AddAuthenticationHeader(request.Headers);

            return request;
        }
        /// <summary>
        /// Serializes content to JSON bytes and writes them as the request body, so the returned
        /// request only needs to be sent. Writing happens while the request is built, before any
        /// response is read.
        /// </summary>
        protected HttpWebRequest GetHttpWebRequestContent<TContent>(string url, TContent content, string method = "POST", string contentType = "application/json", string accept = "application/json")
        {
            var request = GetHttpWebRequest(url, method, accept);

            // Must be set before GetRequestStream, because HttpWebRequest does not let headers
            // change once the request stream has been obtained.
            request.ContentType = contentType;

            using (var requestStream = request.GetRequestStream())
            {
                byte[] data = JsonConverter.SerializeToBytes(content);
                requestStream.Write(data, 0, data.Length);
            }

            return request;
        }
        /// <summary>
        /// Same as GetHttpWebRequestContent, but writes the body asynchronously. The request stream
        /// itself is still obtained synchronously.
        /// </summary>
        protected async Task<HttpWebRequest> GetHttpWebRequestContentAsync<TContent>(string url, TContent content, string method = "POST", string contentType = "application/json", string accept = "application/json")
        {
            var request = GetHttpWebRequest(url, method, accept);

            request.ContentType = contentType;

            using (Stream requestStream = request.GetRequestStream())
            {
                byte[] data = JsonConverter.SerializeToBytes(content);
                await requestStream.WriteAsync(data, 0, data.Length);
            }

            return request;
        }

        /// <summary>
        /// Sends reportStream as a single multipart/form-data part named "FileContent". The stream
        /// must be seekable, because its position is reset to the start.
        /// </summary>
        protected HttpWebRequest GetHttpWebRequestFile(string url, Stream reportStream, string filename, string method = "POST", string contentType = "multipart/form-data", string accept = "application/json")
        {
            var request = GetHttpWebRequest(url, method, accept);

            // Boundary built from the current tick count in hex, so separate uploads get different
            // boundaries. The full boundary is also added to the Content-Type header so the server
            // can split the parts.
            string guidKey = "----WebKitFormBoundary" + DateTime.Now.Ticks.ToString("x");
            request.ContentType = contentType + "; boundary=" + guidKey;

            using (Stream requestStream = request.GetRequestStream())
            {
                // The writer is flushed but never disposed, so the request stream stays open
                // between the text sections and the raw file bytes.
                var writer = new StreamWriter(requestStream);
                writer.WriteLine("--" + guidKey);
                writer.WriteLine($"Content-Disposition: form-data; name=\"FileContent\"; filename=\"{filename}\"");
                writer.WriteLine("Content-Type: application/octet-stream");
                writer.WriteLine();
                // The flush makes the part headers and blank line reach the stream before the file
                // bytes are copied, so they appear in the right order.
                writer.Flush();

                // Rewinds the stream so the whole report is sent even if it was read or written
                // before.
                reportStream.Position = 0L;
                reportStream.CopyTo(requestStream);

                writer.WriteLine();
                writer.Flush();
                // The closing boundary has a trailing "--", which marks the end of the multipart
                // body.
                writer.WriteLine("--" + guidKey + "--");
                writer.Flush();
            }

            return request;
        }

        /// <summary>
        /// Async counterpart of GetHttpWebRequestFile: same body layout, with the request stream
        /// and the file copy awaited.
        /// </summary>
        protected async Task<HttpWebRequest> GetHttpWebRequestFileAsync(string url, Stream reportStream, string filename, string method = "POST", string contentType = "multipart/form-data", string accept = "application/json")
        {
            var request = GetHttpWebRequest(url, method, accept);

            string guidKey = "----WebKitFormBoundary" + DateTime.Now.Ticks.ToString("x");
            request.ContentType = contentType + "; boundary=" + guidKey;

            using (Stream requestStream = await request.GetRequestStreamAsync())
            {
                var writer = new StreamWriter(requestStream);
                writer.WriteLine("--" + guidKey);
                writer.WriteLine($"Content-Disposition: form-data; name=\"FileContent\"; filename=\"{filename}\"");
                writer.WriteLine("Content-Type: application/octet-stream");
                writer.WriteLine();
                writer.Flush();

                reportStream.Position = 0L;
                await reportStream.CopyToAsync(requestStream);

                writer.WriteLine();
                writer.Flush();
                writer.WriteLine("--" + guidKey + "--");
                writer.Flush();
            }

            return request;
        }

        /// <summary>
        /// Treats only 200 and 204 as success and throws for any other status the response reports.
        /// Error statuses in the 4xx and 5xx range already surface from GetResponse as a
        /// WebException.
        /// </summary>
        protected static void Send(HttpWebRequest request)
        {
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                        case HttpStatusCode.NoContent:
                            return;
                        default:
                            throw new Exception($"Status code is {response.StatusCode}");
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Accepts only 200; a 204 with no body also throws here. The body is decoded with the
        /// charset the response declares, or UTF-8 if none is given, then deserialized from JSON
        /// into TOut.
        /// </summary>
        protected static TOut Send<TOut>(HttpWebRequest request)
        {
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        using (var reader = new StreamReader(response.GetResponseStream(), String.IsNullOrEmpty(response.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(response.CharacterSet)))
                        {
                            String result = reader.ReadToEnd();
                            TOut translationResult = JsonConverter.Deserialize<TOut>(result);
                            return translationResult;
                        }
                    default:
                        throw new Exception($"Status code is {response.StatusCode}");
                }
            }
        }

        /// <summary>
        /// Buffers the whole response body in memory, rewound to position 0, and returns it with
        /// status 200. The caller owns the MemoryStream. Any other status throws.
        /// </summary>
        protected static FileResponse DownloadFile(HttpWebRequest request)
        {
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                HttpStatusCode statusCode = response.StatusCode;

                if (statusCode == HttpStatusCode.OK)
                {
                    MemoryStream ms = new MemoryStream();
                    Stream responseStream_ = response.GetResponseStream();

                    responseStream_.CopyTo(ms);

                    ms.Position = 0L;
                    responseStream_.Dispose();

                    return new FileResponse((int)statusCode, ms);
                }
                else
                    throw new Exception($"Status code is {statusCode}");
            }
        }

        /// <summary>
        /// Async form of Send, with the same rule: 200 and 204 succeed, anything else throws.
        /// </summary>
        protected static async Task SendAsync(HttpWebRequest request)
        {
            using (var response = (HttpWebResponse)await request.GetResponseAsync())
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                    case HttpStatusCode.NoContent:
                        return;
                    default:
                        throw new Exception($"Status code is {response.StatusCode}");
                }
            }
        }
        /// <summary>
        /// Async form of Send&lt;TOut&gt;: same 200-only rule, charset handling and JSON
        /// deserialization.
        /// </summary>
        protected static async Task<TOut> SendAsync<TOut>(HttpWebRequest request)
        {
            WebResponse webResponse = await request.GetResponseAsync();
            using (var response = (HttpWebResponse)webResponse)
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        using (var reader = new StreamReader(response.GetResponseStream(), String.IsNullOrEmpty(response.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(response.CharacterSet)))
                        {
                            String result = await reader.ReadToEndAsync();
                            TOut translationResult = JsonConverter.Deserialize<TOut>(result);
                            return translationResult;
                        }
                    default:
                        throw new Exception($"Status code is {response.StatusCode}");
                }
            }
        }

        /// <summary>
        /// Async form of DownloadFile: the body is copied into memory asynchronously and the stream
        /// is rewound before it is returned.
        /// </summary>
        protected static async Task<FileResponse> DownloadFileAsync(HttpWebRequest request)
        {
            WebResponse webResponse = await request.GetResponseAsync();
            using (var response = (HttpWebResponse)webResponse)
            {
                HttpStatusCode statusCode = response.StatusCode;

                if (statusCode == HttpStatusCode.OK)
                {
                    MemoryStream ms = new MemoryStream();
                    Stream responseStream_ = response.GetResponseStream();

                    await responseStream_.CopyToAsync(ms);

                    ms.Position = 0L;
                    responseStream_.Dispose();

                    return new FileResponse((int)statusCode, ms);
                }
                else
                    throw new Exception($"Status code is {statusCode}");
            }
        }

        /// <summary>
        /// The AuthService is stored, not copied, and its User is read each time a request is
        /// built.
        /// </summary>
        protected HttpMessages(AuthService authService)
        {
            _authService = authService;
        }
    }
}
