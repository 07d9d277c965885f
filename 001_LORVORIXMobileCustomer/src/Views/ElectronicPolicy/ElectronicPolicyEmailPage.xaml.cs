/*
 * Shows an email address that the user can unlock, edit and then confirm before going on to a
 * success page. The constructor binds a view model that gets this page's Navigation, and the
 * button check reads the email from that view model. Each text change updates the edit icon and,
 * once the field is enabled, rechecks the confirm button.
 */
using LORVORIX.MobileCustomer.ViewModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.ElectronicPolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElectronicPolicyEmailPage : ContentPage
    {
        protected ElectronicPolicyEmailPageVM electronicPolicyEmailPageVM;
        public ElectronicPolicyEmailPage()
        {
            InitializeComponent();
            electronicPolicyEmailPageVM = new ElectronicPolicyEmailPageVM(Navigation);
            BindingContext = electronicPolicyEmailPageVM;
            Xamarin.Forms.Page page = this;
            var ios = page.On<iOS>();
            ios.SetUseSafeArea(true);
        }


        private void TxtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            // While the field is disabled the pencil icon invites editing; after the icon tap
            // enables it, each change shows the check icon.
            if (!txtEmail.IsEnabled)
            {
                EditEmailimg.Source = "pencileblue.png";
            }
            else
            {
                EditEmailimg.Source = "greenright.png";
                ContinueBtnEnable();
            }
        }

        private void EditEmailimg_Tapped(object sender, EventArgs e)
        {
            txtEmail.IsEnabled = true;
        }
        public void ContinueBtnEnable()
        {

            // Only emptiness is checked, so any text, even "a", enables the button.
            if (!string.IsNullOrEmpty(electronicPolicyEmailPageVM.Email))
            {

                btnConfirm.IsEnabled = true;
                btnConfirm.BackgroundColor = Color.FromHex("#0082C9");
                lblBtnSend.TextColor = Color.FromHex("#FFFFFF");
               
            }
            else {
                btnConfirm.IsEnabled = false;
                btnConfirm.BackgroundColor = Color.FromHex("#CDD0CF");
                lblBtnSend.TextColor = Color.FromHex("#FFFFFF");
            }
        }

        private async void BtnbtnConfirm_Tapped(object sender, EventArgs e)
        {
            // The email is not read here, and each tap pushes a new success page.
            await Navigation.PushAsync(new SuccessElePolicyPage());
        }
    }
}
