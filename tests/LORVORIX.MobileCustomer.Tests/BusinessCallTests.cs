/*
 * Starts the server on a free port and points WebServiceDetails.BaseUri at it. It then checks that
 * a BuisnessCode built directly over ApiProvider gets the Android version answer back through its
 * success callback.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using Xamarin.Forms;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class BusinessCallTests
    {
        [Fact]
        public void TheVersionCheckAsksTheServerAtTheBaseUri()
        {
            Assembly.Load("LORVORIX.MobileCustomer.Droid");
            Forms.Init(new Android.App.Activity(), null);
            var server = Server.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            Task.Run(() => server.StartAsync()).Wait();
            // BaseUri is static, so it is shared by every test. It is saved here and put back in
            // finally.
            var baseUri = WebServiceDetails.BaseUri;
            try
            {
                WebServiceDetails.BaseUri = server.Urls.First() + "/api/mobile-api";
                object answer = null;

                // Both callbacks store their argument into answer, so the type of answer tells
                // which callback ran.
                new BuisnessCode(new ApiProvider()).GetAppVersionApi(ok => answer = ok, failed => answer = failed).Wait();

                var version = Assert.IsType<AppVersionResponseModel>(answer);
                Assert.Equal("OK", version.message);
                Assert.Equal("Android", version.content.deviceOS);
                Assert.False(version.content.maintenance);
            }
            finally
            {
                WebServiceDetails.BaseUri = baseUri;
                Task.Run(() => server.StopAsync()).Wait();
            }
        }
    }
}
