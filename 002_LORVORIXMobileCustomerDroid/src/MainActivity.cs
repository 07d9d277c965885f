/*
 * Hosts the Xamarin.Forms app on Android as a single-instance activity that receives custom-scheme
 * deep links and push notification intents. OnCreate runs in a fixed order. It registers deep
 * links and orientation messages, checks the saved steps date, initializes the framework and
 * plugins, and requests location permissions. It then calls LoadApplication and sets up Custom
 * Tabs and analytics. readSteps asks Google Fit for daily totals with this activity as callback,
 * and OnResult stores each total in Settings and broadcasts it through MessagingCenter. Static
 * fields expose the activity, its context, the saved bundle and localized labels to other code.
 */
using System;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Plugin.FirebasePushNotification;
using Android.App;
using Xamarin.Forms.Platform.Android;
using Plugin.Permissions;
using Plugin.CurrentActivity;
using LORVORIX.MobileCustomer.Interfaces;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Auth.Presenters;
using Xamarin.Auth;
using Application = Android.App.Application;
using System.Linq;
using System.Text;
using Android.Net;
using Xamarin.Forms.Maps;
using Java.Util.Concurrent;
using Android.Gms.Fitness.Result;
using Android.Gms.Common;
using Xamarin.Essentials;
using System.Globalization;
using FFImageLoading.Forms.Platform;
using Refractored.XamForms.PullToRefresh.Droid;
using ImageCircle.Forms.Plugin.Droid;
using Rg.Plugins.Popup;
using Acr.UserDialogs;
using Xamarin.Forms;
using System.Collections.Generic;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using Android.Net.Wifi;
using Android.Gms.Location;
using Android.Locations;
using Android.Gms.Common.Apis;
using Android.Gms.Auth.Api.SignIn;
using static Android.Gms.Common.Apis.GoogleApiClient;
using Android.Gms.Fitness;
using Android.Gms.Fitness.Data;
using Android.Gms.Fitness.Request;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.CareCard;
using System.Reflection;
using Java.Util;
using Android.Gms.Fitness.LocalData;
using Android.Media;
using Android.Graphics;
using Android.Gms.Tasks;
using LORVORIX.MobileCustomer.Models;
using Android.Gms.Measurement;
using LORVORIX.MobileCustomer.Droid.Services;
using Firebase.Analytics;
using Plugin.Settings;
using Java.IO;

namespace LORVORIX.MobileCustomer.Droid
{
    /// <summary>
    /// Screen size and orientation changes are handled without recreating the activity, so the
    /// landscape switch requested by CareCardViewPage keeps the Forms app alive. The intent filter
    /// accepts the custom scheme with any listed host and path. Because of SingleInstance, a link
    /// that arrives while the app runs is delivered to OnNewIntent.
    /// </summary>
    [Activity(Label = "Teltavio Anywhere", Icon = "@drawable/icon", Theme = "@style/MainTheme", LaunchMode = LaunchMode.SingleInstance,
         MainLauncher = false, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, HardwareAccelerated = true, Exported = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
        Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
        DataSchemes = new[] { "cignaanywhere" }, DataHosts = new[] { "authorize", "landing", "articles", "promotions", "hospitals", "homepage", "activities", "giftbox", "healthmarket", "insurances", "carecard", "claims", "healthwearables", "payment", "services", "receipts", "contactus", "notifications", "profile", "settings", "documents", "faqs", "disclosure", "complaint", "emailus", "terms", "upgrade2customer", "telemed", "vas", "mores", "chat", "companylocation", "point", "wellness", "videos", "podcasts", "whatisnew" },
        DataPathPatterns = new[] { ".*", @"/.*" },
        DataPaths = new[] { ".*", @"/.*", "/", "fitbit", "garmin", "games", "questionnaires", "policy", "benefit", "eservice", "claimenquiry", "claimsubmission", "benefitremaining" },
        AutoVerify = true)]

