/*
 * Receives browser redirects with the mobilecustomer scheme and leaves their handling to
 * SimpleAuth's callback activity base class.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace LORVORIX.MobileCustomer.Droid
{
    /// <summary>
    /// NoHistory keeps this activity off the back stack.
    /// </summary>
    [Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
      Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
      DataScheme = "mobilecustomer")]
    public class MyCallbackActivity : SimpleAuth.Droid.CustomTabs.SimpleAuthCallbackActivity
    {
    }
}
