// Stand-in: the Android platform's base types (Mono.Android). No Android runtime can be had here; the
// app's Android head and the plug-ins' Android entry points are built against these. Activities run
// their lifecycle through Phone.AndroidHost, on the phone's main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Phone;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// Releases nothing in this stub. In Mono.Android, Dispose frees the object's Java peer.
        /// </summary>
        public void Dispose() { }
    }
}

namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string AccessLocationExtraCommands = "android.permission.ACCESS_LOCATION_EXTRA_COMMANDS";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessMockLocation = "android.permission.ACCESS_MOCK_LOCATION";
            public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
            public const string AccessWifiState = "android.permission.ACCESS_WIFI_STATE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string Internet = "android.permission.INTERNET";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LocationService = "location";

        Res.Resources resources;

        /// <summary>The app's package: the assembly of the running app (the launcher's), else this class's.</summary>
        internal Assembly Package => AndroidHost.Current?.App ?? GetType().Assembly;

        public virtual Res.Resources Resources => resources ?? (resources = new Res.Resources(Package));

        public virtual Context ApplicationContext => Android.App.Application.Context;

        /// <summary>The package name the app's AndroidManifest.xml gives, else its assembly's name.</summary>
        public virtual string PackageName =>
            Res.Resources.ReadXml(Package, "AndroidManifest.xml")?.Root?.Attribute("package")?.Value ?? Package.GetName().Name;

        /// <summary>
        /// Only the location service exists in this stub, and any other name gives null. Android
        /// returns its own system service for each known name.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name == LocationService ? new Android.Locations.LocationManager() : null;

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>An intent for one of the app's activities starts it; any other opens outside the app.</summary>
        public virtual void StartActivity(Intent intent)
        {
            // This stub doesn't check ActivityFlags.NewTask. Android requires it, and throws, when
            // a non-activity context starts an activity without it.
            if (intent.Component != null)
                MainThread.Post(() => AndroidHost.Started.Start(intent));
            else
                Handset.Report("Opened " + (intent.Action == Intent.ActionView ? intent.DataString : $"{intent.Action} {intent.DataString}".TrimEnd()));
        }
    }

    public class ContextWrapper : Context
    {
        public virtual Context BaseContext => this;
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent() { }

        public Intent(Context packageContext, Type type) { Component = type; }

        public Intent(string action, Android.Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public virtual string Action { get; set; }
        public virtual Android.Net.Uri Data { get; set; }
        public virtual string DataString => Data?.ToString();
        public virtual ActivityFlags Flags { get; set; }
        /// <summary>The activity class the intent names, if any.</summary>
        internal Type Component { get; set; }

        public virtual Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, SingleTop = 0x20000000, NoHistory = 0x40000000 }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new Text(uriString);

        sealed class Text : Uri
        {
            readonly string text;

            public Text(string text) { this.text = text; }

            public override string ToString() => text;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Landscape = 0, Portrait = 1 }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutBoolean(string key, bool value) => values[key] = value;

        public void PutString(string key, string value) => values[key] = value;
    }

    public enum BuildVersionCodes { Tiramisu = 33 }

    public class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at 33 in this stub whatever the phone. Android reports the device's own API
            /// level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

}

namespace Java.IO
{
    /// <summary>A file on the phone; the phone's file system lives in its data folder.</summary>
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = Path.Combine(Handset.DataFolder, path.TrimStart('/')); }

        public string AbsolutePath { get; }

        /// <summary>
        /// Also true when the folder already existed, unlike Java's mkdirs, which returns false in
        /// that case.
        /// </summary>
        public bool Mkdirs() => Directory.CreateDirectory(AbsolutePath).Exists;
    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper { }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            outMetrics.Density = Android.Util.DisplayMetrics.PhoneDensity;
            outMetrics.ScaledDensity = Android.Util.DisplayMetrics.PhoneDensity;
        }
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;

    public enum Result { Canceled = 0, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public bool HardwareAccelerated { get; set; }
        public bool Exported { get; set; }
        public bool NoHistory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string[] DataSchemes { get; set; }
        public string[] DataHosts { get; set; }
        public string[] DataPathPatterns { get; set; }
        public string[] DataPaths { get; set; }
        public bool AutoVerify { get; set; }
        public string DataScheme { get; set; }

        /// <summary>Whether a link with this URI is one the filter takes (scheme, and host where hosts are named).</summary>
        internal bool Takes(System.Uri uri) =>
            (DataSchemes ?? new[] { DataScheme }).Contains(uri.Scheme, StringComparer.OrdinalIgnoreCase)
            && (DataHosts == null || DataHosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>An activity; Phone.AndroidHost creates it and runs its lifecycle as Android does.</summary>
    public class Activity : Android.Views.ContextThemeWrapper
    {
        bool finishing;

        sealed class Screen : Android.Views.IWindowManager
        {
            public Android.Views.Display DefaultDisplay { get; } = new Android.Views.Display();
        }

        public virtual Intent Intent { get; set; }
        public virtual ScreenOrientation RequestedOrientation { get; set; }
        public Application Application => Android.App.Application.Context;
        public virtual Android.Views.IWindowManager WindowManager { get; } = new Screen();
        public virtual Android.Views.Window Window { get; } = new Android.Views.Window();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnRestart() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        /// <summary>Back with nothing left to go back to inside the activity: it finishes.</summary>
        public virtual void OnBackPressed() => Finish();

        public virtual void Finish()
        {
            if (finishing)
                return;
            finishing = true;
            MainThread.Post(() => AndroidHost.Started.Finish(this));
        }

        internal void Create(Bundle state) => OnCreate(state);
        internal void Start() => OnStart();
        internal void Resume() => OnResume();
        internal void Pause() => OnPause();
        /// <summary>
        /// This stub saves state before every OnStop. Android calls OnSaveInstanceState only when
        /// state may need restoring, and from API 28 it does so after OnStop.
        /// </summary>
        internal void Stop() { OnSaveInstanceState(new Bundle()); OnStop(); }
        internal void Restart() => OnRestart();
        internal void Destroy() => OnDestroy();
        internal void NewIntent(Intent intent) => OnNewIntent(intent);
        internal void PermissionsResult(int requestCode, string[] permissions, Permission[] results) => OnRequestPermissionsResult(requestCode, permissions, results);
    }

    public class Application : ContextWrapper
    {
        static Application context;

        /// <summary>The app's application context.</summary>
        public static Application Context => context ?? (context = new Application());

        public override Context ApplicationContext => this;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { Argb = argb; }

        public Color(int r, int g, int b) : this(unchecked((int)0xff000000) | (r << 16) | (g << 8) | b) { }

        public int Argb { get; }

        public static Color Transparent => new Color(0);

        public static implicit operator int(Color color) => color.Argb;
    }
}
