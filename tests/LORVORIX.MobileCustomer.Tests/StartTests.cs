using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashThenTheLandingPageWithItsBanners()
        {
            using var backEnd = new BackEnd();
            var phone = new PhoneApp(backEnd.Api);
            Assert.Contains("== AnimateSplash ==", phone.Screen);
            phone.Run("wait 1");
            var landing = phone.CloseNews();
            Assert.Contains("== LandingPage ==", landing);
            Assert.Contains("banner.png", landing);
            var again = new PhoneApp(backEnd.Api);
            Assert.Contains("== AnimateSplash ==", again.Screen);
        }
    }
}
