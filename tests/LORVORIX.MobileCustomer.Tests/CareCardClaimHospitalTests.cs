using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Phone;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>
    /// The care card, claim and hospital pages as a member reaches them: registered on the phone as the
    /// foreign member of the seed (passport, phone OTP, passcode), from the home page.
    /// </summary>
    public class CareCardClaimHospitalTests
    {
        /// <summary>The number of the last usable element whose line holds the text.</summary>
        static int Number(string screen, string text)
        {
            var found = Regex.Matches(screen, @"^\[(\d+)\] .*" + Regex.Escape(text), RegexOptions.Multiline);
            Assert.True(found.Count > 0, $"No \"{text}\" on the screen:\n{screen}");
            return int.Parse(found.Last().Groups[1].Value);
        }

        static string Tap(string text) => Screen.Run($"tap {Number(Screen.Show(), text)}");

        static void Keys(string digits)
        {
            foreach (var digit in digits)
                Tap($"(image box{digit}.png)");
        }

        /// <summary>Runs the job on a fresh phone and back end, from the home page of a newly registered member.</summary>
        static void FromHome(Action job)
        {
            var sms = new StringWriter();
            Console.SetOut(sms);
            var server = Server.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            Task.Run(() => server.StartAsync()).Wait();
            try
            {
                Screen.Launch(server.Urls.First() + "/api/mobile-api", Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid()));
                Screen.Settle();
                if (Screen.Show().Contains("== popup "))
                    Screen.Run("back");
                Tap("Register");
                Tap("Allow");
                Tap("Foreigner");
                Tap("Continue");
                Tap("Accept");
                Tap("Continue");
                Tap("Accept");
                Tap("Continue");
                Tap("I have a policy");
                var form = Tap("Continue");
                var entry = int.Parse(Regex.Match(form, @"^\[(\d+)\] entry", RegexOptions.Multiline).Groups[1].Value);
                foreach (var (offset, text) in new[] { (0, "PA1234567"), (1, "Daniel"), (2, "James"), (3, "Brooks"), (4, "American") })
                    Screen.Run($"type {entry + offset} {text}");
                Screen.Run($"tap {entry + 5}");
                Screen.Run($"date {Number(Screen.Show(), "date ")} 1979-05-20");
                Tap("Phone number");
                Tap("Continue");
                Keys("898765432");
                Tap("Continue");
                Screen.Run("wait 2");
                Keys(Regex.Matches(sms.ToString(), @"Your OTP is (\d+)").Last().Groups[1].Value);
                Tap("Continue");
                for (int i = 0; i < 2; i++)
                {
                    Keys("123456");
                    Tap("Continue");
                }
                Tap("Activate later");
                Tap("Continue");
                Assert.Contains("== HomepageCustomerPage", Tap("Log in"));
                job();
            }
            finally
            {
                Task.Run(() => server.StopAsync()).Wait();
            }
        }

        [Fact(Skip = "moves to the phone harness")]
        public void CareCardShowsThePolicyAndItsCoverage() => FromHome(() =>
        {
            var card = Tap("Care Card");
            Assert.Contains("== CareCardMainPage ==", card);
            Assert.Contains("IN-2026-0042", card);
            Assert.Contains("In-patient (IPD)", Tap("Coverage"));
        });

        [Fact(Skip = "moves to the phone harness")]
        public void PendingClaimGetsItsDocumentAndGoesOnToProcessing() => FromHome(() =>
        {
            Tap("Claims");
            Assert.Contains("More documents needed", Tap("Claim status"));
            Tap("More documents needed");
            Tap("(image camerablue.png)");
            Tap("Photo gallery");
            var picture = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            File.WriteAllBytes(picture, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
            Screen.Run($"answer {picture}");
            Tap("Continue");
            Tap("Continue");
            Assert.Contains("Successful", Screen.Run("wait 2"));
            Screen.Run("answer OK");
            Assert.Contains("In process", Tap("Past claims"));
        });
    }
}
