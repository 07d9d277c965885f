/*
 * Drives a two-step, six-digit passcode screen: keypad presses build PIN, Continue switches to a
 * confirmation step that builds ConfirmPin, and a final Continue compares the two. Six bound image
 * properties show one dot per entered digit, blue when entered and gray when deleted. The Continue
 * button's look shows whether six digits are present. The step is held in IsConfirm and in the
 * EnterYourPin label, and currentPinPos and currentPinPos1 count the digits of each string. On a
 * match the PIN is saved to Settings and a follow-up page is pushed, chosen by
 * Constants.ForgotPassFlag.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.ChangePassword;
using LORVORIX.MobileCustomer.Views.FunctionFingerFace;
using Acr.UserDialogs;

namespace LORVORIX.MobileCustomer.Views.OTPNumber
{
    public class SetUpPasscodePageVM : BaseViewModel
    {
        /// <summary>
        /// Digit counts for PIN and ConfirmPin, kept between 0 and 6. They choose which dot image
        /// changes and must stay in step with the string lengths, because Delete relies on them
        /// before removing a character.
        /// </summary>
        int currentPinPos, currentPinPos1;
        /// <summary>
        /// True during the confirmation step, when keypad and delete input go to ConfirmPin instead
        /// of PIN. Being a plain field, changing it raises no property notification.
        /// </summary>
        public bool IsConfirm = false;
        string _PassCode, _PIN, _ConfirmPin, _OTP;
        string _EnterYourPin = AppResource.Label6DigitPin;
        string _MobileNumber = "+66(0)";
        /// <summary>
        /// The button colour also acts as state: ContinueCommandAsync only moves to the
        /// confirmation step when it equals the enabled colour "#150F96", which is set only once
        /// six digits are entered.
        /// </summary>
        string _ContinueBtnColor = "#D7D7D7";
        string _CodeImg1 = "Ellipse_gray.png", _CodeImg2 = "Ellipse_gray.png", _CodeImg3 = "Ellipse_gray.png",
            _CodeImg4 = "Ellipse_gray.png", _CodeImg5 = "Ellipse_gray.png", _CodeImg6 = "Ellipse_gray.png";
        /// <summary>
        /// The gray text colour and light arrow are the disabled look of Continue; they become
        /// white text and "arrow.png" at six digits.
        /// </summary>
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        string _ContinueBtnArrow = "lightGrayArrow.png";

        /// <summary>
        /// Passes null to the base class and stores the page's navigation stack, which Back and
        /// Continue use to pop or push pages.
        /// </summary>
        public SetUpPasscodePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            KeyBoardCommand = new Command<string>(OnKeyBoardAsync);
            DeletePINCommand = new DelegateCommand(DeleteCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }

        #region PropertyChangeEvent
        /// <summary>
        /// Like every property in this region, the setter raises PropertyChanged only when the
        /// value actually changes. The label text also marks the step: Back and Continue compare it
        /// with AppResource strings to tell which step is showing.
        /// </summary>
        public string EnterYourPin
        {
            set
            {
                if (_EnterYourPin != value)
                {
                    _EnterYourPin = value;
                    OnPropertyChanged("EnterYourPin");
                }
            }
            get
            {
                return _EnterYourPin;
            }
        }
        public string MobileNumber
        {
            set
            {
                if (_MobileNumber != value)
                {
                    _MobileNumber = value;
                    OnPropertyChanged("MobileNumber");
                }
            }
            get
            {
                return _MobileNumber;
            }
        }
        public string PassCode
        {
            set
            {
                if (_PassCode != value)
                {
                    _PassCode = value;
                    OnPropertyChanged("PassCode");
                }
            }
            get
            {
                return _PassCode;
            }
        }
        public string PIN
        {
            set
            {
                if (_PIN != value)
                {
                    _PIN = value;
                    OnPropertyChanged("PIN");
                }
            }
            get
            {
                return _PIN;
            }
        }
        public string ConfirmPin
        {
            set
            {
                if (_ConfirmPin != value)
                {
                    _ConfirmPin = value;
                    OnPropertyChanged("ConfirmPin");
                }
            }
            get
            {
                return _ConfirmPin;
            }
        }
        public string ContinueBtnColor
        {
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged("ContinueBtnColor");
                }
            }
            get
            {
                return _ContinueBtnColor;
            }
        }
        public string OTP
        {
            set
            {
                if (_OTP != value)
                {
                    _OTP = value;
                    OnPropertyChanged("OTP");
                }
            }
            get
            {
                return _OTP;
            }
        }
        public string CodeImg1
        {
            set
            {
                if (_CodeImg1 != value)
                {
                    _CodeImg1 = value;
                    OnPropertyChanged("CodeImg1");
                }
            }
            get
            {
                return _CodeImg1;
            }
        }
        public string CodeImg2
        {
            set
            {
                if (_CodeImg2 != value)
                {
                    _CodeImg2 = value;
                    OnPropertyChanged("CodeImg2");
                }
            }
            get
            {
                return _CodeImg2;
            }
        }
        public string CodeImg3
        {
            set
            {
                if (_CodeImg3 != value)
                {
                    _CodeImg3 = value;
                    OnPropertyChanged("CodeImg3");
                }
            }
            get
            {
                return _CodeImg3;
            }
        }
        public string CodeImg4
        {
            set
            {
                if (_CodeImg4 != value)
                {
                    _CodeImg4 = value;
                    OnPropertyChanged("CodeImg4");
                }
            }
            get
            {
                return _CodeImg4;
            }
        }
        public string CodeImg5
        {
            set
            {
                if (_CodeImg5 != value)
                {
                    _CodeImg5 = value;
                    OnPropertyChanged("CodeImg5");
                }
            }
            get
            {
                return _CodeImg5;
            }
        }
        public string CodeImg6
        {
            set
            {
                if (_CodeImg6 != value)
                {
                    _CodeImg6 = value;
                    OnPropertyChanged("CodeImg6");
                }
            }
            get
            {
                return _CodeImg6;
            }
        }
        public Color ContinueBtnColorText
        {
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged("ContinueBtnColorText");
                }
            }
            get
            {
                return _ContinueBtnColorText;
            }
        }
        public string ContinueBtnArrow
        {
            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged("ContinueBtnArrow");
                }
            }
            get
            {
                return _ContinueBtnArrow;
            }
        }
        #endregion
        #region ICommands
        public DelegateCommand BackCommand { get; }
        public DelegateCommand DeletePINCommand { get; }
        /// <summary>
        /// Bound to the keypad; each press passes the pressed key as a string to OnKeyBoardAsync.
        /// </summary>
        public Command KeyBoardCommand { get; set; }
        public DelegateCommand ContinueCommand { get; }
        #endregion

        #region Methods Command
        /// <summary>
        /// In the confirmation step, Back returns to the first step instead of leaving the page. It
        /// restores the first-step label and the disabled button, empties both PIN strings, zeroes
        /// both counters and grays all six dots, so the user re-enters the PIN from scratch. In the
        /// first step, Back pops the page.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            if (EnterYourPin == AppResource.txtConfirmPasscode)
            {
                EnterYourPin = AppResource.Label6DigitPin;
                IsConfirm = false;
                ContinueBtnColor = "#D7D7D7";
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                ContinueBtnArrow = "lightGrayArrow.png";
                PIN = String.Empty;
                ConfirmPin = String.Empty;
                currentPinPos = 0;
                currentPinPos1 = 0;
                CodeImg1 = CodeImg2 = CodeImg3 = CodeImg4 = CodeImg5 = CodeImg6 = "Ellipse_gray.png";
            }
            else
            {                
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Appends the key to the current step's string, raises that step's counter (capped at 6),
        /// and lights the dot at the new count. For example, with five digits entered, the sixth
        /// press moves the counter from 5 to 6, lights CodeImg6 and enables Continue. A seventh
        /// press leaves the counter at 6 but makes the string seven characters long, so the last
        /// character is cut off again.
        /// </summary>
        async void OnKeyBoardAsync(string key)
        {
            if (!IsConfirm){

                // Concatenating onto a null PIN gives just the key, so the first press needs no
                // initial value.
                PIN = PIN + key;
                if (currentPinPos < 6)
                {
                    currentPinPos++;
                }
                if (currentPinPos == 1)
                {
                    CodeImg1 = "Ellipse_Blue.png";
                }
                if (currentPinPos == 2)
                {
                    CodeImg2 = "Ellipse_Blue.png";
                }
                if (currentPinPos == 3)
                {
                    CodeImg3 = "Ellipse_Blue.png";
                }
                if (currentPinPos == 4)
                {
                    CodeImg4 = "Ellipse_Blue.png";
                }
                if (currentPinPos == 5)
                {
                    CodeImg5 = "Ellipse_Blue.png";
                }
                if (currentPinPos == 6)
                {
                    CodeImg6 = "Ellipse_Blue.png";
                    ContinueBtnColor = "#150F96";
                    ContinueBtnColorText = Color.FromHex("#FFFFFF");
                    ContinueBtnArrow = "arrow.png";
                    // Keeps PIN at six characters when presses continue after the sixth digit.
                    if (PIN.Length == 7)
                    {
                        PIN = PIN.Remove(PIN.Length - 1);
                    }
                }
            }else{

                // Mirrors the first-step branch using ConfirmPin and currentPinPos1. It reuses the
                // same six dot images that Continue grayed when the step switched.
                ConfirmPin = ConfirmPin + key;
                if (currentPinPos1 < 6)
                {
                    currentPinPos1++;
                }
                if (currentPinPos1 == 1)
                {
                    CodeImg1 = "Ellipse_Blue.png";
                }
                if (currentPinPos1 == 2)
                {
                    CodeImg2 = "Ellipse_Blue.png";
                }
                if (currentPinPos1 == 3)
                {
                    CodeImg3 = "Ellipse_Blue.png";
                }
                if (currentPinPos1 == 4)
                {
                    CodeImg4 = "Ellipse_Blue.png";
                }
                if (currentPinPos1 == 5)
                {
                    CodeImg5 = "Ellipse_Blue.png";
                }
                if (currentPinPos1 == 6)
                {
                    CodeImg6 = "Ellipse_Blue.png";
                    ContinueBtnColor = "#150F96";
                    ContinueBtnColorText = Color.FromHex("#FFFFFF");
                    ContinueBtnArrow = "arrow.png";
                    if (ConfirmPin.Length == 7)
                    {
                        ConfirmPin = ConfirmPin.Remove(ConfirmPin.Length - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the last character of the current step's string, grays the dot at the current
        /// count, then decrements the count. With a count of 0 nothing happens, which also avoids
        /// calling Remove on an empty or null string.
        /// </summary>
        async void DeleteCommandAsync(object obj)
        {
            if (!IsConfirm){
                
                if (currentPinPos > 0 && currentPinPos < 7)
                {
                    // delete last character
                    PIN = PIN.Remove(PIN.Length - 1, 1);
                    if (currentPinPos == 1)
                    {
                        CodeImg1 = "Ellipse_gray.png";
                    }
                    if (currentPinPos == 2)
                    {
                        CodeImg2 = "Ellipse_gray.png";
                    }
                    if (currentPinPos == 3)
                    {
                        CodeImg3 = "Ellipse_gray.png";
                    }
                    if (currentPinPos == 4)
                    {
                        CodeImg4 = "Ellipse_gray.png";
                    }
                    if (currentPinPos == 5)
                    {
                        CodeImg5 = "Ellipse_gray.png";
                    }
                    if (currentPinPos == 6)
                    {
                        CodeImg6 = "Ellipse_gray.png";
                    }
                    if (currentPinPos > 0)
                    {
                        currentPinPos--;
                    }
                    // After the decrement the count is at most 5, so this always disables
                    // Continue. For example, deleting from six digits grays CodeImg6, drops the
                    // count to 5 and grays the button.
                    if (currentPinPos < 6)
                    {
                        ContinueBtnColor = "#D7D7D7";
                        ContinueBtnColorText = Color.FromHex("#AFAFAF");
                        ContinueBtnArrow = "lightGrayArrow.png";
                    }
                }
                
            }else{
                
                // Same steps for the confirmation string and its counter.
                if (currentPinPos1 > 0 && currentPinPos1 < 7)
                {
                    // delete last character
                    ConfirmPin = ConfirmPin.Remove(ConfirmPin.Length - 1, 1);
                    if (currentPinPos1 == 1)
                    {
                        CodeImg1 = "Ellipse_gray.png";
                    }
                    if (currentPinPos1 == 2)
                    {
                        CodeImg2 = "Ellipse_gray.png";
                    }
                    if (currentPinPos1 == 3)
                    {
                        CodeImg3 = "Ellipse_gray.png";
                    }
                    if (currentPinPos1 == 4)
                    {
                        CodeImg4 = "Ellipse_gray.png";
                    }
                    if (currentPinPos1 == 5)
                    {
                        CodeImg5 = "Ellipse_gray.png";
                    }
                    if (currentPinPos1 == 6)
                    {
                        CodeImg6 = "Ellipse_gray.png";
                    }
                    if (currentPinPos1 > 0)
                    {
                        currentPinPos1--;
                    }
                    if (currentPinPos1 < 6)
                    {
                        ContinueBtnColor = "#D7D7D7";
                        ContinueBtnColorText = Color.FromHex("#AFAFAF");
                        ContinueBtnArrow = "lightGrayArrow.png";
                    }
                }
            }

        }
        /// <summary>
        /// The first branch runs only in the first step with six digits entered. It grays the dots,
        /// switches the label and IsConfirm to the confirmation step, and disables Continue until
        /// six confirmation digits exist. currentPinPos1 is not reset here; it starts at 0 and Back
        /// zeroes it.
        /// </summary>
        async void ContinueCommandAsync(object obj)
        {
            if (EnterYourPin == AppResource.Label6DigitPin && ContinueBtnColor == "#150F96")
            {
                CodeImg1 = CodeImg2 = CodeImg3 = CodeImg4 = CodeImg5 = CodeImg6 = "Ellipse_gray.png";
                // Setting an empty label first makes two change notifications fire before the
                // confirmation text appears.
                EnterYourPin = String.Empty;
                EnterYourPin = AppResource.txtConfirmPasscode;
                IsConfirm = true;
                ContinueBtnColor = "#D7D7D7";
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                ContinueBtnArrow = "lightGrayArrow.png";

            }else{

                #region == Validate ==
                
                // Every other press ends up here, including a first-step press with fewer than six
                // digits. In that case PIN is empty (alert with the first-step label) or
                // ConfirmPin is still empty (confirmation prompt), and the method returns. A
                // six-digit PIN against a shorter ConfirmPin fails the equality check and shows
                // the mismatch popup.
                if (String.IsNullOrEmpty(PIN))
                {
                    UserDialogs.Instance.Alert(AppResource.Label6DigitPin);
                    return;
                }
                if (String.IsNullOrEmpty(ConfirmPin))
                {
                    UserDialogs.Instance.Alert("Please enter confirm 6 digit passcode.");
                    return;
                }
                if (PIN != ConfirmPin)
                {
                    UserDialogs.Instance.Alert(AppResource.txtPopupPasscode,AppResource.txtAlert,AppResource.txtOK);
                    return;
                }
                #endregion

                // Always true after the checks above. Both branches store the confirmed PIN in
                // Settings.SaveConfirmPin before pushing the next page, so the value is saved even
                // if navigation fails.
                if (PIN == ConfirmPin)
                {
                    // The flag picks the destination: the success page on the forgot-password
                    // path, otherwise the fingerprint/face setup page.
                    if (Constants.ForgotPassFlag)
                    {

                        Settings.SaveConfirmPin = ConfirmPin;
                        await Navigation.PushAsync(new SuccessChangePWPage());

                    }else{

                        Settings.SaveConfirmPin = ConfirmPin;
                        //Go Function FingerPrint/FaceID
                        await Navigation.PushAsync(new Views.FunctionFingerFace.FunctionFingerFace());
                    }
                }
            }
        }
        #endregion
    }

}