    public class MainActivity : FormsAppCompatActivity, IDeepLink,IResultCallback
    
    {

        //Request Location Varables
        private const int RequestLocationId = 0;
        public static MainActivity ObjMainActivity;

        protected GoogleApiClient mGoogleApiClient;
        protected Android.Gms.Location.LocationRequest mLocationRequest;
        protected const string TAG = "location-settings";




        // Requested together at startup; OnCreate checks only the first two entries before asking
        // for the whole array of nine.
        readonly string[] PermissionsLocation =
        {
            Manifest.Permission.AccessLocationExtraCommands,
            Manifest.Permission.AccessCoarseLocation,
            Manifest.Permission.AccessFineLocation,
            Manifest.Permission.AccessMockLocation,
            Manifest.Permission.AccessNetworkState,
            Manifest.Permission.AccessWifiState,
            Manifest.Permission.ReadExternalStorage,
            Manifest.Permission.Internet,
            Manifest.Permission.WriteExternalStorage
        };

       
         protected Android.Locations.Location mCurrentLocation;
         protected string mLastUpdateTime;



        Android.OS.Bundle savedInstanceStateRefresh;

        // Bundle keys for saving location-update state across activity recreation.
        protected const string KEY_REQUESTING_LOCATION_UPDATES = "requesting-location-updates";
        protected const string KEY_LOCATION = "location";
        protected bool mRequestingLocationUpdates;
        protected const string KEY_LAST_UPDATED_TIME_STRING = "last-updated-time-string";
        protected LocationSettingsRequest mLocationSettingsRequest;

        protected const int REQUEST_CHECK_SETTINGS = 1;

        // Preferred location update interval of 10000 ms (10 s); the fastest interval below
        // derives from it as 10000 / 2 = 5000 ms.
        public const long UPDATE_INTERVAL_IN_MILLISECONDS = 10000;
        public const long FASTEST_UPDATE_INTERVAL_IN_MILLISECONDS = UPDATE_INTERVAL_IN_MILLISECONDS / 2;

        public static Android.Content.Context Context;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // Registers this activity type as the IDeepLink implementation in the MVVM Light
            // container, before LoadApplication builds the Forms app that may resolve it.
            SimpleIoc.Default.Register<IDeepLink, MainActivity>();
            // CareCardViewPage sends this message and preventLandScape to switch to landscape and
            // back to portrait, overriding the Portrait value of the Activity attribute at run
            // time.
            MessagingCenter.Subscribe<CareCardViewPage>(this, "allowLandScapePortrait", (sender) =>
            {
                this.RequestedOrientation = ScreenOrientation.Landscape;
            });

            MessagingCenter.Subscribe<CareCardViewPage>(this, "preventLandScape", (sender) =>
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            });
            // Track must run before IsFirstLaunchEver is read, since it records this launch and
            // works out the first-launch state.
            Xamarin.Essentials.VersionTracking.Track();

            // Older preference values are migrated once, on the very first launch after install.
            if(Xamarin.Essentials.VersionTracking.IsFirstLaunchEver == true)
            {
                //Migration Preferance
                LORVORIX.MobileCustomer.Helpers.Settings.MigratePreferences();

            }


