/*
 * Loads this page's XAML at runtime and binds three named elements to fields of the partial class.
 */
using LORVORIX.MobileCustomer.LocalDb;
using LORVORIX.MobileCustomer.Utils;
using LORVORIX.MobileCustomer.ViewModel;
using MonitorShopApp.MProgressDialog;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public partial class CareCardMainPage : ContentPage
    {
        private void __InitComponentRuntime()
        {
            this.LoadFromXaml(typeof(CareCardMainPage));
            // These lookups depend on LoadFromXaml running first, because names resolve only once
            // the tree exists; a name absent from the markup leaves its field null.
            LvMainCarouselView = this.FindByName<PanCardView.CarouselView>("LvMainCarouselView");
            TappedSection = this.FindByName<Grid>("TappedSection");
            SecondGrd = this.FindByName<Grid>("SecondGrd");
        }
    }
}
