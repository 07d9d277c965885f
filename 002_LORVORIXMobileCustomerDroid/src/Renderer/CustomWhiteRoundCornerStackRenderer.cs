/*
 * Renderer registered for CustomWhiteRoundCornerStack. It sets the Forms background color to
 * transparent and paints the native view with a drawable fetched by its compiled resource id, so
 * that drawable forms the visible background.
 */
using Android.Graphics.Drawables;
using LORVORIX.MobileCustomer.Droid.Renderer;
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomWhiteRoundCornerStack), typeof(CustomWhiteRoundCornerStackRenderer))]
namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    public class CustomWhiteRoundCornerStackRenderer : VisualElementRenderer<StackLayout>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            base.OnElementChanged(e);

            Element.BackgroundColor = Color.Transparent;
            SetBackgroundDrawable(Resources.GetDrawable(2131231242));

        }
    }
}
