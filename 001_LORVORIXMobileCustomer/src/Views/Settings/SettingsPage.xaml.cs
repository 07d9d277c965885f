/*
 * Drives a settings screen whose switches turn biometric sign-in, push notifications and an
 * important-information option on or off, saving each choice as a string in Helpers.Settings. The
 * constructor and OnAppearing copy the saved strings back onto the switches. Assigning IsToggled
 * raises the Toggled handlers when the value changes, so switchcount and the view model's
 * IsUpdatePushNoti let those handlers tell a restore from a user change. Push device registration
 * runs in the notification handler on Android, and on iOS in an UpdateNotiToken message handler
 * that is subscribed only while the page is shown. The back button is intercepted to rebuild the
 * page the user returns to.
 */
using System.Linq;
using LORVORIX.MobileCustomer.Helpers;
using Plugin.Fingerprint;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using NavigationPage = Xamarin.Forms.NavigationPage;
using Xamarin.Forms.Xaml;
using MobileCustomerPushNoti = Plugin.FirebasePushNotification;
namespace LORVORIX.MobileCustomer.Views.Setting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        /// <summary>
        /// Created with this page's Navigation and used as the BindingContext; the Toggled handlers
        /// read its IsNotification and IsShowInformation flags to choose a branch.
        /// </summary>
        protected SettingsPageVM settingsPageVM;
        /// <summary>
        /// Gate for switchFingerFace_Toggled: while it is 0 the handler skips the availability
        /// check and only sets it to 1. It starts at 0, so restoring a saved Yes on first
        /// appearance turns the switch on without a device check; every handler run leaves it at 1.
        /// </summary>
        private int switchcount;
        public SettingsPage(string Pagetype)
        {
            InitializeComponent();
            // The view model must exist before ImportantInformation.IsToggled is set below,
            // because that assignment can raise ImportantInformation_Toggled, which reads
            // settingsPageVM.
            settingsPageVM = new SettingsPageVM(Navigation);
            BindingContext = settingsPageVM;
            // Only the exact string true counts as on; any other stored value leaves the switch
            // off.
            if (Helpers.Settings.GeneralImportentInfoEnabled == "true")
            {
                ImportantInformation.IsToggled = true;
            }
            else
            {
                ImportantInformation.IsToggled = false;
            }
            settingsPageVM.Pagetype = Pagetype;
            On<iOS>().SetUseSafeArea(true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // When notifications are already saved as on, IsUpdatePushNoti starts false, so the
            // next enabling pass skips RegisDevice once and only re-arms the flag. That pass is
            // the Android restore below or the first iOS token message. When notifications are
            // off, it starts true so the next enabling registers the device.
            if (Helpers.Settings.GeneralOpenNotificationEnabled == "true")
            {
                settingsPageVM.IsUpdatePushNoti = false;
            }
            else
            {
                settingsPageVM.IsUpdatePushNoti = true;
            }
            // Subscribed on every appearance and removed in OnDisappearing. The callback hops to
            // the main thread so the loading indicator and view-model updates happen on the UI
            // thread.
            MessagingCenter.Subscribe<string>(this, "UpdateNotiToken", (sender) =>
            {
                Device.BeginInvokeOnMainThread(async () => 
                {
                    settingsPageVM.Showloading = true;
                    // Only iOS registers here; Android registers in
                    // switchOpenNotification_Toggled. A failed registration turns IsNotification
                    // back off.
                    if (Device.RuntimePlatform == "iOS")
                    {
                        if (settingsPageVM.IsUpdatePushNoti)
                        {
                            await settingsPageVM.RegisDevice();
                            if (!settingsPageVM.FlagRegisDeviceSuccess)
                            {
                                settingsPageVM.IsNotification = false;
                            }
                        }
                        else
                        {
                            settingsPageVM.IsUpdatePushNoti = true;
                        }
                    }
                    settingsPageVM.Showloading = false;
                });
            });
            if (Helpers.Settings.GeneralImportentInfoEnabled == "true")
            {
                settingsPageVM.IsShowInformation = true;
                // GetSwitchToggleColor returns a pair for the given state: Item1 is used as the
                // thumb color and Item2 as the on color.
                ImportantInformation.ThumbColor = Utility.Utility.GetSwitchToggleColor(settingsPageVM.IsShowInformation).Item1;
                ImportantInformation.OnColor = Utility.Utility.GetSwitchToggleColor(settingsPageVM.IsShowInformation).Item2;
            }
            else
            {
                settingsPageVM.IsShowInformation = false;
                ImportantInformation.ThumbColor = Utility.Utility.GetSwitchToggleColor(settingsPageVM.IsShowInformation).Item1;
                ImportantInformation.OnColor = Utility.Utility.GetSwitchToggleColor(settingsPageVM.IsShowInformation).Item2;
            }
            // Stored as Yes or No, unlike the true and false strings of the other two settings.
            // With switchcount still 0 from construction, any Toggled event raised by this restore
            // skips the availability check.
            if (Helpers.Settings.GeneralFaceFingerScanEnabled == "Yes")
            {
                switchFingerFace.IsToggled = true;
                switchFingerFace.ThumbColor = Utility.Utility.GetSwitchToggleColor(switchFingerFace.IsToggled).Item1;
                switchFingerFace.OnColor = Utility.Utility.GetSwitchToggleColor(switchFingerFace.IsToggled).Item2;
            }
            else
            {
                // Set before turning the switch off, so a later user toggle to on runs the
                // availability check.
                switchcount = 1;
                switchFingerFace.IsToggled = false;
                switchFingerFace.ThumbColor = Utility.Utility.GetSwitchToggleColor(switchFingerFace.IsToggled).Item1;
                switchFingerFace.OnColor = Utility.Utility.GetSwitchToggleColor(switchFingerFace.IsToggled).Item2;
            }
            settingsPageVM.AppVersion = AppInfo.VersionString;
            // Restoring on here can raise switchOpenNotification_Toggled; with IsUpdatePushNoti
            // false from above, its Android path skips RegisDevice on that pass.
            if (Helpers.Settings.GeneralOpenNotificationEnabled == "true")
            {
                switchOpenNotification.IsToggled = true;
                switchOpenNotification.ThumbColor = Utility.Utility.GetSwitchToggleColor(switchOpenNotification.IsToggled).Item1;
                switchOpenNotification.OnColor = Utility.Utility.GetSwitchToggleColor(switchOpenNotification.IsToggled).Item2;
            }
            else
            {
                switchOpenNotification.IsToggled = false;
                switchOpenNotification.ThumbColor = Utility.Utility.GetSwitchToggleColor(switchOpenNotification.IsToggled).Item1;
                switchOpenNotification.OnColor = Utility.Utility.GetSwitchToggleColor(switchOpenNotification.IsToggled).Item2;
            }
        }
        /// <summary>
        /// Turning the switch on first asks the fingerprint plugin for availability. NoSensor,
        /// NoApi or NoFingerprint sets the status text, shows an alert, stores No and switches back
        /// off. Switching off raises this handler again, so its off branch also runs. Only when
        /// none of those results comes back are Yes stored and ActivateLater set to false.
        /// </summary>
        async void switchFingerFace_Toggled(object sender, ToggledEventArgs e)
        {
            if (switchcount != 0)
            {
                if (switchFingerFace.IsToggled)
                {
                    var availability = await CrossFingerprint.Current.GetAvailabilityAsync(true);
                    if (availability == Plugin.Fingerprint.Abstractions.FingerprintAvailability.NoSensor)
                    {
                        settingsPageVM.FingerPrintStatus = "Your device does not support Finger print feature.";
                        Acr.UserDialogs.UserDialogs.Instance.Alert("Your device does not support Finger print feature.");
                        settingsPageVM.IsFingerPrintSetProper = false;
                        switchFingerFace.IsToggled = false;
                        Helpers.Settings.GeneralFaceFingerScanEnabled = "No";
                        return;
                    }
                    else if (availability == Plugin.Fingerprint.Abstractions.FingerprintAvailability.NoApi)
                    {
                        settingsPageVM.FingerPrintStatus = "Your device does not support Finger print feature.";
                        Acr.UserDialogs.UserDialogs.Instance.Alert("Your device does not support Finger print feature.");
                        settingsPageVM.IsFingerPrintSetProper = false;
                        switchFingerFace.IsToggled = false;
                        Helpers.Settings.GeneralFaceFingerScanEnabled = "No";
                        return;
                    }
                    else if (availability == Plugin.Fingerprint.Abstractions.FingerprintAvailability.NoFingerprint)
                    {
                        settingsPageVM.FingerPrintStatus = "No finger print registered. Please go to the settings of your phone to set a finger print.";
                        Acr.UserDialogs.UserDialogs.Instance.Alert("No finger print registered. Please go to the settings of your phone to set a finger print.");
                        settingsPageVM.IsFingerPrintSetProper = false;
                        switchFingerFace.IsToggled = false;
                        Helpers.Settings.GeneralFaceFingerScanEnabled = "No";
                        return;
                    }
                    Helpers.Settings.GeneralFaceFingerScanEnabled = "Yes";
                    Helpers.Settings.ActivateLater = "false";
                    // The switch is already on here, so this assignment raises no further Toggled
                    // event.
                    switchFingerFace.IsToggled = true;
                    switchFingerFace.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                    switchFingerFace.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
                }
                else
                {
                    // Turning off needs no device check; it stores No and writes ActivateLater.
                    Helpers.Settings.GeneralFaceFingerScanEnabled = "No";
                    Helpers.Settings.ActivateLater = "ture";
                    switchFingerFace.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                    switchFingerFace.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
                }
                switchcount = 1;
            }
            switchcount = 1;
        }
        /// <summary>
        /// Chooses its branch from the view model's IsNotification rather than e.Value. Enabling
        /// stores true, registers with Firebase and subscribes to the general topic. On Android it
        /// then calls RegisDevice, unless IsUpdatePushNoti is false, in which case that pass only
        /// sets the flag back to true. Disabling stores false, leaves the topic and unregisters.
        /// </summary>
        async void switchOpenNotification_Toggled(object sender, ToggledEventArgs e)
        {
            if (settingsPageVM.IsNotification)
            {
                settingsPageVM.IsNotification = true;
                Helpers.Settings.GeneralOpenNotificationEnabled = "true";
                switchOpenNotification.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                switchOpenNotification.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
                MobileCustomerPushNoti.CrossFirebasePushNotification.Current.RegisterForPushNotifications();
                MobileCustomerPushNoti.CrossFirebasePushNotification.Current.Subscribe("general");
                if (Device.RuntimePlatform == "Android")
                {
                    if (settingsPageVM.IsUpdatePushNoti)
                    {
                        await settingsPageVM.RegisDevice();
                        if (!settingsPageVM.FlagRegisDeviceSuccess)
                        {
                            // A failed registration turns notifications back off in the view
                            // model.
                            settingsPageVM.IsNotification = false;
                        }
                    }
                    else
                    {
                        settingsPageVM.IsUpdatePushNoti = true;
                    }
                }
            }
            else
            {
                settingsPageVM.IsNotification = false;
                Helpers.Settings.GeneralOpenNotificationEnabled = "false";
                switchOpenNotification.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                switchOpenNotification.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
                MobileCustomerPushNoti.CrossFirebasePushNotification.Current.Unsubscribe("general");
                MobileCustomerPushNoti.CrossFirebasePushNotification.Current.UnregisterForPushNotifications();
            }
        }

        /// <summary>
        /// Follows the same pattern as the notification handler: the branch comes from
        /// IsShowInformation, the stored value is the string true or false, and the colors follow
        /// e.Value.
        /// </summary>
        async void ImportantInformation_Toggled(object sender, ToggledEventArgs e)
        {
            if (settingsPageVM.IsShowInformation)
            {
                settingsPageVM.IsShowInformation = true;
                Helpers.Settings.GeneralImportentInfoEnabled = "true";
                ImportantInformation.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                ImportantInformation.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
            }
            else
            {
                settingsPageVM.IsShowInformation = false;
                Helpers.Settings.GeneralImportentInfoEnabled = "false";
                ImportantInformation.ThumbColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item1;
                ImportantInformation.OnColor = Utility.Utility.GetSwitchToggleColor(e.Value).Item2;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Paired with the Subscribe in OnAppearing, so the UpdateNotiToken handler does not
            // run while the page is hidden and is not added twice on the next appearance.
            MessagingCenter.Unsubscribe<string>(this, "UpdateNotiToken");
        }
        /// <summary>
        /// Returning true marks the press as handled, so Xamarin.Forms does not pop the page
        /// itself; the navigation below is queued on the main thread instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Coming from the home page, the whole navigation stack is replaced by a new
                // NavigationPage rooted at HomepageCustomerPage.
                if (settingsPageVM.Pagetype == "HomePage")
                {
                    Application.Current.MainPage = new NavigationPage(new HomepageCustomer.HomepageCustomerPage());
                }
                else
                {
                    // Otherwise the page beneath this one is swapped for a fresh OtherPage and
                    // this page is popped. For a stack of A, B, Settings: the remove leaves A,
                    // Settings; the insert gives A, OtherPage, Settings; the pop leaves A,
                    // OtherPage. At least two pages are required; with one, the index Count - 2 is
                    // -1 and the lookup throws.
                    Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    Navigation.InsertPageBefore(new Other.OtherPage(), Navigation.NavigationStack.Last());
                    await Navigation.PopAsync();
                }
            });
            return true;
        }
    }
}
