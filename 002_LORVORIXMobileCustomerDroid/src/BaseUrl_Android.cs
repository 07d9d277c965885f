/*
 * Returns the Android assets folder URL as the IBaseUrl base, found through the Xamarin.Forms
 * dependency service.
 */
using LORVORIX.MobileCustomer.Droid;
using LORVORIX.MobileCustomer.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(BaseUrl_Android))]
namespace LORVORIX.MobileCustomer.Droid
{
    public class BaseUrl_Android : IBaseUrl
    {
        public string Get()
        {
            return "file:///android_asset/";
        }
    }
}
