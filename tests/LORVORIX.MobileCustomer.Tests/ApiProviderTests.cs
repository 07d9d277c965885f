/*
 * Runs the app's ApiProvider against a local HttpListener on a free loopback port and checks both
 * what reaches the server and what comes back. The static constructor loads the Android head and
 * starts Forms once, before any test runs. The first test makes the test thread behave like a main
 * thread that is blocked waiting on the call: any continuation posted back to that thread is
 * dropped. The call can therefore finish only if ApiProvider never resumes on the caller's
 * context. The second test checks that a 400 answer keeps its status and its raw body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceProviders;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>The app's HTTP calls, over the HttpClient the Android head prepares.</summary>
    public class ApiProviderTests
    {
        /// <summary>
        /// The Android head is loaded before Forms.Init so that the calls go over the HttpClient
        /// that the head prepares, not over some other client.
        /// </summary>
        static ApiProviderTests()
        {
            Assembly.Load("LORVORIX.MobileCustomer.Droid");
            Forms.Init(new Android.App.Activity(), null);
        }

        /// <summary>The main thread while it blocks on a call: work posted to it never runs.</summary>
        sealed class BlockedMainThread : SynchronizationContext
        {
            /// <summary>
            /// The callback is dropped and never run, so any await that captured this context never
            /// continues, and the call's task never completes.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { }
        }

        static HttpListener Listen(out string url)
        {
            // Binding to port 0 lets the OS choose a free port. The probe listener is then stopped
            // so that HttpListener can take that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            return listener;
        }

        /// <summary>Answers the next request with the status and body; gives back the request and what it sent.</summary>
        static async Task<(HttpListenerRequest Request, string Body)> Answer(HttpListener listener, int status, string body)
        {
            // Each call of Answer serves exactly one request. The request body is read completely
            // before the response is written and closed.
            var context = await listener.GetContextAsync();
            var sent = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
            context.Response.StatusCode = status;
            var bytes = Encoding.UTF8.GetBytes(body);
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            context.Response.Close();
            return (context.Request, sent);
        }

        [Fact]
        public void APostFromTheBlockedMainThreadSendsItsJsonAndHeadersAndComesBack()
        {
            using (var listener = Listen(out var url))
            {
                // The answer is started before the call is made, so the listener is already
                // waiting when the request arrives; its task is read only after the call has
                // returned.
                var served = Answer(listener, 200, "{\"message\":\"OK\",\"content\":{\"refNumber\":\"R12\"}}");
                // ApiUserToken is given an empty value; the check further down shows that the
                // header is still sent, carrying an empty value.
                var headers = new Dictionary<string, string> { { "ApiUserToken", "" }, { "Authorization", "Basic abc" }, { "api-version", "2" } };
                ApiResult<ResponseOtpModel> result;
                // The context is set on this thread so that the awaits inside Post capture it,
                // just as they would on the app's main thread.
                SynchronizationContext.SetSynchronizationContext(new BlockedMainThread());
                try
                {
                    var call = new ApiProvider().Post<ResponseOtpModel, RequestOtpModel>(url + "Otp/RequestOtp", new RequestOtpModel { phoneNo = "0812345678", otpType = 1 }, headers);
                    // The wait is limited to 10 seconds. A false result means the call's
                    // continuation was posted to the blocked context and so never ran.
                    Assert.True(call.Wait(TimeSpan.FromSeconds(10)), "the call waited for the main thread");
                    result = call.Result;
                }
                finally
                {
                    // The context is cleared again in finally so that later code running on this
                    // thread does not inherit the blocking context.
                    SynchronizationContext.SetSynchronizationContext(null);
                }

                Assert.True(result.IsSuccessful);
                Assert.Equal("R12", result.Result.content.refNumber);
                var (request, body) = served.Result;
                Assert.Equal("POST", request.HttpMethod);
                Assert.Equal("/Otp/RequestOtp", request.Url.AbsolutePath);
                Assert.Equal("", request.Headers["ApiUserToken"]);
                Assert.Equal("Basic abc", request.Headers["Authorization"]);
                Assert.Equal("2", request.Headers["api-version"]);
                Assert.StartsWith("application/json", request.ContentType);
                Assert.Equal("0812345678", (string)JObject.Parse(body)["phoneNo"]);
            }
        }

        [Fact]
        public void AnErrorAnswerComesBackWithItsStatusAndBody()
        {
            using (var listener = Listen(out var url))
            {
                var served = Answer(listener, 400, "{\"VerifyStatus\":false,\"MismatchStatus\":true}");

                // Get hands back its ApiResult directly rather than as a task, and this test sets
                // no synchronization context.
                var result = new ApiProvider().Get<PolicyVerifyResponseModel>(url + "Verification", new Dictionary<string, string>());

                Assert.False(result.IsSuccessful);
                Assert.Equal(400, result.Code);
                Assert.Equal("{\"VerifyStatus\":false,\"MismatchStatus\":true}", result.RawResult);
                Assert.Equal("GET", served.Result.Request.HttpMethod);
            }
        }
    }
}
