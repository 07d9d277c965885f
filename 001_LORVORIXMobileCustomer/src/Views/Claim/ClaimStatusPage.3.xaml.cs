using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimStatusPage : ContentPage
    {
    }
}
