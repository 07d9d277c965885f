using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    /// <summary>
    /// Tells the user that the details they entered did not pass verification; OK closes it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerificationPopUpPage : PopupPage
    {
        public VerificationPopUpPage()
        {
            InitializeComponent();
        }

        private async void Close_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