            // Today's date becomes an en-US string so it compares with the saved steps date
            // whatever the device culture. A saved value that parses with en-US rules is written
            // back in that same form, so both strings share one format.
            var ThaiCulture = System.Globalization.CultureInfo.CreateSpecificCulture("th-TH");
            var UsCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            string todaysDateStringFullDateSaved = Settings.GeneralStepsCountDate;
            DateTime DateTimeValue;
            var todaysDateString = "";
            DateTime todaysDate;
            // Under th-TH the default calendar is Thai Buddhist, 543 years ahead of Gregorian;
            // round-tripping through ThaiCulture and printing with UsCulture gives the Gregorian
            // en-US text, so both branches store the same string for the same day.
            if (System.Globalization.CultureInfo.CurrentCulture.Name == "th-TH")
            {
                System.Globalization.Calendar myNewCal = new System.Globalization.ThaiBuddhistCalendar();
                DateTime myDateTime = DateTime.Now;
                myDateTime = myDateTime.Date;
                myDateTime = System.Convert.ToDateTime(myDateTime.ToString(), ThaiCulture);
                todaysDateString = myDateTime.ToString(UsCulture);
                // A saved value that fails to parse is left as it is, so it will not match today's
                // string in the check below.
                if (!string.IsNullOrWhiteSpace(todaysDateStringFullDateSaved))
                {
                    if (DateTime.TryParse(todaysDateStringFullDateSaved, UsCulture, (new System.Globalization.DateTimeStyles()), out DateTimeValue))
                    {
                        todaysDate = System.Convert.ToDateTime(todaysDateStringFullDateSaved, UsCulture);
                        Settings.GeneralStepsCountDate = todaysDate.ToString(UsCulture);
                    }
                }
                else
                {
                    Settings.GeneralStepsCountDate = todaysDateString;
                }
            }
            else
            {
                System.Globalization.Calendar myNewCal = new System.Globalization.GregorianCalendar();
                DateTime myDateTime = DateTime.Now;
                myDateTime = myDateTime.Date;
                todaysDateString = myDateTime.ToString(UsCulture);
                // Here todaysDateString uses en-US rules, and a parsed saved date is rewritten
                // with en-US rules too.
                if (!string.IsNullOrWhiteSpace(todaysDateStringFullDateSaved))
                {
                    if (DateTime.TryParse(todaysDateStringFullDateSaved, UsCulture, (new System.Globalization.DateTimeStyles()), out DateTimeValue))
                    {
                        todaysDate = System.Convert.ToDateTime(todaysDateStringFullDateSaved, UsCulture);
                        Settings.GeneralStepsCountDate = todaysDate.ToString(UsCulture);
                    }
                }
                else
                {
                    Settings.GeneralStepsCountDate = todaysDateString;
                }
            }
               
            // A saved date that differs from today's string, such as yesterday's midnight value,
            // sets IsStepRest to true. An empty saved date clears the flag and stores today. A
            // matching date leaves IsStepRest as it was.
            if(Settings.GeneralStepsCountDate != string.Empty)
            {
                if (Settings.GeneralStepsCountDate != todaysDateString )
                {
                    LORVORIX.MobileCustomer.Helpers.Constants.IsStepRest = true;
                    
                }

            }
            else
            {
                LORVORIX.MobileCustomer.Helpers.Constants.IsStepRest = false;
                Settings.GeneralStepsCountDate = todaysDateString;
            }

