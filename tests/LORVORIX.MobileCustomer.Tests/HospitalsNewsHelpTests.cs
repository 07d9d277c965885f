/*
 * Walks a member through the hospital search, what's new, promotions, the wellness feed and the
 * help pages, checking the text each step returns. Each test gets its phone from the Member
 * fixture shared by the "Member" collection. It enters either with LogIn or, where a deep link is
 * followed, with Launch. Tap, Type and Run each return text that the assertions search for page
 * headers ("=="), list rows ("row"), opened links ("! Opened") and embedded players ("(frame").
 * Within a test the steps depend on their order, with "back" returning to the page the next tap
 * needs.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>Finding hospitals, what's new, promotions, the feed and the help pages, as the member reaches them.</summary>
    [Collection("Member")]
    public class HospitalsNewsHelpTests
    {
        /// <summary>
        /// One Member instance serves every test of the "Member" collection, and xUnit passes it in
        /// through the constructor.
        /// </summary>
        readonly Member member;

        public HospitalsNewsHelpTests(Member member) => this.member = member;

        [Fact]
        public void HospitalsNearbyByNameAndOfAProvince()
        {
            var phone = member.LogIn();
            // The first time the home page explains the location (after a second); the phone asks where it is.
            phone.Tap("Find a hospital");
            phone.Run("wait 2");
            phone.Tap("Continue");
            // The answer gives the phone's position as latitude,longitude. The list must then show
            // a hospital near it and leave out the one that later appears under Chiang Mai.
            var near = phone.Run("answer 13.7440,100.5400");
            Assert.Contains("== SearchHospitalPage", near);
            Assert.Contains("row City General Hospital", near);
            Assert.DoesNotContain("Northern Hills Hospital", near);
            // The name search must keep the matching clinic and drop the nearby hospital whose
            // name doesn't match.
            var found = phone.Type("Riverside", "Search by name");
            Assert.Contains("row Riverside Clinic", found);
            Assert.DoesNotContain("row City General Hospital", found);
            // An emptied search keeps the last matches listed.
            Assert.Contains("row Riverside Clinic", phone.Type("", "Search by name"));
            Assert.Contains("88 Charoen Krung Road", phone.Tap("Riverside Clinic", "entry"));
            // The phone icon opens a tel: link with the clinic's number, and the returned text
            // reports the link that was opened.
            Assert.Contains("! Opened tel:022002000", phone.Tap("(image phone.png)"));
            // Going back to the search page makes the province selector reachable again.
            phone.Run("back");
            phone.Tap("Select a province");
            var province = phone.Tap("Chiang Mai");
            Assert.Contains("== SelectProvinceDetailPage ==", province);
            Assert.Contains("Northern Hills Hospital", province);
            Assert.DoesNotContain("City General Hospital", province);
            var all = phone.Tap("View all");
            Assert.Contains("== AffiliatHospitalPage", all);
            Assert.Contains("Harbour International Hospital", all);
        }

        [Fact]
        public void WhatsNewListAndDetail()
        {
            var phone = member.LogIn();
            var list = phone.Tap("What's new");
            Assert.Contains("Pay claims into your bank account", list);
            var detail = phone.Tap("Questionnaires earn points");
            Assert.Contains("== WhatsNewDetailPage ==", detail);
            Assert.Contains("Answer a short health questionnaire and collect reward points.", detail);
        }

        [Fact]
        public void PromotionsListAndDetail()
        {
            var phone = member.Launch();
            // The promotions page is reached through the app's deep link instead of by a tap.
            var list = phone.Run("link cignaanywhere://promotions");
            Assert.Contains("== PromotionPage ==", list);
            Assert.Contains("20% off annual health checks", list);
            Assert.Contains("One month at a partner gym", phone.Tap("Gym month on us"));
        }

        [Fact]
        public void ArticleDetailCountsAViewAndVideosShowTheirPlayers()
        {
            var phone = member.LogIn();
            // Reads the count printed before the article's title on the current screen; for
            // example, "12 views Back pain at the desk" gives 12. If the pattern is absent, the
            // group is empty and int.Parse throws, which fails the test.
            int Views() => int.Parse(Regex.Match(phone.Screen, @"(\d+) views Back pain at the desk").Groups[1].Value);
            phone.Tap("Wellness");
            var before = Views();
            var detail = phone.Tap("Back pain at the desk");
            Assert.Contains("Set the screen at eye level", detail);
            phone.Run("back");
            // Opening the article must raise its count by exactly one once the list is shown
            // again.
            Assert.Equal(before + 1, Views());
            var feed = phone.Run("link cignaanywhere://wellness");
            Assert.Contains("Sleep, explained", feed);
            var video = phone.Tap("Ten-minute morning stretch");
            Assert.Contains("Stretches for the neck", video);
            Assert.Contains("(frame https://media.insurer.example/VD-1)", video);
            phone.Run("back");
            // This player's address carries two query flags that the other videos lack, so the
            // whole address is matched.
            Assert.Contains("(frame https://media.insurer.example/PD-1?show_teaser=false&hide_related=true)", phone.Tap("Sleep, explained"));
            phone.Run("back");
            Assert.Contains("(frame https://media.insurer.example/VD-2)", phone.Tap("Desk workout"));
        }

        [Fact]
        public void HelpAndInformationFromMore()
        {
            var phone = member.LogIn();
            phone.Tap("More");
            phone.Tap("FAQ");
            Assert.Contains("attach the bill", phone.Tap("How do I make a claim?"));
            phone.Run("back");
            phone.Tap("Download documents");
            // A document asks for confirmation before Download opens its https address.
            Assert.Contains("Do you want to download this document?", phone.Tap("Claim form"));
            Assert.Contains("! Opened https://", phone.Tap("Download"));
            phone.Run("back");
            phone.Tap("Contact us");
            Assert.Contains("! Opened tel:", phone.Tap("Call"));
            Assert.Contains("== CompanyLocationPage", phone.Tap("Head office"));
            phone.Run("back");
            // Two steps back, from the office location and then the contact page, before the next
            // item is tapped.
            phone.Run("back");
            Assert.Contains("personal data", phone.Tap("Privacy policy"));
            phone.Run("back");
            Assert.Contains("== TermsAndConditionsViewPage", phone.Tap("Terms and conditions"));
            phone.Run("back");
            // Sending the disclosure is tested with the care card; here the page shows its choices.
            Assert.Contains("I do not wish to use the tax deduction", phone.Tap("Disclosure"));
        }
    }
}
