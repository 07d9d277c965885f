using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>
    /// Registration on the phone against the back end, from the landing page to the home page; the OTPs
    /// are read where the back end sends them, as the user reads the SMS.
    /// </summary>
    public class SignUpAndAccountTests
    {
        /// <summary>From the landing page's Register to the terms, as every registration starts.</summary>
        static PhoneApp Register(BackEnd backEnd, string policy)
        {
            var phone = new PhoneApp(backEnd.Api);
            phone.Run("wait 1");
            phone.CloseNews();
            if (phone.Tap("Register").Contains("== popup PushNotificationPopUpPage"))
                phone.Tap("Allow");
            phone.Tap("Thai");
            phone.Tap("Continue");
            phone.Tap("Accept");
            phone.Tap("Continue");
            Assert.Contains("== TermsAndConditionsPageTwo", phone.Screen);
            phone.Tap("Reject");
            phone.Tap("Continue");
            Assert.Contains("== ExistingOrNewCustomerPage", phone.Screen);
            phone.Tap(policy);
            phone.Tap("Continue");
            return phone;
        }

        /// <summary>
        /// The mobile number and its OTP (the OTP page refuses a wrong code first), the passcode twice, then the
        /// success page and its log-in: the home page.
        /// </summary>
        static string Finish(PhoneApp phone, BackEnd backEnd, string mobile)
        {
            phone.Key(mobile);
            phone.Tap("Continue");
            Assert.Contains("== KeyOTPNumberPage", phone.Screen);
            Assert.Contains("0" + mobile, phone.Screen);
            var otp = backEnd.LastOtp();
            phone.Key(otp == "000000" ? "111111" : "000000");
            Assert.Contains("The OTP is incorrect", phone.Tap("Continue"));
            phone.Run("answer OK");
            for (var i = 0; i < 6; i++)
                phone.Tap("(image cross.png)");
            phone.Key(otp);
            phone.Tap("Continue");
            for (var i = 0; i < 2; i++)
            {
                phone.Key("111111");
                phone.Tap("Continue");
            }
            phone.Tap("Activate later");
            Assert.Contains("You have registered", phone.Tap("Continue"));
            return phone.Tap("Log in");
        }

        /// <summary>A customer with a policy signs up with the ID card.</summary>
        [Fact]
        public void ACustomerSignsUpWithTheIdCard()
        {
            using var backEnd = new BackEnd();
            var phone = Register(backEnd, "I have a policy");
            phone.Type("1100100345678");
            phone.Tap("Continue");
            var home = Finish(phone, backEnd, "834567890");
            Assert.Contains("== HomepageCustomerPage", home);
            Assert.Contains("Preecha Wongdee", home);
        }

        /// <summary>Someone with no policy yet registers with a name and the mobile number alone (no card): the account is made.</summary>
        [Fact]
        public void AProspectSignsUpWithTheMobileNumberAlone()
        {
            using var backEnd = new BackEnd();
            var phone = Register(backEnd, "I don't have a policy yet");
            Assert.Contains("== RegisterInfoPage", phone.Screen);
            phone.Type("สมชาย");
            phone.Run($"type {phone.Number("entry", after: "Surname")} ใจดี");
            phone.Tap("Continue");
            var home = Finish(phone, backEnd, "855555555");
            Assert.Contains("== HomepageCustomerPage", home);
            Assert.Contains("สมชาย ใจดี", home);
        }
    }
}
