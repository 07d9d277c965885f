using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    /// <summary>
    /// Warns that the ID card number entered fails its check digit; OK closes it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidateIdCardPopup : PopupPage
    {
        public ValidateIdCardPopup()
        {
            InitializeComponent();
        }

        private async void Close_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
