/*
 * Code-behind for a popup whose layout comes from paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GamePopup
    {
        public GamePopup ()
		{
			// Builds the controls declared in the XAML, so they exist only after this call.
			InitializeComponent ();
        }


    }
}
