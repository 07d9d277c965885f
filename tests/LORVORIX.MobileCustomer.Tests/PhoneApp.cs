using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    /// <summary>The back end (stubs/Server) on a free loopback port; it keeps what the server writes to its console (the OTPs it sends).</summary>
    sealed class BackEnd : IDisposable
    {
        readonly StringWriter sent = new StringWriter();
        readonly TextWriter console = Console.Out;
        readonly WebApplication server;

        /// <summary>Starts the server; <paramref name="config"/> overrides its seed's config (e.g. "--config:maintenance", "true").</summary>
        public BackEnd(params string[] config)
        {
            Console.SetOut(sent);
            server = Server.Program.Create(new[] { "--urls", "http://127.0.0.1:0" }.Concat(config).ToArray());
            Task.Run(() => server.StartAsync()).Wait();
        }

        public string Api => server.Urls.First() + "/api/mobile-api";

        /// <summary>The last OTP the server sent, as the user reads it in the SMS.</summary>
        public string LastOtp() => Regex.Matches(sent.ToString(), @"Your OTP is (\d+)").Last().Groups[1].Value;

        /// <summary>Everything the server wrote to its console.</summary>
        public string Written => sent.ToString();

        public void Dispose()
        {
            Task.Run(() => server.StopAsync()).Wait();
            Console.SetOut(console);
        }
    }

    /// <summary>
    /// The phone (stubs/Device's screen model) with the app started as a new process starts it: the app,
    /// Xamarin.Forms and the stand-ins load afresh in a context of their own, so nothing static carries over
    /// from another test's app.
    /// </summary>
    sealed class PhoneApp
    {
        sealed class Process : AssemblyLoadContext
        {
            public Process() : base(isCollectible: true) { }

            protected override Assembly Load(AssemblyName name)
            {
                var file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return name.Name.StartsWith("System.") || name.Name.StartsWith("xunit") || !File.Exists(file) ? null : LoadFromAssemblyPath(file);
            }
        }

        readonly Process process = new Process();
        readonly Func<string, string> run;

        /// <summary>
        /// Starts the app against the back end; a new data folder (the default) is a fresh install, which starts
        /// in Thai: there the user first chooses <paramref name="language"/> on the landing page (none: stays Thai).
        /// </summary>
        public PhoneApp(string api, string data = null, string language = "English")
        {
            var fresh = data == null;
            Data = data ?? Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid());
            var screen = process.LoadFromAssemblyName(new AssemblyName("Device")).GetType("Phone.Screen");
            screen.GetMethod("Launch").Invoke(null, new object[] { api, Data });
            run = screen.GetMethod("Run").CreateDelegate<Func<string, string>>();
            // The first screen, before the app settles (the splash).
            Screen = screen.GetMethod("Show").CreateDelegate<Func<string>>()();
            // The start's repeating font-scale timer first ticks after 6 s: the phone's clock moves on rather than wait.
            process.LoadFromAssemblyName(new AssemblyName("Phone")).GetType("Phone.MainThread").GetMethod("Advance").Invoke(null, new object[] { TimeSpan.FromSeconds(6) });
            if (fresh && language != null)
            {
                Run("wait 1");
                CloseNews();
                Tap("EN");
                Tap(language);
                Tap("ยืนยัน");
            }
        }

        public string Data { get; }

        /// <summary>The screen as the phone printed it last.</summary>
        public string Screen { get; private set; }

        public string Run(string command) => Screen = run(command);

        /// <summary>
        /// The number of the first usable element after <paramref name="after"/> whose line holds the text; a
        /// view inside a list row before the row (the finger lands on the view).
        /// </summary>
        public int Number(string text, string after = "")
        {
            var found = Regex.Matches(Screen.Substring(Math.Max(0, Screen.IndexOf(after))), @"^\[(\d+)\] (row )?.*" + Regex.Escape(text), RegexOptions.Multiline);
            Assert.True(found.Count > 0, $"No \"{text}\" on the screen:\n{Screen}");
            return int.Parse((found.FirstOrDefault(m => !m.Groups[2].Success) ?? found[0]).Groups[1].Value);
        }

        public string Tap(string text, string after = "") => Run($"tap {Number(text, after)}");

        /// <summary>Types the text in the entry whose line holds the placeholder (or the first entry).</summary>
        public string Type(string text, string placeholder = "entry") => Run($"type {Number(placeholder)} {text}");

        /// <summary>Keys the digits in on the page's keypad (its keys are the images box0 to box9).</summary>
        public void Key(string digits)
        {
            foreach (var digit in digits)
                Tap($"(image box{digit}.png)");
        }

        /// <summary>Closes what comes up over the page on its own (the day's news) with the back key, as the user would.</summary>
        public string CloseNews()
        {
            while (Screen.Contains("== popup NewsPopupPage"))
                Run("back");
            return Screen;
        }
    }
}
