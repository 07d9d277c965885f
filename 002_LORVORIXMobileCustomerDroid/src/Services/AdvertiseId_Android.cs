using System.Threading.Tasks;
using Android.Gms.Ads.Identifier;
using LORVORIX.MobileCustomer.Droid.Services;
using LORVORIX.MobileCustomer.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(AdvertiseId_Android))]
namespace LORVORIX.MobileCustomer.Droid.Services
{
    /// <summary>
    /// Android implementation of IAdvertiseId. The lookup may not run on the main thread, so the id
    /// comes back later as the "AdvertiseId" message, sent on the main thread.
    /// </summary>
    public class AdvertiseId_Android : IAdvertiseId
    {
        public void GetAdvertiseId()
        {
            Task.Run(() =>
            {
                var id = AdvertisingIdClient.GetAdvertisingIdInfo(Android.App.Application.Context).Id;
                Device.BeginInvokeOnMainThread(() => MessagingCenter.Send<object, string>(this, "AdvertiseId", id));
            });
        }
    }
}
