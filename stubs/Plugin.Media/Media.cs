// Stand-in: Xam.Plugin.Media. The phone has a camera and a gallery; taking or picking a photo asks the user
// on the phone for the path of the photo's file (CANCEL, or nothing, cancels: the result is null).
using System.Threading.Tasks;
using Phone;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    /// <summary>
    /// Both calls ask the phone for a path through one shared helper and wrap the answer as a
    /// MediaFile.
    /// </summary>
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }

    sealed class MediaImplementation : IMedia
    {
        public bool IsCameraAvailable => true;
        public bool IsPickPhotoSupported => true;

        /// <summary>
        /// The options are ignored here; the plugin would resize, compress or rotate the photo as
        /// they ask.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) =>
            Ask("camera", "Camera", "Take a photo: the path of its file");

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) =>
            Ask("photo", "Photos", "Pick a photo: the path of its file");

        static async Task<MediaFile> Ask(string kind, string title, string message)
        {
            var path = (await Handset.Ask(kind, title, message, "CANCEL").ConfigureAwait(false))?.Trim();
            return string.IsNullOrEmpty(path) || path == "CANCEL" ? null : new MediaFile(path);
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }

    public class MediaFile
    {
        internal MediaFile(string path) { Path = path; }

        public string Path { get; }
    }

    public enum PhotoSize { Full }

    public class PickMediaOptions
    {
        public int CompressionQuality { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public int CustomPhotoSize { get; set; }
        public bool RotateImage { get; set; }
        public bool SaveMetaData { get; set; }
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
    }
}
