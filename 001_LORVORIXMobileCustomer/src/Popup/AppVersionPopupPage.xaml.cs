using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    /// <summary>
    /// Shown when the server asks for a required update; it stays until the app is updated.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppVersionPopupPage : PopupPage
    {
        public AppVersionPopupPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed() => true;
    }
}
