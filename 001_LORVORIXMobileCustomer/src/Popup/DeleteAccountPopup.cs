/*
 * Shows a popup page backed by a view model that is given this page's Navigation, so the view
 * model can navigate.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeleteAccountPopup : PopupPage
    {
        private DeleteAccountPopupVM DeleteAccountPopupVM;
        public DeleteAccountPopup()
        {
            InitializeComponent();           
            DeleteAccountPopupVM = new DeleteAccountPopupVM(Navigation);
            // XAML bindings resolve against this view model from here on, once InitializeComponent
            // has built the controls.
            this.BindingContext = DeleteAccountPopupVM;
        }
    }
}
