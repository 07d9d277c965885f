/*
 * Backs the registration-details screen. It holds the first name, last name and e-mail the user
 * types, removes spaces from them, and drives the look of the terms checkbox and the Continue
 * button. The Continue command runs Validate and copies the fields into the shared
 * Constants.NewUserRegitration record. It then branches on Constants.Nationality and
 * Constants.ForgotPassFlag: Thai users go to mobile verification, the forgot-password path first
 * calls VerifyUserData and reads Verify, and other users request an e-mail OTP through GetOtpCode
 * before the OTP entry page opens. GetOtpCode and VerifyUserData both check connectivity, call the
 * business layer on a worker task, and apply the reply through callbacks posted to the main
 * thread.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Views.NewCustomer;
using LORVORIX.MobileCustomer.Views.OTPNumber;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.NoPolicy
{
    public class RegisterInfoPageVM : BaseViewModel
    {
        /// <summary>
        /// This is a public field, not a property, so changing it raises no PropertyChanged
        /// notification.
        /// </summary>
        public string IsPage = "RegisterPage";
        private const string _mail = @"^([0-9a-zA-Z]([\+\-_\.][0-9a-zA-Z]+)*)+@(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]*\.)+[a-zA-Z0-9]{2,17})$";
        /// <summary>
        /// Holds the popup opened by the terms label command; a new instance is created on every
        /// tap.
        /// </summary>
        private TermsAndConditionPopPage _termsAndConditionPopPage;
        /// <summary>
        /// Holds the error popup shown when forgot-password verification does not pass; a new
        /// instance is created each time.
        /// </summary>
        private VerificationPopUpPage VerificationPopUp;
        private string _PageType;
        private bool _IsCheckVisible;
        /// <summary>
        /// Starts true, so the screen opens with the terms box shown unchecked.
        /// AcceptTermsConditionsCommandAsync flips IsCheckVisible and IsUncheckVisible together.
        /// </summary>
        private bool _IsUncheckVisible = true;
        /// <summary>
        /// Set from the member-verify reply inside VerifyUserData and read by ContinueCommandAsync
        /// on the forgot-password path.
        /// </summary>
        private bool _Verify;
        /// <summary>
        /// Bound flag for the loading indicator that VerifyUserData turns on and off; GetOtpCode
        /// uses the dialog loader instead.
        /// </summary>
        private bool _Showloading;

        private string _FirstName = string.Empty;

        private string _LastName = string.Empty;
        private string _Email = string.Empty;
        /// <summary>
        /// Initial Continue button look. These are the same colour, text colour and arrow values
        /// that the unchecked branch of AcceptTermsConditionsCommandAsync and the failing branches
        /// of ValidateSubmit set.
        /// </summary>
        private string _ContinueBtnColor = "#D7D7D7";
        private Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        private string _ContinueBtnArrow = "lightGrayArrow.png";

        /// <summary>
        /// the register info page vm.
        /// </summary>
        /// <param name="_Nav">the nav.</param>
        public RegisterInfoPageVM(INavigation _Nav)
        : base(null)
        {
            // The base constructor gets null; every command here navigates through the INavigation
            // passed in.
            this.Navigation = _Nav;
            // Clears the shared registration flag on each new instance; only the e-mail OTP branch
            // of ContinueCommandAsync sets it back to true.
            Constants.RegisFlag = false;
            // Each command wraps an async void handler, so Execute returns before the awaited
            // navigation or network work completes.
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
            AcceptTermsConditionsCommand = new DelegateCommand(AcceptTermsConditionsCommandAsync);
            AcceptTermsConditionsLabelCommand = new DelegateCommand(AcceptTermsConditionsLabelCommandAsync);
        }

        public string PageType
        {
            get
            {
                return _PageType;
            }

            set
            {
                // Raises PropertyChanged only when the value actually changes, the pattern the
                // bindable properties below follow.
                if (_PageType != value)
                {
                    _PageType = value;
                    this.OnPropertyChanged("PageType");
                }
            }
        }

        public bool IsCheckVisible
        {
            get
            {
                return _IsCheckVisible;
            }

            set
            {
                if (_IsCheckVisible != value)
                {
                    _IsCheckVisible = value;
                    this.OnPropertyChanged("IsCheckVisible");
                }
            }
        }

        public bool IsUncheckVisible
        {
            get
            {
                return _IsUncheckVisible;
            }

            set
            {
                if (_IsUncheckVisible != value)
                {
                    _IsUncheckVisible = value;
                    this.OnPropertyChanged("IsUncheckVisible");
                }
            }
        }

        public string FirstName
        {
            get
            {
                return _FirstName;
            }

            set
            {
                // The change check compares the raw value, but the stored value has its spaces
                // removed. For example, typing "ab cd" stores "abcd", and the notification lets
                // the bound entry show the stripped text.
                if (_FirstName != value)
                {
                    _FirstName = value.Replace(" ", string.Empty);
                    this.OnPropertyChanged("FirstName");
                }
            }
        }

        public string LastName
        {
            get
            {
                return _LastName;
            }

            set
            {
                if (_LastName != value)
                {
                    // Same space removal as FirstName.
                    _LastName = value.Replace(" ", string.Empty);
                    this.OnPropertyChanged("LastName");
                }
            }
        }

        public string Email
        {
            get
            {
                return _Email;
            }

            set
            {
                if (_Email != value)
                {
                    _Email = value.Replace(" ", string.Empty);
                    this.OnPropertyChanged("Email");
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
                    this.OnPropertyChanged("ContinueBtnColor");
                }
            }
        }

        public bool Verify
        {
            get
            {
                return _Verify;
            }

            set
            {
                if (_Verify != value)
                {
                    _Verify = value;
                    this.OnPropertyChanged("Verify");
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
                    this.OnPropertyChanged("Showloading");
                }
            }
        }

        public string ImgeShowloading
        {
            get
            {
                // Picks the loading animation by Settings.GeneralSelectedLanguage; any value other
                // than "Thai" gets the English file. The property has no setter or change
                // notification, so it is read only when the binding evaluates it.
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

        public Color ContinueBtnColorText
        {
            get
            {
                return _ContinueBtnColorText;
            }

            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    this.OnPropertyChanged("ContinueBtnColorText");
                }
            }
        }

        public string ContinueBtnArrow
        {
            get
            {
                return _ContinueBtnArrow;
            }

            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    this.OnPropertyChanged("ContinueBtnArrow");
                }
            }
        }

        /// <summary>
        /// Gets backcommandproperty.
        /// </summary>
        public DelegateCommand BackCommand { get; }

        /// <summary>
        /// Gets continuecommandproperty.
        /// </summary>
        public DelegateCommand ContinueCommand { get; }

        /// <summary>
        /// Gets acceptTermsConditionsCommand.
        /// </summary>
        public DelegateCommand AcceptTermsConditionsCommand { get; }

        /// <summary>
        /// Gets acceptTermsConditionsLabeleCommand.
        /// </summary>
        public DelegateCommand AcceptTermsConditionsLabelCommand { get; }

        private async void AcceptTermsConditionsLabelCommandAsync(object obj)
        {
            // Opens the terms text as a popup over the current page.
            _termsAndConditionPopPage = new TermsAndConditionPopPage();
            await Navigation.PushPopupAsync(_termsAndConditionPopPage);
        }

        private async void AcceptTermsConditionsCommandAsync(object obj)
        {
            // Toggles the checkbox. If it was unchecked, the checked image is shown and the
            // Continue button gets its enabled colour, white text and arrow.png. Otherwise the
            // three initial values from the field defaults are restored.
            if (IsUncheckVisible)
            {
                IsUncheckVisible = false;
                IsCheckVisible = true;
                ContinueBtnColor = "#150F96";
                ContinueBtnColorText = Color.FromHex("#FFFFFF");
                ContinueBtnArrow = "arrow.png";
            }
            else
            {
                IsUncheckVisible = true;
                IsCheckVisible = false;
                ContinueBtnColor = "#D7D7D7";
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                ContinueBtnArrow = "lightGrayArrow.png";
            }
        }

        private async void BackCommandAsync(object obj)
        {
            // Pops this page off the navigation stack.
            await Navigation.PopAsync();
        }

        private async void ContinueCommandAsync(object obj)
        {
            // Nothing is written to the shared registration record until Validate passes.
            if (!await Validate())
            {
                return;
            }

            // Copies the entered values into the shared registration record read by later pages.
            // Thai users' names go to the TH fields and everyone else's to the EN fields.
            Constants.NewUserRegitration.email = Email;
            if (Constants.Nationality == "Thai")
            {
                Constants.NewUserRegitration.firstNameTH = FirstName;
                Constants.NewUserRegitration.lastNameTH = LastName;
            }
            else
            {
                Constants.NewUserRegitration.firstNameEN = FirstName;
                Constants.NewUserRegitration.lastNameEN = LastName;
            }

            Constants.NewUserRegitration.email = Email;

            // There are three routes. Thai nationality goes to mobile verification with no OTP
            // request here. A non-Thai forgot-password user must first pass VerifyUserData. Any
            // other user is a new e-mail registration.
            if (Constants.Nationality == "Thai")
            {
                // OTP & CID & MOBILE
                await Navigation.PushAsync(new VerifyByMobilePage());
            }
            else if (Constants.ForgotPassFlag == true)
            {
                // EMAIL & PASSWORD
                await VerifyUserData();
                // VerifyUserData sets Verify from the reply; when it is false, the error popup is
                // shown and the user stays on this page.
                if (Verify)
                {
                    // forget pass user
                    UserDialogs.Instance.HideLoading();
                    await GetOtpCode();
                    // The OTP page is pushed once GetOtpCode returns, because GetOtpCode reports
                    // problems only through dialogs and not to its caller.
                    await Navigation.PushAsync(new KeyOTPNumberPage(null));
                }
                else
                {
                    // ERROR POPUP
                    VerificationPopUp = new VerificationPopUpPage();
                    await Navigation.PushPopupAsync(VerificationPopUp);
                }
            }
            else
            {
                // OTP EMAIL
                Constants.RegisFlag = true;
                // RegisFlag is set to true only on this branch, the counterpart of the reset in
                // the constructor.
                UserDialogs.Instance.HideLoading();
                await GetOtpCode();
                await Navigation.PushAsync(new KeyOTPNumberPage(null));
            }
        }

        /// <summary>
        /// Gets the otp code.
        /// </summary>
        /// <returns>the value.</returns>
        public async Task GetOtpCode()
        {
            // Requests an OTP for the entered e-mail and stores the reference number from the
            // reply in Settings.GeneralOtpCode.
            try
            {
                // With no connection, no request is made; the loader is hidden and a network alert
                // is shown instead.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The request runs on a worker task, and the reply handler posts its UI work
                    // back with Device.BeginInvokeOnMainThread.
                    await Task.Run(async () =>
                    {
                        // If the base-class _businessCode is null, the task completes without
                        // sending anything.
                        if (_businessCode != null)
                        {
                            // A missing mobile number is sent as an empty string, since this
                            // request is addressed by e-mail.
                            var _mobilenumber = Constants.NewUserRegitration.mobileNo == null
                           ? string.Empty
                           : Constants.NewUserRegitration.mobileNo;

                            // The target address is saved before the request, so it is set even
                            // when the request later fails.
                            Settings.GeneralOtpSentTo = Email;

                            // appName and otpType 2 are fixed request values. The first callback
                            // receives the reply, and the second is called on failure and only
                            // hides the loader.
                            await _businessCode.RequestOtpApi(
                            new RequestOtpModel()
                            {
                                appName = "CNMobile",
                                phoneNo = _mobilenumber,
                                email = Email,
                                otpType = 2,
                            }, async (resObj) =>
                            {
                                try
                                {
                                    var requestList = resObj as ResponseOtpModel;
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        if (requestList != null)
                                        {
                                            // Only a reply whose message is exactly "OK" stores
                                            // the reference number. Any other message, or a reply
                                            // that is not a ResponseOtpModel, stores nothing.
                                            if (requestList.message == "OK")
                                            {
                                                Settings.GeneralOtpCode = requestList.content.refNumber;
                                                UserDialogs.Instance.HideLoading();
                                            }
                                            else
                                            {
                                                UserDialogs.Instance.HideLoading();
                                            }
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    UserDialog.HideLoading();
                                }
                            },
                            (objj) =>
                            {
                                UserDialog.HideLoading();
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    UserDialogs.Instance.Loading().Hide();
                    await UserDialogs.Instance.AlertAsync(
                        "No Network Connection found, Please try again!",
                        "Alert",
                        "Okay");
                }
            }
            catch (Exception)
            {
                // Any exception while starting or awaiting the request ends in a generic alert
                // instead of reaching ContinueCommandAsync.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert(
                       "Something went wrong please try again.",
                       "Alert",
                       "OK");
            }
        }

        /// <summary>
        /// verify user data.
        /// </summary>
        /// <returns>The task.</returns>
        public async Task VerifyUserData()
        {
            // Sends the shared registration record to the member-verify API with typeVerify "1"
            // and sets Verify from the reply's VerifyStatus.
            try
            {
                // Shows the bound loader; the success, offline and exception paths below each set
                // it back to false.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                  {
                      // Null text fields are replaced with empty strings before sending, while
                      // birthDate is passed on as stored.
                      var _birthdate = Constants.NewUserRegitration.birthDate;
                      var _email = Constants.NewUserRegitration.email == null
                                     ? string.Empty
                                     : Constants.NewUserRegitration.email;
                      var _firstNameEN = Constants.NewUserRegitration.firstNameEN == null
                                     ? string.Empty
                                     : Constants.NewUserRegitration.firstNameEN;
                      var _gender = Constants.NewUserRegitration.gender == null
                                        ? string.Empty
                                        : Constants.NewUserRegitration.gender;
                      var _idCardNo = Constants.NewUserRegitration.idCardNo == null
                                     ? string.Empty
                                     : Constants.NewUserRegitration.idCardNo;
                      var _lastNameEN = Constants.NewUserRegitration.lastNameEN == null
                                     ? string.Empty
                                     : Constants.NewUserRegitration.lastNameEN;
                      var _middleNameEN = Constants.NewUserRegitration.middleNameEN == null
                                     ? string.Empty
                                     : Constants.NewUserRegitration.middleNameEN;
                      var _mobileNo = Constants.NewUserRegitration.mobileNo == null
                                     ? string.Empty
                                     : Constants.NewUserRegitration.mobileNo;
                      // Nationality is sent only when Settings.GeneralThaiPeople is "Thai"; any
                      // other value becomes an empty string.
                      var _nationality = Settings.GeneralThaiPeople == "Thai"
                                     ? Settings.GeneralThaiPeople
                                     : string.Empty;
                      var _passportNo = Constants.NewUserRegitration.passportNo == null
                                     ? string.Empty
                                     : Constants.NewUserRegitration.passportNo;

                      // If _businessCode is null, no request is sent and Verify keeps its previous
                      // value.
                      if (_businessCode != null)
                      {
                          await _businessCode.MemberVerifyApi(
                            new PolicyVerifyRequestModel()
                            {
                                birthDate = _birthdate,
                                email = _email,
                                firstNameEN = _firstNameEN,
                                gender = _gender,
                                idCardNo = _idCardNo,
                                lastNameEN = _lastNameEN,
                                middleNameEN = _middleNameEN,
                                mobileNo = _mobileNo,
                                nationality = _nationality,
                                passportNo = _passportNo,
                                typeVerify = "1",
                            }, async (resObj) =>
                            {
                                try
                                {
                                    var res = resObj as PolicyVerifyResponseModel;
                                    // The reply is applied on the main thread. Verify mirrors
                                    // VerifyStatus, and a reply that is not a
                                    // PolicyVerifyResponseModel leaves Verify unchanged.
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        if (res != null)
                                        {
                                            if (res.VerifyStatus)
                                            {
                                                Verify = true;
                                            }
                                            else
                                            {
                                                Verify = false;
                                            }

                                            Showloading = false;
                                        }
                                        else
                                        {
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    UserDialog.HideLoading();
                                }
                            },
                            (objj) =>
                            {
                                // The failure callback only hides the loader and leaves Verify
                                // unchanged.
                                Showloading = false;
                            });
                      }
                  }).ConfigureAwait(false);
                    // Hides the loader once the worker task has finished.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync(
                        "No Network Connection found, Please try again!",
                        "Alert",
                        "Okay");
                }
            }
            catch (Exception)
            {
                // Exceptions are absorbed after hiding the loader, so the caller sees no error and
                // reads Verify as it stands.
                Showloading = false;
            }
        }

        /// <summary>
        /// validate submit button.
        /// </summary>
        /// <returns>The string.</returns>
        public string ValidateSubmit()
        {
            // Runs the same checks as Validate, but instead of alerts it sets the Continue text
            // colour and arrow and returns the background colour rather than setting
            // ContinueBtnColor. For example, a first name, a last name and an empty e-mail pass
            // every check and return "#150F96" when Constants.Nationality is "Thai". The same
            // input returns "#CDD0CF" when it is "Foreigner".
            if (string.IsNullOrWhiteSpace(FirstName))
            {
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                ContinueBtnArrow = "lightGrayArrow.png";
                return "#D7D7D7";
            }

            if (string.IsNullOrWhiteSpace(LastName))
            {
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                ContinueBtnArrow = "lightGrayArrow.png";
                return "#D7D7D7";
            }

            // For non-foreigners the e-mail is optional and is pattern-checked only when
            // non-empty; each match uses a 250 ms timeout.
            if (Constants.Nationality != "Foreigner" &&
                Email != string.Empty &&
                !Regex.IsMatch(Email, _mail, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
            {
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                ContinueBtnArrow = "lightGrayArrow.png";
                return "#D7D7D7";
            }

            // Foreigners must give an e-mail that matches the pattern. Failures here return a
            // different background value from the name and non-foreigner failures.
            if (Constants.Nationality == "Foreigner")
            {
                if (string.IsNullOrWhiteSpace(Email))
                {
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                    ContinueBtnArrow = "lightGrayArrow.png";
                    return "#CDD0CF";
                }

                if (!Regex.IsMatch(Email, _mail, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                    ContinueBtnArrow = "lightGrayArrow.png";
                    return "#CDD0CF";
                }
            }

            ContinueBtnColorText = Color.FromHex("#FFFFFF");
            ContinueBtnArrow = "arrow.png";
            return "#150F96";
        }

        /// <summary>
        /// validate method.
        /// </summary>
        /// <returns>The value.</returns>
        public async Task<bool> Validate()
        {
            // Checks run in the order first name, last name, e-mail. The first failure hides the
            // loader, shows its alert and returns false, so each tap shows at most one message.
            if (string.IsNullOrWhiteSpace(FirstName))
            {
                UserDialog.HideLoading();
                UserDialogs.Instance.Alert(AppResource.LabelPleaseFirstName);
                return false;
            }

            if (string.IsNullOrWhiteSpace(LastName))
            {
                UserDialog.HideLoading();
                UserDialogs.Instance.Alert(AppResource.LabelPleaseLastName);
                return false;
            }

            // Uses the same e-mail rules as ValidateSubmit: optional but pattern-checked for
            // non-foreigners, required and pattern-checked for foreigners. For example, "abc@"
            // fails the pattern because no domain label follows the @, so it gets the
            // invalid-email message.
            if (Constants.Nationality != "Foreigner" &&
                Email != string.Empty &&
                !Regex.IsMatch(Email, _mail, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert(AppResource.LabelPleaseInvEmail);
                return false;
            }

            if (Constants.Nationality == "Foreigner")
            {
                if (string.IsNullOrWhiteSpace(Email))
                {
                    UserDialog.HideLoading();
                    UserDialogs.Instance.Alert(AppResource.LabelPleaseEmal);
                    return false;
                }

                if (!Regex.IsMatch(Email, _mail, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    UserDialogs.Instance.HideLoading();
                    UserDialogs.Instance.Alert(AppResource.LabelPleaseInvEmail);
                    return false;
                }
            }

            // On success only the background colour is set to the enabled value; the text colour
            // and arrow keep their current values.
            ContinueBtnColor = "#150F96";
            return true;
        }
    }
}
