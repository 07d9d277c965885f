/*
 * Drives a six-digit PIN login screen with an optional fingerprint login for a Xamarin.Forms app.
 * OnKeyBoardAsync and DeleteCommandAsync handle keypad taps and deletions. They keep the PIN text,
 * the six dot images and currentPinPos in step, and recolor the continue button through
 * RecordBtnEnable. ContinueCommandAsync and OpenFingerPrintLoginPopupPage end in the same
 * sequence: call the pass-code API on a background thread, then on the main thread fetch consent
 * with GetConsentAsync and choose the next page from ConsentTelemedFlag, the stored consent
 * version and OnResume. A forgotten PIN is routed to a verification or registration page chosen
 * from stored policy and nationality settings.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.ForeignerInfo;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.NewCustomer;
using LORVORIX.MobileCustomer.Views.NoPolicy;
using LORVORIX.MobileCustomer.Views.TermsCondition;
using Plugin.Connectivity;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Login
{
    /// <summary>
    /// View model bound to the login page; every bindable property raises change notification by
    /// name, so the view redraws the dots, button color, loader and title rows when they change.
    /// </summary>
    public class LoginVM : BaseViewModel
    {
        /// <summary>
        /// Number of digits entered so far, from 0 to 6; the keypad and delete handlers keep it
        /// equal to PIN.Length, and it is reset to 0 after a rejected PIN.
        /// </summary>
        private int currentPinPos;
        /// <summary>
        /// Wrong-PIN attempt counter starting at 1; ContinueCommandAsync increments it after each
        /// mismatch and shows the error popup once it exceeds 2, that is on the third wrong PIN.
        /// </summary>
        private int i = 1;
        /// <summary>
        /// Origin tag passed to the verification or registration page on the forgot-PIN path; set
        /// to "LoginPage" just before navigating.
        /// </summary>
        public string ispagetype = string.Empty;
        private FingerPrintLoginPopupPage _FingerPrintPopupPage;
        /// <summary>
        /// Holds the error popup pushed after repeated wrong PINs.
        /// </summary>
        private LoginErrorPopupPage _loginErrorPopupPage;
        private bool _FingerLoginVisible;
        /// <summary>
        /// Initial button color before any key is pressed; RecordBtnEnable replaces it with one of
        /// its own two values on the first key or delete.
        /// </summary>
        private string _ContinueBtnColor = "#C9D0D3";
        private string _PIN = string.Empty;
        /// <summary>
        /// Each CodeImg field is the image for one PIN dot; the gray image marks an empty position
        /// and the blue image a filled one.
        /// </summary>
        private string _CodeImg1 = "Ellipse_gray.png";
        private string _CodeImg2 = "Ellipse_gray.png";
        private string _CodeImg3 = "Ellipse_gray.png";
        private string _CodeImg4 = "Ellipse_gray.png";
        private string _CodeImg5 = "Ellipse_gray.png";
        private string _CodeImg6 = "Ellipse_gray.png";
        /// <summary>
        /// Message text set by FingerLoginCommandAsync for each availability result; it is shown in
        /// that method's final alert when the sensor is not usable.
        /// </summary>
        private string _FingerPrintStatus;
        private string _BlueFingerPrint = "icon_blueFinger.png";
        /// <summary>
        /// True only after an availability check returned Available; the unusable results set it to
        /// false.
        /// </summary>
        private bool _IsFingerPrintSetProper;
        /// <summary>
        /// Loader flag, raised before a server call and lowered on every path that finishes the
        /// call or hits the offline or exception branches.
        /// </summary>
        private bool _Showloading;
        /// <summary>
        /// When true, the screen was opened over an existing session: a successful login pops back
        /// instead of replacing the root page, and the back command does nothing.
        /// </summary>
        private bool _OnResume;

        /// <summary>
        /// Becomes true only when the consent lookup returns at least one record; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _ConsentTelemedFlag;
        /// <summary>
        /// Title area row heights: two rows sized to their content and one taking the remaining
        /// space.
        /// </summary>
        GridLength _TitleRow0 = new GridLength(1, GridUnitType.Auto);
        GridLength _TitleRow1 = new GridLength(1, GridUnitType.Auto);
        GridLength _TitleRow2 = new GridLength(1, GridUnitType.Star);

        public LoginVM(INavigation _Nav) : base(null)
        {
            // Every command handler below uses this navigation to push, pop or show popups, so it
            // must be set before any command runs.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            DeletePINCommand = new DelegateCommand(DeleteCommandAsync);
            FingerLoginCommand = new DelegateCommand(FingerLoginCommandAsync);
            ForgetPinCommand = new DelegateCommand(ForgetPinCommandAsync);
            // Typed with a string parameter: the digit text that each tap appends to the PIN.
            KeyBoardCommand = new Command<string>(OnKeyBoardAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);

            var ActivateLaterVariable = Settings.ActivateLater;
            // Clears any forgot-PIN mode left from an earlier visit; ForgetPinCommandAsync sets it
            // back to true.
            Constants.ForgotPassFlag = false;

            // Shows the fingerprint button only when the stored setting is exactly "Yes"; any
            // other value, including an unset one, hides it.
            if (Settings.GeneralFaceFingerScanEnabled == "Yes")
                FingerLoginVisible = true;
            else
                FingerLoginVisible = false;
        }

        public bool FingerLoginVisible
        {
            get
            {
                return _FingerLoginVisible;
            }
            set
            {
                if (_FingerLoginVisible != value)
                {
                    _FingerLoginVisible = value;
                    OnPropertyChanged("FingerLoginVisible");
                }
            }
        }

        public string ContinueBtnColor
        {
            get
            {
                return _ContinueBtnColor;
            }
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged("ContinueBtnColor");
                }
            }
        }

        /// <summary>
        /// The digits typed so far; the keypad handler never lets it grow past six characters.
        /// </summary>
        public string PIN
        {
            get
            {
                return _PIN;
            }
            set
            {
                if (_PIN != value)
                {
                    _PIN = value;
                    OnPropertyChanged("PIN");
                }
            }
        }

        public string CodeImg1
        {
            get
            {
                return _CodeImg1;
            }
            set
            {
                if (_CodeImg1 != value)
                {
                    _CodeImg1 = value;
                    OnPropertyChanged("CodeImg1");
                }
            }
        }

        public string CodeImg2
        {
            get
            {
                return _CodeImg2;
            }
            set
            {
                if (_CodeImg2 != value)
                {
                    _CodeImg2 = value;
                    OnPropertyChanged("CodeImg2");
                }
            }
        }

        public string CodeImg3
        {
            get
            {
                return _CodeImg3;
            }
            set
            {
                if (_CodeImg3 != value)
                {
                    _CodeImg3 = value;
                    OnPropertyChanged("CodeImg3");
                }
            }
        }

        public string CodeImg4
        {
            get
            {
                return _CodeImg4;
            }
            set
            {
                if (_CodeImg4 != value)
                {
                    _CodeImg4 = value;
                    OnPropertyChanged("CodeImg4");
                }
            }
        }

        public string CodeImg5
        {
            get
            {
                return _CodeImg5;
            }
            set
            {
                if (_CodeImg5 != value)
                {
                    _CodeImg5 = value;
                    OnPropertyChanged("CodeImg5");
                }
            }
        }

        public string CodeImg6
        {
            get
            {
                return _CodeImg6;
            }
            set
            {
                if (_CodeImg6 != value)
                {
                    _CodeImg6 = value;
                    OnPropertyChanged("CodeImg6");
                }
            }
        }

        public string FingerPrintStatus
        {
            get
            {
                return _FingerPrintStatus;
            }
            set
            {
                if (_FingerPrintStatus != value)
                {
                    _FingerPrintStatus = value;
                    OnPropertyChanged("FingerPrintStatus");
                }
            }
        }

        public bool IsFingerPrintSetProper
        {
            get
            {
                return _IsFingerPrintSetProper;
            }
            set
            {
                if (_IsFingerPrintSetProper != value)
                {
                    _IsFingerPrintSetProper = value;
                    OnPropertyChanged("IsFingerPrintSetProper");
                }
            }
        }

        public string BlueFingerPrint
        {
            get
            {
                return _BlueFingerPrint;
            }
            set
            {
                if (_BlueFingerPrint != value)
                {
                    _BlueFingerPrint = value;
                    OnPropertyChanged("BlueFingerPrint");
                }
            }
        }

        public bool Showloading
        {
            get
            {
                return _Showloading;
            }
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
        }

        /// <summary>
        /// Chosen on every read from the language setting: "Thai" gives the Thai loader image and
        /// any other value the English one. No change notification is raised, so a language switch
        /// shows only when the binding reads the property again.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else
                {
                    return "showloading_en.gif";
                }
            }
        }

        public bool OnResume
        {
            get
            {
                return _OnResume;
            }
            set
            {
                if (_OnResume != value)
                {
                    _OnResume = value;
                    OnPropertyChanged("OnResume");
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, the title row setters raise change notification even when
        /// the new value equals the old one.
        /// </summary>
        public GridLength TitleRow0
        {
            get
            {
                return _TitleRow0;
            }

            set
            {
                _TitleRow0 = value;
                OnPropertyChanged("TitleRow0");
            }
        }

        public GridLength TitleRow1
        {
            get
            {
                return _TitleRow1;
            }

            set
            {
                _TitleRow1 = value;
                OnPropertyChanged("TitleRow1");
            }
        }

        public GridLength TitleRow2
        {
            get
            {
                return _TitleRow2;
            }

            set
            {
                _TitleRow2 = value;
                OnPropertyChanged("TitleRow2");
            }
        }

        public bool ConsentTelemedFlag
        {
            get
            {
                return _ConsentTelemedFlag;
            }
            set
            {
                if (_ConsentTelemedFlag != value)
                {
                    _ConsentTelemedFlag = value;
                    OnPropertyChanged("ConsentTelemedFlag");
                }
            }
        }

        public DelegateCommand BackCommand { get; }

        public Command KeyBoardCommand { get; set; }

        public DelegateCommand ContinueCommand { get; }

        public DelegateCommand FingerLoginCommand { get; }

        public DelegateCommand DeletePINCommand { get; }

        public DelegateCommand ForgetPinCommand { get; }

        /// <summary>
        /// Runs when Continue is tapped. FlagClick, kept in the base view model, is cleared on
        /// entry and set again at the end, so a second tap while this runs is ignored.
        /// </summary>
        private async void ContinueCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;

                // With fewer than six digits entered, the method only restores FlagClick and does
                // nothing else.
                if (currentPinPos == 6)
                {
                    // Compares the typed PIN with the PIN stored on the device; only an exact
                    // string match goes on to the server call.
                    if (PIN == Settings.SaveConfirmPin)
                    {
                        try
                        {
                            Showloading = true;
                            // Connectivity is checked once before the call; when offline, the
                            // loader is hidden and an alert is shown, and the entered PIN is left
                            // as it is.
                            if (CrossConnectivity.Current.IsConnected)
                            {
                                // The API call runs on a thread-pool thread; because of
                                // ConfigureAwait(false), the code after this await may also
                                // continue off the UI thread.
                                await Task.Run(async () =>
                                {
                                    // If the business layer is not set, the task completes without
                                    // doing anything and the loader stays visible.
                                    if (_businessCode != null)
                                    {
                                        // The success callback and the failure callback below both
                                        // lead to the same consent check and navigation, so a next
                                        // page is chosen even when the pass-code call reports an
                                        // error.
                                        await _businessCode.PassCodeApi(new PassCodeResponseModel(), async (resObj) =>
                                        {
                                            // Task.Run completes as soon as CheckConsent returns,
                                            // and CheckConsent only queues work to the main
                                            // thread, so this await does not wait for the
                                            // navigation.
                                            await Task.Run(CheckConsent);
                                            async void CheckConsent()
                                            {
                                                // UI-bound properties and navigation are changed
                                                // only inside BeginInvokeOnMainThread, since the
                                                // callback can arrive on a background thread.
                                                Device.BeginInvokeOnMainThread(async () =>
                                                {
                                                    Showloading = false;
                                                    // Consent is fetched first because
                                                    // ConsentTelemedFlag is read right after;
                                                    // GetConsentAsync sets the flag from a main-thread
                                                    // callback of its own.
                                                    await GetConsentAsync();

                                                    // Resumed session: pops back to the page underneath
                                                    // when consent exists or the stored consent version
                                                    // is "Reg_1"; otherwise the root becomes the terms
                                                    // page opened with "Launch".
                                                    if (OnResume)
                                                    {
                                                        if (ConsentTelemedFlag)
                                                            await Navigation.PopAsync();
                                                        else if (Settings.GeneralCurrentConsentRegisterVersion == "Reg_1")
                                                            await Navigation.PopAsync();
                                                        else
                                                            Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));

                                                    }
                                                    else 
                                                    {
                                                        // Fresh login: the root page is replaced, so Back
                                                        // cannot return to the login page. The home page is
                                                        // used when consent is known, the terms page
                                                        // otherwise.
                                                        if (ConsentTelemedFlag)
                                                            Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                                        else if (Settings.GeneralCurrentConsentRegisterVersion == "Reg_1")
                                                            Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                                        else
                                                            Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));
                                                    }
                                                });
                                            }
                                        }, (objj) =>
                                        {
                                            // Failure path of the pass-code call; it repeats the
                                            // success path step for step.
                                            Device.BeginInvokeOnMainThread(async () =>
                                            {
                                                Showloading = false;
                                                await GetConsentAsync();

                                                if (OnResume)
                                                {
                                                    if (ConsentTelemedFlag)
                                                        await Navigation.PopAsync();
                                                    else if (Settings.GeneralCurrentConsentRegisterVersion == "Reg_1")
                                                        await Navigation.PopAsync();
                                                    else
                                                        Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));

                                                }
                                                else
                                                {
                                                    if (ConsentTelemedFlag)
                                                        Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                                    else if (Settings.GeneralCurrentConsentRegisterVersion == "Reg_1")
                                                        Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                                    else
                                                        Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));
                                                }
                                            });
                                        });
                                    }
                                }).ConfigureAwait(false);
                            }
                            else
                            {
                                Showloading = false;
                                // Awaited, so FlagClick is restored at the end of the method only
                                // after the user dismisses the alert.
                                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                            }

                        }
                        catch (Exception)
                        {
                            // Exceptions thrown inside the awaited background task also arrive
                            // here; FlagClick is restored at once and the loader hidden.
                            FlagClick = true;
                            Showloading = false;
                            Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                        }
                    }
                    else
                    {
                        // Wrong PIN. Worked count: i is 1 on the first mismatch and 2 on the
                        // second, so both show the retry alert and reset the entry. On the third
                        // mismatch i is 3, the error popup is pushed, and the entered PIN is left
                        // in place.
                        if (i>2)
                        {
                            _loginErrorPopupPage = new LoginErrorPopupPage();
                            await Navigation.PushPopupAsync(_loginErrorPopupPage);
                        }
                        else
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Alert(AppResource.txtPopupPasscode, AppResource.txtAlert, AppResource.txtOK);
                            // Resets all six dots, the PIN text and the position together, so
                            // PIN.Length equals currentPinPos again for the next entry.
                            CodeImg1 = CodeImg2 = CodeImg3 = CodeImg4 = CodeImg5 = CodeImg6 = "Ellipse_gray.png";
                            PIN = string.Empty;
                            currentPinPos = 0;
                            // Returns the button to its incomplete color now that the PIN is
                            // empty.
                            await RecordBtnEnable();
                        }

                        // Incremented after either branch, so the counter keeps rising past 3 on
                        // further mismatches.
                        i++;
                    }
                }
                // Reached on every path, including after the catch, which restored the flag
                // already.
                FlagClick = true;
            }
        }

        /// <summary>
        /// Back is ignored when OnResume is true, so a resumed user cannot leave the login screen
        /// through this command.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            if (!OnResume)
                await Navigation.PopAsync();
        }

        /// <summary>
        /// Appends one keypad digit. Example: with PIN "123" and currentPinPos 3, tapping "4" gives
        /// PIN "1234" and currentPinPos 4; CodeImg4 turns blue and the button keeps its incomplete
        /// color. The length check drops taps beyond six digits.
        /// </summary>
        private async void OnKeyBoardAsync(string key)
        {
            if (PIN.Length < 6)
            {
                PIN += key;
                // The extra bound keeps the position at most 6 even if PIN and position ever
                // differ.
                if (currentPinPos < 6)
                    currentPinPos++;

                // Only the dot for the new position changes; the earlier dots are already blue.
                if (currentPinPos == 1)
                {
                    CodeImg1 = "Ellipse_Blue.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 2)
                {
                    CodeImg2 = "Ellipse_Blue.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 3)
                {
                    CodeImg3 = "Ellipse_Blue.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 4)
                {
                    CodeImg4 = "Ellipse_Blue.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 5)
                {
                    CodeImg5 = "Ellipse_Blue.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 6)
                {
                    CodeImg6 = "Ellipse_Blue.png";
                    await RecordBtnEnable();
                }
            }
        }

        /// <summary>
        /// Removes the last digit and grays its dot. Example: PIN "12345" with currentPinPos 5
        /// becomes "1234"; CodeImg5 turns gray and currentPinPos drops to 4. With no digits
        /// entered, currentPinPos is 0 and the call does nothing.
        /// </summary>
        private async void DeleteCommandAsync(object obj)
        {
            if (currentPinPos > 0 && currentPinPos < 7)
            {
                // Relies on PIN having as many characters as currentPinPos; since the position is
                // greater than 0, the string is not empty.
                PIN = PIN.Remove(PIN.Length - 1, 1);

                if (currentPinPos == 1)
                {
                    CodeImg1 = "Ellipse_gray.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 2)
                {
                    CodeImg2 = "Ellipse_gray.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 3)
                {
                    CodeImg3 = "Ellipse_gray.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 4)
                {
                    CodeImg4 = "Ellipse_gray.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 5)
                {
                    CodeImg5 = "Ellipse_gray.png";
                    await RecordBtnEnable();
                }
                if (currentPinPos == 6)
                {
                    CodeImg6 = "Ellipse_gray.png";
                    await RecordBtnEnable();
                }
                // The position is lowered only after the dot at the old position is grayed;
                // swapping these steps would gray the wrong dot.
                if (currentPinPos > 0)
                    currentPinPos--;
            }
        }

        /// <summary>
        /// Sets the continue button color: one value only when both the text and the position are
        /// at six digits, another for every shorter entry. It awaits nothing, so it completes
        /// synchronously.
        /// </summary>
        private async Task RecordBtnEnable()
        {
            try
            {
                if (PIN.Length == 6 && currentPinPos == 6)
                {
                    ContinueBtnColor = "#150F96";
                }
                else
                {
                    ContinueBtnColor = "#D7D7D7";
                }
            }
            catch (Exception)
            {

            }
        }

        #region Login With Fingerprint
        /// <summary>
        /// Fingerprint button handler. It first asks Plugin.Fingerprint whether biometric login can
        /// run, passing true. It stops with an alert when there is no sensor, no platform support
        /// or no enrolled fingerprint.
        /// </summary>
        private async void FingerLoginCommandAsync(object obj)
        {
            FingerprintAvailability availability = await CrossFingerprint.Current.GetAvailabilityAsync(true);
            if (availability == FingerprintAvailability.NoSensor)
            {
                FingerPrintStatus = "Your device does not support Finger print feature.";
                Acr.UserDialogs.UserDialogs.Instance.Alert("Your device does not support Finger print feature.");
                IsFingerPrintSetProper = false;
                return;
            }
            else if (availability == FingerprintAvailability.NoApi)
            {
                FingerPrintStatus = "Your device does not support Finger print feature.";
                Acr.UserDialogs.UserDialogs.Instance.Alert("Your device does not support Finger print feature.");
                IsFingerPrintSetProper = false;
                return;
            }
            else if (availability == FingerprintAvailability.NoFingerprint)
            {
                FingerPrintStatus = "No finger print registered. Please go to the settings of your phone to set a finger print.";
                Acr.UserDialogs.UserDialogs.Instance.Alert("No finger print registered. Please go to the settings of your phone to set a finger print.");
                IsFingerPrintSetProper = false;
                return;
            }
            else if (availability == FingerprintAvailability.Available)
            {
                // An available sensor also turns the fingerprint setting on and clears the
                // activate-later setting; both are stored before any scan succeeds.
                Settings.GeneralFaceFingerScanEnabled = "Yes";
                Settings.ActivateLater = "false";
                IsFingerPrintSetProper = true;
                FingerPrintStatus = "Please tap on Finger Print Option to Login through Finger Print.";
            }
            // For availability values not handled above, no branch runs, and this check uses
            // whatever IsFingerPrintSetProper and FingerPrintStatus held from an earlier call.
            if (IsFingerPrintSetProper)
            {
                // On devices flagged IsiPhoneX, the platform ILocalAuth service performs the
                // authentication, and its result does not come back through this method.
                if (Constants.IsiPhoneX)
                {
                    DependencyService.Get<ILocalAuth>().AuthenticateUser();
                }
                else
                {
                    await OpenFingerPrintLoginPopupPage();
                }
            }
            else
            {
                // UserDialog is the base view model's dialog service; this alert shows the stored
                // status text.
                await UserDialog.AlertAsync(FingerPrintStatus, "Alert", "Ok");
            }
        }
        #endregion
        #region ForgetPin
        /// <summary>
        /// Forgot-PIN routing. It turns on forgot-PIN mode and copies nationality and policy into
        /// Constants for the pages that follow. With policy "HavePolicy", Thai users go to
        /// ID-number verification and others to the foreigner info page. Otherwise policy becomes
        /// "NotYetHavePolicy"; Thai users go to registration and others again to the foreigner info
        /// page.
        /// </summary>
        private async void ForgetPinCommandAsync(object obj)
        {
            ispagetype = "LoginPage";
            Constants.ForgotPassFlag = true;
            Constants.Nationality = Settings.GeneralThaiPeople;

            if (Settings.GeneralUserPolicy == "HavePolicy")
            {
                Constants.Policy = Settings.GeneralUserPolicy;

                // The false argument and ispagetype are passed straight to the target page's
                // constructor.
                if (Settings.GeneralThaiPeople == "Thai")
                    await Navigation.PushAsync(new IdNumberVerifyPage(false, ispagetype));
                else
                    await Navigation.PushAsync(new ForeignerInfoPage());
            }
            else
            {
                Constants.Policy = "NotYetHavePolicy";

                if (Settings.GeneralThaiPeople == "Thai")
                    await Navigation.PushAsync(new RegisterInfoPage(false, ispagetype));
                else
                    await Navigation.PushAsync(new ForeignerInfoPage());
            }
        }
        #endregion
        #region Fingerprint 
        /// <summary>
        /// Scans the fingerprint and, on success, logs in exactly as a correct PIN does. It is
        /// public and repeats the IsiPhoneX check, so callers other than FingerLoginCommandAsync
        /// get the same device split.
        /// </summary>
        public async Task OpenFingerPrintLoginPopupPage()
        {
            if (Constants.IsiPhoneX)
            {
                DependencyService.Get<ILocalAuth>().AuthenticateUser();
            }
            else
            {
                // Reads availability again just before scanning: NoSensor and NoFingerprint show
                // an alert and return, Available scans, and any other value ends the method with
                // no message.
                var availabilityFingerprint = await CrossFingerprint.Current.GetAvailabilityAsync(true);
                if (availabilityFingerprint == FingerprintAvailability.NoSensor)
                {
                    UserDialogs.Instance.Alert("Your device does not support Finger print feature.", "Alert", "OK");
                    return;
                }
                else if (availabilityFingerprint == FingerprintAvailability.NoFingerprint)
                {
                    UserDialogs.Instance.Alert("Finger print settings of your phone has been changed. You can not use finger print feature now.", "Alert", "OK");
                    return;
                }
                else if (availabilityFingerprint == FingerprintAvailability.Available)
                {
                    // Scan dialog with a cancel button; everything below depends on its result.
                    var dialogConfig = new AuthenticationRequestConfiguration("Alert", "Use your finger print to verify your identity.")
                    {
                        CancelTitle = "Cancel",
                        FallbackTitle = ""
                    };

                    var Scanresult = await CrossFingerprint.Current.AuthenticateAsync(dialogConfig);
                    if (Scanresult.Authenticated == true)
                    {
                        // Tells any subscriber to "HideFingerDialog" to close the fingerprint
                        // dialog before the loader is shown; the sender is an empty string.
                        MessagingCenter.Send("", "HideFingerDialog");
                        try
                        {
                            Showloading = true;
                            if (CrossConnectivity.Current.IsConnected)
                            {
                                // Same pass-code call, consent check and navigation as
                                // ContinueCommandAsync; both callbacks choose the next page the
                                // same way.
                                await Task.Run(async () =>
                                {
                                    if (_businessCode != null)
                                    {
                                        await _businessCode.PassCodeApi(new PassCodeResponseModel(), async (resObj) =>
                                        {
                                            await Task.Run(CheckConsent);
                                            async void CheckConsent()
                                            {
                                                Device.BeginInvokeOnMainThread(async () =>
                                                {
                                                    Showloading = false;
                                                    await GetConsentAsync();

                                                    if (OnResume)
                                                    {
                                                        if (ConsentTelemedFlag)
                                                            await Navigation.PopAsync();
                                                        else if (Settings.GeneralCurrentConsentRegisterVersion == "Reg_1")
                                                            await Navigation.PopAsync();
                                                        else
                                                            Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));
                                                    }
                                                    else
                                                    {
                                                        if (ConsentTelemedFlag)
                                                            Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                                        else if (Settings.GeneralCurrentConsentRegisterVersion == "Reg_1")
                                                            Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                                        else
                                                            Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));
                                                    }
                                                });
                                            }
                                        }, (objj) =>
                                        {
                                            Device.BeginInvokeOnMainThread(async () =>
                                            {
                                                Showloading = false;
                                                await GetConsentAsync();

                                                if (OnResume)
                                                {
                                                    if (ConsentTelemedFlag)
                                                        await Navigation.PopAsync();
                                                    else if (Settings.GeneralCurrentConsentRegisterVersion == "Reg_1")
                                                        await Navigation.PopAsync();
                                                    else
                                                        Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));
                                                }
                                                else
                                                {
                                                    if (ConsentTelemedFlag)
                                                        Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                                    else if (Settings.GeneralCurrentConsentRegisterVersion == "Reg_1")
                                                        Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                                    else
                                                        Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));
                                                }
                                            });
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
                        catch (Exception)
                        {
                            // Only hides the loader and shows an alert; the fingerprint path does
                            // not use FlagClick.
                            Showloading = false;
                            Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                        }
                    }
                    // Also runs after a success: a successful scan has status Succeeded, which
                    // none of these branches match, and a cancelled scan skips the block entirely.
                    if (Scanresult.Status != FingerprintAuthenticationResultStatus.Canceled)
                    {
                        // Failed, NotAvailable, Unknown and TooManyAttempts all show the same "not
                        // found" alert and return.
                        if (Scanresult.Status == FingerprintAuthenticationResultStatus.Failed)
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                            return;
                        }
                        else if (Scanresult.Status == FingerprintAuthenticationResultStatus.NotAvailable)
                        {

                            Acr.UserDialogs.UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                            return;
                        }
                        else if (Scanresult.Status == FingerprintAuthenticationResultStatus.Unknown)
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                            return;
                        }
                        else if (Scanresult.Status == FingerprintAuthenticationResultStatus.UnknownError)
                        {
                            // UnknownError returns without any alert.
                            return;
                        }
                        else if (Scanresult.Status == FingerprintAuthenticationResultStatus.TooManyAttempts)
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up consent records for version "Reg_1". It sets ConsentTelemedFlag to true when
        /// the result is a non-empty ObservableCollection&lt;ConsentDataResponseModel&gt;. Being
        /// offline, a missing business layer, the failure callback, a null or mismatched result, an
        /// empty list or any exception all leave the flag unchanged.
        /// </summary>
        public async Task GetConsentAsync()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetConsentApi("Reg_1", async (resObj) =>
                            {
                                try
                                {
                                    // The as-cast yields null when the callback result is of
                                    // another type, and the null check below treats that like
                                    // having no consent.
                                    var response = resObj as ObservableCollection<ConsentDataResponseModel>;
                                    // The flag is assigned inside BeginInvokeOnMainThread, so the
                                    // assignment is queued to the UI thread rather than made
                                    // before this callback returns.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (response != null)
                                        {
                                            if (response.Any())
                                            {
                                                ConsentTelemedFlag = true;
                                            }
                                        }
                                    });
                                }
                                catch (Exception)
                                {

                                }

                            }, async (objj) =>
                            {

                            });
                        }
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
