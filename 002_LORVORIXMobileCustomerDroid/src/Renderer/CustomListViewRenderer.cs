/*
 * Renderer registered for every Xamarin.Forms ListView. It hides the lines between rows by setting
 * the native divider height to zero, and it enables nested scrolling so the list can cooperate
 * with a scrolling parent.
 */
using LORVORIX.MobileCustomer.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(CustomListViewRenderer))]
namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    public class CustomListViewRenderer : ListViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

           
            if (Control != null)
            {
                Control.DividerHeight = 0;
            }

            if (e.NewElement != null)
            {
                global::Android.Widget.ListView listView = Control;
                listView.NestedScrollingEnabled = true;
            }
        }
    }
}
