/*
 * Code-behind for a page where the user enters a line ID. It binds a view model built with the
 * page's Navigation, prefills the entry from stored settings, and enables the continue control
 * once the text is long enough. On tap it stores the ID, awaits the view model's update call, and
 * then pushes a result page chosen by the view model's FlagSuccess.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeLineAccountPage : ContentPage
    {
        protected ChangeLineAccountPageVM changeLineAccountPageVM;
        public ChangeLineAccountPage()
        {
            InitializeComponent();
            changeLineAccountPageVM = new ChangeLineAccountPageVM(Navigation);
            BindingContext = changeLineAccountPageVM;
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Setting Text here raises TextChanged, so a saved ID also puts the continue control
            // in its enabled state.
            if (!string.IsNullOrEmpty(Helpers.Settings.GeneralLineId))
            {
                txtLineID.Text = Helpers.Settings.GeneralLineId;
            }
        }

        private void TxtLineID_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Four or more characters enable continuing; "abc" keeps it grey and disabled.
            if (txtLineID.Text.Length > 3)
            {
                RecordCommand.BackgroundColor = Color.FromHex("#150F96");
                changeLineAccountPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                RecordCommand.IsEnabled = true;
            }
            else
            {
                RecordCommand.BackgroundColor = Color.FromHex("#D7D7D7");
                changeLineAccountPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                RecordCommand.IsEnabled = false;
            }
        }

        private async void RecordCommand_Tapped(object sender, EventArgs e)
        {
            // The tap is gated on the background color, not IsEnabled, so this hex must match the
            // enabled color set in TxtLineID_TextChanged.
            if (RecordCommand.BackgroundColor == Color.FromHex("#150F96"))
            {
                // The ID is saved before the update call, so it persists even when the update
                // fails.
                Helpers.Settings.GeneralLineId = txtLineID.Text;
                await changeLineAccountPageVM.PersonalUpdateApi();
                if (changeLineAccountPageVM.FlagSuccess)
                {
                    await Navigation.PushAsync(new ChangeLineAccSuccessPage(changeLineAccountPageVM.LineID));
                }
                else
                {
                    await Navigation.PushAsync(new ChangeLineAccSuccessPage(changeLineAccountPageVM.LineID, false));
                }
            }
        }
    }
}
