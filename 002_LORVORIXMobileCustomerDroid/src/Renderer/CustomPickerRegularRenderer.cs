/*
 * Renderer registered for every Xamarin.Forms Picker. When a native control exists it clears the
 * native background, makes the Forms background transparent and aligns the text to the start. A
 * CustomPickerRegular also has its FontSize copied to the native text size.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using LORVORIX.MobileCustomer.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Picker), typeof(CustomPickerRegularRenderer))]
namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    public class CustomPickerRegularRenderer : PickerRenderer
    {
        public CustomPickerRegularRenderer(Context context) : base(context)
        {
        }

        global::Android.App.AlertDialog _dialog;



        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {

                // FontSize is read from this cast when the Picker is a
                // CustomPickerRegular.
                var element = e.NewElement as CustomControl.CustomPickerRegular;

                Control.Background = null;//Remove entry boarder
                
                // Both backgrounds are cleared, the native drawable above and the Forms color
                // here, so neither paints behind the text.
                Element.BackgroundColor = Xamarin.Forms.Color.Transparent;
                Control.Gravity = GravityFlags.Start;
                // The native TextView reads this float in scaled pixels, so a FontSize of 14 shows
                // as 14sp.
                if (element != null)
                    Control.TextSize = (float)element.FontSize;
            }
        }
    }
}
