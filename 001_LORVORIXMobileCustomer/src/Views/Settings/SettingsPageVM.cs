/*
 * Settings-screen view model that loads two server-side preferences (notifications and
 * show-information) into bindable toggles, sends them back, registers the device for push
 * notifications, and routes the screen's navigation commands. GetSettings, ChangeSetting and
 * RegisDevice share one path: check connectivity, run a business-code call on a pool thread with a
 * success and a failure callback, then update bound properties, with an alert instead when there
 * is no network. Showloading is the shared busy flag that the callbacks, the no-network branch and
 * the catch blocks clear. GetSettings fills the two toggles that ChangeSetting later sends.
 */
#region Using
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Autofac;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Views.ChangePassword;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.Landing;
using LORVORIX.MobileCustomer.Views.Language;
using LORVORIX.MobileCustomer.Views.Login;
using LORVORIX.MobileCustomer.Views.Other;
using Plugin.Connectivity;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
#endregion

namespace LORVORIX.MobileCustomer.Views.Setting
{
    #region Settings Page
    #endregion

    public class SettingsPageVM : BaseViewModel
    {
        /// <summary>
        /// Set by whoever opens this page. BackCommandAsync compares it with "HomePage" to choose
        /// between resetting the app root and rebuilding the navigation stack.
        /// </summary>
        public string Pagetype;

        #region Construtor
        /// <summary>
        /// The base constructor receives null. The API methods below check _businessCode before
        /// calling it and silently do nothing when it is null.
        /// </summary>
        public SettingsPageVM(INavigation _Nav) : base(null)

        {
            Navigation = _Nav;

            // Each DelegateCommand wraps an async void handler, so a bound button starts the work
            // without awaiting it, and nothing here disables a command while it is running.
            BackCommand = new DelegateCommand(BackCommandAsync);
            ChangePasswordCommand = new DelegateCommand(ChangePasswordAsync);
            ChangeLanguageCommand = new DelegateCommand(ChangeLanguageAsync);
            SignOutCommand = new DelegateCommand(SignOutCommandAsync);
            DeleteUser = new DelegateCommand(DeleteUserCommandAsync);
        }
        #endregion

        #region Properties
        bool _IsToggled;



        public bool IsToggled
        {
            get { return _IsToggled; }
            set
            {
                // The equality guard raises PropertyChanged only on a real change, so re-assigning
                // the same value from an API response does not re-trigger bound controls. The
                // other setters below follow the same pattern.
                if (_IsToggled == value)
                    return;
                _IsToggled = value;
                OnPropertyChanged(nameof(IsToggled));
            }
        }

        bool _IsNotification;
        public bool IsNotification
        {
            get { return _IsNotification; }
            set
            {
                if (_IsNotification == value)
                    return;
                _IsNotification = value;
                OnPropertyChanged(nameof(IsNotification));
            }
        }

        bool _IsShowInformation;
        public bool IsShowInformation
        {
            get { return _IsShowInformation; }
            set
            {
                if (_IsShowInformation == value)
                    return;
                _IsShowInformation = value;
                OnPropertyChanged(nameof(IsShowInformation));
            }
        }

        string _FingerPrintStatus;
        public string FingerPrintStatus
        {
            get { return _FingerPrintStatus; }
            set
            {
                if (_FingerPrintStatus == value)
                    return;
                _FingerPrintStatus = value;
                OnPropertyChanged(nameof(FingerPrintStatus));
            }
        }

        bool _IsFingerPrintSetProper;
        public bool IsFingerPrintSetProper
        {
            get { return _IsFingerPrintSetProper; }
            set
            {
                if (_IsFingerPrintSetProper == value)
                    return;
                _IsFingerPrintSetProper = value;
                OnPropertyChanged(nameof(IsFingerPrintSetProper));
            }
        }

        bool _Showloading;
        public bool Showloading
        {
            get { return _Showloading; }
            set
            {
                if (_Showloading == value)
                    return;
                _Showloading = value;
                OnPropertyChanged(nameof(Showloading));
            }
        }

