/*
 * Checks that the launched app starts on the landing page, that the arrow opens the login page and
 * that back returns to the landing page.
 */
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    [Collection("Member")]
    public class PhoneTests
    {
        readonly Member member;

        public PhoneTests(Member member) => this.member = member;

        [Fact]
        public void FromTheLandingPageToTheLoginPageAndBack()
        {
            var phone = member.Launch();
            Assert.Contains("== LandingPage ==", phone.Screen);
            // The arrow beside the user's row leads to the passcode login.
            Assert.Contains("== LoginPage ==", phone.Tap("(image Path.png)"));
            Assert.Contains("== LandingPage ==", phone.Run("back"));
        }
    }
}
