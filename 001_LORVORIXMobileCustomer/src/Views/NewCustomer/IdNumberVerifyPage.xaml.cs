/*
 * Enables a Continue button only when the entered identity number is 13 characters long and passes
 * Utils.CheckIdCardDigit. On every text change the page either greys out the button, or stores the
 * number and the check result in the view model, shows a popup on failure, and recomputes the
 * button through ContinueBtnEnable. The button's enabled flag and background are set directly,
 * while its text colour and arrow image go through view model properties. Continue pushes
 * VerifyByMobilePage, and the two label taps open the terms and privacy popups.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Animations;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;

namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdNumberVerifyPage : ContentPage
    {
        /// <summary>
        /// Built with this page's Navigation and used as the binding context; the text handlers
        /// write the number, the check result and the button text colour and arrow into it.
        /// </summary>
        protected IdNumberVerifyPageVM idNumberVerifyPageVM;

        TermsAndConditionPopPage _termsAndConditionPopPage;

        PrivacyPolicyPopup _privacyPolicyPopup;

        public string IsPageType = string.Empty;

        public string IsPage = "IdNumberVerifyPage";

        public IdNumberVerifyPage(bool IsCheck,string pageType)
        {
            InitializeComponent();

            idNumberVerifyPageVM = new IdNumberVerifyPageVM(Navigation);

            BindingContext = idNumberVerifyPageVM;

            var device = Device.OS;

            On<iOS>().SetUseSafeArea(true);
        }

        #region ================================================== Function ==================================================
        private async void ContinueButton_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new VerifyByMobilePage());
        }

        private async void AcceptTermsConditions_Tapped(object sender, EventArgs e)
        {
       
        }

        private async void PrivacyPolicy_Tapped(object sender, EventArgs e)
        {
        }

        private async void CustomEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only a length of exactly 13 runs the check; 12 or 14 characters go to the else
            // branch.
            if (IdNumber.Text.Length == 13)
            {
                idNumberVerifyPageVM.IdNumber = IdNumber.Text;
                idNumberVerifyPageVM.CheckValidateIdCard = Utils.CheckIdCardDigit(IdNumber.Text);
                // The popup only informs the user; ContinueBtnEnable still runs afterwards and
                // keeps the button disabled because the stored result is false.
                if (!idNumberVerifyPageVM.CheckValidateIdCard)
                {
                    ValidateIdCardPopup validateIdCardPopup = new ValidateIdCardPopup();

                    await Navigation.PushPopupAsync(validateIdCardPopup);
                }

                ContinueBtnEnable();
            }
            else
            {
                // Same styling as ContinueBtnEnable's disabled branch, but the previously stored
                // IdNumber is left in the view model.
                ContinueBtn.IsEnabled = false;
                ContinueBtn.BackgroundColor = Color.FromHex("#D7D7D7");
                idNumberVerifyPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                idNumberVerifyPageVM.ContinueBtnArrow = "lightGrayArrow.png";
            }
        }

        public void ContinueBtnEnable()
        {
            // All three must hold: a stored number, text that is still 13 characters, and a passed
            // check.
            if (!string.IsNullOrEmpty(idNumberVerifyPageVM.IdNumber) && IdNumber.Text.Length == 13 && idNumberVerifyPageVM.CheckValidateIdCard)
            {
                ContinueBtn.IsEnabled = true;
                ContinueBtn.BackgroundColor = Color.FromHex("#150F96");
                idNumberVerifyPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                idNumberVerifyPageVM.ContinueBtnArrow = "arrow.png";
            }
            else
            {
                ContinueBtn.IsEnabled = false;
                ContinueBtn.BackgroundColor = Color.FromHex("#D7D7D7");
                idNumberVerifyPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                idNumberVerifyPageVM.ContinueBtnArrow = "lightGrayArrow.png";
            }
        }

        private async void AcceptTermsConditionsLabel_Tapped(object sender, EventArgs e)
        {
            // A new popup is created on each tap, and the field holds only the latest one.
            _termsAndConditionPopPage = new TermsAndConditionPopPage();

            await Navigation.PushPopupAsync(_termsAndConditionPopPage);
        }

        private async void PrivacyPolicyLabel_Tapped(object sender, EventArgs e)
        {
            _privacyPolicyPopup = new PrivacyPolicyPopup();

            await Navigation.PushPopupAsync(_privacyPolicyPopup);
        }

        #endregion
    }
}
