using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Phone;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>
    /// Sign-up and the account pages, driven on the phone's screen against the back-end stand-in; the
    /// OTPs are read where the back end sends them (its console), as the user would read the SMS.
    /// </summary>
    public class SignUpAndAccountTests : IDisposable
    {
        readonly StringWriter sent = new StringWriter();
        readonly TextWriter console = Console.Out;
        readonly WebApplication server;
        string screen;

        public SignUpAndAccountTests()
        {
            Console.SetOut(sent);
            server = Server.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            Task.Run(() => server.StartAsync()).Wait();
            Screen.Launch(server.Urls.First() + "/api/mobile-api", Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid()));
            Screen.Settle();
            screen = Screen.Show();
        }

        public void Dispose()
        {
            Task.Run(() => server.StopAsync()).Wait();
            Console.SetOut(console);
        }

        /// <summary>Taps the first usable element after the given text whose line holds the text (or is it, whole).</summary>
        void Tap(string text, string after = "", bool whole = false)
        {
            var pattern = whole ? @"^\[(\d+)\] " + Regex.Escape(text) + @"\r?$" : @"^\[(\d+)\] .*" + Regex.Escape(text);
            var found = Regex.Match(screen.Substring(screen.IndexOf(after)), pattern, RegexOptions.Multiline);
            Assert.True(found.Success, $"No \"{text}\" on the screen:\n{screen}");
            screen = Screen.Run("tap " + found.Groups[1].Value);
        }

        /// <summary>Keys the digits in on the page's keypad (its keys are the images box0 to box9).</summary>
        void Key(string digits)
        {
            foreach (var digit in digits)
                Tap($"(image box{digit}.png)");
        }

        /// <summary>Types the text in the first entry on the screen.</summary>
        void Type(string text) =>
            screen = Screen.Run("type " + Regex.Match(screen, @"^\[(\d+)\] entry", RegexOptions.Multiline).Groups[1].Value + " " + text);

        string LastOtp() => Regex.Matches(sent.ToString(), @"Your OTP is (\d+)").Last().Groups[1].Value;

        /// <summary>The day's news may come up over the landing page; back closes it, as on the phone.</summary>
        void CloseNews()
        {
            while (screen.Contains("== popup NewsPopupPage"))
                screen = Screen.Run("back");
        }

        /// <summary>
        /// One session, as the app is one per process: a new customer signs up (the OTP page refuses
        /// a wrong code), reads and deletes alerts, and changes the phone number with the OTP sent to
        /// the e-mail.
        /// </summary>
        [Fact(Skip = "moves to the phone harness")]
        public void SignUpThenAlertsAndANewPhoneNumber()
        {
            CloseNews();
            Tap("Register");
            if (screen.Contains("== popup PushNotificationPopUpPage"))
            {
                Tap("Allow");
            }
            Tap("Thai");
            Tap("Continue");
            Tap("Accept");
            Tap("Continue");
            Assert.Contains("== TermsAndConditionsPageTwo", screen);
            Tap("Reject");
            Tap("Continue");
            Assert.Contains("== ExistingOrNewCustomerPage", screen);
            Tap("I have a policy");
            Tap("Continue");
            Type("1100100345678");
            Tap("Continue");
            Key("834567890");
            Tap("Continue");
            Assert.Contains("== KeyOTPNumberPage", screen);
            Assert.Contains("0834567890", screen);
            var otp = LastOtp();
            Key(otp == "000000" ? "111111" : "000000");
            Tap("Continue");
            Assert.Contains("The OTP is incorrect", screen);
            screen = Screen.Run("answer OK");
            for (var i = 0; i < 6; i++)
                Tap("(image cross.png)");
            Key(otp);
            Tap("Continue");
            Assert.Contains("== SetUpPasscodePage", screen);
            Key("111111");
            Tap("Continue");
            Key("111111");
            Tap("Continue");
            Tap("Activate later");
            Tap("Continue");
            Tap("Log in");
            Assert.Contains("== HomepageCustomerPage", screen);

            // Alerts: opening one counts it read, deleting the ticked one removes it.
            Tap("Alerts");
            Assert.Contains("== AlertPage", screen);
            var unread = int.Parse(Regex.Match(screen, @"^(\d+)\r?$", RegexOptions.Multiline).Groups[1].Value);
            Tap("row (image");
            Assert.Contains("== AlertDetailsPage", screen);
            screen = Screen.Run("back");
            Assert.Matches($@"(?m)^{unread - 1}\r?$", screen);
            var rows = Regex.Matches(screen, @"\] row ").Count;
            Tap("(image greycircle.png)", whole: true);
            Tap("(image delete.png)");
            Assert.Equal(rows - 1, Regex.Matches(screen, @"\] row ").Count);

            // A new phone number takes the OTP sent to the e-mail on the profile.
            Tap("More");
            Tap("My Account");
            Tap("(image pencileblue.png)", after: "Phone number");
            Type("899999999");
            Tap("Save");
            Assert.Contains("== OTPSendWarningPage", screen);
            Tap("Continue");
            Assert.Contains("== KeyOTPNumberPage", screen);
            Assert.Matches(@"E-mail to preecha@example\.com\] Your OTP is", sent.ToString());
            Key(LastOtp());
            Tap("Continue");
            Assert.Contains("== ChangePhoneNumSuccessPage", screen);
            Tap("Back to my profile");
            Assert.Contains("xxxxxx9999", screen);
        }
    }
}
