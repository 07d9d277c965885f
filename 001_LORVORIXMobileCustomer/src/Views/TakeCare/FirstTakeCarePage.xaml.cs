/*
 * Code-behind for a Xamarin.Forms page whose XAML-compiled layout supplies all content and
 * behavior.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.TakeCare
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class FirstTakeCarePage : ContentPage
    {
        public FirstTakeCarePage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
