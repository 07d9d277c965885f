/*
 * Starts the app against a new BackEnd in every test, so stored choices and server settings begin
 * empty each time. Each test checks the pages a fresh start reaches: splash, news popup, landing
 * page, maintenance page or update prompt.
 */
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashThenTheLandingPageWithItsBanners()
        {
            using var backEnd = new BackEnd();
            var phone = new PhoneApp(backEnd.Api, language: null);
            Assert.Contains("== AnimateSplash ==", phone.Screen);
            phone.Run("wait 1");
            var landing = phone.CloseNews();
            Assert.Contains("== LandingPage ==", landing);
            Assert.Contains("banner.png", landing);
            // A fresh install speaks Thai.
            Assert.Contains("ลงทะเบียน", landing);
            // A second start on the same back end still shows the splash first.
            var again = new PhoneApp(backEnd.Api, language: null);
            Assert.Contains("== AnimateSplash ==", again.Screen);
        }

        /// <summary>The day's news comes up until the user ticks "Don't show again"; the next start goes straight to the landing page.</summary>
        [Fact]
        public void TheNewsPopupShowsUntilTheUserHasSeenIt()
        {
            using var backEnd = new BackEnd();
            var phone = new PhoneApp(backEnd.Api);
            Assert.Contains("== popup NewsPopupPage", phone.Run("wait 1"));
            phone.Tap("(image termsUncheck.png)");
            // The Close image after the banner dismisses the popup once the box is ticked.
            Assert.Contains("== LandingPage ==", phone.Tap("(image Close.png)", after: "banner.png"));
            // Passing the first phone's Data carries the ticked choice into this start.
            var again = new PhoneApp(backEnd.Api, phone.Data);
            var landing = again.Run("wait 1");
            Assert.DoesNotContain("NewsPopupPage", landing);
            Assert.Contains("== LandingPage ==", landing);
        }

        [Theory]
        [InlineData("maintenance", "true", "== MaintenancePage ==")]
        [InlineData("androidVersion", "99.0", "== popup AppVersionPopupPage ==")]
        public void TheServerSendsTheAppToMaintenanceOrAnUpdate(string config, string value, string page)
        {
            // The config key and its value go to the back end as two arguments, so one back end is
            // set to maintenance and the other to a newer version.
            using var backEnd = new BackEnd("--config:" + config, value);
            var phone = new PhoneApp(backEnd.Api, language: null);
            Assert.Contains(page, phone.Run("wait 1"));
            // Only the maintenance page has a button that closes the app.
            if (config == "maintenance")
                Assert.Contains("(the app is closed)", phone.Tap("ตกลง"));
        }
    }
}
