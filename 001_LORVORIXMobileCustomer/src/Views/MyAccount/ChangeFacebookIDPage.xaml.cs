/*
 * Lets the user enter a Facebook ID. The field is prefilled from saved settings when the page
 * appears, and the continue button turns active only once the text is longer than three
 * characters. On tap, the text is saved to settings and the view model's update call runs. A
 * result page is then pushed with the view model's FacebookId, plus false when FlagSuccess is not
 * set.
 */
using LORVORIX.MobileCustomer.Helpers;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeFacebookIDPage : ContentPage
    {
        protected ChangeFacebookIDPageVM changeFacebookIDPageVM;
        public ChangeFacebookIDPage()
        {
            InitializeComponent();
            changeFacebookIDPageVM = new ChangeFacebookIDPageVM(Navigation);
            BindingContext = changeFacebookIDPageVM;
            On<iOS>().SetUseSafeArea(true);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!String.IsNullOrEmpty(Settings.GeneralFacebookId))
            {
                txtFacebookId.Text = Settings.GeneralFacebookId;
            }            
        }
        private void FacebookId_TextChanged(object sender, TextChangedEventArgs e)
        {
            // For example, "abcd" (length 4) activates the button, while "abc" keeps it grey and
            // disabled.
            if (txtFacebookId.Text.Length > 3)
            {
                RecordCommand.BackgroundColor = Color.FromHex("#150F96");
                changeFacebookIDPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                RecordCommand.IsEnabled = true;
            }
            else
            {
                RecordCommand.BackgroundColor = Color.FromHex("#D7D7D7");
                changeFacebookIDPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                RecordCommand.IsEnabled = false;
            }
        }
        private async void RecordCommand_Tapped(object sender, EventArgs e)
        {
            // The tap handler is gated on the active background color, so this hex must match the
            // one set in FacebookId_TextChanged.
            if (RecordCommand.BackgroundColor == Color.FromHex("#150F96"))
            {
                // The setting is written before the update call, so it keeps the new text whether
                // or not the update succeeds.
                Settings.GeneralFacebookId = txtFacebookId.Text;
                await changeFacebookIDPageVM.PersonalUpdateApi();
                if (changeFacebookIDPageVM.FlagSuccess)
                {
                    await Navigation.PushAsync(new ChangeFacebookSuccessPage(changeFacebookIDPageVM.FacebookId));
                }
                else
                {
                    await Navigation.PushAsync(new ChangeFacebookSuccessPage(changeFacebookIDPageVM.FacebookId, false));
                }
            }
        }
    }
}
