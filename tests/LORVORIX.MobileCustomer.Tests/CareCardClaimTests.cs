/*
 * Drives the member's app only through the phone screen: tapping labels, keying and typing text,
 * and reading the screen text that each Tap returns. All tests share one Member fixture through
 * the "Member" collection, and so they also share its back end, whose data some flows change, such
 * as a new claim batch or a disclosure choice. OTPs are read from the back end with LastOtp rather
 * than from the phone. Attach and Confirm hold the steps that several flows repeat.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>The care card, tax disclosure, claims and e-policy, as the member reaches them from home.</summary>
    [Collection("Member")]
    public class CareCardClaimTests
    {
        /// <summary>
        /// The shared fixture supplies LogIn and the back end that every test here works against.
        /// </summary>
        readonly Member member;

        public CareCardClaimTests(Member member) => this.member = member;

        /// <summary>Picks a new photo from the gallery on the attachment page the phone shows.</summary>
        static string Attach(PhoneApp phone)
        {
            // Each attachment gets a new file name, so pictures from different steps or tests
            // never overwrite one another.
            var picture = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            // The fixed base64 bytes are written as the picture's content.
            File.WriteAllBytes(picture, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
            phone.Tap("Photo gallery");
            // The run command "answer" gives the gallery picker this file, and the screen that
            // follows is returned to the caller.
            return phone.Run($"answer {picture}");
        }

        [Fact]
        public void CareCardShowsThePolicyWhatRemainsAndSavesTheCard()
        {
            var phone = member.LogIn();
            Assert.Contains("GP-2026-0001", phone.Tap("Care Card"));
            phone.Tap("Coverage");
            // 30,000 a year for out-patients less the 2,450 paid on her approved claim.
            Assert.Contains("27,550.00 Baht", phone.Tap("Out-patient (OPD)"));
            Assert.Contains("Group health guide", phone.Tap("E-service"));
            Assert.Contains("== CareCardViewPage ==", phone.Tap("card-front.png"));
            Assert.Contains("Screenshot Successfully Saved", phone.Tap("Save"));
            // Saving writes under the emulated DCIM/Screenshots path inside the phone's data
            // folder, so a non-empty folder shows the screenshot was actually written.
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(phone.Data, "storage/emulated/0/DCIM/Screenshots")));
        }

        [Fact]
        public void ThaiMemberConfirmsTheTaxDeductionAndFindsItKept()
        {
            var phone = member.LogIn();
            phone.Tap("More");
            phone.Tap("Disclosure to the Revenue Department");
            phone.Tap("I wish to use");
            Assert.Contains("== DisclosureInfoSuccessPage ==", phone.Tap("Confirm"));
            phone.Tap("Back to More");
            // After confirming, reopening the page shows the chosen option marked with the
            // blueright.png image.
            Assert.Contains("(image blueright.png) I wish to use", phone.Tap("Disclosure to the Revenue Department"));
        }

        [Fact]
        public void ClaimStatusListsTheClaimsAndThePendingOneGetsItsDocument()
        {
            var phone = member.LogIn();
            phone.Tap("Claims");
            var claims = phone.Tap("Claim status");
            Assert.Matches("C2603100001 .* Treatment amount 2,450.00 Approved amount 2,450.00 Approved", claims);
            Assert.Matches("C2606020002 .* Not approved", claims);
            Assert.Contains("City General Hospital", phone.Tap("B2603100001"));
            // Going back to the claim list is needed before the second batch's line can be tapped.
            phone.Run("back");
            Assert.Contains("Please attach the receipt.", phone.Tap("B2612010005"));
            phone.Tap("(image camerablue.png)");
            Attach(phone);
            phone.Tap("Continue");
            // The second Continue submits the claim; "answer OK" then dismisses the success alert
            // before the list is opened.
            Assert.Contains("Successful", phone.Tap("Continue"));
            phone.Run("answer OK");
            Assert.Matches("C2612010005 .* In process", phone.Tap("Past claims"));
        }

        [Fact]
        public void OnlineClaimWithItsDocumentsAppearsInTheStatusList()
        {
            var phone = member.LogIn();
            phone.Tap("Claims");
            phone.Tap("Online claim");
            phone.Tap("Start claiming");
            // The loop ticks and continues through each terms page while one is still showing, so
            // it works however many pages there are.
            while (phone.Screen.Contains("== OnlineClaimTermCondition"))
            {
                phone.Tap("termsUncheck.png");
                phone.Tap("Continue");
            }
            phone.Tap("Out-patient");
            phone.Tap("Sickness");
            phone.Type("1200");
            phone.Tap("Continue");
            foreach (var document in new[] { "Copy of ID card", "Medical certificate", "Receipt" })
            {
                // The second argument names the document whose camera icon is tapped.
                phone.Tap("(image camerablue.png)", document);
                Attach(phone);
                phone.Tap("Continue");
            }
            phone.Tap("Continue");
            // The bank account on file is confirmed; an OTP to her phone confirms the claim.
            Assert.Contains("== KeyOTPNumberPage ==", phone.Tap("ดำเนินการต่อ"));
            phone.Key(member.BackEnd.LastOtp());
            // Groups[1] holds the B-number taken from the success screen; it is empty when nothing
            // matched, which the NotEmpty check then catches.
            var batch = Regex.Match(phone.Tap("Continue"), @"Batch No\. (B\d+)").Groups[1].Value;
            Assert.NotEmpty(batch);
            Assert.Matches(batch + " .* In process", phone.Tap("Claim status"));
        }

        /// <summary>The phone number, its OTP and a passcode, the same for signing up and upgrading.</summary>
        static string Confirm(PhoneApp phone, Member member)
        {
            // The passcode is keyed twice, once for each of the two pages that ask for it;
            // "Activate later" then skips the next step.
            phone.Key("823456789");
            phone.Tap("Continue");
            phone.Key(member.BackEnd.LastOtp());
            phone.Tap("Continue");
            for (var i = 0; i < 2; i++)
            {
                phone.Key("222222");
                phone.Tap("Continue");
            }
            phone.Tap("Activate later");
            return phone.Tap("Continue");
        }

        [Fact]
        public void ProspectUpgradesToCustomerWithTheIdCardOfTheirPolicy()
        {
            // Chai, insured on Malee's policy, first signs up without a policy (a prospect).
            var phone = new PhoneApp(member.BackEnd.Api);
            phone.Run("wait 1");
            phone.CloseNews();
            phone.Tap("Register");
            // The push-notification popup does not always appear, so Allow is tapped only when the
            // popup is showing.
            if (phone.Screen.Contains("== popup PushNotificationPopUpPage"))
                phone.Tap("Allow");
            foreach (var step in new[] { "Thai", "Continue", "Accept", "Continue", "Accept", "Continue", "I don't have a policy", "Continue" })
                phone.Tap(step);
            phone.Type("ชัย");
            // The surname goes through the type command into the entry that Number finds for
            // "Surname".
            phone.Run($"type {phone.Number("entry", "Surname")} ศรีสุข");
            phone.Tap("Continue");
            Confirm(phone, member);
            phone.Tap("Log in");
            phone.Tap("More");
            phone.Tap("Upgrade to a customer");
            foreach (var step in new[] { "Thai", "Continue", "Accept", "Continue", "Accept", "Continue", "I have a policy", "Continue" })
                phone.Tap(step);
            phone.Type("1100100123462");
            phone.Tap("Continue");
            // Upgrading ends on the same confirmation steps as signing up, and the final screen
            // reports that the person is registered.
            Assert.Contains("registered", Confirm(phone, member));
            Assert.Contains("Care Card", phone.Tap("Log in"));
        }

        [Fact]
        public void ElectronicPolicyGoesToTheEmailGiven()
        {
            var phone = member.LogIn();
            phone.Tap("More");
            phone.Tap("Electronic policy");
            phone.Tap("Need some details");
            phone.Tap("(image pencileblue.png)");
            // The second argument names the entry by the hint text it shows.
            phone.Type("malee.s@example.com", "Enter Email");
            Assert.Contains("Your e-policy will be delivered to your email.", phone.Tap("Confirm"));
        }
    }
}
