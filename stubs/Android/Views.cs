// Stand-in: Android's views, widgets, web view, graphics and bitmaps (Mono.Android). There is no native
// screen here: the app's renderers compile and register against these but are never drawn. Bitmaps are
// real images (Skia, as on Android); a capture of the screen holds the text the phone shows.
using System;
using System.IO;
using System.Text;
using Phone;
using SkiaSharp;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View() { }

        public View(Android.Content.Context context) { Context = context; }

        public Android.Content.Context Context { get; }
        public virtual Android.Content.Res.Resources Resources => (Context ?? Android.App.Application.Context).Resources;
        public virtual Android.Graphics.Drawables.Drawable Background { get; set; }
        public virtual bool NestedScrollingEnabled { get; set; }
        public virtual View RootView => this;
        public virtual bool DrawingCacheEnabled { get; set; }
        /// <summary>
        /// Width and Height have no setter and are always 0 here, because nothing is laid out; on
        /// Android they give the view's size after layout.
        /// </summary>
        public int Width { get; }
        public int Height { get; }

        [Obsolete]
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) => Background = d;

        /// <summary>
        /// Layer type and invalidation do nothing here; on Android they change how and when the
        /// view is redrawn.
        /// </summary>
        public virtual void SetLayerType(LayerType type, Android.Graphics.Paint paint) { }

        public virtual void Invalidate() { }

        /// <summary>What the view shows: the screen the phone shows, as its text.</summary>
        public virtual Android.Graphics.Bitmap GetDrawingCache(bool autoScale) => new Android.Graphics.Bitmap(Handset.Screen?.Invoke() ?? "");
    }

    public abstract class ViewGroup : View
    {
        protected ViewGroup() { }

        protected ViewGroup(Android.Content.Context context) : base(context) { }

        /// <summary>
        /// Draws nothing and returns false, whereas Android's ViewGroup draws the child onto the
        /// canvas.
        /// </summary>
        protected virtual bool DrawChild(Android.Graphics.Canvas canvas, View child, long drawingTime) => false;
    }

    public class Window : Java.Lang.Object
    {
        public virtual View DecorView { get; } = new View();
    }

    public enum LayerType { Software = 1, Hardware = 2 }

    [Flags]
    public enum GravityFlags { Start = 0x800003 }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(context) { }

        public virtual Android.Graphics.PaintFlags PaintFlags { get; set; }
        public string Hint { get; set; }
        public virtual float TextSize { get; set; }
        public virtual Android.Views.GravityFlags Gravity { get; set; }

        public virtual void SetRawInputType(Android.Text.InputTypes type) { }
    }

    public class EditText : TextView
    {
        public EditText(Android.Content.Context context) : base(context) { }
    }

    public class ImageView : Android.Views.View
    {
        public ImageView(Android.Content.Context context) : base(context) { }
    }

    public class ListView : Android.Views.ViewGroup
    {
        public ListView(Android.Content.Context context) : base(context) { }

        public virtual int DividerHeight { get; set; }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { TextFlagNoSuggestions = 0x80000 }
}

namespace Android.Webkit
{
    public class WebView : Android.Views.ViewGroup
    {
        sealed class Options : WebSettings
        {
            public override bool BuiltInZoomControls { get; set; }
            public override bool DisplayZoomControls { get; set; }
            public override bool LoadWithOverviewMode { get; set; }
            public override bool UseWideViewPort { get; set; }
            public override CacheModes CacheMode { get; set; }
            public override bool AllowUniversalAccessFromFileURLs { get; set; }
            [Obsolete]
            public override void SetRenderPriority(RenderPriority priority) { }
        }

        public WebView(Android.Content.Context context) : base(context) { }

        public virtual WebSettings Settings { get; } = new Options();

        /// <summary>
        /// No page is loaded here, and the settings above are only stored; on Android LoadUrl
        /// starts loading the address in the web view.
        /// </summary>
        public virtual void LoadUrl(string url) { }
    }

    public abstract class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority { Normal, High, Low }

        public abstract bool BuiltInZoomControls { get; set; }
        public abstract bool DisplayZoomControls { get; set; }
        public abstract bool LoadWithOverviewMode { get; set; }
        public abstract bool UseWideViewPort { get; set; }
        public abstract CacheModes CacheMode { get; set; }
        public abstract bool AllowUniversalAccessFromFileURLs { get; set; }

        [Obsolete]
        public abstract void SetRenderPriority(RenderPriority priority);
    }

    public enum CacheModes { NoCache = 2 }
}

namespace Android.Graphics
{
    [Flags]
    public enum PaintFlags { UnderlineText = 8 }

    public class Path : Java.Lang.Object
    {
        public sealed class Direction : Java.Lang.Object
        {
            public static Direction Ccw { get; } = new Direction();
        }

        public virtual void AddCircle(float x, float y, float radius, Direction dir) { }
    }

    public class Paint : Java.Lang.Object
    {
        public sealed class Style : Java.Lang.Object
        {
            public static Style Fill { get; } = new Style();
            public static Style Stroke { get; } = new Style();
        }

        public bool AntiAlias { get; set; }
        public float StrokeWidth { get; set; }
        public Color Color { get; set; }

        public void SetStyle(Style style) { }
    }

    public class Canvas : Java.Lang.Object
    {
        /// <summary>
        /// Save always returns 1 and ClipPath always returns true, and nothing is clipped or drawn;
        /// on Android Save returns the growing save count and ClipPath reports whether the
        /// resulting clip is non-empty.
        /// </summary>
        public virtual int Save() => 1;
        public virtual bool ClipPath(Path path) => true;
        public virtual void DrawPath(Path path, Paint paint) { }
        public virtual void Restore() { }
    }

    /// <summary>An image; a capture of the phone's screen holds the text it shows instead of pixels.</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Jpeg, Png }

        readonly SKBitmap pixels;
        readonly string screen;

        internal Bitmap(SKBitmap pixels) { this.pixels = pixels; }

        internal Bitmap(string screen) { this.screen = screen; }

        /// <summary>
        /// A screen capture has no pixels, so its Width and Height are 0, unlike an Android bitmap
        /// of the screen.
        /// </summary>
        public int Width => pixels?.Width ?? 0;
        public int Height => pixels?.Height ?? 0;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.pixels.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? SKFilterQuality.High : SKFilterQuality.None));

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // A screen capture writes its text as UTF-8 whatever format and quality were asked
            // for, and reports success; on Android Compress writes the encoded pixels in the
            // chosen format.
            if (pixels == null)
            {
                var text = Encoding.UTF8.GetBytes(screen);
                stream.Write(text, 0, text.Length);
                return true;
            }
            return pixels.Encode(stream, format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality);
        }
    }

    public static class BitmapFactory
    {
        /// <summary>The image the bytes hold, or null when they hold none.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var pixels = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return pixels == null ? null : new Bitmap(pixels);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object { }

    public class GradientDrawable : Drawable
    {
        public virtual void SetColor(int argb) { }
    }
}

namespace Android.App
{
    public class Dialog : Java.Lang.Object { }

    public class AlertDialog : Dialog { }
}
