// Stand-in: FFImageLoading.Forms (Xamarin.FFImageLoading.Forms), the cached image view the app's XAML and code
// use. Nothing is cached here: it is a plain Xamarin.Forms Image with the members the app uses.
using System.Collections.Generic;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public List<Work.ITransformation> Transformations { get; set; } = new List<Work.ITransformation>();

        /// <summary>Stops a load in progress; loads complete at once here.</summary>
        public void Cancel() { }
    }
}

namespace FFImageLoading.Forms.Platform
{
    /// <summary>The Android renderer's entry point; there is no native view to render here.</summary>
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer) { }
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation { }
}

namespace FFImageLoading
{
    // Marker: the app imports this namespace and uses nothing from it.
    internal static class NamespaceMarker { }
}
