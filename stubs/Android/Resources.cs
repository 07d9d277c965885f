// Stand-in: Android's resources, logging, runtime attributes, location service and settings screens
// (Mono.Android). An app's resources are the files its build copies beside it (Resources/values/strings.xml,
// AndroidManifest.xml), found through the names in its Resource class, as aapt's table would find them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Phone;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        sealed class Shape : Android.Graphics.Drawables.Drawable { }

        readonly Assembly app;

        internal Resources(Assembly app) { this.app = app; }

        public virtual Configuration Configuration { get; } = new Configuration();
        public virtual Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>The string the app's strings.xml holds under the name its Resource.String class gives the id.</summary>
        public virtual string GetString(int id)
        {
            var name = app.GetTypes().Where(t => t.Name == "Resource").Select(t => t.GetNestedType("String"))
                .Where(t => t != null).SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name;
            var text = ReadXml(app, Path.Combine("Resources", "values", "strings.xml"))?.Root?.Elements("string")
                .FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value;
            return text ?? throw new NotFoundException($"String resource ID #0x{id:x}");
        }

        [Obsolete]
        public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Shape();

        [Obsolete]
        public virtual void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics)
        {
            Configuration.FontScale = config.FontScale;
            DisplayMetrics.Density = metrics.Density;
            DisplayMetrics.ScaledDensity = metrics.ScaledDensity;
        }

        /// <summary>A file the app's build put beside it, or null.</summary>
        internal static XDocument ReadXml(Assembly app, string path)
        {
            path = Path.Combine(Path.GetDirectoryName(app.Location), path);
            return File.Exists(path) ? XDocument.Load(path) : null;
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public float FontScale { get; set; } = 1;
    }
}

namespace Android.Util
{
    public enum LogPriority { Info = 4 }

    public static class Log
    {
        public static bool IsLoggable(string tag, LogPriority level) => level >= LogPriority.Info;

        public static int Info(string tag, string msg)
        {
            System.Diagnostics.Trace.WriteLine($"I/{tag}: {msg}");
            return msg.Length;
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>The phone's screen: 1080 x 1920 pixels at 3 pixels a point.</summary>
        internal const float PhoneDensity = 3;

        public float Density { get; set; } = PhoneDensity;
        public float ScaledDensity { get; set; } = PhoneDensity;
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    public static class ResourceIdManager
    {
        /// <summary>The ids the app holds are final here: there are no library resources to renumber.</summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object { }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        /// <summary>The phone's location setting.</summary>
        public virtual bool IsProviderEnabled(string provider) => Handset.LocationServiceOn;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}
