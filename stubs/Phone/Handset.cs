// Stand-in: the phone itself, as the other stand-ins see it. No Android device can be had here, so this
// holds what a phone would: the folder where it keeps the app's files, the app's main thread, and what
// the stand-ins put on the screen (dialogs, loading, toasts, opened links) with the answers the user
// gives to them. stubs/Device prints it and takes the user's input; tests do the same.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Phone
{
    /// <summary>Something on the screen that waits for the user's answer.</summary>
    public sealed class Request
    {
        readonly TaskCompletionSource<string> answered = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

        internal Request(string kind, string title, string message, string[] buttons)
        {
            Kind = kind;
            Title = title;
            Message = message;
            Buttons = buttons ?? new string[0];
        }

        /// <summary>What asks: "alert", "confirm", "action sheet", "fingerprint", "camera", "sign-in", ...</summary>
        public string Kind { get; }
        public string Title { get; }
        public string Message { get; }
        public IReadOnlyList<string> Buttons { get; }
        /// <summary>The text the user answered with (a button's text, or what they typed).</summary>
        public Task<string> Answered => answered.Task;

        internal void Complete(string answer) => answered.TrySetResult(answer);
    }

    /// <summary>What the host program (the Android stand-in) does when the user acts on the phone itself.</summary>
    public interface IHost
    {
        void Back();
        void Link(Uri uri);
        void Sleep();
        void Resume();
    }

    public static class Handset
    {
        static readonly object gate = new object();
        static readonly List<Request> requests = new List<Request>();
        static readonly List<string> reports = new List<string>();
        static string dataFolder;

        /// <summary>Where the phone keeps the app's files and preferences; a new folder is a fresh install.</summary>
        public static string DataFolder
        {
            get
            {
                if (dataFolder == null)
                    DataFolder = Path.Combine(Path.GetTempPath(), "phone-data");
                return dataFolder;
            }
            set
            {
                dataFolder = Path.GetFullPath(value);
                Directory.CreateDirectory(dataFolder);
            }
        }

        /// <summary>
        /// The phone's location as latitude and longitude, none until set on the phone: a location request
        /// asks the user, who answers "LAT,LNG" (or CANCEL).
        /// </summary>
        public static double[] Location { get; set; }

        /// <summary>The phone's location, asking the user for it ("LAT,LNG", or CANCEL) while it has none.</summary>
        public static async Task<double[]> Locate()
        {
            if (Location == null)
            {
                var parts = ((await Ask("location", "Location", "Where is the phone? LAT,LNG", "CANCEL").ConfigureAwait(false)) ?? "").Split(',');
                if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
                    Location = new[] { lat, lng };
            }
            return Location;
        }

        /// <summary>The phone's location setting (on unless the user turned it off).</summary>
        public static bool LocationServiceOn { get; set; } = true;

        /// <summary>Permissions the user refused, by name ("Camera", "Photos", "Storage", "Location"); the rest are granted.</summary>
        public static ISet<string> Refused { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>What the screen shows, as text; set by the phone's display (a capture of the screen holds it).</summary>
        public static Func<string> Screen { get; set; }

        /// <summary>The phone's advertising id: made once for the phone and kept in its data folder.</summary>
        public static string AdvertisingId
        {
            get
            {
                var file = Path.Combine(DataFolder, "advertising-id");
                lock (gate)
                {
                    if (!File.Exists(file))
                        File.WriteAllText(file, Guid.NewGuid().ToString());
                    return File.ReadAllText(file);
                }
            }
        }

        /// <summary>The program that runs on the phone; set by the Android stand-in when it starts.</summary>
        public static IHost Host { get; set; }

        /// <summary>The text of the loading indicator while one shows, else null.</summary>
        public static string Loading { get; private set; }

        public static void ShowLoading(string title) => Loading = title ?? "Loading...";

        public static void HideLoading() => Loading = null;

        /// <summary>Dialogs and other requests that wait for an answer, oldest first.</summary>
        public static IReadOnlyList<Request> Requests
        {
            get { lock (gate) return requests.ToList(); }
        }

        /// <summary>Shows a request on the screen and completes with the user's answer.</summary>
        public static Task<string> Ask(string kind, string title, string message, params string[] buttons)
        {
            var request = new Request(kind, title, message, buttons);
            lock (gate) requests.Add(request);
            return request.Answered;
        }

        /// <summary>Answers the newest open request; false when none is open.</summary>
        public static bool Answer(string answer)
        {
            Request request;
            lock (gate)
            {
                request = requests.LastOrDefault();
                if (request == null)
                    return false;
                requests.Remove(request);
            }
            request.Complete(answer);
            return true;
        }

        /// <summary>Tells the user what a stand-in did (a toast, an opened address, a share).</summary>
        public static void Report(string text)
        {
            lock (gate) reports.Add(text);
        }

        /// <summary>What was reported since the last call.</summary>
        public static IReadOnlyList<string> TakeReports()
        {
            lock (gate)
            {
                var taken = reports.ToList();
                reports.Clear();
                return taken;
            }
        }
    }
}
