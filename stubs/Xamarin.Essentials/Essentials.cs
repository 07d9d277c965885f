// Stand-in: Xamarin.Essentials (the device API). The served package's netstandard build throws in every
// member, so the members the app calls answer from the phone (Phone.Handset): an Android phone, its data
// folder (preferences, the versions that ran), its location and the permissions its user refused; what
// the app opens (addresses, the browser, the map) is reported on the phone's screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.OS;
using Phone;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Init does nothing in this stub, unlike Xamarin.Essentials, which records the activity
        /// that its later calls work through.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) { }

        /// <summary>
        /// This does nothing in this stub, unlike Xamarin.Essentials, which hands the results to
        /// the permission requests still waiting; here RequestAsync answers at once, so no request
        /// is ever left waiting.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        DevicePlatform(string name) { this.name = name; }

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        internal static DevicePlatform OfAndroid { get; } = new DevicePlatform("Android");

        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? "Unknown";
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string name;

        DeviceIdiom(string name) { this.name = name; }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");
        public static DeviceIdiom Desktop { get; } = new DeviceIdiom("Desktop");
        public static DeviceIdiom TV { get; } = new DeviceIdiom("TV");
        public static DeviceIdiom Watch { get; } = new DeviceIdiom("Watch");
        public static DeviceIdiom Unknown { get; } = new DeviceIdiom("Unknown");

        public bool Equals(DeviceIdiom other) => name == other.name;
        public override bool Equals(object obj) => obj is DeviceIdiom other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.OfAndroid;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static string Name => Environment.MachineName;
        /// <summary>
        /// The model is a fixed text in this stub, unlike Xamarin.Essentials, which reports the
        /// device's own model.
        /// </summary>
        public static string Model => "Phone stand-in";
    }

    public static class AppInfo
    {
        /// <summary>The app's version: the informational version of the app assembly, without build metadata.</summary>
        public static string VersionString =>
            Assembly.Load(new AssemblyName("LORVORIX.MobileCustomer"))
                .GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion.Split('+')[0];
    }

    public static class VersionTracking
    {
        static bool? firstLaunchEver;

        static string History => Path.Combine(Handset.DataFolder, "shared_prefs", "versiontracking.txt");

        /// <summary>Records this launch's version in the phone's data folder.</summary>
        public static void Track()
        {
            var seen = File.Exists(History) ? File.ReadAllLines(History) : new string[0];
            firstLaunchEver = seen.Length == 0;
            if (!seen.Contains(AppInfo.VersionString))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(History));
                File.AppendAllLines(History, new[] { AppInfo.VersionString });
            }
        }

        public static bool IsFirstLaunchEver
        {
            get
            {
                if (firstLaunchEver == null)
                    Track();
                return firstLaunchEver.Value;
            }
        }
    }

    public static class Preferences
    {
        public static bool Get(string key, bool defaultValue)
        {
            var path = Path.Combine(Handset.DataFolder, "shared_prefs", "xamarin.essentials.xml");
            var entry = File.Exists(path) ? XDocument.Load(path).Root.Elements().FirstOrDefault(e => (string)e.Attribute("name") == key) : null;
            return entry == null ? defaultValue : bool.Parse(entry.Value);
        }
    }

    public static class Launcher
    {
        // The kinds of address the phone has an app for: browser, dialer, mail, messages, maps.
        static readonly string[] handled = { "http", "https", "tel", "mailto", "sms", "geo" };

        public static Task<bool> CanOpenAsync(string uri) => CanOpenAsync(new Uri(uri));

        public static Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(handled.Contains(uri.Scheme));

        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            Handset.Report("Opened " + uri.AbsoluteUri);
            return Task.CompletedTask;
        }

        public static Task<bool> TryOpenAsync(string uri) => TryOpenAsync(new Uri(uri));

        public static async Task<bool> TryOpenAsync(Uri uri)
        {
            if (!await CanOpenAsync(uri))
                return false;
            await OpenAsync(uri);
            return true;
        }
    }

    public enum BrowserLaunchMode { External }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(new Uri(uri), launchMode);

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Handset.Report("Opened in the browser: " + uri.AbsoluteUri);
            return Task.CompletedTask;
        }
    }

    public enum NavigationMode { None, Driving }

    public class MapLaunchOptions
    {
        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
        {
            var place = string.Format(CultureInfo.InvariantCulture, "geo:{0},{1}", latitude, longitude);
            Handset.Report("Opened the map: " + place + (options?.NavigationMode == NavigationMode.Driving ? " (driving directions)" : ""));
            return Task.CompletedTask;
        }
    }

    public class Location
    {
        internal Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public enum GeolocationAccuracy { Best }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy) { }
    }

    public static class Geolocation
    {
        /// <summary>The phone's location (asked of the user while it has none) when its location setting is on and the user allowed it; else null.</summary>
        public static async Task<Location> GetLastKnownLocationAsync()
        {
            // When the user refused location, this returns null in this stub, unlike
            // Xamarin.Essentials, which throws a PermissionException.
            var at = Handset.LocationServiceOn && !Handset.Refused.Contains("Location") ? await Handset.Locate().ConfigureAwait(false) : null;
            return at != null ? new Location(at[0], at[1]) : null;
        }
    }

    public enum PermissionStatus { Denied, Granted }

    public static class Permissions
    {
        public class StorageWrite { }

        /// <summary>Granted unless the user refused it on the phone ("Storage" covers StorageWrite).</summary>
        public static Task<PermissionStatus> RequestAsync<TPermission>()
        {
            var name = typeof(TPermission).Name;
            var refused = Handset.Refused.Any(r => name.StartsWith(r, StringComparison.OrdinalIgnoreCase));
            return Task.FromResult(refused ? PermissionStatus.Denied : PermissionStatus.Granted);
        }
    }
}
