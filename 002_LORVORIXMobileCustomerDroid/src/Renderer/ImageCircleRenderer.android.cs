/*
 * Image renderer registered for CircleImage that draws the image inside a circle. DrawChild clips
 * the canvas to a circle, fills it with FillColor, and lets the base draw the image within that
 * clip. It then restores the canvas and strokes a BorderColor ring whose width comes from
 * BorderThickness. A change to any of those three properties invalidates the view so the circle is
 * redrawn.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

using Java.IO;

using Xamarin.Forms.Platform.Android;

using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Droid.Renderer;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CircleImage), typeof(ImageCircleRenderer))]

namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    [Preserve(AllMembers = true)]
    public class ImageCircleRenderer : Xamarin.Forms.Platform.Android.ImageRenderer
    {
        public ImageCircleRenderer(Context context) : base(context)
        {

        }

        public static void Initialize() { 
            var now = DateTime.Now;
        }

        protected override void OnElementChanged(global::Xamarin.Forms.Platform.Android.ElementChangedEventArgs<global::Xamarin.Forms.Image> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                // Runs only on the first attach; below API 21 the view switches to a software
                // layer, so the circle clipping happens on a software canvas.
                if ((int)global::Android.OS.Build.VERSION.SdkInt < 21)
                {
                   SetLayerType(LayerType.Software, null);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == CircleImage.BorderColorProperty.PropertyName 
                || e.PropertyName == CircleImage.BorderThicknessProperty.PropertyName 
                || e.PropertyName == CircleImage.FillColorProperty.PropertyName)
            {
                Invalidate();
            }
        }

        protected override bool DrawChild(Canvas canvas, global::Android.Views.View child, long drawingTime)
        {
            try
            {
                // Example: a 200×160 view has radius 80; a BorderThickness of 2 at density 3 gives
                // ceil(6.5) = 7 pixels of stroke, and the radius drops by 3.5 to 76.5, so the
                // ring, centred on that radius, reaches the view's 80-pixel edge.
                var radius = Math.Min(Width, Height) / 2f;
                var strokeWidth = ((CircleImage)Element).BorderThickness;


                var innerRadius = 0f;

                if (strokeWidth > 0)
                {
                    var density = this.Context.Resources.DisplayMetrics.Density;
                    innerRadius = (float)Math.Ceiling(strokeWidth * density + .5f);
                }


                radius -= innerRadius / 2;

                var path = new global::Android.Graphics.Path();
                path.AddCircle(Width / 2.0f, Height / 2.0f, radius, global::Android.Graphics.Path.Direction.Ccw);
                // Saving before the clip lets the Restore below remove it, so the border drawn
                // afterwards is not clipped.
                canvas.Save();
                canvas.ClipPath(path);

                var paint = new Paint { AntiAlias = true };
                paint.SetStyle(Paint.Style.Fill);
                paint.Color = ((CircleImage)Element).FillColor.ToAndroid();
                canvas.DrawPath(path, paint);
                paint.Dispose();

                var result = base.DrawChild(canvas, child, drawingTime);

                path.Dispose();

                canvas.Restore();

                // The first path was disposed after drawing the child, so an identical circle is
                // built for the border.
                path = new global::Android.Graphics.Path();
                path.AddCircle(Width / 2.0f, Height / 2.0f, radius, global::Android.Graphics.Path.Direction.Ccw);


                if (innerRadius > 0)
                {
                    paint = new Paint { AntiAlias = true, StrokeWidth = innerRadius };
                    paint.SetStyle(Paint.Style.Stroke);
                    paint.Color = ((CircleImage)Element).BorderColor.ToAndroid();
                    canvas.DrawPath(path, paint);
                    paint.Dispose();
                }
                path.Dispose();
                return result;
            }
            catch (Exception)
            {

            }
            // Any exception inside the block, such as an element that is not a CircleImage, falls
            // back to drawing the child without the circle.
            return base.DrawChild(canvas, child, drawingTime);

        }
    }
}
