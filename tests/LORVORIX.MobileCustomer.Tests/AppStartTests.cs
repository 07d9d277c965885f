/*
 * Starts the server on a port the OS picks and launches the app against its mobile API path, using
 * a new data folder. It then checks that start-up reached the splash page and that the
 * IBusinessCode the app registered can fetch the version from the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Models;
using Phone;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class AppStartTests
    {
        [Fact]
        public void TheAppStartsAndItsBusinessCallsGoToTheServer()
        {
            var server = Server.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            Task.Run(() => server.StartAsync()).Wait();
            try
            {
                // A new data folder for each run means the phone starts with no preferences and no
                // record of earlier launches.
                Screen.Launch(server.Urls.First() + "/api/mobile-api", Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid()));

                // The constructor ran to its end: no start-up failure alert, and its first page is up.
                var screen = Screen.Show();
                Assert.DoesNotContain("Crash App.cs", screen);
                Assert.Contains("== AnimateSplash ==", screen);
                // The instance is taken from SimpleIoc, so the version call goes through the app's
                // own registration of IBusinessCode.
                var business = Assert.IsType<BuisnessCode>(SimpleIoc.Default.GetInstance<IBusinessCode>());
                object answer = null;
                business.GetAppVersionApi(ok => answer = ok, failed => answer = failed).Wait();
                Assert.Equal("OK", Assert.IsType<AppVersionResponseModel>(answer).message);
            }
            finally
            {
                Task.Run(() => server.StopAsync()).Wait();
            }
        }
    }
}
