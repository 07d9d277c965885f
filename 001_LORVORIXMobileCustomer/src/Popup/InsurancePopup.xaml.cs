/*
 * Shows a popup with two insurance choices: each choice opens a web view page with a fixed URL and
 * a localized title, then closes the popup, and the close control dismisses every open popup.
 */
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Helpers;
using Rg.Plugins.Popup.Services;

namespace LORVORIX.MobileCustomer.Popup
{
    public partial class InsurancePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public InsurancePopup()
        {
            InitializeComponent();

            // Each block pairs a negative top margin with an equal positive bottom margin, which
            // shifts the frame upward. For example, an Android tablet moves it 120 units up.
            // Android phones keep the margin set in XAML.
            if (Device.RuntimePlatform == "Android" && Device.Idiom == TargetIdiom.Tablet)
            {
                GridFramePopup.Margin = new Thickness(0, -120, 0, 120);
            }

            if (Device.RuntimePlatform == "iOS" && Device.Idiom == TargetIdiom.Tablet)
            {
                GridFramePopup.Margin = new Thickness(0, -160, 0, 160);
            }

            if (Device.RuntimePlatform == "iOS" && Device.Idiom == TargetIdiom.Phone)
            {
                GridFramePopup.Margin = new Thickness(0, -30, 0, 30);
            }
        }

        async void TravelInsurance(object sender, System.EventArgs e)
        {
            await this.Navigation.PushAsync(new WebviewShowPage("https://travel.insurer.example/CIMS/#/", AppResource.LabelTravelInsurance));       
            // The popup is popped only after the web view page has been pushed.
            await PopupNavigation.Instance.PopAsync(true);
        }

        async void AccidentInsurance(object sender, System.EventArgs e)
        {
            await this.Navigation.PushAsync(new WebviewShowPage("https://buy.insurer.example", AppResource.LabelAccidentInsurance));
            await PopupNavigation.Instance.PopAsync(true);
        }

        async void Cross_Tapped(object sender, System.EventArgs e)
        {
            // PopAllAsync clears the whole popup stack, not just this popup.
            await PopupNavigation.Instance.PopAllAsync(true);
        }
    }
}
