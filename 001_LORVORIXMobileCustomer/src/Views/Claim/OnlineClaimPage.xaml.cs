/*
 * Builds a page whose XAML bindings read from an OnlineClaimPageVM given this page's navigation,
 * and keeps content inside the iOS safe area.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineClaimPage : ContentPage
    {
        protected OnlineClaimPageVM onlineClaimPageVM;
        public OnlineClaimPage()
        {
            InitializeComponent();

            onlineClaimPageVM = new OnlineClaimPageVM(this.Navigation);

            // Assigned after InitializeComponent, so the XAML bindings resolve against the view
            // model once this line runs.
            this.BindingContext = onlineClaimPageVM;
            On<iOS>().SetUseSafeArea(true);
        }
    }
}
