/*
 * Three bindable properties carry the border and fill settings, so XAML can bind or style them;
 * the defaults are a white border of zero thickness and a transparent fill.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// An image the platform renderer clips to a circle, filled with FillColor and ringed with a
    /// BorderThickness-wide BorderColor border.
    /// </summary>
    public class CircleImage : Image
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleImage), Color.White);
        /// <summary>
        /// Typed int rather than double, so the border width is set in whole units.
        /// </summary>
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(int), typeof(CircleImage), 0);
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(CircleImage), Color.Transparent);

        /// <summary>
        /// Each getter unboxes GetValue to the type registered in Create, so changing one without
        /// the other makes the cast throw.
        /// </summary>
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public int BorderThickness { get => (int)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public Color FillColor { get => (Color)GetValue(FillColorProperty); set => SetValue(FillColorProperty, value); }
    }
}