            try
            {
                // FormsAppCompatActivity reads these layout resources during base.OnCreate, so
                // they must be set before it.
                TabLayoutResource = Resource.Layout.Tabbar;
                ToolbarResource = Resource.Layout.Toolbar;

                try
                {
                    base.OnCreate(savedInstanceState);
                    // Assigned only when base.OnCreate returns without throwing.
                    _mainActivity = this;
                }
                catch (Exception)
                {
                }

                // Enables SimpleAuth's native Custom Tabs authenticator for this application.
                SimpleAuth.NativeCustomTabsAuthenticator.Activate(Application);
                ImageCircleRenderer.Init();
                PullToRefreshLayoutRenderer.Init();
                CachedImageRenderer.Init(true);
                FixDeviceIdiom();

                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
                // Runs again after Forms.Init because Forms.Init assigns Device.Idiom itself and
                // would overwrite the mapped value.
                FixDeviceIdiom();

                Xamarin.FormsMaps.Init(this, savedInstanceState);

                CrossCurrentActivity.Current.Init(this, bundle);
                Rg.Plugins.Popup.Popup.Init(this, savedInstanceState);
                UserDialogs.Init(this);

                // Set explicitly as well, so the fingerprint resolver below returns this activity.
                Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = this;

                // init fingerprint
                Plugin.Fingerprint.CrossFingerprint.SetCurrentActivityResolver(() => CrossCurrentActivity.Current.Activity);

                // On API levels above 18, if either of the first two PermissionsLocation entries
                // is missing, all nine are requested with code RequestLocationId (0); the answer
                // arrives in OnRequestPermissionsResult.
                if ((int)Android.OS.Build.VERSION.SdkInt > 18)
                {
                    if (ContextCompat.CheckSelfPermission(this, PermissionsLocation[0]) != Android.Content.PM.Permission.Granted ||
                        ContextCompat.CheckSelfPermission(this, PermissionsLocation[1]) != Android.Content.PM.Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(this, PermissionsLocation, RequestLocationId);
                    }
                }

                var totalSteps = Helpers.Settings.TotalSteps.ToString();
                // Copies the persisted step total into the general steps-count setting as text
                // before the Forms app loads.
                Settings.GeneralTotalStepsCount = Helpers.Settings.TotalSteps.ToString();


                Xamarin.Forms.Platform.Android.AppLinks.AndroidAppLinks.Init(this);

                // Creates and shows the shared Forms App; everything initialized above must
                // already be in place.
                LoadApplication(new App());
                 
                // Keeps the incoming state bundle and application context in static fields for use
                // outside this activity.
                bundle = savedInstanceState;
                ObjAppContext = this.ApplicationContext;
                
              // Hands the launch intent to the push plugin so a notification that started the app
              // is delivered; later intents go through OnNewIntent.
              FirebasePushNotificationManager.ProcessIntent(this, Intent, true);

                

                Xamarin.Auth.Presenters.XamarinAndroid.AuthenticationConfiguration.Init(this, savedInstanceState);

                

                // Custom Tabs open with no action button, title, close icon, share item or URL-bar
                // hiding. They use a toolbar color from RGB 52, 152, 219 and open as a new,
                // history-less task. Warm-up and prefetch are turned on.
                CustomTabsConfiguration.ActionLabel = null;
                CustomTabsConfiguration.MenuItemTitle = null;
                CustomTabsConfiguration.AreAnimationsUsed = true;
                CustomTabsConfiguration.IsShowTitleUsed = false;
                CustomTabsConfiguration.IsUrlBarHidingUsed = false;
                CustomTabsConfiguration.IsCloseButtonIconUsed = false;
                CustomTabsConfiguration.IsActionButtonUsed = false;
                CustomTabsConfiguration.IsActionBarToolbarIconUsed = false;
                CustomTabsConfiguration.IsDefaultShareMenuItemUsed = false;
                CustomTabsConfiguration.CustomTabsClosingMessage = null;
                var ObjColor = new Android.Graphics.Color(52, 152, 219);
                CustomTabsConfiguration.ToolbarColor = ObjColor;
                CustomTabsConfiguration.ActivityFlags = (ActivityFlags.NoHistory | ActivityFlags.SingleTop | ActivityFlags.NewTask);
                CustomTabsConfiguration.IsWarmUpUsed = true;
                CustomTabsConfiguration.IsPrefetchUsed = true;

                // The callback returns true, so the timer repeats every 6000 ms and keeps
                // reapplying the 1.0 font scale for as long as the app runs.
                Xamarin.Forms.Device.StartTimer(TimeSpan.FromMilliseconds(6000), () =>
                {
                    initFontScale();
                    return true;
                });

                LORVORIX.MobileCustomer.Helpers.Settings.GeneralIsAppInstalled = "true";

                // Localized labels are cached in static fields. distanceString picks kilometers or
                // miles from UseKilometeres at this moment, so a later change shows up only after
                // OnCreate runs again.
                calorieString = Forms.Context.Resources.GetString(Resource.String.calories);
                distanceString = Forms.Context.Resources.GetString(Helpers.Settings.UseKilometeres ? Resource.String.kilometers : Resource.String.miles);
                percentString = Forms.Context.Resources.GetString(Resource.String.percentt);
                completedString = Forms.Context.Resources.GetString(Resource.String.completed);

                // The Google Fit flag is reset to "false" here, again in OnStart, and in OnStop
                // when it is set.
                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit == "true")
                {
                    LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit = "false";
                }
                //Analytics


