/*
 * Wraps one lazily created HttpClient in GET, POST and PUT helpers that all go through SendAsync,
 * which builds the request, copies the caller's headers, sends it and wraps the body text, the
 * numeric status and an optional parsed value in an ApiResult. Some overloads block on that task
 * while others return it for the caller to await.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.ServiceProviders
{
    /// <summary>
    /// Sends the requests with the platform's prepared HttpClient (it pins WebServiceDetails.PubKey),
    /// bodies as JSON. Callers block on the calls from the main thread, so no await here resumes on
    /// the caller's context.
    /// </summary>
    public class ApiProvider : IApiProvider
    {
        private HttpClient _client;

        /// <summary>
        /// Created on the first request and then reused by every later call made through this
        /// instance.
        /// </summary>
        private HttpClient Client => _client ?? (_client = DependencyService.Get<IPreparedHttpClient>().Init(WebServiceDetails.PubKey));

        public ApiResult<T> Get<T>(string url, IDictionary<string, string> headers)
            => Get<T>(url, CancellationToken.None, headers);

        public ApiResult<T> Get<T>(string url, CancellationToken cancellationToken, IDictionary<string, string> headers)
            => SendAsync<T>(HttpMethod.Get, url, null, headers, cancellationToken).GetAwaiter().GetResult();

        /// <summary>
        /// Skips parsing, so on success Result holds the same raw body text as RawResult.
        /// </summary>
        public Task<ApiResult<string>> Get(string url, IDictionary<string, string> headers)
            => SendAsync<string>(HttpMethod.Get, url, null, headers, CancellationToken.None, false);

        public Task<ApiResult<TResult>> Post<TResult, TRequest>(string url, TRequest data, IDictionary<string, string> headers)
            => Post<TResult, TRequest>(url, CancellationToken.None, data, headers);

        public Task<ApiResult<TResult>> Post<TResult, TRequest>(string url, CancellationToken cancellationToken, TRequest data, IDictionary<string, string> headers)
            => SendAsync<TResult>(HttpMethod.Post, url, data, headers, cancellationToken);

        public ApiResult<object> Post(string url, object data, IDictionary<string, string> headers)
            => SendAsync<object>(HttpMethod.Post, url, data, headers, CancellationToken.None).GetAwaiter().GetResult();

        public ApiResult<TResult> Put<TResult, TRequest>(string url, TRequest data, IDictionary<string, string> headers)
            => SendAsync<TResult>(HttpMethod.Put, url, data, headers, CancellationToken.None).GetAwaiter().GetResult();

        private async Task<ApiResult<T>> SendAsync<T>(HttpMethod method, string url, object data, IDictionary<string, string> headers, CancellationToken cancellationToken, bool parse = true)
        {
            using (var request = new HttpRequestMessage(method, url))
            {
                // Only GET goes without a body; any other method serializes data, so a null data
                // is sent as the JSON text null.
                if (method != HttpMethod.Get)
                    request.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                // headers must not be null, because foreach throws on it; an empty dictionary
                // simply adds no headers.
                foreach (var header in headers)
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);

                using (var response = await Client.SendAsync(request, cancellationToken).ConfigureAwait(false))
                {
                    // The body is read whatever the status, so error responses still reach the
                    // caller through RawResult.
                    var raw = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var result = default(T);
                    // A failed status such as 404 leaves Result at default(T), null for reference
                    // types, next to the 404 code.
                    if (response.IsSuccessStatusCode)
                        result = parse ? Parse<T>(raw) : (T)(object)raw;
                    return new ApiResult<T>(raw, (int)response.StatusCode, result);
                }
            }
        }

        /// <summary>
        /// Callers parse RawResult themselves, some into other types than they ask for here, so a
        /// body of another shape leaves Result empty instead of failing the call.
        /// </summary>
        private static T Parse<T>(string raw)
        {
            // A body of the literal null also yields default(T), without throwing.
            try { return JsonConvert.DeserializeObject<T>(raw); }
            catch (JsonException) { return default(T); }
        }
    }
}
