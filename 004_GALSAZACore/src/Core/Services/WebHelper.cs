/*
 * Sends JSON GET, POST and DELETE requests with Basic authentication and wraps each outcome in a
 * WebResult. Static events let a caller follow progress, network failures and unauthorized
 * replies. Each request method builds a fresh client through GetClient, which raises the started
 * event, sets the shared progress flag and schedules a delayed long-process check; the request
 * method clears that flag and raises the ended event when it finishes. HTTP error replies are
 * mapped by HandleRequestFailure and thrown exceptions by HandleRequestException.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GALSAZA.Core.Models;
using GALSAZA.Core.Helpers;
using System.Diagnostics;

namespace GALSAZA.Core.Services
{
    public static class WebHelper
    {
        /// <summary>
        /// The class is static, so every event is raised with a null sender and EventArgs.Empty.
        /// </summary>
        public static event EventHandler UnauthorizedEvent;
        public static event EventHandler NetworkFailedEvent;

        public static event EventHandler LongProcessEvent;
        public static event EventHandler ProcessStartedEvent;
        public static event EventHandler ProcessEndedEvent;

        private const string _mediaType = "application/json";
        private static string _userName;
        private static string _password;
        /// <summary>
        /// Shared by all requests in flight, so whichever request finishes first clears it for the
        /// others too.
        /// </summary>
        private static bool _isProgressStarted;

        /// <summary>
        /// The outer try catches anything escaping the inner handling, such as an exception from an
        /// event handler; in that case this method returns null, which PostAsync and DeleteAsync
        /// never do.
        /// </summary>
        public static async Task<WebResult<T>> GetAsync<T>(HttpUri<T> uri)
        {
            try
            {
                var result = new WebResult<T>();

                using (var client = GetClient(uri))
                {
                    try
                    {
                        var response = await client.GetAsync(uri.ToString());
                        var responseString = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode)
                        {
                            // The body is deserialized into T and also passed on as the raw
                            // string, together with the request address.
                            result.HandleSuccess(JsonConvert.DeserializeObject<T>(responseString), responseString, uri.ToString());
                        }
                        else
                        {
                            // The error body is read as an ErrorMessage; if it is not valid JSON,
                            // Json.NET throws and the catch below turns that into a failure
                            // result.
                            var errorMessage = JsonConvert.DeserializeObject<ErrorMessage>(responseString);
                            HandleRequestFailure(result, errorMessage, response.StatusCode);
                        }
                    }
                    catch (AggregateException aex)
                    {
                        HandleRequestException(result, aex);
                    }
                    catch (Exception ex)
                    {
                        // A fresh result replaces any state the partly used one may have picked up
                        // before the exception.
                        result = new WebResult<T>();
                        HandleRequestException(result, ex);
                    }
                }
                // Runs after both success and handled failure, so a finished request stops a
                // pending long-process notice.
                _isProgressStarted = false;
                if (ProcessEndedEvent != null)
                {
                    ProcessEndedEvent(null, EventArgs.Empty);
                }

                return result;
            }
            catch (Exception)
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
            }
            return null;
        }

        public static async Task<WebResult<T>> PostAsync<T>(HttpUri<T> uri)
        {
            var result = new WebResult<T>();

            using (var client = GetClient(uri))
            {
                try
                {
                    // PostParameter becomes the JSON body; the content type is set explicitly
                    // because StringContent would otherwise send text/plain.
                    HttpContent content = new StringContent(JsonConvert.SerializeObject(uri.PostParameter));
                    content.Headers.ContentType = new MediaTypeWithQualityHeaderValue(_mediaType);
                    var response = await client.PostAsync(uri.ToString(), content);
                    var responseString = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        // A POST reply is not deserialized: Data is default(T) and only the raw
                        // response string is kept.
                        result.HandleSuccess(default(T), responseString, uri.ToString());
                    }
                    else
                    {
                        var errorMessage = JsonConvert.DeserializeObject<ErrorMessage>(responseString);
                        HandleRequestFailure(result, errorMessage, response.StatusCode);
                    }
                }
                catch (AggregateException aex)
                {
                    HandleRequestException(result, aex);
                }
                catch (Exception ex)
                {
                    result = new WebResult<T>();
                    HandleRequestException(result, ex);
                }
            }

            _isProgressStarted = false;
            if (ProcessEndedEvent != null)
            {
                ProcessEndedEvent(null, EventArgs.Empty);
            }

            return result;
        }

        public static async Task<WebResult<T>> DeleteAsync<T>(HttpUri<T> uri)
        {
            var result = new WebResult<T>();

            using (var client = GetClient(uri))
            {
                try
                {
                    var response = await client.DeleteAsync(uri.ToString());
                    var responseString = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        result.HandleSuccess(JsonConvert.DeserializeObject<T>(responseString), responseString, uri.ToString());
                    }
                    else
                    {
                        var errorMessage = JsonConvert.DeserializeObject<ErrorMessage>(responseString);
                        HandleRequestFailure(result, errorMessage, response.StatusCode);
                    }
                }
                catch (AggregateException aex)
                {
                    HandleRequestException(result, aex);
                }
                catch (Exception ex)
                {
                    result = new WebResult<T>();
                    HandleRequestException(result, ex);
                }
            }

            _isProgressStarted = false;
            if (ProcessEndedEvent != null)
            {
                ProcessEndedEvent(null, EventArgs.Empty);
            }

            return result;
        }

        /// <summary>
        /// Stored in static fields and read each time GetClient builds a client, so new credentials
        /// apply to every later request.
        /// </summary>
        public static void SetLogin(string userName, string password)
        {
            _userName = userName;
            _password = password;
        }

        private static HttpClient GetClient<T>(HttpUri<T> uri)
        {
            if (ProcessStartedEvent != null)
            {
                ProcessStartedEvent(null, EventArgs.Empty);
            }
            _isProgressStarted = true;
            // Not awaited. After 300 ms it raises LongProcessEvent on a pool thread if the flag is
            // still set; a request taking one second triggers it, one taking 100 ms does not.
            Task.Run(async () =>
            {
                await Task.Delay(300).ConfigureAwait(false);
                if (_isProgressStarted)
                {
                    if (LongProcessEvent != null)
                    {
                        LongProcessEvent(null, EventArgs.Empty);
                    }
                }
            }).ConfigureAwait(false);

            var httpClient = new HttpClient(new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip
            });

            // After 15 seconds HttpClient cancels the request and throws, which the request
            // methods handle as an exception.
            httpClient.Timeout = new TimeSpan(0, 0, 15);

            // The Basic credential is the UTF-8 text "user:password" encoded as Base64.
            var authString =
                Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", _userName, _password)));

            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authString);
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(_mediaType));

            return httpClient;
        }

        private static void HandleRequestException<T>(WebResult<T> result, Exception ex)
        {
            // Clears the flag and raises NetworkFailedEvent before building the message, so
            // listeners hear of the failure even if HandleFailure throws.
            LogHelper.BreakOnException(ex);
            _isProgressStarted = false;
            if (NetworkFailedEvent != null)
            {
                NetworkFailedEvent(null, EventArgs.Empty);
            }

            string message;
            // Looks at most two levels down the InnerException chain. With an outer exception
            // wrapping a middle one that wraps an inner one, the inner one's message is reported.
            if (ex.InnerException != null)
            {
                message = ex.InnerException.InnerException != null
                    ? ex.InnerException.InnerException.Message
                    : ex.InnerException.Message;
            }
            else
            {
                message = ex.Message;
            }

            result.HandleFailure(message);
        }

        private static void HandleRequestFailure<T>(WebResult<T> result, ErrorMessage errorMessage, HttpStatusCode statusCode)
        {
            // Only the first model error's value becomes the failure message. With a null
            // ErrorMessage or no model errors, HandleFailure is not called here and the result
            // stays as constructed.
            if (errorMessage != null)
            {
                if (errorMessage.ModelErrors?.Count > 0)
                {
                    result.HandleFailure((errorMessage.ModelErrors).ElementAt(0).Value);
                }
            }

            // A 401 raises UnauthorizedEvent whatever the body held, after any model error has
            // been recorded.
            if (statusCode == HttpStatusCode.Unauthorized)
            {
                if (UnauthorizedEvent != null)
                {
                    UnauthorizedEvent(null, EventArgs.Empty);
                }
            }
        }
    }
}
