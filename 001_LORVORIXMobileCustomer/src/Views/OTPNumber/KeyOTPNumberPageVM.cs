/*
 * Drives a six-digit one-time code screen: keypad commands build OTP, and its length switches the
 * Continue button's look and lets ContinueAsync proceed. Every back-end request goes through Call,
 * which checks connectivity, toggles Showloading around the request and swallows failures, so
 * callers learn the outcome only from values their callbacks set. The reference number and
 * destination are reread from Settings on each access. After a successful check, PageType picks
 * which profile update or claim submission runs and which page is pushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.Claim;
using LORVORIX.MobileCustomer.Views.MyAccount;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.OTPNumber
{
    /// <summary>
    /// Entry of the one-time code the previous page requested (its reference and destination are
    /// in Settings). Continue checks the 6 digits with the back end, then goes on by PageType:
    /// a phone number, e-mail or name change, or a claim, is sent and its result page opens; without a page
    /// type (registration, forgotten passcode) the passcode is set up next.
    /// </summary>
    public class KeyOTPNumberPageVM : BaseViewModel
    {
        /// <summary>
        /// Starts empty rather than null, so the Length checks in the commands and button
        /// properties always work.
        /// </summary>
        string _OTP = string.Empty;
        bool _Showloading;

        /// <summary>
        /// Passes null to the base constructor; Call skips every request while _businessCode is
        /// null.
        /// </summary>
        public KeyOTPNumberPageVM(INavigation _Nav, string pageType) : base(null)
        {
            Navigation = _Nav;
            PageType = pageType;
            BackCommand = new DelegateCommand(async obj => await Navigation.PopAsync());
            // Appends until six characters, and further presses are ignored: with "12345",
            // pressing 6 gives "123456", then pressing 7 leaves it unchanged.
            KeyBoardCommand = new Command<string>(key => { if (OTP.Length < 6) OTP += key; });
            // Removes the last character; on an empty code it does nothing.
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
                // The three button properties derive from OTP.Length, so each change must also
                // notify them.
                if (_OTP == value) return;
                _OTP = value;
                OnPropertyChanged(nameof(OTP));
                OnPropertyChanged(nameof(ContinueBtnColor));
                OnPropertyChanged(nameof(ContinueBtnColorText));
                OnPropertyChanged(nameof(ContinueBtnArrow));
            }
        }

        public string RefNo => Settings.GeneralOtpCode;

        /// <summary>
        /// The button turns active only at exactly six characters; five or fewer keeps the gray
        /// look.
        /// </summary>
        public Color ContinueBtnColor => Color.FromHex(OTP.Length == 6 ? "#150F96" : "#D7D7D7");
        public Color ContinueBtnColorText => Color.FromHex(OTP.Length == 6 ? "#FFFFFF" : "#AFAFAF");
        public string ContinueBtnArrow => OTP.Length == 6 ? "arrow.png" : "lightGrayArrow.png";

        public bool Showloading
        {
            get { return _Showloading; }
            set { if (_Showloading != value) { _Showloading = value; OnPropertyChanged(nameof(Showloading)); } }
        }

        /// <summary>
        /// Any language other than "Thai" gets the English loading image.
        /// </summary>
        public string ImgeShowloading => Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";

        /// <summary>Where the code went, as a request or check for it sends it.</summary>
        private int OtpType => OtpSendTo.Contains("@") ? 2 : 1;

        private async Task ReSendOtp()
        {
            // Clears the typed code so it cannot be checked against the new reference.
            OTP = string.Empty;
            // The same destination goes in both phoneNo and email, and OtpType tells them apart.
            // The stored reference is replaced only when message is "OK"; otherwise the old one
            // stays.
            await Call(() => _businessCode.RequestOtpApi(new RequestOtpModel { appName = "CNMobile", phoneNo = OtpSendTo, email = OtpSendTo, otpType = OtpType }, res =>
            {
                if (res is ResponseOtpModel otp && otp.message == "OK")
                    Settings.GeneralOtpCode = otp.content.refNumber;
            }, err => { }));
            // RefNo reads Settings, so the view only updates once the change is raised after the
            // request finishes.
            OnPropertyChanged(nameof(RefNo));
        }

        private async Task ContinueAsync()
        {
            // Ignores the tap while the code is incomplete or a request is still running.
            if (OTP.Length != 6 || Showloading)
                return;
            // Stays false unless the callback reports content true, so no network, a null
            // _businessCode, an error or an exception all lead to the incorrect-code alert.
            var verified = false;
            await Call(() => _businessCode.VerifyOtpApi(new VerifyOtpRequestModel { appName = "CNMobile", refNumber = RefNo, phoneNo = OtpSendTo, email = OtpSendTo, otpDigit = OTP, otpType = OtpType },
                res => verified = (res as VerifyOtpResponseModel)?.content == true, err => { }));
            if (!verified)
            {
                await UserDialog.AlertAsync(AppResource.txtOtpIncorrect, AppResource.txtAlert, AppResource.txtOK);
                return;
            }
            // Each change page first copies the pending values from Constants.NewUserRegitration
            // into Settings, then awaits PersonalUpdateApi before pushing its success page.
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
                Settings.GeneralFirstName = Constants.NewUserRegitration.firstNameTH;
                Settings.GeneralLastName = Constants.NewUserRegitration.lastNameTH;
                Settings.GeneralEnglishName = Constants.NewUserRegitration.firstNameEN;
                Settings.GeneralSureNameEnglish = Constants.NewUserRegitration.lastNameEN;
                await new ChangeNameSurnameVM(Navigation).PersonalUpdateApi();
                await Navigation.PushAsync(new ChangeNameSuccessPage());
            }
            else if (PageType == "ClaimSubmissionPageThree")
            {
                await SubmitClaim();
            }
            else
            {
                // Any other PageType, including null, goes on to passcode setup.
                await Navigation.PushAsync(new SetUpPasscodePage());
            }
        }

        /// <summary>
        /// Sends the claim the three steps built, a newly added bank account first, then shows
        /// whether the claim was received (its batch number) or not.
        /// </summary>
        private async Task SubmitClaim()
        {
            // A null list yields an empty list, so no attachment field is left null.
            List<string> Files(IEnumerable<OnlineClaimImageList> list) => list?.Select(x => x.AttachImageBase64).ToList() ?? new List<string>();
            // The shared Constants request object is filled in place, not copied.
            var claim = Constants.ObjClaimRequestModel;
            claim.mainMemberNo = Settings.GeneralMemberNo;
            claim.memberNo = Constants.ClaimMemberNo;
            claim.identificationCardAttachment = Files(Constants.iDCardImageListPictureList);
            claim.certificateAttachment = Files(Constants.medicalList);
            claim.billAttachment = Files(Constants.recieptList);
            claim.claimFormAttachment = Files(Constants.claimFormList);
            claim.otherAttachment = Files(Constants.otherDocList);
            // A new bank account is sent before the claim, and its result is ignored.
            // bankAttachment is null when no attachment was chosen.
            if (Constants.AddNewBank)
                await Call(() => _businessCode.SendBankAccountApi(new BankAccountRequestModel { MainMemberNo = claim.mainMemberNo, MemberNo = claim.memberNo, accountNumber = Constants.BankAcountData.accountNumber,
                    bankName = Constants.BankAcountData.bankName, bankAttachment = Constants.BankAcountData.bankAttachment?.AttachImageBase64 }, res => { }, err => { }));
            ClaimContent result = null;
            await Call(() => _businessCode.ClaimSubmissionApi(claim, res => result = res as ClaimContent, err => { }));
            // Stays null when the submission produced no result.
            Constants.BatchNumber = result?.responseData?.batchNo;
            // Only responseCode "0000" counts as received; any other code, or a missing result,
            // opens the page built with false.
            await Navigation.PushAsync(result?.responseCode == "0000" ? new SubmitOnlineClaimPage() : new SubmitOnlineClaimPage(false));
        }

        /// <summary>
        /// Runs one request off the UI thread with the loading overlay shown. Exceptions are
        /// swallowed, and finally clears Showloading on every path, including the early returns.
        /// With ConfigureAwait(false), that reset may run off the UI thread.
        /// </summary>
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
