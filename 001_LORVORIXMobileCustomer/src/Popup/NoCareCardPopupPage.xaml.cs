using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    /// <summary>
    /// Tells the user that no care card was found; OK closes it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoCareCardPopupPage : PopupPage
    {
        public NoCareCardPopupPage()
        {
            InitializeComponent();
        }

        private async void Close_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
