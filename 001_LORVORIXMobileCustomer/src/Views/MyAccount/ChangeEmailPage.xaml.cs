/*
 * Lets the user edit an email address through a view model that is built with the page's
 * navigation and seeded from the stored general email. On each text change, input ending in
 * Thai-range characters is cut back by one character and an alert is shown. The continue button's
 * colors are then set by whether any text remains. A remark grid is shown only when the user
 * policy status flag is set.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.MyAccount;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.CustomControl;
using Acr.UserDialogs;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Text.RegularExpressions;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeEmailPage : ContentPage
	{
		protected ChangeEmailPageVM changeEmailPageVM;
        /// <summary>
        /// Has no start anchor, so IsMatch succeeds whenever the text ends with a run of these
        /// characters, including a trailing comma or space.
        /// </summary>
        const string _thaiText = @"[ก-๙,.\s-]+$";
        public ChangeEmailPage()
		{
            InitializeComponent();

            changeEmailPageVM = new ChangeEmailPageVM(Navigation);
            BindingContext = changeEmailPageVM;
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            changeEmailPageVM.Email = Settings.GeneralEmailAddress;

            if (!Constants.UserPolicyStatus)
            {
                remarkGrd.IsVisible = false;
            }
            else
            {
                remarkGrd.IsVisible = true;
            }
            txtEmail.Focus();
        }
      
        protected override void OnAppearing()
        {
            base.OnAppearing();
            txtEmail.Focus();
        }

        private async void EEmail_TextChanged(Object sender, TextChangedEventArgs e)
        {
            if (Regex.IsMatch(changeEmailPageVM.Email, _thaiText, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
            {
                try
                {
                    // A trailing hyphen or period matches the pattern but is kept, so "name."
                    // stays unchanged.
                    if (changeEmailPageVM.Email[changeEmailPageVM.Email.Length - 1] != '-' && changeEmailPageVM.Email[changeEmailPageVM.Email.Length - 1] != '.')
                    {
                        // Drops the last typed character, e.g. "abcก" becomes "abc".
                        changeEmailPageVM.Email = e.NewTextValue.Remove(e.NewTextValue.Length - 1);
                        await DisplayAlert("Alert", "Please enter text in english.", "OK");
                    }

                }
                catch (Exception)
                {

                }
            }

            // Any non-empty text gives the filled button colors, and empty text gives grey ones.
            if (changeEmailPageVM.Email.Length >= 1)
            {
                changeEmailPageVM.ContinueBtnColor = Color.FromHex("#150F96");
                changeEmailPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
            }
            else
            {
                changeEmailPageVM.ContinueBtnColor = Color.FromHex("#D7D7D7");
                changeEmailPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
            }
        }

    }
}
