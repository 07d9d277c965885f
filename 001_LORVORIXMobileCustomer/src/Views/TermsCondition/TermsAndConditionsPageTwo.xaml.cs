/*
 * Stores the consent choice in two places and then enables Continue. Continue then either sends
 * the consent and opens home, or moves on to the customer-type page.
 */
using System;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.NewCustomer;
using LORVORIX.MobileCustomer.Views.RegisterSuccess;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.TermsCondition
{
    /// <summary>
    /// Part 2 of the registration consent, which the user may accept or reject. After part 1 at
    /// log-in ("Launch") both parts are saved and home opens; otherwise registration goes on.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndConditionsPageTwo : ContentPage
    {
        /// <summary>
        /// Compared exactly and case-sensitively with "Launch"; any other value, null included,
        /// takes the registration path.
        /// </summary>
        private readonly string IsPage;

        public TermsAndConditionsPageTwo(string IsPage)
        {
            InitializeComponent();
            this.IsPage = IsPage;
        }

        private void Part2Accept_Tapped(object sender, EventArgs e) => Choose(ConsentState.Accept);

        private void Part2Reject_Tapped(object sender, EventArgs e) => Choose(ConsentState.Reject);

        private void Choose(ConsentState state)
        {
            Constants.ConsentRegisterPart2 = state;
            // Accept is stored as "Y" and every other state as "N".
            Settings.GeneralCurrentConsentRegisterPart2 = state == ConsentState.Accept ? "Y" : "N";
            lblChoice.Text = state.ToString();
            // Continue stays usable once any choice is made, and choosing again only overwrites
            // both stored values.
            ContinueBtn.IsEnabled = true;
        }

        private async void Continue_Clicked(object sender, EventArgs e)
        {
            if (IsPage == "Launch")
            {
                // Home opens only after this send completes.
                await new RegisterSuccessPageVM(Navigation).SendConsentAsync(Settings.GeneralIdCardNo, string.Empty);
                // Replacing MainPage discards the current navigation stack, so Back cannot return
                // into the consent pages.
                Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
            }
            else
            {
                await Navigation.PushAsync(new ExistingOrNewCustomerPage());
            }
        }

        private async void Back_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
