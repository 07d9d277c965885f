/*
 * Lets the user change the stored phone number. The entry is prefilled from the saved general
 * phone number without its leading zero, the continue control turns active only at exactly nine
 * characters, and a tap re-adds the zero into the shared registration model before navigating. The
 * next page depends on whether a general email address is saved.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Helpers;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePhoneNumberPage : ContentPage
    {
        protected ChangePhoneNumberPageVM changePhoneNumberPageVM;
        public string PageType = "ChangePhoneNumber";
        LORVORIX.MobileCustomer.Models.UserInfoResponseModel UserDetails;
        public ChangePhoneNumberPage()
        {
            InitializeComponent();
            changePhoneNumberPageVM = new ChangePhoneNumberPageVM(this.Navigation);
            this.BindingContext = changePhoneNumberPageVM;
            if (!string.IsNullOrEmpty(Settings.GeneralPhoneNumber))
            {
                // For example, a saved "0712345678" shows as "712345678"; the tap handler adds the
                // zero back.
                if (Settings.GeneralPhoneNumber[0].ToString() == "0")
                {
                    string remove = Settings.GeneralPhoneNumber.Remove(0, 1);
                    txtTelephoneNumber.Text = remove;
                }
                else
                {
                    txtTelephoneNumber.Text = Settings.GeneralPhoneNumber;
                }
            }
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Repeats the constructor's prefill on every appearance, replacing whatever the field
            // held.
            if (!string.IsNullOrEmpty(Settings.GeneralPhoneNumber))
            {
                if (Settings.GeneralPhoneNumber[0].ToString() == "0")
                {
                    string remove = Settings.GeneralPhoneNumber.Remove(0, 1);
                    txtTelephoneNumber.Text = remove;
                }
                else
                {
                    txtTelephoneNumber.Text = Settings.GeneralPhoneNumber;
                }
            }
        }

        void TxtTelephoneNumber_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Only the length is checked, not whether the characters are digits; nine characters
            // plus the added zero make ten.
            if (txtTelephoneNumber.Text.Length == 9)
            {
                RecordCommand.BackgroundColor = Color.FromHex("#150F96");
                changePhoneNumberPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                RecordCommand.IsEnabled = true;
            }
            else
            {
                RecordCommand.BackgroundColor = Color.FromHex("#D7D7D7");
                changePhoneNumberPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                RecordCommand.IsEnabled = false;
            }
        }

        async void RecordCommand_Tapped(System.Object sender, System.EventArgs e)
        {
            // The background color serves as the enabled flag, so this hex must stay equal to the
            // one set in the text handler or taps will do nothing.
            if (RecordCommand.BackgroundColor == Color.FromHex("#150F96"))
            {
                Constants.NewUserRegitration.mobileNo = "0" + txtTelephoneNumber.Text;


                // A null email also differs from string.Empty and so leads to the OTP warning
                // page.
                if (Settings.GeneralEmailAddress != string.Empty)
                {
                    await Navigation.PushAsync(new LORVORIX.MobileCustomer.Views.OTPNumber.OTPSendWarningPage(PageType));
                }
                else
                {
                    await Navigation.PushAsync(new ChangePhonePage());
                }

            }
        }
    }
}