                // for Analytics User ID (Login)
                var UserId = CrossSettings.Current.GetValueOrDefault("AccessUserId", "Anonymous", "SolrarioPreferences");
                // The user ID comes from AccessUserId in the SolrarioPreferences store, or
                // "Anonymous" when nothing is saved.
                FirebaseAnalytics.GetInstance(this).SetUserId(UserId);
            }
            catch(Exception ex){
                // Any exception thrown above is shown as an alert, and the steps after the failing
                // one are skipped.
                UserDialogs.Instance.Alert("Crash mainactivity :" + ex.Message, null, null);
            }

        }


        // Forces a font scale of 1.0 so text ignores the system font-size setting. ScaledDensity
        // becomes 1.0 × Density, for example 2.75 on a 2.75-density screen, so sp sizes render
        // like dp. Updating the base context's resources applies this to the activity.
        private void initFontScale()
        {

            Android.Content.Res.Configuration configuration = this.Resources.Configuration;
            configuration.FontScale = 1.0F;

            Android.Util.DisplayMetrics metrics = new Android.Util.DisplayMetrics();
            this.WindowManager.DefaultDisplay.GetMetrics(metrics);
            metrics.ScaledDensity = configuration.FontScale * metrics.Density;
            this.BaseContext.Resources.UpdateConfiguration(configuration, metrics);
        }




        // Forwards permission results to Plugin.Permissions and Xamarin.Essentials so that
        // requests made through either library can complete.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

        }

        // Clears the Google Fit flag whenever the activity becomes visible; a failure shows an
        // alert instead of ending the app.
        protected override void OnStart()
        {
            base.OnStart();
            try
            {

                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit == "true")
                {
                    LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit = "false";
                }

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Alert("Crash On Start Activity :" + ex.Message, null, null);
            }
        }

        // When the Google Fit flag is set, it is cleared before the base stop runs.
        protected override void OnStop()
        {
            if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit == "true")
            {
                if (googleApiClient != null && !googleApiClient.IsConnecting
                && !googleApiClient.IsConnected && googleApiClient.IsConnected)
                    googleApiClient.Disconnect();
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit = "false";
            }

            base.OnStop();
        }

        // Logs entry when Info logging is enabled for Tag. A REQUEST_OAUTH (1) result ends the
        // auth-in-progress state. On Ok it connects the fitness client if one exists and is
        // neither connecting nor connected. Every result still reaches the base class.
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            if (Android.Util.Log.IsLoggable(Tag, Android.Util.LogPriority.Info))
            {
                Android.Util.Log.Info(Tag, "In onActivityResult");
            }
            if (requestCode == REQUEST_OAUTH)
            {
                authInProgress = false;
                if (resultCode == Android.App.Result.Ok && googleApiClient != null && !googleApiClient.IsConnecting && !googleApiClient.IsConnected)
                {
                    googleApiClient.Connect();
                }
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        // Stores authInProgress under "authInProgress" so the value can survive activity
        // recreation.
        protected override void OnSaveInstanceState(Bundle bundle)
        {
            bundle.PutBoolean("authInProgress", authInProgress);
            base.OnSaveInstanceState(bundle);
        }

        private void BuildApiClient()
        {
        }

        // Asks the History API for three daily totals: steps, calories and distance. Each uses
        // this activity as callback, so the results arrive separately in OnResult, which tells
        // them apart by data type name.
        private void readSteps()
        {
            var hoursToday = DateTime.Now.TimeOfDay.TotalHours;
            var request = new DataReadRequest.Builder()
                .Aggregate(DataType.TypeStepCountDelta, DataType.AggregateStepCountDelta)
                .BucketByTime(Convert.ToInt32(hoursToday), TimeUnit.Hours)
                .SetTimeRange(Helpers.TimeUtility.TwoDaysAgoMillis(), Helpers.TimeUtility.CurrentMillis(), TimeUnit.Milliseconds)
                .Build();
            FitnessClass.HistoryApi.ReadDailyTotal(googleApiClient, DataType.TypeStepCountDelta).SetResultCallback(this);
            FitnessClass.HistoryApi.ReadDailyTotal(googleApiClient, DataType.TypeCaloriesExpended).SetResultCallback(this);
            FitnessClass.HistoryApi.ReadDailyTotal(googleApiClient, DataType.TypeDistanceDelta).SetResultCallback(this);
        }

        private GoogleApiClient mClient;
        private const string Tag = "MainActivity";
        private const int REQUEST_OAUTH = 1;
        private const int OAUTH_REQUEST_CODE = 1;
        private const string DATE_FORMAT = "yyyy.MM.dd HH:mm:ss";

        // Static copy of the state bundle from the most recent OnCreate.
        public static Bundle bundle;
        public static Android.Content.Context ObjAppContext;

        public static MainActivity _mainActivity;


        // True while a Google sign-in flow is pending; cleared in OnActivityResult and saved in
        // OnSaveInstanceState.
        private bool authInProgress = false;
        private const string AUTH_PENDING = "auth_state_pending";

        private GoogleApiClient googleApiClient;

        // Localized labels loaded in OnCreate from Android string resources.
        public static string calorieString;
        public static string distanceString;
        public static string percentString;
        public static string completedString;

        public event DeepLinkEventHandler OnLinkUri;


        // Each daily-total callback is routed by data type name: calories, distance, or anything
        // else treated as steps. A non-empty total takes its first data point, rounds it up with
        // Math.Ceiling and stores it as text; an empty total stores "0". The value is broadcast
        // with a new MainPage as sender, so subscribers must register with MainPage as the sender
        // type.
        public void OnResult(Java.Lang.Object obj)
        {
            DataSet TotalResult = ((DailyTotalResult)obj).Total;

            //For Calories
            if (TotalResult.DataSource.DataType.Name == "com.google.calories.expended")
            {
                if (((DailyTotalResult)obj).Total != null && !((DailyTotalResult)obj).Total.IsEmpty)
                {
                    // Calories are rounded up to a whole number, for example 123.2 becomes "124".
                    var total = TotalResult.DataPoints[0].GetValue(Field.FieldCalories).AsFloat();
                    Decimal saleAmountDecimal = Convert.ToDecimal(total);
                    var saleAmountInTwoDecimalPlaces = Math.Ceiling(saleAmountDecimal);
                    Settings.GeneralTotalCalories = saleAmountInTwoDecimalPlaces.ToString();
                }
                else
                {
                    Settings.GeneralTotalCalories = "0";
                }
                MessagingCenter.Send<MainPage, string>(new MainPage(), "CaloriesCounter", Settings.GeneralTotalCalories);
            }
            else if (TotalResult.DataSource.DataType.Name == "com.google.distance.delta")
            {
                if (((DailyTotalResult)obj).Total != null && !((DailyTotalResult)obj).Total.IsEmpty)
                {
                    // Distance is read in metres and rounded up, for example 1234.1 becomes
                    // "1235".
                    var total = TotalResult.DataPoints[0].GetValue(Field.FieldDistance).AsFloat();
                    Decimal saleAmountDecimal = Convert.ToDecimal(total);
                    var saleAmountInTwoDecimalPlaces = Math.Ceiling(saleAmountDecimal);
                    Settings.GeneralTotalDistanceCovered = saleAmountInTwoDecimalPlaces.ToString();
                }
                else
                {
                    Settings.GeneralTotalDistanceCovered = "0";
                }
                MessagingCenter.Send<MainPage, string>(new MainPage(), "DistanceCounter", Settings.GeneralTotalDistanceCovered);
            }
            else
            {
                if (((DailyTotalResult)obj).Total != null && !((DailyTotalResult)obj).Total.IsEmpty)
                {
                    // Steps are read as an integer, so Ceiling leaves them unchanged: 8500 stays
                    // "8500".
                    var total = TotalResult.DataPoints[0].GetValue(Field.FieldSteps).AsInt();
                    Decimal saleAmountDecimal = Convert.ToDecimal(total);
                    var saleAmountInTwoDecimalPlaces = Math.Ceiling(saleAmountDecimal);
                    Settings.GeneralTotalStepsCount = saleAmountInTwoDecimalPlaces.ToString();
                }
                else
                {
                    Settings.GeneralTotalStepsCount = "0";
                }
                MessagingCenter.Send<MainPage, string>(new MainPage(), "StepCounter", Settings.GeneralTotalStepsCount);
            }

        }

        private int ExtractStepValue(Bucket bucket)
        {
            int stepCount = 0;
            foreach (var dataSet in bucket.DataSets)
            {
                foreach (var dataPoint in dataSet.DataPoints)
                {
                    foreach (var field in dataPoint.DataType.Fields)
                    {
                        stepCount += dataPoint.GetValue(field).AsInt();
                    }
                }
            }
            return stepCount;
        }


        // The popup plugin sees the back press first, and the default back handling runs only
        // through its callback when no popup page takes it. If that throws, the activity is
        // finished instead.
        public override void OnBackPressed()
        {

            try
            {
                Rg.Plugins.Popup.Popup.SendBackPressed(() => base.OnBackPressed());
            }
            catch
            {
                this.Finish();
            }
        }


        // Because the activity is SingleInstance, intents that arrive while it runs, such as a
        // tapped notification, come here and are passed to the push plugin.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            FirebasePushNotificationManager.ProcessIntent(this, intent, true);

        }

        // Overwrites the static Xamarin.Forms Device.Idiom through reflection, using a value
        // mapped from DeviceInfo.Idiom. Desktop and TV count as Phone, and Unknown as Unsupported.
        // An idiom missing from the map throws KeyNotFoundException and is swallowed; a property
        // that isn't found skips the set. Both cases leave Device.Idiom unchanged.
        private void FixDeviceIdiom()
        {
            try
            {
                // Fix the result that Xamarin.Forms as a whole will assign when queried,
                // since we KNOW that Xamarin.Essentials will be MUCH more accurate
                Dictionary<DeviceIdiom, Xamarin.Forms.TargetIdiom> idiom = new Dictionary<DeviceIdiom, Xamarin.Forms.TargetIdiom>
                {
                    [DeviceIdiom.Desktop] = Xamarin.Forms.TargetIdiom.Phone,
                    [DeviceIdiom.Phone] = Xamarin.Forms.TargetIdiom.Phone,
                    [DeviceIdiom.Tablet] = Xamarin.Forms.TargetIdiom.Tablet,
                    [DeviceIdiom.Unknown] = Xamarin.Forms.TargetIdiom.Unsupported,
                    [DeviceIdiom.Watch] = Xamarin.Forms.TargetIdiom.Watch,
                    [DeviceIdiom.TV] = Xamarin.Forms.TargetIdiom.Phone
                };
                var xfIdiomProperty = typeof(Xamarin.Forms.Device).GetProperty("Idiom", BindingFlags.Static | BindingFlags.Public);
                xfIdiomProperty?.SetValue(null, idiom[DeviceInfo.Idiom]);
            }
            catch { }
        }
    }
}
