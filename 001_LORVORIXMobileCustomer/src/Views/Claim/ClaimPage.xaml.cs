/*
 * Shows the claims menu page and wires up its view model. Each command pushes a new page onto the
 * same navigation stack, with the coverage command opening CareCardMainPage with the argument 1,
 * and BackCommand pops this page.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Views.CareCard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    /// <summary>
    /// The claims menu: submit a claim online, follow claim status, or see the remaining coverage
    /// on the care card.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimPage : ContentPage
    {
        public ClaimPage()
        {
            InitializeComponent();
            // The view model gets this page's Navigation, so its pushes and pop act on the stack
            // that holds this page.
            BindingContext = new ClaimPageVM(Navigation);
        }
    }

    public class ClaimPageVM : BaseViewModel
    {
        public ClaimPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(async (obj) => await Navigation.PopAsync());
            OnlineClaimCommand = new DelegateCommand(async (obj) => await Navigation.PushAsync(new OnlineClaimPage()));
            ClaimStatusCommand = new DelegateCommand(async (obj) => await Navigation.PushAsync(new ClaimStatusPage()));
            CoverageCommand = new DelegateCommand(async (obj) => await Navigation.PushAsync(new CareCardMainPage(1)));
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand OnlineClaimCommand { get; }
        public DelegateCommand ClaimStatusCommand { get; }
        public DelegateCommand CoverageCommand { get; }
    }
}
