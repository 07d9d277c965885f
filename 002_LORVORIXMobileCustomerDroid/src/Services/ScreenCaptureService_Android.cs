using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using LORVORIX.MobileCustomer.Droid.Services;
using LORVORIX.MobileCustomer.Interface;
using Xamarin.Forms;

[assembly: Dependency(typeof(ScreenCaptureService_Android))]
namespace LORVORIX.MobileCustomer.Droid.Services
{
    /// <summary>
    /// Android implementation of IScreenCaptureService: captures the activity's window.
    /// CaptureScreenshotAsync saves the capture under DCIM/Screenshots in the phone's storage.
    /// </summary>
    public class ScreenCaptureService_Android : IScreenCaptureService
    {
        // "Internal Storage/DCIM/Screenshots" to the user, as the care card pages tell them.
        const string ScreenshotsFolder = "/storage/emulated/0/DCIM/Screenshots";

        public Task<byte[]> CaptureAsync()
        {
            var view = ((Activity)Forms.Context).Window.DecorView.RootView;
            view.DrawingCacheEnabled = true;
            var bitmap = view.GetDrawingCache(true);
            view.DrawingCacheEnabled = false;
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                return Task.FromResult(stream.ToArray());
            }
        }

        public async void CaptureScreenshotAsync()
        {
            var folder = new Java.IO.File(ScreenshotsFolder);
            folder.Mkdirs();
            File.WriteAllBytes(System.IO.Path.Combine(folder.AbsolutePath, $"Screenshot_{DateTime.Now:yyyyMMdd-HHmmss}.png"), await CaptureAsync());
        }
    }
}
