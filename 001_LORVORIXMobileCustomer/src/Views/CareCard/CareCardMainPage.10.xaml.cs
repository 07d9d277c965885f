/*
 * Builds the care card main page from the XAML tied to this type.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public partial class CareCardMainPage : ContentPage
    {
        public CareCardMainPage()
        {
            // Without this call, the page shows none of its XAML content.
            this.LoadFromXaml(typeof(CareCardMainPage));
        }
    }
}
