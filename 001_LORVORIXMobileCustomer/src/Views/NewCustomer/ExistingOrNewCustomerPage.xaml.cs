/*
 * Lets a new customer say whether they already hold a policy, stores that choice in shared static
 * state, and then opens the next registration page. Each tile tap restyles both tiles, enables
 * Continue, writes the same marker to IsPageType and Constants.Policy, sets policyStatus, and
 * clears registration fields entered earlier. ContinueButton_Tapped then reads
 * Constants.Nationality and the Policy value written by the tap handlers to choose the next page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

using LORVORIX.MobileCustomer.Helpers;
using Constants = LORVORIX.MobileCustomer.Helpers.Constants;
using LORVORIX.MobileCustomer.Views.NoPolicy;
using LORVORIX.MobileCustomer.Views.ForeignerInfo;

namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExistingOrNewCustomerPage : ContentPage
    {
        protected ExistingOrNewCustomerPageVM existingOrNewCustomerPageVM;
        /// <summary>
        /// Empty until a tile is tapped, then "HavePolicy" or "NotYetHavePolicy", the same value as
        /// Constants.Policy.
        /// </summary>
        public string IsPageType = string.Empty;

        public ExistingOrNewCustomerPage()
        {
            InitializeComponent();

            // The view model gets this page's navigation stack so it can push pages on it.
            existingOrNewCustomerPageVM = new ExistingOrNewCustomerPageVM(Navigation);
            BindingContext = existingOrNewCustomerPageVM;

            // On iOS, keeps the page content clear of the notch and system bars.
            On<iOS>().SetUseSafeArea(true);
        }

        /// <summary>
        /// Highlights this tile and dims the other, so only one option ever looks selected.
        /// </summary>
        private void HavePolicyButton_Tapped(object sender, EventArgs e)
        {
            HavePolicyFrame.BackgroundColor = Color.FromHex("#150F96");
            lblHavePolicy.TextColor = Color.FromHex("#FFFFFF");

            lblNoPolicyYet.TextColor = Color.FromHex("#606060");
            NoPolicyYetFrame.BackgroundColor = Color.FromHex("#F4F7F9");

            ContinueBtn.IsEnabled = true;
            ContinueBtn.BackgroundColor = Color.FromHex("#150F96");
            lblContinue.TextColor = Color.FromHex("#FFFFFF");

            IsPageType = "HavePolicy";
            Constants.Policy = "HavePolicy";
            Constants.NewUserRegitration.policyStatus = true;

            ImgHavePolicyWhite.IsVisible = true;
            ImgHavePolicyBlue.IsVisible = false;

            ImgNoPolicyWhite.IsVisible = false;
            ImgNoPolicyBlue.IsVisible = true;

            // Clears the names, email and mobile number but keeps any passport or ID card number
            // already entered.
            Constants.NewUserRegitration.firstNameTH = "";
            Constants.NewUserRegitration.lastNameTH = "";
            Constants.NewUserRegitration.firstNameEN = "";
            Constants.NewUserRegitration.lastNameEN = "";
            Constants.NewUserRegitration.email = "";
            Constants.NewUserRegitration.mobileNo = "";
        }

        private void NoPolicyYetButton_Tapped(object sender, EventArgs e)
        {
            NoPolicyYetFrame.BackgroundColor = Color.FromHex("#150F96");
            lblNoPolicyYet.TextColor = Color.FromHex("#FFFFFF");

            lblHavePolicy.TextColor = Color.FromHex("#606060");
            HavePolicyFrame.BackgroundColor = Color.FromHex("#F4F7F9");

            ContinueBtn.IsEnabled = true;
            ContinueBtn.BackgroundColor = Color.FromHex("#150F96");
            lblContinue.TextColor = Color.FromHex("#FFFFFF");

            IsPageType = "NotYetHavePolicy";
            Constants.Policy = "NotYetHavePolicy";
            Constants.NewUserRegitration.policyStatus = false;

            ImgNoPolicyWhite.IsVisible = true;
            ImgNoPolicyBlue.IsVisible = false;

            ImgHavePolicyWhite.IsVisible = false;
            ImgHavePolicyBlue.IsVisible = true;

            // Clears more fields than the other handler, including passport, ID card, middle names
            // and gender.
            Constants.NewUserRegitration.passportNo = "";
            Constants.NewUserRegitration.idCardNo = "";
            Constants.NewUserRegitration.firstNameTH = "";
            Constants.NewUserRegitration.lastNameTH = "";
            Constants.NewUserRegitration.firstNameEN = "";
            Constants.NewUserRegitration.lastNameEN = "";
            Constants.NewUserRegitration.middleNameTH = "";
            Constants.NewUserRegitration.middleNameEN = "";
            Constants.NewUserRegitration.gender = "";
            Constants.NewUserRegitration.email = "";
            Constants.NewUserRegitration.mobileNo = "";
        }

        /// <summary>
        /// Thai with "HavePolicy" opens IdNumberVerifyPage, and non-Thai with "HavePolicy" opens
        /// ForeignerInfoPage. Any other Policy value, including empty, opens RegisterInfoPage for
        /// either nationality.
        /// </summary>
        private async void ContinueButton_Tapped(object sender, EventArgs e)
        {
            // This is an exact string match, so any other nationality value, including null, takes
            // the foreigner branch.
            if (Constants.Nationality == "Thai")
            {
                if (Constants.Policy == "HavePolicy")
                    await Navigation.PushAsync(new IdNumberVerifyPage(false, null));
                else
                    await Navigation.PushAsync(new RegisterInfoPage(false, null));
            }
            else
            {
                if (Constants.Policy == "HavePolicy")
                    await Navigation.PushAsync(new ForeignerInfoPage());
                else
                    await Navigation.PushAsync(new RegisterInfoPage(false, null));
            }
        }
    }
}
