namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// Wraps an HTTP call: the raw body, the status code and the parsed result, all set only at
    /// construction.
    /// </summary>
    public class ApiResult<T>
    {
        public string RawResult { get; private set; }
        public int Code { get; private set; }
        public T Result { get; private set; }
        /// <summary>
        /// Success means a 2xx code, so 204 counts as successful while 199 and 300 do not.
        /// </summary>
        public bool IsSuccessful { get { return Code >= 200 && Code < 300; } }

        public ApiResult(string rawResult, int code, T result)
        {
            RawResult = rawResult;
            Code = code;
            Result = result;
        }

        /// <summary>
        /// Lets callers await a result that is already complete, as some do with Get.
        /// </summary>
        public System.Runtime.CompilerServices.TaskAwaiter<ApiResult<T>> GetAwaiter() => System.Threading.Tasks.Task.FromResult(this).GetAwaiter();
    }
}
