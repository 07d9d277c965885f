/*
 * Popup page code-behind that builds its view model from the page's Navigation and binds it, with
 * an optional constructor that seeds the view model's Id first.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using LORVORIX.MobileCustomer.CustomControl;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpgradeToCustomerPopup : PopupPage
    {
        private UpgradeToCustomerPopupVM upgradeToCustomerPopupVM;
        public UpgradeToCustomerPopup()
        {
            InitializeComponent();
            upgradeToCustomerPopupVM = new UpgradeToCustomerPopupVM(Navigation);
            BindingContext = upgradeToCustomerPopupVM;
        }
        public UpgradeToCustomerPopup(string _id)
        {
            InitializeComponent();
            upgradeToCustomerPopupVM = new UpgradeToCustomerPopupVM(Navigation);
            // Id is set before BindingContext is assigned, so bindings see the given value when
            // they first evaluate.
            upgradeToCustomerPopupVM.Id = _id;   
            BindingContext = upgradeToCustomerPopupVM;
        }
    }
}
