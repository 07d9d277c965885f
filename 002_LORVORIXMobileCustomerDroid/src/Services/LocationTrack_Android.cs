/*
 * Reports the device's location status as one of three strings, and opens Android's settings
 * screens so the user can change it. The status check tests the GPS provider first and the
 * fine-location permission second. Both settings methods go through OpenSettings, which starts the
 * screen from the application context rather than from an Activity.
 */
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using AndroidX.Core.Content;
using LORVORIX.MobileCustomer.Droid.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(LocationTrack_Android))]
namespace LORVORIX.MobileCustomer.Droid.Services
{
    /// <summary>
    /// Android implementation of ILocationTrack. Location_Track is only asked for on iOS; here the status
    /// comes from the location setting first, then the app's location permission.
    /// </summary>
    public class LocationTrack_Android : Interfaces.ILocationTrack
    {
        public void Location_Track()
        {
        }

        public string LocationServicesEnabled()
        {
            var context = Android.App.Application.Context;
            var locationManager = (LocationManager)context.GetSystemService(Context.LocationService);
            // Only the GPS provider is tested. With GPS off the answer is ServiceDisabled whatever
            // the permission, even if network location is on.
            if (!locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                return "ServiceDisabled";
            }
            // Only fine location counts here: an app that holds only coarse location gets
            // AppDenied.
            return ContextCompat.CheckSelfPermission(context, Manifest.Permission.AccessFineLocation) == Permission.Granted ? "AppAuthorized" : "AppDenied";
        }

        public void GoToAppSetting()
        {
            var context = Android.App.Application.Context;
            // The package: URI selects this app's own details page, where its permissions can be
            // switched.
            OpenSettings(new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + context.PackageName)));
        }

        public void GoToLocationServiceSetting()
        {
            OpenSettings(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
        }

        static void OpenSettings(Intent intent)
        {
            // Android needs NewTask when an activity is started from the application context
            // rather than from an Activity.
            intent.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);
        }
    }
}
