/*
 * Runs a change-PIN screen where the user types three six-digit codes on on-screen keypads: the
 * current code, a new code, and the new code again. Each field has its own digit string, a
 * position counter and six slot images, and the keypad and delete handlers update all three
 * together. Each field also has an eye toggle that switches between dots and plain digits. Tapping
 * a field's label picks which keypad is shown. The Continue button's colour string also works as
 * its enabled flag: it turns on when a field's sixth digit lands and the other fields pass that
 * handler's check, and any delete turns it off. On submit the current code is checked against
 * Settings.SaveConfirmPin, which is then overwritten with the new code before the success page is
 * pushed.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.ChangePassword
{
    public class ChangePasswordPageVM : BaseViewModel
    {
        /// <summary>
        /// Nothing is passed to the base constructor, so the only navigation this view model has is
        /// the INavigation handed in here. Continue and Back both await calls on it, so the page
        /// must supply a usable instance.
        /// </summary>
        public ChangePasswordPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new Common.DelegateCommand(BackCommandAsync);
            DeletePINCommand = new Common.DelegateCommand(DeleteCommandAsync);
            NewDeletePINCommand = new Common.DelegateCommand(NewDeletePINCommandAsync);
            ConfirmDeletePINCommand = new Common.DelegateCommand(ConfirmDeletePINCommandAsync);
            GrdCurrentImgCommand = new Common.DelegateCommand(GrdCurrentImgCommandAsync);
            GrdNewPassImgCommand = new Common.DelegateCommand(GrdNewPassImgCommandAsync);
            GrdNConfirmPassImgCommand = new Common.DelegateCommand(GrdNConfirmPassImgCommandAsync);
            // The keypad commands are Command<string> because the view passes the pressed key as
            // the parameter. Each keypad command writes to one fixed field, whichever keypad flag
            // is currently set. The other commands are DelegateCommand handlers that ignore their
            // object argument.
            KeyBoardCommand = new Command<string>(OnKeyBoardAsync);
            NewKeyBoardCommand = new Command<string>(OnNewKeyBoardCommandAsync);
            ConfiremKeyBoardCommand = new Command<string>(OnConfiremKeyBoardCommandAsync);
            ContinueCommand = new Common.DelegateCommand(ContinueCommandAsync);
            LabelCurrentPWCommand = new Common.DelegateCommand(LabelCurrentPWCommandAsync);
            LabelNewPWCommand = new Common.DelegateCommand(LabelNewPWCommandAsync);
            LabelConfirmNewPwCommand = new Common.DelegateCommand(LabelConfirmNewPwCommandAsync);
        }

        #region Commands

        public Common.DelegateCommand BackCommand { get; }
        public Command KeyBoardCommand { get; set; }
        public Command<string> NewKeyBoardCommand { get; }
        public Command<string> ConfiremKeyBoardCommand { get; }
        public Common.DelegateCommand DeletePINCommand { get; }
        public Common.DelegateCommand NewDeletePINCommand { get; }
        public Common.DelegateCommand ConfirmDeletePINCommand { get; }
        public Common.DelegateCommand GrdCurrentImgCommand { get; }
        public Common.DelegateCommand GrdNewPassImgCommand { get; }
        public Common.DelegateCommand GrdNConfirmPassImgCommand { get; }
        public Common.DelegateCommand ContinueCommand { get; }
        public Common.DelegateCommand LabelCurrentPWCommand { get; }
        public Common.DelegateCommand LabelNewPWCommand { get; }
        public Common.DelegateCommand LabelConfirmNewPwCommand { get; }
        #endregion


        #region Global Variables
        /// <summary>
        /// Every bound property below follows one pattern: the setter stores the value and raises
        /// OnPropertyChanged only when it differs from the stored one, so assigning the same value
        /// again sends the view no notification. The initial field values set the screen's starting
        /// state.
        /// </summary>
        private bool _IsGrdNewPassImgVisible;
        public bool IsGrdNewPassImgVisible
        {
            get { return _IsGrdNewPassImgVisible; }
            set
            {
                if (_IsGrdNewPassImgVisible != value)
                {
                    _IsGrdNewPassImgVisible = value;
                    OnPropertyChanged(nameof(this.IsGrdNewPassImgVisible));
                }
            }
        }
        private bool _IsGrdNConfirmPassImgVisible;
        public bool IsGrdNConfirmPassImgVisible
        {
            get { return _IsGrdNConfirmPassImgVisible; }
            set
            {
                if (_IsGrdNConfirmPassImgVisible != value)
                {
                    _IsGrdNConfirmPassImgVisible = value;
                    OnPropertyChanged(nameof(this.IsGrdNConfirmPassImgVisible));
                }
            }
        }
        /// <summary>
        /// Starts true, so the current field's eye-toggle area shows on first load. The keypad
        /// handler sets it true on each accepted digit, and the delete handler sets it false once
        /// the current field is empty again.
        /// </summary>
        private bool _IsGrdCurrentImgVisible = true;
        public bool IsGrdCurrentImgVisible
        {
            get { return _IsGrdCurrentImgVisible; }
            set
            {
                if (_IsGrdCurrentImgVisible != value)
                {
                    _IsGrdCurrentImgVisible = value;
                    OnPropertyChanged(nameof(this.IsGrdCurrentImgVisible));
                }
            }
        }
        private bool _CurrenEyeColseVisible;

        public bool CurrenEyeColseVisible
        {
            get { return _CurrenEyeColseVisible; }
            set
            {
                if (_CurrenEyeColseVisible != value)
                {
                    _CurrenEyeColseVisible = value;
                    OnPropertyChanged(nameof(this.CurrenEyeColseVisible));
                }
            }
        }


        /// <summary>
        /// The current field starts masked, with dots shown and plain digits hidden.
        /// GrdCurrentImgCommandAsync reads this flag to choose the toggle direction and always sets
        /// IsCurrentPinVisible to the opposite value.
        /// </summary>
        private bool _IsCurrentPinDotVisible = true;

        public bool IsCurrentPinDotVisible
        {
            get { return _IsCurrentPinDotVisible; }
            set
            {
                if (_IsCurrentPinDotVisible != value)
                {
                    _IsCurrentPinDotVisible = value;
                    OnPropertyChanged(nameof(this.IsCurrentPinDotVisible));
                }
            }
        }
        private bool _IsCurrentPinVisible;

        public bool IsCurrentPinVisible
        {
            get { return _IsCurrentPinVisible; }
            set
            {
                if (_IsCurrentPinVisible != value)
                {
                    _IsCurrentPinVisible = value;
                    OnPropertyChanged(nameof(this.IsCurrentPinVisible));
                }
            }
        }
        /// <summary>
        /// The new field also starts masked; this flag is paired with IsNewPinVisible and read by
        /// GrdNewPassImgCommandAsync.
        /// </summary>
        private bool _IsNewPinDotVisible = true;

        public bool IsNewPinDotVisible
        {
            get { return _IsNewPinDotVisible; }
            set
            {
                if (_IsNewPinDotVisible != value)
                {
                    _IsNewPinDotVisible = value;
                    OnPropertyChanged(nameof(this.IsNewPinDotVisible));
                }
            }
        }
        private bool _IsNewPinVisible;

        public bool IsNewPinVisible
        {
            get { return _IsNewPinVisible; }
            set
            {
                if (_IsNewPinVisible != value)
                {
                    _IsNewPinVisible = value;
                    OnPropertyChanged(nameof(this.IsNewPinVisible));
                }
            }
        }
        /// <summary>
        /// The confirm field also starts masked; this flag is paired with IsConfirmPinVisible and
        /// read by GrdNConfirmPassImgCommandAsync.
        /// </summary>
        private bool _IsConfirmPinDotVisible = true;

        public bool IsConfirmPinDotVisible
        {
            get { return _IsConfirmPinDotVisible; }
            set
            {
                if (_IsConfirmPinDotVisible != value)
                {
                    _IsConfirmPinDotVisible = value;
                    OnPropertyChanged(nameof(this.IsConfirmPinDotVisible));
                }
            }
        }
        private bool _IsConfirmPinVisible;

        public bool IsConfirmPinVisible
        {
            get { return _IsConfirmPinVisible; }
            set
            {
                if (_IsConfirmPinVisible != value)
                {
                    _IsConfirmPinVisible = value;
                    OnPropertyChanged(nameof(this.IsConfirmPinVisible));
                }
            }
        }
        /// <summary>
        /// After any label tap exactly one of these three keypad flags is true. The current-code
        /// keypad is the one selected when the page opens.
        /// </summary>
        private bool _CurrentPassKeyboard = true;

        public bool CurrentPassKeyboard
        {
            get { return _CurrentPassKeyboard; }
            set
            {
                if (_CurrentPassKeyboard != value)
                {
                    _CurrentPassKeyboard = value;
                    OnPropertyChanged(nameof(this.CurrentPassKeyboard));
                }
            }
        }
        private bool _NewPassKeyboard;

        public bool NewPassKeyboard
        {
            get { return _NewPassKeyboard; }
            set
            {
                if (_NewPassKeyboard != value)
                {
                    _NewPassKeyboard = value;
                    OnPropertyChanged(nameof(this.NewPassKeyboard));
                }
            }
        }
        private bool _ConfirmPassKeyboard;

        public bool ConfirmPassKeyboard
        {
            get { return _ConfirmPassKeyboard; }
            set
            {
                if (_ConfirmPassKeyboard != value)
                {
                    _ConfirmPassKeyboard = value;
                    OnPropertyChanged(nameof(this.ConfirmPassKeyboard));
                }
            }
        }
        /// <summary>
        /// Digits typed for the new code. It grows by one character per key up to six and shrinks
        /// from the end on delete. On submit it is compared with ConfirmPin and, if accepted, saved
        /// to settings.
        /// </summary>
        private string _NewPin = string.Empty;

        public string NewPin
        {
            get { return _NewPin; }
            set
            {
                if (_NewPin != value)
                {
                    _NewPin = value;
                    OnPropertyChanged(nameof(this.NewPin));
                }
            }
        }
        /// <summary>
        /// Digits typed for the repeat of the new code. It must equal NewPin exactly, character for
        /// character, for the change to go through.
        /// </summary>
        private string _ConfirmPin = string.Empty;

        public string ConfirmPin
        {
            get { return _ConfirmPin; }
            set
            {
                if (_ConfirmPin != value)
                {
                    _ConfirmPin = value;
                    OnPropertyChanged(nameof(this.ConfirmPin));
                }
            }
        }
        /// <summary>
        /// Slot images for the current field, one per digit position. The keypad handler sets slot
        /// n to "Ellipse_Blue.png" when currentPinPos reaches n, and the delete handler sets that
        /// slot to an empty string when it removes digit n.
        /// </summary>
        private string _CodeImg1;

        public string CodeImg1
        {
            get { return _CodeImg1; }
            set
            {
                if (_CodeImg1 != value)
                {
                    _CodeImg1 = value;
                    OnPropertyChanged(nameof(this.CodeImg1));
                }
            }
        }
        private string _CodeImg2;

        public string CodeImg2
        {
            get { return _CodeImg2; }
            set
            {
                if (_CodeImg2 != value)
                {
                    _CodeImg2 = value;
                    OnPropertyChanged(nameof(this.CodeImg2));
                }
            }
        }
        private string _CodeImg3;

        public string CodeImg3
        {
            get { return _CodeImg3; }
            set
            {
                if (_CodeImg3 != value)
                {
                    _CodeImg3 = value;
                    OnPropertyChanged(nameof(this.CodeImg3));
                }
            }
        }
        private string _CodeImg4;

        public string CodeImg4
        {
            get { return _CodeImg4; }
            set
            {
                if (_CodeImg4 != value)
                {
                    _CodeImg4 = value;
                    OnPropertyChanged(nameof(this.CodeImg4));
                }
            }
        }
        private string _CodeImg5;

        public string CodeImg5
        {
            get { return _CodeImg5; }
            set
            {
                if (_CodeImg5 != value)
                {
                    _CodeImg5 = value;
                    OnPropertyChanged(nameof(this.CodeImg5));
                }
            }
        }
        private string _CodeImg6;

        public string CodeImg6
        {
            get { return _CodeImg6; }
            set
            {
                if (_CodeImg6 != value)
                {
                    _CodeImg6 = value;
                    OnPropertyChanged(nameof(this.CodeImg6));
                }
            }
        }
        /// <summary>
        /// Same six-slot scheme for the new field, driven by newCurrentPinPos.
        /// </summary>
        private string _NCodeImg1;

        public string NCodeImg1
        {
            get { return _NCodeImg1; }
            set
            {
                if (_NCodeImg1 != value)
                {
                    _NCodeImg1 = value;
                    OnPropertyChanged(nameof(this.NCodeImg1));
                }
            }
        }
        private string _NCodeImg2;

        public string NCodeImg2
        {
            get { return _NCodeImg2; }
            set
            {
                if (_NCodeImg2 != value)
                {
                    _NCodeImg2 = value;
                    OnPropertyChanged(nameof(this.NCodeImg2));
                }
            }
        }
        private string _NCodeImg3;

        public string NCodeImg3
        {
            get { return _NCodeImg3; }
            set
            {
                if (_NCodeImg3 != value)
                {
                    _NCodeImg3 = value;
                    OnPropertyChanged(nameof(this.NCodeImg3));
                }
            }
        }
        private string _NCodeImg4;

        public string NCodeImg4
        {
            get { return _NCodeImg4; }
            set
            {
                if (_NCodeImg4 != value)
                {
                    _NCodeImg4 = value;
                    OnPropertyChanged(nameof(this.NCodeImg4));
                }
            }
        }
        private string _NCodeImg5;

        public string NCodeImg5
        {
            get { return _NCodeImg5; }
            set
            {
                if (_NCodeImg5 != value)
                {
                    _NCodeImg5 = value;
                    OnPropertyChanged(nameof(this.NCodeImg5));
                }
            }
        }
        private string _NCodeImg6;

        public string NCodeImg6
        {
            get { return _NCodeImg6; }
            set
            {
                if (_NCodeImg6 != value)
                {
                    _NCodeImg6 = value;
                    OnPropertyChanged(nameof(this.NCodeImg6));
                }
            }
        }
        /// <summary>
        /// Same six-slot scheme for the confirm field, driven by ConfirmnewCurrentPinPos.
        /// </summary>
        private string _CCodeImg1;

        public string CCodeImg1
        {
            get { return _CCodeImg1; }
            set
            {
                if (_CCodeImg1 != value)
                {
                    _CCodeImg1 = value;
                    OnPropertyChanged(nameof(this.CCodeImg1));
                }
            }
        }
        private string _CCodeImg2;

        public string CCodeImg2
        {
            get { return _CCodeImg2; }
            set
            {
                if (_CCodeImg2 != value)
                {
                    _CCodeImg2 = value;
                    OnPropertyChanged(nameof(this.CCodeImg2));
                }
            }
        }
        private string _CCodeImg3;

        public string CCodeImg3
        {
            get { return _CCodeImg3; }
            set
            {
                if (_CCodeImg3 != value)
                {
                    _CCodeImg3 = value;
                    OnPropertyChanged(nameof(this.CCodeImg3));
                }
            }
        }
        private string _CCodeImg4;

        public string CCodeImg4
        {
            get { return _CCodeImg4; }
            set
            {
                if (_CCodeImg4 != value)
                {
                    _CCodeImg4 = value;
                    OnPropertyChanged(nameof(this.CCodeImg4));
                }
            }
        }
        private string _CCodeImg5;

        public string CCodeImg5
        {
            get { return _CCodeImg5; }
            set
            {
                if (_CCodeImg5 != value)
                {
                    _CCodeImg5 = value;
                    OnPropertyChanged(nameof(this.CCodeImg5));
                }
            }
        }
        private string _CCodeImg6;

        public string CCodeImg6
        {
            get { return _CCodeImg6; }
            set
            {
                if (_CCodeImg6 != value)
                {
                    _CCodeImg6 = value;
                    OnPropertyChanged(nameof(this.CCodeImg6));
                }
            }
        }
        /// <summary>
        /// Eye icons for the three fields. Each shows "Pass.png" while its field is masked and
        /// "eyeopen.png" while digits are shown, and is swapped by that field's toggle handler
        /// together with its dot and plain flags.
        /// </summary>
        private string _CurrenEyeColseImg = "Pass.png";
        public string CurrenEyeColseImg
        {
            get { return _CurrenEyeColseImg; }
            set
            {
                if (_CurrenEyeColseImg != value)
                {
                    _CurrenEyeColseImg = value;
                    OnPropertyChanged(nameof(this.CurrenEyeColseImg));
                }
            }
        }
        private string _NewEyeColseImg = "Pass.png";
        public string NewEyeColseImg
        {
            get { return _NewEyeColseImg; }
            set
            {
                if (_NewEyeColseImg != value)
                {
                    _NewEyeColseImg = value;
                    OnPropertyChanged(nameof(this.NewEyeColseImg));
                }
            }
        }
        private string _ConfrimColseImg = "Pass.png";
        public string ConfrimColseImg
        {
            get { return _ConfrimColseImg; }
            set
            {
                if (_ConfrimColseImg != value)
                {
                    _ConfrimColseImg = value;
                    OnPropertyChanged(nameof(this.ConfrimColseImg));
                }
            }
        }
        private bool _ImgPassVisible = true;

        public bool ImgPassVisible
        {
            get { return _ImgPassVisible; }
            set
            {
                if (_ImgPassVisible != value)
                {
                    _ImgPassVisible = value;
                    OnPropertyChanged(nameof(this.ImgPassVisible));
                }
            }
        }
        private bool _NewEyepenVisible = true;

        public bool NewEyepenVisible
        {
            get { return _NewEyepenVisible; }
            set
            {
                if (_NewEyepenVisible != value)
                {
                    _NewEyepenVisible = value;
                    OnPropertyChanged(nameof(this.NewEyepenVisible));
                }
            }
        }
        private bool _ConfrimEyepenVisible = true;

        public bool ConfrimEyepenVisible
        {
            get { return _ConfrimEyepenVisible; }
            set
            {
                if (_ConfrimEyepenVisible != value)
                {
                    _ConfrimEyepenVisible = value;
                    OnPropertyChanged(nameof(this.ConfrimEyepenVisible));
                }
            }
        }
        private bool _NewEyeColseVisible;

        public bool NewEyeColseVisible
        {
            get { return _NewEyeColseVisible; }
            set
            {
                if (_NewEyeColseVisible != value)
                {
                    _NewEyeColseVisible = value;
                    OnPropertyChanged(nameof(this.NewEyeColseVisible));
                }
            }
        }
        private bool _ConfrimColseVisible;

        public bool ConfrimColseVisible
        {
            get { return _ConfrimColseVisible; }
            set
            {
                if (_ConfrimColseVisible != value)
                {
                    _ConfrimColseVisible = value;
                    OnPropertyChanged(nameof(this.ConfrimColseVisible));
                }
            }
        }
        /// <summary>
        /// Number of digits entered in the current field, from 0 to 6. The keypad and delete
        /// handlers keep it equal to PIN.Length and use it to pick which slot image to fill or
        /// clear. Unlike the other two counters it is a bindable property.
        /// </summary>
        private int _currentPinPos;
        public int currentPinPos
        {
            get { return _currentPinPos; }
            set
            {
                if (_currentPinPos != value)
                {
                    _currentPinPos = value;
                    OnPropertyChanged(nameof(this.currentPinPos));
                }
            }
        }
        /// <summary>
        /// Digit count for the new field, from 0 to 6, moved in step with NewPin.Length. It is
        /// private and raises no change notification.
        /// </summary>
        private int newCurrentPinPos;

        /// <summary>
        /// Digit count for the confirm field, from 0 to 6, moved in step with ConfirmPin.Length.
        /// </summary>
        private int ConfirmnewCurrentPinPos;


        private bool _IsCurrentPW;

        public bool IsCurrentPW
        {
            get { return _IsCurrentPW; }
            set
            {
                if (_IsCurrentPW != value)
                {
                    _IsCurrentPW = value;
                    OnPropertyChanged(nameof(this.IsCurrentPW));
                }
            }
        }
        private bool _IsNewPW;

        public bool IsNewPW
        {
            get { return _IsNewPW; }
            set
            {
                if (_IsNewPW != value)
                {
                    _IsNewPW = value;
                    OnPropertyChanged(nameof(this.IsNewPW));
                }
            }
        }
        private bool _IsConfirmNewPW;

        public bool IsConfirmNewPW
        {
            get { return _IsConfirmNewPW; }
            set
            {
                if (_IsConfirmNewPW != value)
                {
                    _IsConfirmNewPW = value;
                    OnPropertyChanged(nameof(this.IsConfirmNewPW));
                }
            }
        }
        /// <summary>
        /// Prompt texts exposed for binding. Each starts with the wording given here and changes
        /// only through its public setter.
        /// </summary>
        private string _OTP = "Enter current password";

        public string OTP
        {
            get { return _OTP; }
            set
            {
                if (_OTP != value)
                {
                    _OTP = value;
                    OnPropertyChanged(nameof(this.OTP));
                };
            }
        }
        private string _CurrentPW = "Enter current password";
        public string CurrentPW
        {
            get { return _CurrentPW; }
            set
            {
                if (_CurrentPW != value)
                {
                    _CurrentPW = value;
                    OnPropertyChanged(nameof(this.CurrentPW));
                }
            }
        }
        private string _newPW = "Enter new password";
        public string NewPW
        {
            get { return _newPW; }
            set
            {
                if (_newPW != value)
                {
                    _newPW = value;
                    OnPropertyChanged(nameof(this.NewPW));
                }
            }
        }
        private string _confrimPW = "Enter confirm new password";
        public string ConfrimPW
        {
            get { return _confrimPW; }
            set
            {
                if (_confrimPW != value)
                {
                    _confrimPW = value;
                    OnPropertyChanged(nameof(this.ConfrimPW));
                }
            }
        }
        /// <summary>
        /// Digits typed for the current code, at most six. On submit it must equal
        /// Settings.SaveConfirmPin before anything is saved.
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
                    OnPropertyChanged(nameof(this.PIN));
                }
            }
        }
        /// <summary>
        /// Visibility pairs for the three fields, with one member starting shown and the other
        /// hidden. They change only through their public setters.
        /// </summary>
        private bool _IsOTPVisible = true;

        public bool IsOTPVisible
        {
            get { return _IsOTPVisible; }
            set
            {
                if (_IsOTPVisible != value)
                {
                    _IsOTPVisible = value;
                    OnPropertyChanged(nameof(this.IsOTPVisible));
                }
            }
        }
        private bool _IsOTPNumberVisible;

        public bool IsOTPNumberVisible
        {
            get { return _IsOTPNumberVisible; }
            set
            {
                if (_IsOTPNumberVisible != value)
                {
                    _IsOTPNumberVisible = value;
                    OnPropertyChanged(nameof(this.IsOTPNumberVisible));
                }
            }
        }
        private bool _IsNewPWVisible = true;

        public bool IsNewPWVisible
        {
            get { return _IsNewPWVisible; }
            set
            {
                if (_IsNewPWVisible != value)
                {
                    _IsNewPWVisible = value;
                    OnPropertyChanged(nameof(this.IsNewPWVisible));
                }
            }
        }
        private bool _IsNewPWNumberVisible;

        public bool IsNewPWNumberVisible
        {
            get { return _IsNewPWNumberVisible; }
            set
            {
                if (_IsNewPWNumberVisible != value)
                {
                    _IsNewPWNumberVisible = value;
                    OnPropertyChanged(nameof(this.IsNewPWNumberVisible));
                }
            }
        }
        private bool _IsConfrimPWVisible = true;

        public bool IsConfrimPWVisible
        {
            get { return _IsConfrimPWVisible; }
            set
            {
                if (_IsConfrimPWVisible != value)
                {
                    _IsConfrimPWVisible = value;
                    OnPropertyChanged(nameof(this.IsConfrimPWVisible));
                }
            }
        }
        private bool _IsConfrimPWNumberVisible;

        public bool IsConfrimPWNumberVisible
        {
            get { return _IsConfrimPWNumberVisible; }
            set
            {
                if (_IsConfrimPWNumberVisible != value)
                {
                    _IsConfrimPWNumberVisible = value;
                    OnPropertyChanged(nameof(this.IsConfrimPWNumberVisible));
                }
            }
        }
        /// <summary>
        /// Background of the Continue button, and also its enabled flag: ContinueCommandAsync
        /// proceeds only when this equals "#150F96". The keypad handlers set that value and the
        /// delete handlers set "#D7D7D7". Any change to how the button is enabled must keep this
        /// exact string comparison in step.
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
                    OnPropertyChanged(nameof(this.ContinueBtnColor));
                }
            }
        }
        /// <summary>
        /// Label backgrounds for the three fields. A label handler sets the tapped one to "#CDD0CF"
        /// and resets the other two to the "#F4F4F4" default, so at most one label is highlighted.
        /// </summary>
        private string _TxtCurrentPW= "#F4F4F4";
        public string TxtCurrentPW
        {
            get { return _TxtCurrentPW; }
            set
            {
                if (_TxtCurrentPW != value)
                {
                    _TxtCurrentPW = value;
                    OnPropertyChanged(nameof(this.TxtCurrentPW));
                }
            }
        }
        private string _TxtNewPW = "#F4F4F4";
        public string TxtNewPW
        {
            get { return _TxtNewPW; }
            set
            {
                if (_TxtNewPW != value)
                {
                    _TxtNewPW = value;
                    OnPropertyChanged(nameof(this.TxtNewPW));
                }
            }
        }
        private string _TxtConfirmNewPW = "#F4F4F4";
        public string TxtConfirmNewPW
        {
            get { return _TxtConfirmNewPW; }
            set
            {
                if (_TxtConfirmNewPW != value)
                {
                    _TxtConfirmNewPW = value;
                    OnPropertyChanged(nameof(this.TxtConfirmNewPW));
                }
            }
        }
        /// <summary>
        /// Text colour of Continue, always set together with ContinueBtnColor: "#FFFFFF" with the
        /// enabled value and "#AFAFAF" with the disabled one.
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
                    OnPropertyChanged(nameof(this.ContinueBtnColorText));
                }
            }
        }
        #endregion


        /// <summary>
        /// Selects the current-code field: highlights its label, resets the other two labels, and
        /// leaves only CurrentPassKeyboard true. Because each keypad command writes to one fixed
        /// field, these flags decide the target field only through which keypad the view shows.
        /// </summary>
        private void LabelCurrentPWCommandAsync(object obj)
        {
            TxtCurrentPW = "#CDD0CF";
            TxtNewPW = TxtConfirmNewPW = "#F4F4F4";
            CurrentPassKeyboard = true;
            NewPassKeyboard = false;
            ConfirmPassKeyboard = false;

        }

        /// <summary>
        /// Selects the new-code field the same way, leaving only NewPassKeyboard true and only the
        /// new label highlighted.
        /// </summary>
        private void LabelNewPWCommandAsync(object obj)
        {
            TxtNewPW = "#CDD0CF";
            TxtCurrentPW = TxtConfirmNewPW = "#F4F4F4";
            CurrentPassKeyboard = false;
            NewPassKeyboard = true;
            ConfirmPassKeyboard = false;
        }

        /// <summary>
        /// Selects the confirm field the same way, leaving only ConfirmPassKeyboard true and only
        /// the confirm label highlighted.
        /// </summary>
        private void LabelConfirmNewPwCommandAsync(object obj)
        {
            TxtConfirmNewPW = "#CDD0CF";
            TxtNewPW = TxtCurrentPW = "#F4F4F4";
            CurrentPassKeyboard = false;
            NewPassKeyboard = false;
            ConfirmPassKeyboard = true;
        }

        /// <summary>
        /// Toggles the confirm field between masked and plain display. If dots are showing, it
        /// switches to plain digits with "eyeopen.png"; otherwise it returns to dots with
        /// "Pass.png". Both branches set the two flags opposite each other, so they are never both
        /// true or both false after a toggle.
        /// </summary>
        private void GrdNConfirmPassImgCommandAsync(object obj)
        {
            if (IsConfirmPinDotVisible == true)
            {
                ConfrimColseImg = "eyeopen.png";
                IsConfirmPinVisible = true;
                IsConfirmPinDotVisible = false;
            }
            else
            {
                ConfrimColseImg = "Pass.png";
                IsConfirmPinVisible = false;
                IsConfirmPinDotVisible = true;
            }
        }

        /// <summary>
        /// Same toggle for the new field, with the direction taken from IsNewPinDotVisible and the
        /// icon held in NewEyeColseImg.
        /// </summary>
        private void GrdNewPassImgCommandAsync(object obj)
        {
            if (IsNewPinDotVisible == true)
            {
                NewEyeColseImg = "eyeopen.png";
                IsNewPinVisible = true;
                IsNewPinDotVisible = false;
            }
            else
            {
                NewEyeColseImg = "Pass.png";
                IsNewPinVisible = false;
                IsNewPinDotVisible = true;
            }
        }

        /// <summary>
        /// Same toggle for the current field. Since IsCurrentPinDotVisible starts true, the first
        /// tap reveals the digits and shows "eyeopen.png".
        /// </summary>
        private void GrdCurrentImgCommandAsync(object obj)
        {
            if (IsCurrentPinDotVisible == true)
            {
                CurrenEyeColseImg = "eyeopen.png";
                IsCurrentPinVisible = true;
                IsCurrentPinDotVisible = false;
            }
            else
            {
                CurrenEyeColseImg = "Pass.png";
                IsCurrentPinVisible = false;
                IsCurrentPinDotVisible = true;
            }
        }

        /// <summary>
        /// Appends one key to the current code. Keys are ignored once PIN holds six characters. For
        /// example, typing 4, 7, 1 on an empty field gives PIN "471", currentPinPos 3, and dots in
        /// CodeImg1 to CodeImg3.
        /// </summary>
        private async void OnKeyBoardAsync(string key)
        {
            if (PIN.Length < 6)
            {
                PIN += key;
                // Each accepted key hides the placeholder image and shows the eye-toggle area with
                // its icon.
                ImgPassVisible = false;
                IsGrdCurrentImgVisible = true;
                CurrenEyeColseVisible = true;
                // While the counter matches PIN.Length, it is at most 5 here because of the length
                // check above, so it always advances. The cap keeps it from passing 6.
                if (currentPinPos < 6)
                {
                    currentPinPos += 1;
                }

                // Only the check equal to the new count matches, so exactly one slot, the one for
                // the newest digit, gets its dot.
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

                // Continue is re-evaluated only when the sixth digit lands; typing digits one to
                // five leaves its state unchanged.
                if (currentPinPos == 6)
                {
                    CodeImg6 = "Ellipse_Blue.png";

                    // From this field, Continue is enabled only when both other codes are already
                    // full six-character strings. For example, with NewPin "123456" and ConfirmPin
                    // "12345", the sixth current digit leaves Continue disabled.
                    if (NewPin.Length == 6 && ConfirmPin.Length == 6)
                    {
                        ContinueBtnColor = "#150F96";
                        ContinueBtnColorText = Color.FromHex("#FFFFFF");
                    }
                    else
                    {
                        ContinueBtnColor = "#D7D7D7";
                        ContinueBtnColorText = Color.FromHex("#AFAFAF");
                    }
                }
            }
        }

        /// <summary>
        /// Removes the last digit of the current code. The range check makes this a no-op on an
        /// empty field. Because the counter tracks PIN.Length, a counter from 1 to 6 means there is
        /// a character for Remove to take. For example, counter 3 with PIN "471" becomes "47",
        /// CodeImg3 is cleared, and the counter drops to 2.
        /// </summary>
        private async void DeleteCommandAsync(object obj)
        {
            if (currentPinPos > 0 && currentPinPos < 7)
            {
                // Trims the final character only; earlier digits keep their positions and their
                // slot images.
                PIN = PIN.Remove(PIN.Length - 1, 1);
                if (currentPinPos == 1)
                {
                    CodeImg1 = string.Empty;
                }

                if (currentPinPos == 2)
                {
                    CodeImg2 = string.Empty;
                }

                if (currentPinPos == 3)
                {
                    CodeImg3 = string.Empty;
                }

                if (currentPinPos == 4)
                {
                    CodeImg4 = string.Empty;
                }

                if (currentPinPos == 5)
                {
                    CodeImg5 = string.Empty;
                }

                if (currentPinPos == 6)
                {
                    CodeImg6 = string.Empty;
                }

                // Always true inside the outer range check. Any deletion disables Continue because
                // this field is no longer six digits long.
                if (currentPinPos > 0)
                {
                    currentPinPos -= 1;
                    ContinueBtnColor = "#D7D7D7";
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                }

                // Once the field is empty, the eye-toggle area is hidden again until the next key.
                if (currentPinPos == 0)
                {
                    IsGrdCurrentImgVisible = false;
                    ContinueBtnColor = "#D7D7D7";
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                }
            }
        }
        /// <summary>
        /// Keypad for the new code, following the same steps as OnKeyBoardAsync but using NewPin,
        /// newCurrentPinPos and the NCodeImg slots. Keys are ignored once NewPin holds six
        /// characters.
        /// </summary>
        private void OnNewKeyBoardCommandAsync(string Key1)
        {
            if (NewPin.Length < 6)
            {
                // The new digit is appended before the counter moves, so the counter reaches the
                // new NewPin.Length and names the slot to fill.
                NewPin += Key1;
                NewEyepenVisible = false;
                IsGrdNewPassImgVisible = true;
                NewEyeColseVisible = true;
                if (newCurrentPinPos < 6)
                {
                    newCurrentPinPos++;
                }


                if (newCurrentPinPos == 1)
                {
                    NCodeImg1 = "Ellipse_Blue.png";
                }

                if (newCurrentPinPos == 2)
                {
                    NCodeImg2 = "Ellipse_Blue.png";
                }

                if (newCurrentPinPos == 3)
                {
                    NCodeImg3 = "Ellipse_Blue.png";
                }

                if (newCurrentPinPos == 4)
                {
                    NCodeImg4 = "Ellipse_Blue.png";
                }

                if (newCurrentPinPos == 5)
                {
                    NCodeImg5 = "Ellipse_Blue.png";
                }

                // On the sixth new digit, Continue is enabled when PIN and ConfirmPin both contain
                // at least one character, not necessarily six. For example, PIN "123456" and
                // ConfirmPin "1" enables it, and submit then stops at the NewPin and ConfirmPin
                // comparison.
                if (newCurrentPinPos == 6)
                {
                    NCodeImg6 = "Ellipse_Blue.png";
                    if (!string.IsNullOrEmpty(PIN) && !string.IsNullOrEmpty(ConfirmPin))
                    {
                        ContinueBtnColor = "#150F96";
                        ContinueBtnColorText = Color.FromHex("#FFFFFF");
                    }
                    else
                    {
                        ContinueBtnColor = "#D7D7D7";
                        ContinueBtnColorText = Color.FromHex("#AFAFAF");
                    }

                }
            }
        }

        /// <summary>
        /// Delete for the new field, following the same steps as DeleteCommandAsync with NewPin and
        /// the NCodeImg slots. Every deletion leaves Continue disabled, and emptying the field
        /// hides its eye toggle.
        /// </summary>
        private async void NewDeletePINCommandAsync(object obj)
        {
            if (newCurrentPinPos > 0 && newCurrentPinPos < 7)
            {
                // The counter range check above means NewPin has a character here, so Remove
                // removes exactly the last digit.
                NewPin = NewPin.Remove(NewPin.Length - 1, 1);
                if (newCurrentPinPos == 1)
                {
                    NCodeImg1 = string.Empty;
                }

                if (newCurrentPinPos == 2)
                {
                    NCodeImg2 = string.Empty;
                }

                if (newCurrentPinPos == 3)
                {
                    NCodeImg3 = string.Empty;
                }

                if (newCurrentPinPos == 4)
                {
                    NCodeImg4 = string.Empty;
                }

                if (newCurrentPinPos == 5)
                {
                    NCodeImg5 = string.Empty;
                }

                if (newCurrentPinPos == 6)
                {
                    NCodeImg6 = string.Empty;
                }

                if (newCurrentPinPos > 0)
                {
                    newCurrentPinPos--;
                    ContinueBtnColor = "#D7D7D7";
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                }

                if (newCurrentPinPos == 0)
                {
                    IsGrdNewPassImgVisible = false;
                    ContinueBtnColor = "#D7D7D7";
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                }
            }
        }
        /// <summary>
        /// Keypad for the confirm field, following the same steps with ConfirmPin,
        /// ConfirmnewCurrentPinPos and the CCodeImg slots. Input stops at six characters.
        /// </summary>
        private void OnConfiremKeyBoardCommandAsync(string Key2)
        {
            if (ConfirmPin.Length < 6)
            {
                ConfirmPin += Key2;
                ConfrimEyepenVisible = false;
                IsGrdNConfirmPassImgVisible = true;
                ConfrimColseVisible = true;
                if (ConfirmnewCurrentPinPos < 6)
                {
                    ConfirmnewCurrentPinPos++;
                }


                if (ConfirmnewCurrentPinPos == 1)
                {
                    CCodeImg1 = "Ellipse_Blue.png";
                }

                if (ConfirmnewCurrentPinPos == 2)
                {
                    CCodeImg2 = "Ellipse_Blue.png";
                }

                if (ConfirmnewCurrentPinPos == 3)
                {
                    CCodeImg3 = "Ellipse_Blue.png";
                }

                if (ConfirmnewCurrentPinPos == 4)
                {
                    CCodeImg4 = "Ellipse_Blue.png";
                }

                if (ConfirmnewCurrentPinPos == 5)
                {
                    CCodeImg5 = "Ellipse_Blue.png";
                }

                // On the sixth confirm digit, Continue is enabled when PIN and NewPin both contain
                // at least one character. Their lengths are not checked here.
                if (ConfirmnewCurrentPinPos == 6)
                {
                    CCodeImg6 = "Ellipse_Blue.png";
                    if (!string.IsNullOrEmpty(PIN) && !string.IsNullOrEmpty(NewPin))
                    {
                        ContinueBtnColor = "#150F96";
                        ContinueBtnColorText = Color.FromHex("#FFFFFF");
                    }
                    else
                    {
                        ContinueBtnColor = "#D7D7D7";
                        ContinueBtnColorText = Color.FromHex("#AFAFAF");
                    }

                }
            }
        }

        /// <summary>
        /// Delete for the confirm field, with the same range check and steps as the other delete
        /// handlers. When the field is empty, its eye toggle is hidden.
        /// </summary>
        private async void ConfirmDeletePINCommandAsync(object obj)
        {
            if (ConfirmnewCurrentPinPos > 0 && ConfirmnewCurrentPinPos < 7)
            {
                ConfirmPin = ConfirmPin.Remove(ConfirmPin.Length - 1, 1);
                if (ConfirmnewCurrentPinPos == 1)
                {
                    CCodeImg1 = string.Empty;
                }

                if (ConfirmnewCurrentPinPos == 2)
                {
                    CCodeImg2 = string.Empty;
                }

                if (ConfirmnewCurrentPinPos == 3)
                {
                    CCodeImg3 = string.Empty;
                }

                if (ConfirmnewCurrentPinPos == 4)
                {
                    CCodeImg4 = string.Empty;
                }

                if (ConfirmnewCurrentPinPos == 5)
                {
                    CCodeImg5 = string.Empty;
                }

                if (ConfirmnewCurrentPinPos == 6)
                {
                    CCodeImg6 = string.Empty;
                }

                if (ConfirmnewCurrentPinPos > 0)
                {
                    ConfirmnewCurrentPinPos--;
                    ContinueBtnColor = "#D7D7D7";
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                }

                if (ConfirmnewCurrentPinPos == 0)
                {
                    IsGrdNConfirmPassImgVisible = false;
                    ContinueBtnColor = "#D7D7D7";
                    ContinueBtnColorText = Color.FromHex("#AFAFAF");
                }
            }
        }

        /// <summary>
        /// Submits the change, but only while Continue holds the enabled colour; a tap while it is
        /// disabled does nothing. Checks run in order: new and confirm codes must match, then the
        /// current code must equal Settings.SaveConfirmPin. Only when both pass is the new code
        /// saved and the success page pushed, so a rejected attempt leaves the stored code
        /// unchanged.
        /// </summary>
        private async void ContinueCommandAsync(object obj)
        {
            if (ContinueBtnColor == "#150F96")
            {
                // This is an ordinal string comparison. A mismatch here is reported even when the
                // current code is also wrong, because the current code has not been checked yet.
                if (NewPin == ConfirmPin)
                {
                    if(PIN == Settings.SaveConfirmPin)
                    {
                        // The new code is saved before the page push is awaited, so it is already
                        // stored whatever the navigation does.
                        Settings.SaveConfirmPin = NewPin;
                        await Navigation.PushAsync(new SuccessChangePWPage());
                    }
                    else
                    {
                        // The current code does not match the stored one. An alert is shown,
                        // nothing is saved, and all typed digits remain in place.
                        UserDialogs.Instance.Alert(AppResource.txtPassCorrect, AppResource.txtAlert, AppResource.txtOK);
                    }
                }
                else
                {
                    // The new code and its repeat differ; an alert is shown, and the stored code
                    // and typed digits are unchanged.
                    UserDialogs.Instance.Alert(AppResource.txtPassAndConfirm, AppResource.txtAlert, AppResource.txtOK);
                }
            }
        }

        /// <summary>
        /// Returns to the previous page by popping the navigation stack. Nothing typed on this
        /// screen is saved.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
    }
}
