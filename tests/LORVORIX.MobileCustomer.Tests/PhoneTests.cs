using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Phone;
using Plugin.Settings;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class PhoneTests
    {
        /// <summary>The number the screen gives the first usable element whose line holds the text.</summary>
        static int Number(string screen, string text) =>
            int.Parse(Regex.Match(screen, @"^\[(\d+)\] .*" + Regex.Escape(text), RegexOptions.Multiline).Groups[1].Value);

        [Fact]
        public void SplashThenLandingPageThenLoginPageAndBack()
        {
            var server = Server.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            // Off the test's thread: that one becomes the phone's main thread.
            Task.Run(() => server.StartAsync()).Wait();
            try
            {
                // A phone on which a registered user has run the app and allowed notifications.
                Handset.DataFolder = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid());
                foreach (var (key, value) in new[] { ("DeviceId", Guid.NewGuid().ToString()), ("UserId", Guid.NewGuid().ToString()), ("PushNotificationEnable", "true") })
                    CrossSettings.Current.AddOrUpdateValue(key, value, "SolrarioPreferences");

                Screen.Launch(server.Urls.First() + "/api/mobile-api", Handset.DataFolder);
                Assert.Contains("== AnimateSplash ==", Screen.Show());
                Screen.Settle();
                var landing = Screen.Show();
                // The day's news may come up over it; back closes it, as on the phone.
                if (landing.Contains("== popup "))
                    landing = Screen.Run("back");
                Assert.Contains("== LandingPage ==", landing);

                // The arrow beside the user's row leads to the passcode login.
                Assert.Contains("== LoginPage ==", Screen.Run($"tap {Number(landing, "(image Path.png)")}"));
                Assert.Contains("== LandingPage ==", Screen.Run("back"));
            }
            finally
            {
                Task.Run(() => server.StopAsync()).Wait();
            }
        }
    }
}
