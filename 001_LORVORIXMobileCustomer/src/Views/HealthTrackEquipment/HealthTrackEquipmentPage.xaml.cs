/*
 * Keeps the page's Apple Health, Google Fit, Fitbit and Garmin switches in step with string flags
 * stored in Settings, using a view model as the binding context. Each time the page appears, it
 * copies those flags into the view model's booleans. The toggle handlers write flags back, reset
 * the cached step and calorie totals when a source is turned off, and recolor the switch. Turning
 * Apple Health on starts a HealthKit connection and listens for its authorization result. That
 * result either fetches health data and turns the other sources off, or clears the Apple Health
 * flag.
 */
using LORVORIX.MobileCustomer.Fitbit;
using LORVORIX.MobileCustomer.GoogleFitInterfaces;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Utility;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.HealthTrackEquipment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HealthTrackEquipmentPage : ContentPage
    {
        /// <summary>
        /// Created in the constructor and set as BindingContext; every handler below reads or
        /// writes its flags.
        /// </summary>
        protected HealthTrackEquipmentVM healthTrackEquipmentVM;

        public HealthTrackEquipmentPage()
        {
            InitializeComponent();
            healthTrackEquipmentVM = new HealthTrackEquipmentVM(this.Navigation);
            BindingContext = healthTrackEquipmentVM;

            // On iOS, keeps page content inside the safe area instead of under the status bar or
            // notch.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

        }


        /// <summary>
        /// Runs on every appearance, so flags changed elsewhere are picked up. Only the exact,
        /// case-sensitive string "true" maps to true; empty, null or any other value gives false.
        /// </summary>
        protected override void OnAppearing()
        {

            base.OnAppearing();

            // Apple Health
            if (Settings.GeneralHelathKit == "true")
            {
                healthTrackEquipmentVM.GeneralHelathKit = true;
            }
            else
            {
                healthTrackEquipmentVM.GeneralHelathKit = false;
            }

            // Google Fit
            if (Settings.GeneralGoogleFit == "true")
            {
                healthTrackEquipmentVM.GeneralGoogleFit = true;
            }
            else
            {
                healthTrackEquipmentVM.GeneralGoogleFit = false;
            }

            // Fit Bit
            if (Settings.GeneralFitBit == "true")
            {
                healthTrackEquipmentVM.GeneralFitBit = true;
            }
            else
            {
                healthTrackEquipmentVM.GeneralFitBit = false;
            }

            // Garmin Fit
            if (Settings.GeneralGarminFit == "true")
            {
                healthTrackEquipmentVM.GeneralGarminFit = true;
            }
            else
            {
                healthTrackEquipmentVM.GeneralGarminFit = false;
            }
        }

        private void AppleHealthSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if (AppleHealthSwitch.IsToggled)
            {
                Settings.GeneralHelathKit = "true";
                // If appleHealth is null, the flag is still saved but no connection is attempted.
                if (healthTrackEquipmentVM.appleHealth != null)
                {
                    healthTrackEquipmentVM.appleHealth.ConnectHealthKit();
                    // Detaching before attaching keeps a single subscription, so repeated toggles
                    // don't run the authorization callback more than once.
                    healthTrackEquipmentVM.appleHealth.OnDailyRequestAuthorization -= AppleHealth_OnDailyRequestAuthorization;
                    healthTrackEquipmentVM.appleHealth.OnDailyRequestAuthorization += AppleHealth_OnDailyRequestAuthorization;
                }

                // The helper returns a pair chosen from the toggle state: Item1 is the thumb color
                // and Item2 the on color.
                AppleHealthSwitch.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                AppleHealthSwitch.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
            }
            else
            {
                // An empty string reads back as false in OnAppearing; the shared totals drop to
                // "0".
                Settings.GeneralHelathKit = string.Empty;
                Settings.GeneralTotalStepsCount = "0";
                Settings.GeneralTotalCalories = "0";

                AppleHealthSwitch.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                AppleHealthSwitch.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
            }
        }

        private void GoogleFitSwitch_Toggled(object sender, ToggledEventArgs e)
        {
                // Turning Google Fit on is undone at once. Setting IsToggled back to false raises
                // Toggled again, so the else branch also runs. The stored flag ends up empty, and
                // the user is told Google Fit is unavailable.
                if (GoogleFitSwitch.IsToggled)
                {
                Settings.GeneralGoogleFit = "false";
                GoogleFitSwitch.IsToggled = false;

                Settings.GeneralGoogleFit = string.Empty;
                Settings.GeneralTotalStepsCount = "0";
                Settings.GeneralTotalCalories = "0";

                GoogleFitSwitch.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                GoogleFitSwitch.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;


                Acr.UserDialogs.UserDialogs.Instance.Alert("No Google Fit Available");

            }
            else
            {
                Settings.GeneralGoogleFit = string.Empty;
                Settings.GeneralTotalStepsCount = "0";
                Settings.GeneralTotalCalories = "0";

                GoogleFitSwitch.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                GoogleFitSwitch.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
            }
        }

        /// <summary>
        /// Toggling Fitbit changes no settings or colors here.
        /// </summary>
        private void FitBitSwitch_Toggled(object sender, ToggledEventArgs e)
        {
        }


        /// <summary>
        /// Raised after a HealthKit authorization request; e.Value is true when access was granted.
        /// </summary>
        void AppleHealth_OnDailyRequestAuthorization(object source, HealthRequestAuthorizationEventArgs e)
        {
            if (e.Value)
            {
                healthTrackEquipmentVM.appleHealth.GetHealthData();

                // Apple Health becomes the only active source. Only the view model flags are
                // cleared here, not Settings. The Fitbit token revocation is started without being
                // awaited.
                healthTrackEquipmentVM.GeneralGoogleFit = false;
                healthTrackEquipmentVM.GeneralFitBit = false;
                healthTrackEquipmentVM.GeneralGarminFit = false;
                FitbitConnect.RevokeTokenAsync();
            }
            else
            {
                // On denial, the Apple Health flag in the view model is cleared.
                healthTrackEquipmentVM.GeneralHelathKit = false;
            }
        }

    }
}
