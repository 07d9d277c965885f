/*
 * Runs the member's phone through passcode login and recovery, the home page, profile edits,
 * settings, passcode change, account deletion and alerts. Each test starts from the Member fixture
 * and drives the phone with Tap, Key, Type and Run. OTPs and written records are read back from
 * the fixture's back end, so the phone and the server side are checked together. Counts such as
 * unread alerts are taken from the screen text with regular expressions.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>Log in, home, my account, settings and alerts, on the member's phone against the back end.</summary>
    [Collection("Member")]
    public class LogInHomeAccountAndAlertsTests
    {
        readonly Member member;

        public LogInHomeAccountAndAlertsTests(Member member) => this.member = member;

        /// <summary>
        /// Takes the number between the bell image and "Alerts": "(image bell.png) 3 Alerts" gives
        /// 3. A screen without that text leaves the group empty and int.Parse throws.
        /// </summary>
        static int Unread(string screen) => int.Parse(Regex.Match(screen, @"\(image bell\.png\) (\d+) Alerts").Groups[1].Value);

        /// <summary>Keys the digits in on the change-passcode page's keypad after choosing the field.</summary>
        static void Enter(PhoneApp phone, string field, string digits)
        {
            // Choosing the field first sends the keypad digits into it. Each digit is its own
            // button tap, so "333333" is six taps.
            phone.Tap(field);
            foreach (var digit in digits)
                phone.Tap($"button {digit}");
        }

        [Fact]
        public void AWrongPasscodeIsRefusedAndAForgottenOneIsSetAgainByOtp()
        {
            var phone = member.Launch();
            // The arrow beside the user's row opens the passcode login.
            phone.Tap("(image Path.png)");
            phone.Key("123456");
            Assert.Contains("The passcode is not correct.", phone.Tap("Continue"));
            // OK dismisses the error alert before the forgotten-passcode path starts.
            phone.Run("answer OK");
            phone.Tap("Forgot passcode");
            phone.Type("1100100123454");
            phone.Tap("Continue");
            phone.Key("812345678");
            phone.Tap("Continue");
            // The OTP is the last one the back end sent, so it is read only after the Continue
            // that requests it.
            phone.Key(member.BackEnd.LastOtp());
            phone.Tap("Continue");
            // The same new passcode goes in twice, once to set it and once to confirm it.
            for (var i = 0; i < 2; i++)
            {
                phone.Key("222222");
                phone.Tap("Continue");
            }
            // Logging in with the new passcode shows that the reset took effect.
            phone.Tap("Log in");
            phone.Key("222222");
            Assert.Contains("== HomepageCustomerPage", phone.Tap("Continue"));
        }

        [Fact]
        public void HomeGreetsTheMemberWithPointsMenuAndUnreadAlerts()
        {
            var home = member.LogIn().Screen;
            Assert.Contains("Hello,", home);
            Assert.Contains("Malee Srisuk", home);
            Assert.Matches(@"\(image heart\.png\) \d+ Points", home);
            Assert.Contains("Care Card Coverage", home);
            Assert.Matches(@"\(image bell\.png\) \d+ Alerts", home);
        }

        [Fact]
        public void ANewPhoneNumberTakesTheOtpSentToTheEmail()
        {
            var phone = member.LogIn();
            phone.Tap("More");
            phone.Tap("My Account");
            // The account page holds several pencil images, and after picks the one that follows
            // the Phone number label.
            phone.Tap("(image pencileblue.png)", after: "Phone number");
            phone.Type("899999999");
            Assert.Contains("== OTPSendWarningPage", phone.Tap("Save"));
            // Continue shows the member's email address, which is where the OTP goes.
            Assert.Contains("malee@example.com", phone.Tap("Continue"));
            phone.Key(member.BackEnd.LastOtp());
            Assert.Contains("== ChangePhoneNumSuccessPage", phone.Tap("Continue"));
            // Back on the profile, the new number shows masked except for its last four digits.
            Assert.Contains("xxxxxx9999", phone.Tap("Back to my profile"));
        }

        /// <summary>The Thai name opens without complaint; the typed names go in with the documents and get their batch number.</summary>
        [Fact]
        public void ANameChangeGoesInWithItsDocumentsAndBatchNumber()
        {
            // Both attachment lists get the same picture from the test output's static folder.
            var document = Path.Combine(AppContext.BaseDirectory, "static", "picture.png");
            var phone = member.LogIn();
            phone.Tap("More");
            phone.Tap("My Account");
            var page = phone.Tap("(image pencileblue.png)", after: "Name and surname");
            // The page opens with the Thai first name filled in and raises no alert.
            Assert.DoesNotContain("? alert", page);
            Assert.Contains("entry \"มาลี\"", page);
            phone.Type("ใจดี", "Last name (Thai)");
            // For each list, the camera image next to it, the gallery choice and the file path
            // answer attach the picture.
            foreach (var list in new[] { "Attach documents", "Copy of ID card" })
            {
                phone.Tap("(image camerablue.png)", after: list);
                phone.Tap("Photo gallery");
                phone.Run("answer " + document);
                phone.Tap("Continue");
            }
            phone.Tap("Continue");
            phone.Key(member.BackEnd.LastOtp());
            // The success screen gives "CH" followed by ten digits. The record written on the back
            // end must carry that batch with the Thai and English names.
            var batch = Regex.Match(phone.Tap("Continue"), @"Batch No\. (CH\d{10})").Groups[1].Value;
            Assert.Contains($"[Name change {batch}] มาลี ใจดี / Malee Srisuk", member.BackEnd.Written);
        }

        [Fact]
        public void SettingsSwitchesAreKeptAndTheFingerprintLogsIn()
        {
            var phone = member.LogIn();
            phone.Tap("More");
            phone.Tap("Settings");
            // Number finds the index of the first switch after the label, and toggle flips it.
            // Fingerprint goes from off to on and notifications from on to off.
            phone.Run($"toggle {phone.Number("switch off", "Fingerprint")}");
            phone.Run($"toggle {phone.Number("switch on", "Notifications")}");

            // A new PhoneApp on the same back end with the first phone's Data acts as a restart
            // that keeps the stored switches.
            var again = new PhoneApp(member.BackEnd.Api, phone.Data);
            again.Run("wait 1");
            again.CloseNews();
            // The arrow now brings up a fingerprint prompt, and answering OK logs straight in, so
            // the fingerprint setting was kept.
            Assert.Contains("? fingerprint:", again.Tap("(image Path.png)"));
            Assert.Contains("== HomepageCustomerPage", again.Run("answer OK"));
            again.Tap("More");
            var settings = again.Tap("Settings");
            // The patterns allow \r?\n so the label and its switch match on either line ending.
            Assert.Matches(@"Fingerprint / face scanning\r?\n\[\d+\] switch on", settings);
            Assert.Matches(@"Notifications\r?\n\[\d+\] switch off", settings);
        }

        /// <summary>A one-digit new passcode is not taken; a wrong current passcode gets the app's message; the new one logs in after logging out; a deleted account must register again.</summary>
        [Fact]
        public void ANewPasscodeLogsInAfterLogOutAndADeletedAccountMustRegister()
        {
            var phone = member.LogIn();
            phone.Tap("More");
            phone.Tap("Settings");
            // A one-digit new passcode typed before the current one leaves Continue off.
            phone.Tap("Change passcode");
            phone.Tap("Current passcode");
            Enter(phone, "New passcode", "3");
            Enter(phone, "Confirm the new passcode", "3");
            // The current passcode is keyed in last, yet Continue still leaves the page unchanged
            // because the new passcode has one digit.
            Enter(phone, "Current passcode", Member.Passcode);
            Assert.Contains("== ChangePasswordPage", phone.Tap("button Continue"));
            phone.Tap("button Back");
            // The wrong current passcode goes first and shows the message. The correct one, on the
            // second round, goes on to the success page.
            foreach (var current in new[] { "999999", Member.Passcode })
            {
                phone.Tap("Change passcode");
                Enter(phone, "Current passcode", current);
                Enter(phone, "New passcode", "333333");
                Enter(phone, "Confirm the new passcode", "333333");
                phone.Tap("button Continue");
                if (current != Member.Passcode)
                {
                    Assert.Contains("The current passcode is not correct.", phone.Screen);
                    phone.Run("answer OK");
                    phone.Tap("button Back");
                }
            }
            phone.Tap("Back to settings");
            phone.Tap("(image BackArrow.png)");
            phone.Tap("Log out");
            // After logging out the news popup comes up again and is closed before logging in.
            phone.CloseNews();
            phone.Tap("(image Path.png)");
            phone.Key("333333");
            Assert.Contains("== HomepageCustomerPage", phone.Tap("Continue"));

            phone.Tap("More");
            phone.Tap("Settings");
            phone.Tap("Delete account");
            phone.Tap("Confirm");
            phone.Run("wait 2");
            // After the wait, the landing page shows a numbered Register control and no way back
            // in.
            Assert.Matches(@"\] Register", phone.CloseNews());
        }

        [Fact]
        public void AnOpenedAlertIsReadAndADeletedOneGoes()
        {
            var phone = member.LogIn();
            var unread = Unread(phone.Screen);
            Assert.Contains("== AlertPage", phone.Tap("Alerts"));
            Assert.Contains("== AlertDetailsPage", phone.Tap("row (image"));
            // (?m) makes ^ and $ work per line, so the count one below the start must stand alone
            // on a line after going back: 4 unread becomes 3.
            Assert.Matches($@"(?m)^{unread - 1}\r?$", phone.Run("back"));
            // Each list row shows as "] row ", so this counts the alerts.
            var rows = Regex.Matches(phone.Screen, @"\] row ").Count;
            phone.Tap("(image greycircle.png)");
            // The grey circle marks a row and the delete image removes it, leaving one row fewer.
            Assert.Equal(rows - 1, Regex.Matches(phone.Tap("(image delete.png)"), @"\] row ").Count);
            // The deleted alert was already read, so the home count stays one below the start.
            Assert.Equal(unread - 1, Unread(phone.Run("back")));
        }
    }
}
