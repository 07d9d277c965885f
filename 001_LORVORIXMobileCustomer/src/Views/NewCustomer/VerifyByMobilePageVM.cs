/*
 * Runs a screen where the customer types a nine-digit mobile number on an on-screen keypad, checks
 * the customer against a member service, and asks for a one-time code before opening the
 * code-entry page. The keypad and delete commands keep OTP, PIN and a digit counter in step, and
 * they switch the continue button between a disabled look and an enabled look. The continue
 * command writes the number, with a leading zero, into the shared registration model in Constants.
 * It then picks a path from the nationality, policy, forgot-password and upgrade flags held there.
 * The two verify methods send that model through _businessCode and set Verify, MismatchFlag and
 * HasMemberNo from a callback; the continue command reads these afterwards to choose the mismatch
 * page, the OTP request or a verification popup. Showloading is set before each network call and
 * cleared from the callbacks, the catch blocks and the offline branch.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using FFImageLoading.Forms;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Common;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using Autofac;
using LORVORIX.MobileCustomer.Helpers;
using System.Runtime.CompilerServices;
using LORVORIX.MobileCustomer.Views.OTPNumber;
using Plugin.Connectivity;

namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    /// <summary>
    /// Holds the screen state and the verification outcome, and reads and writes static state in
    /// Constants and Settings. The flags that earlier code set there decide which branch
    /// ContinueCommand takes, and the number it stores stays in that shared model after this page.
    /// </summary>
    public class VerifyByMobilePageVM: BaseViewModel
    {
        public string ContactNum = string.Empty;

        /// <summary>
        /// _MobileNumber starts as "+", so it is not empty until something assigns an empty value;
        /// Validate's empty check only fails once the value has been cleared.
        /// </summary>
        private string _MobileNumber = "+";
        /// <summary>
        /// Every property below with a backing field compares before it assigns and raises
        /// OnPropertyChanged only on a real change, so assigning the same value again does not
        /// notify bindings.
        /// </summary>
        public string MobileNumber
        {
            get { return _MobileNumber; }
            set
            {
                if(_MobileNumber != value)
                {
                    _MobileNumber = value;
                    OnPropertyChanged("MobileNumber");
                }
            }
        }

        private InvalidNumberPopup InvalidNumberPopupPage;

        private string _CountryCode = "+";
        public string CountryCode
        {
            get { return _CountryCode; }
            set
            {
                if(_CountryCode != value)
                {
                    _CountryCode = value;
                    OnPropertyChanged("CountryCode");
                }
            }
        }

        /// <summary>
        /// The continue button background switches between this default and the value set by
        /// OnKeyBoardAsync. ContinueCommand compares against that enabled value, so this string
        /// also works as the enabled flag, and both places must change together.
        /// </summary>
        private string _ContinueBtnColor = "#D7D7D7";
        public string ContinueBtnColor
        {
            get { return _ContinueBtnColor; }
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
        /// currentPinPos counts the digits held in OTP and stays between 0 and 9. OnKeyBoardAsync
        /// raises it only while it is below 9, and DeleteCommandAsync lowers it only while it is
        /// between 1 and 9.
        /// </summary>
        private int currentPinPos;
        /// <summary>
        /// _OTP starts null and holds the typed digits without the leading zero; ContinueCommand
        /// and GetOtpCode both put "0" in front of it.
        /// </summary>
        private string _OTP;
        public string OTP
        {
            get { return _OTP; }
            set
            {
                if(_OTP != value)
                {
                    _OTP = value;
                    OnPropertyChanged("OTP");
                }
            }
        }

        /// <summary>
        /// _PIN gets every keypress appended, including keys pressed after the ninth digit, while
        /// OTP stops at nine characters, so the two can differ in length.
        /// </summary>
        private string _PIN = string.Empty;
        public string PIN
        {
            get { return _PIN; }
            set
            {
                if (_PIN != value)
                {
                    _PIN = value;
                    OnPropertyChanged("PIN");
                }
            }
        }

        /// <summary>
        /// This popup is shown when verification fails or a required field is blank, and a new
        /// instance is created each time before it is pushed.
        /// </summary>
        private VerificationPopUpPage VerificationPopUp;

        /// <summary>
        /// Verify, MismatchFlag and HasMemberNo are filled by the response callbacks in
        /// PolicyVerifyData and VerifyUserData, and ContinueCommand reads Verify and MismatchFlag
        /// right after awaiting those methods. When the reply is null, they keep their previous
        /// values.
        /// </summary>
        private bool _Verify = false;
        public bool Verify
        {
            get { return _Verify; }
            set
            {
                if(_Verify != value)
                {
                    _Verify = value;
                    OnPropertyChanged("Verify");
                }
            }
        }

        /// <summary>
        /// VerifyType is sent as typeVerify in both verify requests. ContinueCommand sets "1" on
        /// the forgot-password and registration paths and "2" on upgrade, and it must set it before
        /// calling either method, because _VerifyType starts null.
        /// </summary>
        private string _VerifyType;
        public string VerifyType
        {
            get { return _VerifyType; }
            set
            {
                if (_VerifyType != value)
                {
                    _VerifyType = value;
                    OnPropertyChanged("VerifyType");
                }
            }
        }

        /// <summary>
        /// Set true at the start of each network method; the callbacks, the catch blocks and the
        /// offline branch set it false again.
        /// </summary>
        private bool _Showloading = false;
        public bool Showloading
        {
            get { return _Showloading; }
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
        /// This read-only image name is chosen from Settings.GeneralSelectedLanguage on every read.
        /// It never raises a change notification, so a language change shows only when a binding
        /// reads the value again.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if(Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else
                {
                    return "showloading_en.gif";
                }
            }
        }

        /// <summary>
        /// MismatchFlag is copied from the service's MismatchStatus. In the upgrade and
        /// registration branches it is checked before Verify, so a mismatch wins over a successful
        /// verify.
        /// </summary>
        private bool _MismatchFlag = false;
        public bool MismatchFlag
        {
            get { return _MismatchFlag; }
            set
            {
                if (_MismatchFlag != value)
                {
                    _MismatchFlag = value;
                    OnPropertyChanged("MismatchFlag");
                }
            }
        }

        private bool _HasMemberNo;
        public bool HasMemberNo
        {
            get { return _HasMemberNo; }
            set
            {
                if (_HasMemberNo != value)
                {
                    _HasMemberNo = value;
                    OnPropertyChanged("HasMemberNo");
                }
            }
        }

        /// <summary>
        /// The text color, the arrow image and the background color switch together: these defaults
        /// are the disabled look, the enabled set arrives with the ninth digit, and any delete
        /// restores the defaults.
        /// </summary>
        private Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        public Color ContinueBtnColorText
        {
            get { return _ContinueBtnColorText; }
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged("ContinueBtnColorText");
                }
            }
        }

        private string _ContinueBtnArrow = "lightGrayArrow.png";
        public string ContinueBtnArrow
        {
            get { return _ContinueBtnArrow; }
            set
            {
                if(_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged("ContinueBtnArrow");
                }
            }
        }

        /// <summary>
        /// KeyBoardCommand is a Command&lt;string&gt;, so each keypad button passes its digit as
        /// the command parameter to OnKeyBoardAsync.
        /// </summary>
        public DelegateCommand BackCommand { get; }
        public Command KeyBoardCommand { get; set; }
        public DelegateCommand DeletePINCommand { get; }
        public DelegateCommand ContinueCommand { get; }

        /// <summary>
        /// Passes null to the base constructor and keeps the given navigation for later pushes and
        /// pops. Every command is created here, so none of them is null once construction ends.
        /// </summary>
        public VerifyByMobilePageVM(INavigation _Nav):base(null)
        {
            this.Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            DeletePINCommand = new DelegateCommand(DeleteCommandAsync);
            KeyBoardCommand = new Command<string>(OnKeyBoardAsync); 
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }

        #region "Button Commands"

        /// <summary>
        /// Pops this page. It is async void because the command delegate returns nothing, so
        /// nothing awaits the pop.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Appends one keypad digit. PIN always grows, while OTP and currentPinPos change only
        /// while fewer than nine digits are held. For example, pressing 0 through 8 in turn leaves
        /// currentPinPos at 9 and OTP at "012345678", and the button turns enabled; a tenth key
        /// only makes PIN longer.
        /// </summary>
        private async void OnKeyBoardAsync(string key)
        {
            PIN += key;
            if (currentPinPos < 9)
            {
                currentPinPos++;
                // 1 digit
                if (currentPinPos == 1)
                {
                    // Assigning here, rather than appending, resets OTP to the single new digit,
                    // so a null or leftover value never reaches the appends below.
                    OTP = key;
                }
                // 2 digits
                if (currentPinPos == 2)
                {
                    OTP += key;
                }
                // 3 digits
                if (currentPinPos == 3)
                {
                    OTP += key;
                }
                // 4 digits
                if (currentPinPos == 4)
                {
                    OTP += key;
                }
                if (currentPinPos == 5)
                {
                    OTP += key;
                }
                if (currentPinPos == 6)
                {
                    OTP += key;
                }
                if (currentPinPos == 7)
                {
                    OTP += key;
                }
                if (currentPinPos == 8)
                {
                    OTP += key;
                }
                if (currentPinPos == 9)
                {
                    OTP += key;
                }
                if(currentPinPos == 10)
                {
                    OTP += key;
                }

                // The enabled look depends on OTP reaching exactly nine characters; with
                // single-character keys, that happens on the ninth press.
                if(OTP.Length == 9)
                {
                    ContinueBtnColor = "#150F96";
                    ContinueBtnColorText = Color.FromHex("#FFFFFF");
                    ContinueBtnArrow = "arrow.png";
                }
            }
        }
        
        /// <summary>
        /// Removes the last digit. The guard runs this only when 1 to 9 digits are counted, so
        /// OTP.Remove always works on a non-null string with at least one character. For example,
        /// with OTP "012345678" and a count of 9, one delete leaves "01234567" and a count of 8.
        /// </summary>
        private async void DeleteCommandAsync(object obj)
        {
            if (currentPinPos > 0 && currentPinPos <10)
            {
                PIN = PIN.Remove(PIN.Length - 1, 1);
                // 1 digit
                if (currentPinPos == 1)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                // 2 digits
                if (currentPinPos == 2)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                // 3 digits
                if (currentPinPos == 3)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                // 4 digits
                if (currentPinPos == 4)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                if (currentPinPos == 5)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                if (currentPinPos == 6)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                if (currentPinPos == 7)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                if (currentPinPos == 8)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                if (currentPinPos == 9)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }
                if (currentPinPos == 10)
                {
                    OTP = OTP.Remove(OTP.Length - 1, 1);
                }

                if(currentPinPos > 0)
                {
                    currentPinPos--;
                }

                // After the decrement the count is at most 8, so this always restores the disabled
                // look.
                if (currentPinPos < 9)
                {
                    ContinueBtnColor = "#D7D7D7";
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                    ContinueBtnArrow = "lightGrayArrow.png";
                }
            }
        }

        /// <summary>
        /// Runs only when OTP holds nine characters and the button is in its enabled state. It
        /// stores the number in the shared registration model and branches on Constants.Nationality
        /// and Constants.Policy, and inside each on ForgotPassFlag, UpgradeFlag or neither. Each
        /// branch sets VerifyType first, checks the fields the request needs, awaits a verify call,
        /// and reads Verify and MismatchFlag to choose the mismatch page, RedirectPage or the
        /// popup.
        /// </summary>
        private async void ContinueCommandAsync(object obj)
        {
            // The blank check comes first, so OTP.Length is read only once OTP is known to be
            // non-null.
            if (!string.IsNullOrWhiteSpace(OTP))
            {
                if (ContinueBtnColor == "#150F96" && OTP.Length == 9)
                {
                    if(OTP.Length == 9)
                    {
                        // For example, OTP "012345678" is stored as mobileNo "0012345678"; this
                        // ten-character form is what the verify requests send.
                        Constants.NewUserRegitration.mobileNo = "0"+OTP;
                        // Thai customers with a policy are matched by ID card number. mobileNo was
                        // just set, so the idCardNo check alone decides between verifying and
                        // showing the popup.
                        if (Constants.Nationality == "Thai" && Constants.Policy == "HavePolicy")
                        {
                            // On forgot-password, only a successful verify leads to the OTP
                            // request; a failure shows the popup, and MismatchFlag is not
                            // consulted.
                            if (Constants.ForgotPassFlag)
                            {
                                VerifyType = "1";
                                if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.idCardNo) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.mobileNo))
                                {
                                    await VerifyUserData();
                                    if (Verify)
                                    {
                                        await RedirectPage();
                                    }
                                    else
                                    {
                                        // When verification fails, the popup is pushed over this
                                        // page and the entered digits stay as they are.
                                        VerificationPopUp = new VerificationPopUpPage();
                                        await Navigation.PushPopupAsync(VerificationPopUp);
                                    }
                                }
                                else
                                {
                                    VerificationPopUp = new VerificationPopUpPage();
                                    await Navigation.PushPopupAsync(VerificationPopUp);
                                }
                            }
                            else if (Constants.UpgradeFlag)
                            {
                                // Upgrade sends type "2". A mismatch reported by the service sends
                                // the user to RegisterMismatchPage whether or not verification
                                // passed; only a verify with no mismatch requests an OTP, and a
                                // failed verify shows the popup.
                                VerifyType = "2";
                                if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.idCardNo) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.mobileNo))
                                {
                                    await VerifyUserData();
                                    if (Verify)
                                    {
                                        if (MismatchFlag)
                                        {
                                            await Navigation.PushAsync(new RegisterMismatchPage());
                                        }
                                        else
                                        {
                                            await RedirectPage();
                                        }
                                    }
                                    else
                                    {
                                        if(MismatchFlag)
                                        {
                                            await Navigation.PushAsync(new RegisterMismatchPage());
                                        }
                                        else
                                        {
                                            VerificationPopUp = new VerificationPopUpPage();
                                            await Navigation.PushPopupAsync(VerificationPopUp);
                                        }
                                    }
                                }
                                else
                                {
                                    VerificationPopUp = new VerificationPopUpPage();
                                    await Navigation.PushPopupAsync(VerificationPopUp);
                                }
                            }
                            else
                            {
                                // Plain registration sets the shared RegisFlag before verifying
                                // and uses PolicyVerifyData, which sends the English names and
                                // clears any stored member number.
                                Constants.RegisFlag = true;
                                VerifyType = "1";
                                if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.idCardNo) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.mobileNo))
                                {
                                    await PolicyVerifyData();
                                    if (Verify)
                                    {
                                        if (MismatchFlag)
                                        {
                                            await Navigation.PushAsync(new RegisterMismatchPage());
                                        }
                                        else
                                        {
                                            await RedirectPage();
                                        }
                                    }
                                    else
                                    {
                                        if(MismatchFlag)
                                        {
                                            await Navigation.PushAsync(new RegisterMismatchPage());
                                        }
                                        else
                                        {
                                            VerificationPopUp = new VerificationPopUpPage();
                                            await Navigation.PushPopupAsync(VerificationPopUp);
                                        }
                                    }
                                }
                                else
                                {
                                    VerificationPopUp = new VerificationPopUpPage();
                                    await Navigation.PushPopupAsync(VerificationPopUp);
                                }
                            }
                        }
                        else if(Constants.Nationality == "Foreigner" && Constants.Policy == "HavePolicy")
                        {
                            // Foreigners with a policy need an English first name, an English last
                            // name and a nationality, plus a mobile number or an email. mobileNo
                            // was set above, so the mobile-or-email check passes on that alone.
                            if (Constants.ForgotPassFlag)
                            {
                                VerifyType = "1";
                                if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality))
                                {
                                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.mobileNo) || !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.email))
                                    {
                                        await VerifyUserData();
                                        if (Verify)
                                        {
                                            await RedirectPage();
                                        }
                                        else
                                        {
                                            VerificationPopUp = new VerificationPopUpPage();
                                            await Navigation.PushPopupAsync(VerificationPopUp);
                                        }
                                    }
                                    else
                                    {
                                        VerificationPopUp = new VerificationPopUpPage();
                                        await Navigation.PushPopupAsync(VerificationPopUp);
                                    }
                                }
                                else
                                {
                                    VerificationPopUp = new VerificationPopUpPage();
                                    await Navigation.PushPopupAsync(VerificationPopUp);
                                }
                            }
                            else if(Constants.UpgradeFlag)
                            {
                                // The upgrade branch follows the Thai one: type "2", the mismatch
                                // page checked first, an OTP request after a verify with no
                                // mismatch, and otherwise the popup.
                                VerifyType = "2";
                                if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality))
                                {
                                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.mobileNo) || !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.email))
                                    {
                                        await VerifyUserData();
                                        if (Verify)
                                        {
                                            if(MismatchFlag)
                                            {
                                                await Navigation.PushAsync(new RegisterMismatchPage());
                                            }
                                            else
                                            {
                                                await RedirectPage();
                                            }
                                        }
                                        else
                                        {
                                            if(MismatchFlag)
                                            {
                                                await Navigation.PushAsync(new RegisterMismatchPage());
                                            }
                                            else
                                            {
                                                VerificationPopUp = new VerificationPopUpPage();
                                                await Navigation.PushPopupAsync(VerificationPopUp);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        VerificationPopUp = new VerificationPopUpPage();
                                        await Navigation.PushPopupAsync(VerificationPopUp);
                                    }
                                }
                                else
                                {
                                    VerificationPopUp = new VerificationPopUpPage();
                                    await Navigation.PushPopupAsync(VerificationPopUp);
                                }
                            }
                            else
                            {
                                // Unlike the Thai registration branch, a failed verify with no
                                // mismatch still goes on to RedirectPage here. A foreign
                                // registration with complete names therefore reaches the OTP page
                                // unless a mismatch is flagged.
                                VerifyType = "1";
                                Constants.RegisFlag = true;
                                if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality))
                                {
                                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.mobileNo) || !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.email))
                                    {
                                        await PolicyVerifyData();
                                        if (Verify)
                                        {
                                            if(MismatchFlag)
                                            {
                                                await Navigation.PushAsync(new RegisterMismatchPage());
                                            }
                                            else
                                            {
                                                await RedirectPage();
                                            }
                                        }
                                        else
                                        {
                                            if(MismatchFlag)
                                            {
                                                await Navigation.PushAsync(new RegisterMismatchPage());
                                            }
                                            else
                                            {
                                                await RedirectPage();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        VerificationPopUp = new VerificationPopUpPage();
                                        await Navigation.PushPopupAsync(VerificationPopUp);
                                    }
                                }
                                else
                                {
                                    VerificationPopUp = new VerificationPopUpPage();
                                    await Navigation.PushPopupAsync(VerificationPopUp);
                                }
                            }
                        }
                        else
                        {
                            // Any other combination of nationality and policy lands here.
                            // Forgot-password verifies without the field checks used above;
                            // anything else skips verification, sets RegisFlag and requests the
                            // OTP directly.
                            if (Constants.ForgotPassFlag)
                            {
                                VerifyType = "1";
                                await VerifyUserData();
                                if (Verify)
                                {
                                    await RedirectPage();
                                }
                                else
                                {
                                    VerificationPopUp = new VerificationPopUpPage();
                                    await Navigation.PushPopupAsync(VerificationPopUp);
                                }
                            }
                            else
                            {
                                // RegisFlag is set before RedirectPage, so it is already in place
                                // while the OTP request runs and the next page opens.
                                Constants.RegisFlag = true;
                                await RedirectPage();
                            }
                        } 
                    }
                    else
                    {
                        InvalidNumberPopupPage = new InvalidNumberPopup();
                        await Navigation.PushPopupAsync(InvalidNumberPopupPage);
                    }
                }
            }
        }
        #endregion "Button Commands"


        #region "Validation methods"
        
        /// <summary>
        /// Requests a code and then opens the OTP entry page. The push happens once GetOtpCode
        /// returns, whether or not the request succeeded, because GetOtpCode catches its exceptions
        /// and signals failure only through Showloading and Settings.
        /// </summary>
        private async Task RedirectPage()
        {
            await GetOtpCode();
            await Navigation.PushAsync(new KeyOTPNumberPage(null));
        }

        /// <summary>
        /// Sends an OTP request for "0" plus OTP and, when the service replies with message "OK",
        /// stores the returned reference number in Settings.GeneralOtpCode. The request runs inside
        /// Task.Run on a worker thread, and the reply callback returns to the main thread through
        /// Device.BeginInvokeOnMainThread before it touches settings and bound properties.
        /// </summary>
        public async Task GetOtpCode()
        {
            try
            {
                // Set before the connectivity check, so the indicator is raised even on the
                // offline path, which clears it again.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            string Email = Constants.NewUserRegitration.email == null ? String.Empty : Constants.NewUserRegitration.email;
                            // Records where the code was sent before the request goes out, so this
                            // value is set even when the request fails.
                            Settings.GeneralOtpSentTo = "0" + OTP;
                            // The call takes the request, a success callback and a failure
                            // callback; the failure callback only clears Showloading.
                            await _businessCode.RequestOtpApi(new RequestOtpModel()
                            {
                                appName = "CNMobile",
                                phoneNo = "0" + OTP,
                                email = Email,
                                otpType = 1,
                            },
                            async (resObj) =>
                            {
                                try
                                {
                                    // The reply is cast with as, so a reply of another type
                                    // becomes null and nothing is stored. Updates are posted to
                                    // the main thread because this callback may run on the worker
                                    // thread.
                                    ResponseOtpModel requestList = (resObj as ResponseOtpModel);
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null)
                                        {
                                            // Any message other than "OK" only clears Showloading
                                            // and leaves Settings.GeneralOtpCode as it was.
                                            if (requestList.message == "OK")
                                            {
                                                Settings.GeneralOtpCode = requestList.content.refNumber;
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                Showloading = false;
                                            }
                                        }
                                    });
                                }
                                catch (Exception Ex)
                                {
                                    UserDialog.HideLoading();
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    // When offline, no request is sent and the user gets an alert. The method then
                    // returns normally, so RedirectPage still pushes the OTP page.
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                Showloading = false;
            }
        }

        /// <summary>
        /// Verifies a registration with the member service using the shared model. It clears
        /// memberNo, fills a missing nationality from Constants.Nationality, maps null text fields
        /// to empty strings, and sends the English name fields with the current VerifyType. The
        /// success callback sets Verify, MismatchFlag and HasMemberNo on the main thread, and the
        /// failure callback sets Verify to false.
        /// </summary>
        public async Task PolicyVerifyData()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // memberNo is cleared on the shared model itself, so the value is gone for
                        // any later reader, and MemberNo below is always empty.
                        Constants.NewUserRegitration.memberNo = null;
                        // Only a null nationality is replaced; an existing value, even an empty
                        // one, is sent as it is.
                        if (Constants.NewUserRegitration.nationality == null)
                        {
                            Constants.NewUserRegitration.nationality = Constants.Nationality;
                        }
                        // birthDate is a DateTime and is copied as it is; the text fields below
                        // are mapped from null to empty, so the request never carries a null
                        // string.
                        DateTime BirthDate = Constants.NewUserRegitration.birthDate;
                        string Email = Constants.NewUserRegitration.email == null ? String.Empty : Constants.NewUserRegitration.email;
                        string FirstNameEN = Constants.NewUserRegitration.firstNameEN == null ? String.Empty : Constants.NewUserRegitration.firstNameEN;
                        string FirstNameTH = Constants.NewUserRegitration.firstNameTH == null ? String.Empty : Constants.NewUserRegitration.firstNameTH;
                        string Gender = Constants.NewUserRegitration.gender == null ? String.Empty : Constants.NewUserRegitration.gender;
                        string IdCardNo = Constants.NewUserRegitration.idCardNo == null ? String.Empty : Constants.NewUserRegitration.idCardNo;
                        string LastNameEn = Constants.NewUserRegitration.lastNameEN == null ? String.Empty : Constants.NewUserRegitration.lastNameEN;
                        string LastNameTH = Constants.NewUserRegitration.lastNameTH == null ? String.Empty : Constants.NewUserRegitration.lastNameTH;
                        string MemberNo = Constants.NewUserRegitration.memberNo == null ? String.Empty : Constants.NewUserRegitration.memberNo;
                        string MiddleNameEn = Constants.NewUserRegitration.middleNameEN == null ? String.Empty : Constants.NewUserRegitration.middleNameEN;
                        string MiddleNameTh = Constants.NewUserRegitration.middleNameTH == null ? String.Empty : Constants.NewUserRegitration.middleNameTH;
                        string MobileNo = Constants.NewUserRegitration.mobileNo == null ? String.Empty : Constants.NewUserRegitration.mobileNo;
                        string Nationality = Constants.NewUserRegitration.nationality == null ? String.Empty : Constants.NewUserRegitration.nationality;
                        string PassportNo = Constants.NewUserRegitration.passportNo == null ? String.Empty : Constants.NewUserRegitration.passportNo;
                        bool PolicyStatus = Constants.NewUserRegitration.policyStatus;
                        // When _businessCode is null, no request is made and Verify keeps its
                        // previous value, so ContinueCommand acts on the last result it saw.
                        if (_businessCode != null)
                        {
                            await _businessCode.MemberVerifyApi(new PolicyVerifyRequestModel()
                            {
                                birthDate = BirthDate,
                                email = Email,
                                firstNameEN = FirstNameEN,
                                gender = Gender,
                                idCardNo = IdCardNo,
                                lastNameEN = LastNameEn,
                                middleNameEN = MiddleNameEn,
                                mobileNo = MobileNo,
                                nationality = Nationality,
                                passportNo = PassportNo,
                                typeVerify = VerifyType,
                            },
                            async (resObj) =>
                            {
                                try
                                {
                                    PolicyVerifyResponseModel res = (resObj as PolicyVerifyResponseModel);
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (res != null)
                                        {
                                            // VerifyStatus decides Verify. Both branches copy
                                            // MismatchStatus and HasMemberNo, so a mismatch can
                                            // come back with either outcome.
                                            if (res.VerifyStatus == true)
                                            {
                                                Verify = true;
                                                MismatchFlag = res.MismatchStatus;
                                                HasMemberNo = res.HasMemberNo;
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                Verify = false;
                                                MismatchFlag = res.MismatchStatus;
                                                HasMemberNo = res.HasMemberNo;
                                                Showloading = false;
                                            }
                                        }
                                        else
                                        {
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception Ex)
                                {
                                    UserDialog.HideLoading();
                                }
                            }, (objj) =>
                            {
                                Verify = false;
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                    // Clears the indicator once the background task finishes. Because of
                    // ConfigureAwait(false), this line may run on a thread-pool thread rather than
                    // the main thread.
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
            }
        }

        /// <summary>
        /// Sends the same kind of request as PolicyVerifyData and is used on the forgot-password
        /// and upgrade paths. It leaves memberNo and nationality on the model untouched, derives
        /// the request's nationality as shown below, and sends Thai customers' TH names in the EN
        /// name slots. A null reply or any exception also shows a generic alert.
        /// </summary>
        public async Task VerifyUserData()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        DateTime BirthDate = Constants.NewUserRegitration.birthDate;
                        string Email = Constants.NewUserRegitration.email == null ? String.Empty : Constants.NewUserRegitration.email;
                        string FirstNameEN = Constants.NewUserRegitration.firstNameEN == null ? String.Empty : Constants.NewUserRegitration.firstNameEN;
                        string FirstNameTH = Constants.NewUserRegitration.firstNameTH == null ? String.Empty : Constants.NewUserRegitration.firstNameTH;
                        string Gender = Constants.NewUserRegitration.gender == null ? String.Empty : Constants.NewUserRegitration.gender;
                        string IdCardNo = Constants.NewUserRegitration.idCardNo == null ? String.Empty : Constants.NewUserRegitration.idCardNo;
                        string LastNameEn = Constants.NewUserRegitration.lastNameEN == null ? String.Empty : Constants.NewUserRegitration.lastNameEN;
                        string LastNameTH = Constants.NewUserRegitration.lastNameTH == null ? String.Empty : Constants.NewUserRegitration.lastNameTH;
                        string MiddleNameEn = Constants.NewUserRegitration.middleNameEN == null ? String.Empty : Constants.NewUserRegitration.middleNameEN;
                        string MobileNo = Constants.NewUserRegitration.mobileNo == null ? String.Empty : Constants.NewUserRegitration.mobileNo;
                        // The request's nationality is either "Thai" or empty: on upgrade it
                        // follows Constants.Nationality, otherwise Settings.GeneralThaiPeople. For
                        // example, UpgradeFlag true with Nationality "Foreigner" sends an empty
                        // string.
                        string Nationality = Constants.UpgradeFlag == true ? Constants.Nationality == "Thai" ? Constants.Nationality : String.Empty : Settings.GeneralThaiPeople == "Thai" ? Settings.GeneralThaiPeople : String.Empty;
                        string PassportNo = Constants.NewUserRegitration.passportNo == null ? String.Empty : Constants.NewUserRegitration.passportNo;
                        if (_businessCode != null)
                        {
                            // The name slots are filled by Constants.Nationality: "Thai" sends
                            // firstNameTH and lastNameTH as firstNameEN and lastNameEN, and any
                            // other value sends the English names.
                            await _businessCode.MemberVerifyApi(new PolicyVerifyRequestModel()
                            {
                                birthDate = BirthDate,
                                email = Email,
                                firstNameEN =  Constants.Nationality == "Thai" ? FirstNameTH : FirstNameEN,
                                gender = Gender,
                                idCardNo = IdCardNo,
                                lastNameEN =  Constants.Nationality == "Thai" ? LastNameTH : LastNameEn,
                                middleNameEN = MiddleNameEn,
                                mobileNo = MobileNo,
                                nationality = Nationality,
                                passportNo = PassportNo,
                                typeVerify = VerifyType
                            },
                            async (resObj) =>
                            {
                                try
                                {
                                    PolicyVerifyResponseModel res = (resObj as PolicyVerifyResponseModel);
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (res != null)
                                        {
                                            if (res.VerifyStatus == true)
                                            {
                                                Verify = true;
                                                MismatchFlag = res.MismatchStatus;
                                                HasMemberNo = res.HasMemberNo;
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                Verify = false;
                                                MismatchFlag = res.MismatchStatus;
                                                HasMemberNo = res.HasMemberNo;
                                                Showloading = false;
                                            }
                                        }
                                        else
                                        {
                                            Showloading = false;
                                            // Unlike PolicyVerifyData, a null reply here alerts
                                            // the user; Verify is left unchanged.
                                            Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "Ok");
                                        }
                                    });
                                }
                                catch (Exception Ex)
                                {
                                    UserDialog.HideLoading();
                                }
                            }, (objj) =>
                            {
                                // A failure in the call counts as not verified, so ContinueCommand
                                // goes on to the popup unless MismatchFlag is set.
                                Verify = false;
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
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
                // Any exception that reaches this method's await, including one thrown by the
                // background task, ends here with a generic alert.
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Checks MobileNumber: an empty value, or a value the telephone service rejects, shows an
        /// alert and returns false, and otherwise it returns true. Every path clears Showloading.
        /// </summary>
        private async Task<bool> Validate()
        {

            // The initial "+" counts as non-empty, so this check fails only on a value that has
            // been cleared.
            if (string.IsNullOrEmpty(MobileNumber))
            {
                Showloading = false;
                UserDialogs.Instance.Alert("Please enter your contact number.");
                return false;
            }
            if (!(await CheckPhoneNumber()))
            {
                Showloading = false;
                UserDialogs.Instance.Alert("Invalid Phone Number.");
                return false;
            }

            Showloading = false;
            return true;
        }
        #endregion "Validation methods"

        #region "Validate Phone Number"
        /// <summary>
        /// Runs the ITelephoneService lookup for MobileNumber on a worker thread and returns the
        /// boolean from GetISDCode as the validity of the number. DependencyService.Get resolves
        /// the implementation registered for the running platform.
        /// </summary>
        public async Task<bool> CheckPhoneNumber()
        {
            bool isValid = false;
            await Task.Run(async () =>
            {
                isValid = DependencyService.Get<ITelephoneService>().GetISDCode(MobileNumber);
            }).ConfigureAwait(false);

            // isValid is read only after the awaited task completes, so the assignment made inside
            // the lambda is visible here.
            return isValid;
        }

        #endregion "Validate Phone Number"
    }
}
