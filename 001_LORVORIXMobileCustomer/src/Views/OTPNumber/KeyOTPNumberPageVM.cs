using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.MyAccount;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.OTPNumber
{
    /// <summary>
    /// Entry of the one-time code the previous page requested (its reference and destination are
    /// in Settings). Continue checks the 6 digits with the back end, then goes on by PageType:
    /// a phone number, e-mail or name change is sent and its result page opens; without a page
    /// type (registration, forgotten passcode) the passcode is set up next.
    /// </summary>
    public class KeyOTPNumberPageVM : BaseViewModel
    {
        string _OTP = string.Empty;
        bool _Showloading;

        public KeyOTPNumberPageVM(INavigation _Nav, string pageType) : base(null)
        {
            Navigation = _Nav;
            PageType = pageType;
            BackCommand = new DelegateCommand(async obj => await Navigation.PopAsync());
            KeyBoardCommand = new Command<string>(key => { if (OTP.Length < 6) OTP += key; });
            DeletePINCommand = new DelegateCommand(obj => { if (OTP.Length > 0) OTP = OTP.Substring(0, OTP.Length - 1); });
            ReSendOTPCommand = new DelegateCommand(async obj => await ReSendOtp());
            ContinueCommand = new DelegateCommand(async obj => await ContinueAsync());
        }

        public string PageType { get; }
        public DelegateCommand BackCommand { get; }
        public Command KeyBoardCommand { get; }
        public DelegateCommand DeletePINCommand { get; }
        public DelegateCommand ReSendOTPCommand { get; }
        public DelegateCommand ContinueCommand { get; }

        public string OtpSendTo => Settings.GeneralOtpSentTo;

        public string OTP
        {
            get { return _OTP; }
            set
            {
                if (_OTP == value) return;
                _OTP = value;
                OnPropertyChanged(nameof(OTP));
                OnPropertyChanged(nameof(ContinueBtnColor));
                OnPropertyChanged(nameof(ContinueBtnColorText));
                OnPropertyChanged(nameof(ContinueBtnArrow));
            }
        }

        public string RefNo => Settings.GeneralOtpCode;

        public Color ContinueBtnColor => Color.FromHex(OTP.Length == 6 ? "#150F96" : "#D7D7D7");
        public Color ContinueBtnColorText => Color.FromHex(OTP.Length == 6 ? "#FFFFFF" : "#AFAFAF");
        public string ContinueBtnArrow => OTP.Length == 6 ? "arrow.png" : "lightGrayArrow.png";

        public bool Showloading
        {
            get { return _Showloading; }
            set { if (_Showloading != value) { _Showloading = value; OnPropertyChanged(nameof(Showloading)); } }
        }

        public string ImgeShowloading => Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";

        /// <summary>Where the code went, as a request or check for it sends it.</summary>
        private int OtpType => OtpSendTo.Contains("@") ? 2 : 1;

        private async Task ReSendOtp()
        {
            OTP = string.Empty;
            await Call(() => _businessCode.RequestOtpApi(new RequestOtpModel { appName = "CNMobile", phoneNo = OtpSendTo, email = OtpSendTo, otpType = OtpType }, res =>
            {
                if (res is ResponseOtpModel otp && otp.message == "OK")
                    Settings.GeneralOtpCode = otp.content.refNumber;
            }, err => { }));
            OnPropertyChanged(nameof(RefNo));
        }

        private async Task ContinueAsync()
        {
            if (OTP.Length != 6 || Showloading)
                return;
            var verified = false;
            await Call(() => _businessCode.VerifyOtpApi(new VerifyOtpRequestModel { appName = "CNMobile", refNumber = RefNo, phoneNo = OtpSendTo, email = OtpSendTo, otpDigit = OTP, otpType = OtpType },
                res => verified = (res as VerifyOtpResponseModel)?.content == true, err => { }));
            if (!verified)
            {
                await UserDialog.AlertAsync("The OTP is incorrect or has expired.", "Alert", "OK");
                return;
            }
            if (PageType == "ChangePhoneNumber")
            {
                Settings.GeneralPhoneNumber = Constants.NewUserRegitration.mobileNo;
                await new ChangePhoneNumberPageVM(Navigation).PersonalUpdateApi();
                await Navigation.PushAsync(new ChangePhoneNumSuccessPage());
            }
            else if (PageType == "ChangeEmail")
            {
                Settings.GeneralEmailAddress = Constants.NewUserRegitration.email;
                await new ChangeEmailPageVM(Navigation).PersonalUpdateApi();
                await Navigation.PushAsync(new ChangeEmailSuccessPage());
            }
            else if (PageType == "ChangeNameSurnamePage")
            {
                await new ChangeNameSurnameVM(Navigation).PersonalUpdateApi();
                await Navigation.PushAsync(new ChangeNameSuccessPage());
            }
            else
            {
                await Navigation.PushAsync(new SetUpPasscodePage());
            }
        }

        private async Task Call(Func<Task> call)
        {
            try
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await UserDialog.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    return;
                }
                if (_businessCode == null)
                    return;
                Showloading = true;
                await Task.Run(call).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
            finally
            {
                Showloading = false;
            }
        }
    }
}
