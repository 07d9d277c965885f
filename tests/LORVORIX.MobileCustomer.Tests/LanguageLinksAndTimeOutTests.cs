using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>The language, app links and the time-out, on the member's phone.</summary>
    [Collection("Member")]
    public class LanguageLinksAndTimeOutTests
    {
        readonly Member member;

        public LanguageLinksAndTimeOutTests(Member member) => this.member = member;

        /// <summary>Thai chosen on the landing page shows the app's texts in Thai, and holds at the next start; English chosen again shows them in English.</summary>
        [Fact]
        public void TheChosenLanguageIsSavedAndTheTextsFollowIt()
        {
            var phone = member.Launch();
            phone.Tap("TH");
            phone.Tap("ไทย");
            phone.Tap("Confirm");
            var thai = phone.CloseNews();
            Assert.Contains("ค้นหาโรงพยาบาล", thai);
            Assert.DoesNotContain("Find a hospital", thai);
            Assert.Contains("<String name=\"SelectedLanguage\">Thai</String>", File.ReadAllText(Path.Combine(phone.Data, "shared_prefs", "SolrarioPreferences.xml")));
            var again = new PhoneApp(member.BackEnd.Api, phone.Data);
            again.Run("wait 1");
            Assert.Contains("ค้นหาโรงพยาบาล", again.CloseNews());
            again.Tap("EN");
            again.Tap("English");
            again.Tap("ยืนยัน");
            Assert.Contains("Find a hospital", again.CloseNews());
            again.Tap("(image Path.png)");
            again.Key(Member.Passcode);
            var home = again.Tap("Continue");
            Assert.Contains("Hello,", home);
            Assert.DoesNotContain("สวัสดี", home);
        }

        /// <summary>A landing link opens its page at once; a home link asks for the passcode first, then opens its page.</summary>
        [Fact]
        public void AnAppLinkOpensItsPageAfterTheLoginItAsksFor()
        {
            // The scheme the app's main activity takes links of.
            var scheme = typeof(Droid.MainActivity).GetCustomAttributes<Android.App.IntentFilterAttribute>().First().DataSchemes[0];
            var phone = member.Launch();
            Assert.Contains("== PromotionPage", phone.Run($"link {scheme}://promotions"));
            Assert.Contains("== LoginPage", phone.Run($"link {scheme}://notifications"));
            phone.Key(Member.Passcode);
            var alerts = phone.Tap("Continue");
            Assert.Contains("== AlertPage", alerts);
            Assert.Contains("Flu vaccine season", alerts);
        }

        /// <summary>Back in the app 15 minutes after it went to the background: the login page, then the page the user left.</summary>
        [Fact]
        public void AfterFifteenMinutesAwayTheLoginPageComesBack()
        {
            var phone = member.LogIn();
            phone.Run("sleep");
            // The deadline the app stored on going to sleep, moved into the past as 15 minutes would.
            var file = Path.Combine(phone.Data, "shared_prefs", "SolrarioPreferences.xml");
            var prefs = XDocument.Load(file);
            prefs.Root.Elements().Single(e => (string)e.Attribute("name") == "AppTimeOut").Value = DateTime.UtcNow.AddSeconds(-1).ToBinary().ToString();
            prefs.Save(file);
            Assert.Contains("== LoginPage", phone.Run("resume"));
            phone.Key(Member.Passcode);
            Assert.Contains("== HomepageCustomerPage", phone.Tap("Continue"));
        }
    }
}
