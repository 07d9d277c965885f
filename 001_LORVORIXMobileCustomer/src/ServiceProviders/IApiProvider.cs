using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Models;

namespace LORVORIX.MobileCustomer.ServiceProviders
{
    /// <summary>
    /// The app's HTTP calls to its back end. Get and Put block until the response is in; Post
    /// returns a task. A non-2xx status is no error: the result carries the status and the body.
    /// </summary>
    public interface IApiProvider
    {
        ApiResult<T> Get<T>(string url, IDictionary<string, string> headers);
        ApiResult<T> Get<T>(string url, CancellationToken cancellationToken, IDictionary<string, string> headers);
        Task<ApiResult<string>> Get(string url, IDictionary<string, string> headers);

        Task<ApiResult<TResult>> Post<TResult, TRequest>(string url, TRequest data, IDictionary<string, string> headers);
        Task<ApiResult<TResult>> Post<TResult, TRequest>(string url, CancellationToken cancellationToken, TRequest data, IDictionary<string, string> headers);
        ApiResult<object> Post(string url, object data, IDictionary<string, string> headers);

        ApiResult<TResult> Put<TResult, TRequest>(string url, TRequest data, IDictionary<string, string> headers);
    }
}
