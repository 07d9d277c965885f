// Stand-in: Google Play services (Xamarin.GooglePlayServices.*), Firebase Analytics, AndroidX core and
// Java's TimeUnit, as the Android head calls them. The phone has no Play services: a Fitness read never
// connects and delivers nothing, and analytics go nowhere. Permissions are the phone's (Handset.Refused);
// the advertising id is the phone's own.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Phone;

namespace Java.Util.Concurrent
{
    public sealed class TimeUnit : Java.Lang.Object
    {
        public static TimeUnit Hours { get; } = new TimeUnit();
        public static TimeUnit Milliseconds { get; } = new TimeUnit();
    }
}

namespace Android.Gms.Common.Apis
{
    public abstract class GoogleApiClient : Java.Lang.Object
    {
        public abstract bool IsConnecting { get; }
        public abstract bool IsConnected { get; }
        public abstract void Connect();
        public abstract void Disconnect();
    }

    public interface IResultCallback
    {
        void OnResult(Java.Lang.Object result);
    }

    public abstract class PendingResult : Java.Lang.Object
    {
        public abstract void SetResultCallback(IResultCallback callback);
    }
}

namespace Android.Gms.Location
{
    public class LocationRequest : Java.Lang.Object { }

    public class LocationSettingsRequest : Java.Lang.Object { }
}

namespace Android.Gms.Fitness
{
    using Android.Gms.Common.Apis;
    using Android.Gms.Fitness.Data;

    public interface IHistoryApi
    {
        PendingResult ReadDailyTotal(GoogleApiClient client, DataType dataType);
    }

    public class FitnessClass
    {
        sealed class History : IHistoryApi
        {
            /// <summary>
            /// Both arguments are ignored: whatever the client's state or the data type asked for,
            /// the read returns a result that never completes, whereas Play services would hand the
            /// callback a result.
            /// </summary>
            public PendingResult ReadDailyTotal(GoogleApiClient client, DataType dataType) => new Unconnected();
        }

        /// <summary>A read that can't connect to Play services: its callback is never called.</summary>
        sealed class Unconnected : PendingResult
        {
            public override void SetResultCallback(IResultCallback callback) { }
        }

        public static IHistoryApi HistoryApi { get; } = new History();
    }
}

namespace Android.Gms.Fitness.Result
{
    public class DailyTotalResult : Java.Lang.Object
    {
        /// <summary>
        /// Total has no setter and is always null here; in Play services it holds the day's data
        /// set.
        /// </summary>
        public Data.DataSet Total { get; }
    }
}

namespace Android.Gms.Fitness.Data
{
    public class DataSet : Java.Lang.Object
    {
        public DataSource DataSource { get; }
        public bool IsEmpty => DataPoints.Count == 0;
        public IList<DataPoint> DataPoints { get; } = new List<DataPoint>();
    }

    public class DataSource : Java.Lang.Object
    {
        public DataType DataType { get; }
    }

    public class DataType : Java.Lang.Object
    {
        DataType(string name, params Field[] fields)
        {
            Name = name;
            Fields = fields;
        }

        public string Name { get; }
        public IList<Field> Fields { get; }

        public static DataType TypeStepCountDelta { get; } = new DataType("com.google.step_count.delta", Field.FieldSteps);
        public static DataType AggregateStepCountDelta { get; } = new DataType("com.google.step_count.delta", Field.FieldSteps);
        public static DataType TypeCaloriesExpended { get; } = new DataType("com.google.calories.expended", Field.FieldCalories);
        public static DataType TypeDistanceDelta { get; } = new DataType("com.google.distance.delta", Field.FieldDistance);
    }

    public class DataPoint : Java.Lang.Object
    {
        public DataType DataType { get; }

        /// <summary>
        /// The field is ignored and every value reads as 0, whereas in Play services a data point
        /// returns the value it recorded for that field.
        /// </summary>
        public Value GetValue(Field field) => new Value();
    }

    public class Value : Java.Lang.Object
    {
        public float AsFloat() => 0;
        public int AsInt() => 0;
    }

    public class Field : Java.Lang.Object
    {
        public static Field FieldCalories { get; } = new Field();
        public static Field FieldDistance { get; } = new Field();
        public static Field FieldSteps { get; } = new Field();
    }

    public class Bucket : Java.Lang.Object
    {
        public IList<DataSet> DataSets { get; } = new List<DataSet>();
    }
}

namespace Android.Gms.Fitness.Request
{
    using Android.Gms.Fitness.Data;
    using Java.Util.Concurrent;

    public class DataReadRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            /// <summary>
            /// Each builder step ignores its arguments and returns the same builder, and Build
            /// gives an empty request, so no aggregate, bucket or time range is carried as it would
            /// be in Play services.
            /// </summary>
            public Builder Aggregate(DataType input, DataType output) => this;
            public Builder BucketByTime(int duration, TimeUnit unit) => this;
            public Builder SetTimeRange(long start, long end, TimeUnit unit) => this;
            public DataReadRequest Build() => new DataReadRequest();
        }
    }
}

namespace Android.Gms.Ads.Identifier
{
    public class AdvertisingIdClient : Java.Lang.Object
    {
        public class Info : Java.Lang.Object
        {
            internal Info(string id) { Id = id; }

            public string Id { get; }
        }

        /// <summary>The phone's advertising id; as on Android, not to be asked for on the main thread.</summary>
        public static Info GetAdvertisingIdInfo(Context context)
        {
            if (MainThread.IsMainThread)
                throw new InvalidOperationException("Calling this from your main thread can lead to deadlock");
            return new Info(Handset.AdvertisingId);
        }
    }
}

namespace Firebase.Analytics
{
    /// <summary>Analytics of a phone without Play services: taken and sent nowhere.</summary>
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        public void SetUserId(string id) { }

        public void LogEvent(string name, Android.OS.Bundle parameters) { }
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>Granted unless the user refused the permission's group on the phone.</summary>
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            // Only permission names containing LOCATION or EXTERNAL_STORAGE can come back Denied,
            // and only when the phone refused that group; every other permission is Granted here,
            // whereas Android answers from what the app was actually granted.
            var group = permission.Contains("LOCATION") ? "Location" : permission.Contains("EXTERNAL_STORAGE") ? "Storage" : null;
            return group != null && Handset.Refused.Contains(group) ? Permission.Denied : Permission.Granted;
        }
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        /// <summary>The phone answers from its settings, as a user who already chose ("don't ask again").</summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            var results = permissions.Select(p => CheckSelfPermission(activity, p)).ToArray();
            MainThread.Post(() => activity.PermissionsResult(requestCode, permissions, results));
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity { }
}

// Namespaces the Android head imports without using a type from them; on Android they hold types.
namespace Android.Net.Wifi { internal static class Namespace { } }
namespace Android.Media { internal static class Namespace { } }
namespace Android.Gms.Auth.Api.SignIn { internal static class Namespace { } }
namespace Android.Gms.Fitness.LocalData { internal static class Namespace { } }
namespace Android.Gms.Tasks { internal static class Namespace { } }
namespace Android.Gms.Measurement { internal static class Namespace { } }
