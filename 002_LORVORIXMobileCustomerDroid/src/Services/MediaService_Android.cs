/*
 * Reads and re-encodes images for the shared code. Both resize methods decode the bytes into an
 * Android Bitmap, scale it and hand it to Compress, which writes JPEG bytes. Every method does its
 * work before returning, so the Task it gives back is already complete.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using LORVORIX.MobileCustomer.Droid.Services;
using LORVORIX.MobileCustomer.Interface;
using Xamarin.Forms;

[assembly: Dependency(typeof(MediaService_Android))]
namespace LORVORIX.MobileCustomer.Droid.Services
{
    /// <summary>
    /// Android implementation of IMediaService. Resized images come back as JPEG; CustomResizeImage
    /// keeps the proportions and brings the longer side down to 1024 pixels.
    /// </summary>
    public class MediaService_Android : IMediaService
    {
        const float CustomMaxSide = 1024;

        public string ViewMediaInPdf(byte[] fileStream, string fileName)
        {
            throw new NotImplementedException();
        }

        public Task<byte[]> GetMediaInBytes(string filePath)
        {
            // The file is read before the Task is made, so a missing file throws from this call
            // itself instead of faulting the Task.
            return Task.FromResult(File.ReadAllBytes(filePath));
        }

        public Task<byte[]> ResizeImage(byte[] imageStream, float width, float height)
        {
            var originalImage = BitmapFactory.DecodeByteArray(imageStream, 0, imageStream.Length);
            // Stretches to exactly width by height, with fractions truncated, so the aspect ratio
            // changes unless the caller keeps it.
            return Task.FromResult(Compress(Bitmap.CreateScaledBitmap(originalImage, (int)width, (int)height, true)));
        }

        public Task<byte[]> CustomResizeImage(byte[] imageStream)
        {
            var originalImage = BitmapFactory.DecodeByteArray(imageStream, 0, imageStream.Length);
            // Capped at 1 so small images are never enlarged. For example, 4096x2048 gives
            // 1024/4096 = 0.25 and comes out 1024x512, while 800x600 gives 1 and keeps its size
            // but is still re-encoded.
            var scale = Math.Min(1, CustomMaxSide / Math.Max(originalImage.Width, originalImage.Height));
            return Task.FromResult(Compress(Bitmap.CreateScaledBitmap(originalImage, (int)(originalImage.Width * scale), (int)(originalImage.Height * scale), true)));
        }

        static byte[] Compress(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                // Quality 100 keeps the most detail, so the output can be larger than the input.
                // JPEG has no alpha channel, so transparency is lost.
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                return stream.ToArray();
            }
        }
    }
}
