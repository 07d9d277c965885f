/*
 * Opens a link, given as a string or a Uri, in whatever app the device hands it to; both overloads
 * follow the same steps. iOS gets a single TryOpenAsync call, while other platforms first ask
 * CanOpenAsync and, if nothing claims the link, open it in the external browser. Any exception
 * from these calls falls back to Device.OpenUri.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Threading.Tasks;
namespace LORVORIX.MobileCustomer.Helpers
{
    public class LauncherExtension
    {
        public static async Task Launcher(string param)
        {
            try
            {
                // TryOpenAsync returns false, rather than opening anything, when no app handles
                // the link, and that result is ignored here.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Xamarin.Essentials.Launcher.TryOpenAsync(param);
                }
                else
                {
                    if (await Xamarin.Essentials.Launcher.CanOpenAsync(param))
                    {
                        await Xamarin.Essentials.Launcher.OpenAsync(param);
                    }
                    else
                    {
                        // External mode passes the link to the system browser rather than an
                        // in-app browser view.
                        await Browser.OpenAsync(param, BrowserLaunchMode.External);
                    }
                }
            }
            catch (Exception ex)
            {
                Device.OpenUri(new Uri(param));
            }
        }

        /// <summary>
        /// Same steps as the string overload, for callers that already hold a Uri.
        /// </summary>
        public static async Task Launcher(Uri param)
        {
            try
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Xamarin.Essentials.Launcher.TryOpenAsync(param);
                }
                else
                {
                    if (await Xamarin.Essentials.Launcher.CanOpenAsync(param))
                    {
                        await Xamarin.Essentials.Launcher.OpenAsync(param);
                    }
                    else
                    {
                        await Browser.OpenAsync(param, BrowserLaunchMode.External);
                    }
                }
            }
            catch (Exception ex)
            {
                Device.OpenUri(param);
            }
        }
    }
}
