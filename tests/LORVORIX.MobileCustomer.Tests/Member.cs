using System;
using System.IO;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>
    /// Malee, a customer of the back end's seed with a group policy, registered once on a phone through the
    /// app (the sign-up path); each test starts the app on a copy of that phone and logs in.
    /// </summary>
    public sealed class Member : IDisposable
    {
        public const string Passcode = "111111";
        readonly string registered;

        public Member()
        {
            BackEnd = new BackEnd();
            registered = Register("1100100123454", "812345678").Data;
        }

        /// <summary>Registers a seed customer who has a policy on a fresh phone, as Malee is: the home page.</summary>
        internal PhoneApp Register(string idCard, string mobile)
        {
            var phone = new PhoneApp(BackEnd.Api);
            phone.Run("wait 1");
            phone.CloseNews();
            phone.Tap("Register");
            if (phone.Screen.Contains("== popup PushNotificationPopUpPage"))
            {
                phone.Tap("Allow");
            }
            phone.Tap("Thai");
            phone.Tap("Continue");
            phone.Tap("Accept");
            phone.Tap("Continue");
            phone.Tap("Accept");
            phone.Tap("Continue");
            phone.Tap("I have a policy");
            phone.Tap("Continue");
            phone.Type(idCard);
            phone.Tap("Continue");
            phone.Key(mobile);
            phone.Tap("Continue");
            phone.Key(BackEnd.LastOtp());
            phone.Tap("Continue");
            for (var i = 0; i < 2; i++)
            {
                phone.Key(Passcode);
                phone.Tap("Continue");
            }
            phone.Tap("Activate later");
            phone.Tap("Continue");
            Assert.Contains("== HomepageCustomerPage", phone.Tap("Log in"));
            return phone;
        }

        internal BackEnd BackEnd { get; }

        /// <summary>Starts the app on a copy of the member's phone: the landing page, the day's news closed.</summary>
        internal PhoneApp Launch()
        {
            var data = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid());
            foreach (var file in Directory.GetFiles(registered, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(data, Path.GetRelativePath(registered, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var phone = new PhoneApp(BackEnd.Api, data);
            phone.Run("wait 1");
            phone.CloseNews();
            return phone;
        }

        /// <summary>Starts the app on a copy of the member's phone and logs in with the passcode: the home page.</summary>
        internal PhoneApp LogIn()
        {
            var phone = Launch();
            phone.Tap("(image Path.png)");
            phone.Key(Passcode);
            Assert.Contains("== HomepageCustomerPage", phone.Tap("Continue"));
            return phone;
        }

        public void Dispose() => BackEnd.Dispose();
    }

    [CollectionDefinition("Member")]
    public class MemberCollection : ICollectionFixture<Member>
    {
    }
}
