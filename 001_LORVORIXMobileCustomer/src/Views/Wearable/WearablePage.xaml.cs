/*
 * Settings page for wearable health sources that binds to a view model and reacts to switch
 * toggles, storing each choice in Settings as strings. Turning Apple Health on stores "true",
 * connects HealthKit and waits for an authorization event. When that event reports approval,
 * health data is fetched, the view model's other source flags are cleared and the Fitbit token is
 * revoked. Turning a source off resets the stored step and calorie totals to "0". Switching Google
 * Fit on is reverted at once and an alert is shown.
 */
using System;
using LORVORIX.MobileCustomer.GoogleFitInterfaces;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Wearable
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WearablePage : ContentPage
    {
        /// <summary>
        /// Created in the constructor and shared by every handler; its appleHealth member is
        /// null-checked before use.
        /// </summary>
        protected WearablePageVM wearablePageVM;

        public WearablePage()
        {
            InitializeComponent();
            wearablePageVM = new WearablePageVM(Navigation);
            BindingContext = wearablePageVM;
            // Keeps the page content inside the iOS safe area.
            On<iOS>().SetUseSafeArea(true);
        }

        void AppleHealthSwitch_Toggled(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
        {

            if (SwitchAppleHealthKit.IsToggled)
            {
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralHelathKit = "true";
                if (wearablePageVM.appleHealth != null)
                {
                    wearablePageVM.appleHealth.ConnectHealthKit();
                    // Removing the handler before adding it leaves exactly one subscription after
                    // repeated toggles, so one authorization result triggers a single data fetch.
                    wearablePageVM.appleHealth.OnDailyRequestAuthorization -= AppleHealth_OnDailyRequestAuthorization;
                    wearablePageVM.appleHealth.OnDailyRequestAuthorization += AppleHealth_OnDailyRequestAuthorization;
                }

                // The helper returns a pair chosen by the new toggle value: Item1 is the thumb
                // color and Item2 the on color.
                SwitchAppleHealthKit.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                SwitchAppleHealthKit.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;

            }
            else
            {
                // An empty string marks HealthKit as off, and the stored totals go back to "0".
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralHelathKit = string.Empty;

                LORVORIX.MobileCustomer.Helpers.Settings.GeneralTotalStepsCount = "0";
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralTotalCalories = "0";
                SwitchAppleHealthKit.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                SwitchAppleHealthKit.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
            }

        }

        void GoogleFitSwitch_Toggled(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
        {
            if (SwitchGoogleFit.IsToggled)
            {
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit = "false";
                // Setting IsToggled to false raises Toggled again, which runs the else branch
                // below.
                SwitchGoogleFit.IsToggled = false;
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit = string.Empty;
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralTotalStepsCount = "0";
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralTotalCalories = "0";
                SwitchGoogleFit.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                SwitchGoogleFit.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
                Acr.UserDialogs.UserDialogs.Instance.Alert("No Google Fit Available");
            }
            else
            {
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralGoogleFit = string.Empty;
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralTotalStepsCount = "0";
                LORVORIX.MobileCustomer.Helpers.Settings.GeneralTotalCalories = "0";
                SwitchGoogleFit.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                SwitchGoogleFit.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
            }

        }

        void Fitbit_Toggled(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
        {

        }

        void Xiaomi_Toggled(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
        {

        }
        /// <summary>
        /// Raised by appleHealth once HealthKit authorization completes; e.Value is true when
        /// access was granted.
        /// </summary>
        private void AppleHealth_OnDailyRequestAuthorization(object source, HealthRequestAuthorizationEventArgs e)
        {
            if (e.Value)
            {
                wearablePageVM.appleHealth.GetHealthData();
                // Apple Health becomes the only active source, so the other source flags on the
                // view model are cleared.
                wearablePageVM.GeneralGoogleFit = false;
                wearablePageVM.GeneralFitBit = false;
                wearablePageVM.GeneralGarminFit = false;
                Fitbit.FitbitConnect.RevokeTokenAsync();
            }
            else
            {
                // On denial, only the view model's HealthKit flag is cleared.
                wearablePageVM.GeneralHelathKit = false;
            }
        }

    }
}
