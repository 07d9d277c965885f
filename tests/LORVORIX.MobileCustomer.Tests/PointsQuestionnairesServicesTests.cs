/*
 * Covers points, questionnaires, telemedicine, value-added services, games, contact forms and
 * health tracking on the member's phone. Most tests log in through the Member fixture.
 * Telemedicine uses a new phone on the fixture's back end without logging in, and the services
 * test registers another customer. Points are checked by adding the amounts at the ends of list
 * rows and comparing the sum with the balance.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    [Collection("Member")]
    public class PointsQuestionnairesServicesTests
    {
        readonly Member member;

        public PointsQuestionnairesServicesTests(Member member) => this.member = member;

        /// <summary>
        /// Adds the number that ends each numbered row line, with thousands separators removed:
        /// rows ending "1,200" and "300" give 1500. Multiline makes each line its own match, and a
        /// screen with no rows sums to 0.
        /// </summary>
        static int Sum(string screen) => Regex.Matches(screen, @"^\[\d+\] row .* (\d[\d,]*)$", RegexOptions.Multiline).Sum(m => int.Parse(m.Groups[1].Value.Replace(",", "")));

        [Fact]
        public void ThePointBalanceIsTheHistorysSumAndTheGiftBoxOpens()
        {
            var phone = member.LogIn();
            // The balance is the first line made only of digits.
            var balance = int.Parse(Regex.Match(phone.Tap("Points"), @"^(\d+)$", RegexOptions.Multiline).Value);
            var earned = Sum(phone.Tap("View all"));
            phone.Run("back");
            phone.Tap("Points used");
            var used = Sum(phone.Tap("View all"));
            // Both sums must be above zero so that the equality below is not trivially met.
            Assert.True(earned > 0 && used > 0);
            Assert.Equal(earned - used, balance);
            phone.Run("back");
            // Exchange points opens a web page whose address carries a TX transaction id.
            Assert.Matches(@"== GiftBoxWebviewPage ==\n\(web https://\S+transactionid=TX\d+\)", phone.Tap("Exchange points"));
        }

        [Fact]
        public void AnsweredQuestionnaireShowsTheResultOfItsScore()
        {
            var phone = member.LogIn();
            phone.Tap("Activities");
            phone.Tap("Questionnaire");
            phone.Tap("How well do you sleep?");
            // Next with no answer chosen raises the reminder, and ok dismisses it.
            Assert.Contains("? alert: Remind - Please answer this question first!", phone.Tap("Next"));
            phone.Run("answer ok");
            phone.Tap("7 to 8", "More than 8");
            phone.Tap("Next");
            // The slider's fourth step, 4 on its 1 to 5 scale.
            phone.Run($"tap {phone.Number("(area)", "How rested") + 3}");
            Assert.Contains("How rested do you feel in the morning (1 to 5)? 4 1 5", phone.Screen);
            phone.Tap("Next");
            // The last Next asks for confirmation, and Yes shows the result that goes with the
            // score.
            Assert.Contains("Good sleep", phone.Run("answer Yes"));
        }

        [Fact]
        public void TelemedTermsAcceptedLeadToTheApp()
        {
            // A new phone with no stored data, after the wait and the news popup, sits at the
            // landing page without a login.
            var phone = new PhoneApp(member.BackEnd.Api);
            phone.Run("wait 1");
            phone.CloseNews();
            phone.Tap("Telemedicine");
            // Reject only shows the message. The two rounds of Accept and Continue get through
            // both terms pages.
            Assert.Contains("You must accept the terms to use the service.", phone.Tap("Reject"));
            phone.Tap("Accept");
            phone.Tap("Continue");
            phone.Tap("Accept");
            phone.Tap("Continue");
            phone.Tap("DoctorNow");
            Assert.Contains("! Opened https://doctornow.example/app", phone.Tap("Go to the app"));
        }

        [Fact]
        public void ValueAddedServicesListAndDetail()
        {
            // Services take the place of Contact us on the home page of a customer with a BAU policy.
            var phone = member.Register("1100100123501", "845678901");
            Assert.Contains("Medicine delivery", phone.Tap("Services"));
            var detail = phone.Tap("Second medical opinion");
            Assert.Contains("Have a specialist review your diagnosis", detail);
            Assert.Contains("02-700-7000", detail);
        }

        [Fact]
        public void GamesListAndStart()
        {
            var phone = member.LogIn();
            phone.Tap("Activities");
            phone.Tap("Games");
            Assert.Contains("(web https://games.insurer.example/health-quiz?", phone.Tap("Health quiz"));
            phone.Run("back");
            // The game app (its picture sent inline) opens its page with the user's sign-in code.
            Assert.Contains("(web https://games.insurer.example/step-race?code=", phone.Tap("(image StreamImageSource) Step race"));
        }

        [Fact]
        public void ComplaintAndEmailUsAreSentToTheServer()
        {
            var phone = member.LogIn();
            phone.Tap("Contact us");
            // Both forms have the same topic and message fields, show the same success alert and
            // return to the contact page after OK.
            foreach (var kind in new[] { "Complaint or suggestion", "Email us" })
            {
                phone.Tap(kind);
                phone.Type("About my claim", "(Topic)");
                phone.Type("Please call me back.", "(Message)");
                Assert.Contains("? alert: Alert - Successful", phone.Tap("Confirm"));
                Assert.Contains("== ContactSolrarioPage ==", phone.Run("answer OK"));
            }
        }

        [Fact]
        public void GoogleFitIsNotAvailableAndTheHomePageShowsNoSteps()
        {
            var phone = member.LogIn();
            phone.Tap("More");
            phone.Tap("Health track");
            // Turning the only switch on raises the alert, and after OK the switch is back off.
            Assert.Contains("? alert: No Google Fit Available", phone.Run($"toggle {phone.Number("switch")}"));
            Assert.Contains("switch off", phone.Run("answer OK"));
            phone.Run("back");
            // With no step data the home page shows 0 steps.
            Assert.Matches(@"\n0\nSteps\n", phone.Tap("Home"));
        }
    }
}
