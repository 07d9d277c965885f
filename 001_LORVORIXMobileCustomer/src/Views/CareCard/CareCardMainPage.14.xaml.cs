/*
 * Builds this page from its XAML layout, then binds it to a new view model that receives the
 * page's Navigation.
 */
using LORVORIX.MobileCustomer.ViewModels.CareCard;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public partial class CareCardMainPage : ContentPage
    {
        public CareCardMainPage()
        {
            this.InitializeComponent();
            this.BindingContext = new CareCardMainViewModel(this.Navigation);
        }
    }
}