        /// <summary>
        /// Computed on every read and never raised through PropertyChanged, so it reflects the
        /// language that was current when the binding first read it. Only the exact value "Thai"
        /// selects the Thai image; any other value, including null, falls back to English.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else
                {
                    return "showloading_en.gif";
                }
            }
        }

        string _AppVersion;
        public string AppVersion
        {
            get { return _AppVersion; }
            set
            {
                if (_AppVersion == value)
                    return;
                _AppVersion = value;
                OnPropertyChanged(nameof(AppVersion));
            }
        }

        bool _IsUpdatePushNoti;
        public bool IsUpdatePushNoti
        {
            get { return _IsUpdatePushNoti; }
            set
            {
                if (_IsUpdatePushNoti == value)
                    return;
                _IsUpdatePushNoti = value;
                OnPropertyChanged(nameof(IsUpdatePushNoti));
            }
        }

        bool _FlagRegisDeviceSuccess;
        public bool FlagRegisDeviceSuccess
        {
            get { return _FlagRegisDeviceSuccess; }
            set
            {
                if (_FlagRegisDeviceSuccess == value)
                    return;
                _FlagRegisDeviceSuccess = value;
                OnPropertyChanged(nameof(FlagRegisDeviceSuccess));
            }
        }
        #endregion

        public DelegateCommand BackCommand { get; }

        public DelegateCommand ChangePasswordCommand { get; }

        public DelegateCommand ChangeLanguageCommand { get; }

        public DelegateCommand SignOutCommand { get; }

        public DelegateCommand DeleteUser { get; }

        #region Public Methods
        public async Task GetSettings()
        {
            try
            {
                // The loader is raised before the connectivity check, so the offline branch must
                // lower it again.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The API call runs on a pool thread. ConfigureAwait(false) means the code
                    // after this await is not tied to the UI context.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.SettingApi(async (resObj) =>
                            {
                                try
                                {
                                    // The `as` cast yields null if the response is not a
                                    // SettingModel, and reading content then throws into the catch
                                    // below, which only hides the loader.
                                    var requestList = (resObj as SettingModel).content;

                                    // The callback runs off the UI thread because of Task.Run, so
                                    // bound properties are set on the main thread. The toggles
                                    // change only when at least one settings row comes back.
                                    Device.BeginInvokeOnMainThread(
                                    async () =>
                                    {
                                        Showloading = false;
                                        // Only the first settings row is used. An empty or null
                                        // list leaves both toggles at their previous values.
                                        if (requestList != null && requestList.Count > 0)
                                        {
                                            IsNotification = requestList[0].noti;
                                            IsShowInformation = requestList[0].showInformation;

                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                // The failure callback ignores its argument and only hides the
                                // loader, so the user gets no message when the server rejects the
                                // request.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                Showloading = false;
                // Uses the fire-and-forget Alert rather than AlertAsync, so the method returns
                // without waiting for the user to dismiss it.
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Unlike the other two API methods, this one does not set Showloading to true. It only
        /// clears the flag when the call finishes.
        /// </summary>
        public async Task ChangeSetting()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // Sends the current values of the two bound toggles. Callers should
                            // change IsNotification or IsShowInformation before calling this,
                            // otherwise the server receives the old state.
                            await _businessCode.ChangeSettingApi(new ChangeSettingRequestModel
                            {
                                noti = IsNotification,
                                showInformation = IsShowInformation
                            }, async (resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(
                                    async () =>
                                    {
                                        Showloading = false;
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                // The failure payload is cast to ChangeSettingResponseModel, and
                                // its string form becomes the alert text.
                                var requestList = objj as ChangeSettingResponseModel;
                                Acr.UserDialogs.UserDialogs.Instance.Alert(requestList.ToString(), "Alert", "Ok");
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        public async Task RegisDevice()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // The request combines Xamarin.Essentials device name, model and
                            // platform with the stored device id and the Firebase token. The token
                            // is awaited inside the object initializer, so the request is built
                            // only after the token has been fetched.
                            await _businessCode.RegisDeviceApi(new RegisterDeviceModel
                            {
                                Name = DeviceInfo.Name,
                                Models = DeviceInfo.Model,
                                DeviceOS = DeviceInfo.Platform.ToString(),
                                Serial = LORVORIX.MobileCustomer.Helpers.Settings.GeneralDeviceId,
                                NotiToken = await CrossFirebasePushNotification.Current.GetTokenAsync(),
                                NotiTokenActive = true,
                                Active = true
                            }, async (resObj) =>
                            {
                                try
                                {
                                    // The response is read as the same RegisterDeviceModel type
                                    // that was sent.
                                    RegisterDeviceModel result = resObj as RegisterDeviceModel;
                                    Device.BeginInvokeOnMainThread(
                                    async () =>
                                    {
                                        Showloading = false;
                                        // The flag is set to true only when the server echoes back
                                        // a non-null NotiToken. A null result or null token leaves
                                        // it unchanged, because this method never resets it to
                                        // false.
                                        if (result != null && result.NotiToken != null)
                                        {
                                            FlagRegisDeviceSuccess = true;
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong please try again.", "Alert", "OK");
                                }
                            }, async (objj) =>
                            {
                                Showloading = false;
                                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong please try again.", "Alert", "OK");
                            });
                        }
                    }).ConfigureAwait(false);

                    // Clears the loader once the Task.Run work has completed, whatever the
                    // callbacks did. The callbacks may also clear it earlier.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                Showloading = false;
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong please try again.", "Alert", "OK");
            }
        }
        #endregion

        #region Private Methods

        private async void ChangeLanguageAsync(object obj)
        {
            // The flag is set before the push so it is already in place when ChangeLanguagePage is
            // constructed and shown.
            Constants.IsSettingPage = true;
            await Navigation.PushAsync(new ChangeLanguagePage());
        }

        private async void ChangePasswordAsync(object obj)
        {
            // Cleared before opening ChangePasswordPage, so that page runs as a normal password
            // change and not in the forgot-password mode the flag name refers to.
            Constants.ForgotPassFlag = false;
            await Navigation.PushAsync(new ChangePasswordPage());
        }

        private async void SignOutCommandAsync(object obj)
        {
            // Pushes LandingPage on top of the current stack. The settings page and the pages
            // beneath it stay in the stack.
            await Navigation.PushAsync(new LandingPage());
        }

        private async void DeleteUserCommandAsync(object obj)
        {
            DeleteAccountPopup deaccpopup = new DeleteAccountPopup();
            // Opens the delete-account popup through Rg.Plugins.Popup; the false argument turns
            // off the popup's open animation.
            await Navigation.PushPopupAsync(deaccpopup, false);
        }

        private async void BackCommandAsync(object obj)
        {
            if (Pagetype == "HomePage")
            {
                // Replaces the whole application root, discarding the current navigation stack in
                // favour of a fresh home page.
                Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
            }
            else
            {
                // Removes the page just below this one. For example, a stack [A, B, Settings]
                // becomes [A, Settings]. The stack needs at least two pages: with only one, the
                // index Count - 2 is -1 and RemovePage fails.
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                // Inserts a new OtherPage just below this page, so [A, Settings] becomes [A,
                // OtherPage, Settings].
                Navigation.InsertPageBefore(new OtherPage(), Navigation.NavigationStack.Last());
                // Popping this page then leaves [A, OtherPage]. The user lands on a freshly built
                // OtherPage rather than the instance that was there before.
                await Navigation.PopAsync();
            }
        }
        #endregion
    }
}
