/*
 * View model for the third claim submission step, where a bank account is shown and a continue
 * button leads to OTP entry. The page class only loads its XAML, and the view model holds bindable
 * state for the bank fields, a status ellipse image, the continue button's look and a loading
 * flag. Continue requests an OTP and then pushes KeyOTPNumberPage. GetOtpCode, GetUserInfo and
 * GetRelateInfo share one pattern: raise Showloading, check connectivity, run a _businessCode call
 * on a background task, and handle the callback on the main thread. Results go into Settings or
 * the static Constants, and ContinueCommandAsync reads Constants.AddBankFlag to choose which
 * checks must pass.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.Claim;
using LORVORIX.MobileCustomer.Views.OTPNumber;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public partial class ClaimSubmissionPageThree : ContentPage
    {
        public ClaimSubmissionPageThree()
        {
            InitializeComponent();
        }
    }
    /// <summary>
    /// Setters raise PropertyChanged only when the value changes, so a binding that assigns the
    /// same value twice triggers no second UI update.
    /// </summary>
    public class ClaimSubmissionPageThreeVM : BaseViewModel
    {
        #region Private properties
        string _BankNumber;
        string _Bank;
        bool _IsEnabledAcc;
        /// <summary>
        /// Starts gray; when Constants.AddBankFlag is "M", Continue proceeds only after this
        /// becomes "greenright.png".
        /// </summary>
        string _ImgEllipse = "Ellipse_gray.png";
        bool _ContinueBtnState;
        /// <summary>
        /// Starts as a gray that ContinueCommandAsync does not accept; Continue stays inert until
        /// something assigns exactly #150F96.
        /// </summary>
        Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        string _ContinueBtnArrow = "lightGrayArrow.png";
        /// <summary>
        /// Passed unchanged to KeyOTPNumberPage on Continue.
        /// </summary>
        string _IsPageType = "ClaimSubmissionPageThree";
        bool _Showloading;
        #endregion
        #region Public properties
        public string BankNumber
        {
            get { return _BankNumber; }
            set
            {
                if (_BankNumber != value)
                {
                    _BankNumber = value;
                    OnPropertyChanged(nameof(BankNumber));
                }
            }
        }
        public string Bank
        {
            get { return _Bank; }
            set
            {
                if (_Bank != value)
                {
                    _Bank = value;
                    OnPropertyChanged(nameof(Bank));
                }
            }
        }
        public bool IsEnabledAcc
        {
            get { return _IsEnabledAcc; }
            set
            {
                if (_IsEnabledAcc != value)
                {
                    _IsEnabledAcc = value;
                    OnPropertyChanged(nameof(IsEnabledAcc));
                }
            }
        }
        public string ImgEllipse
        {
            get { return _ImgEllipse; }
            set
            {
                if (_ImgEllipse != value)
                {
                    _ImgEllipse = value;
                    OnPropertyChanged(nameof(ImgEllipse));
                }
            }
        }
        public bool ContinueBtnState
        {
            get { return _ContinueBtnState; }
            set
            {
                if (_ContinueBtnState != value)
                {
                    _ContinueBtnState = value;
                    OnPropertyChanged(nameof(ContinueBtnState));
                }
            }
        }
        public Color ContinueBtnColor
        {
            get { return _ContinueBtnColor; }
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged(nameof(ContinueBtnColor));
                }
            }
        }
        public Color ContinueBtnColorText
        {
            get { return _ContinueBtnColorText; }
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged(nameof(ContinueBtnColorText));
                }
            }
        }
        public string ContinueBtnArrow
        {
            get { return _ContinueBtnArrow; }
            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged(nameof(ContinueBtnArrow));
                }
            }
        }
        public string IsPageType
        {
            get { return _IsPageType; }
            set
            {
                if (_IsPageType != value)
                {
                    _IsPageType = value;
                    OnPropertyChanged(nameof(IsPageType));
                }
            }
        }
        public bool Showloading
        {
            get { return _Showloading; }
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
        }
        /// <summary>
        /// Computed on every read and never announced through PropertyChanged, so a bound image
        /// picks up a language change only when the binding is re-evaluated; "Thai" yields the _th
        /// GIF and any other value the _en GIF.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }

                return "showloading_en.gif";
            }
        }
        #endregion
        #region Command
        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContinueCommand { get; }
        #endregion
        #region Constructor
        /// <summary>
        /// Navigation is taken from the caller rather than the base class, which receives null;
        /// both commands use it directly, so _Nav must be non-null.
        /// </summary>
        public ClaimSubmissionPageThreeVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }
        #endregion
        #region Method
        /// <summary>
        /// BackCommand event handler
        /// </summary>
        /// <param name="obj">The object.</param>
        private async void BackCommandAsync(object obj)
        {
            // Returns to the previous page in the navigation stack.
            await Navigation.PopAsync();
        }
        /// <summary>
        /// ContinueCommand event handler
        /// </summary>
        /// <param name="obj">The object.</param>
        private async void ContinueCommandAsync(object obj)
        {
            // Any exception from the OTP request or navigation is discarded here; as an async void
            // handler, nothing else would observe it.
            try
            {
                // The two checks are exclusive on AddBankFlag, so at most one runs; with flag "M"
                // both the green ellipse and the #150F96 color are required, e.g. flag "M" with
                // the gray ellipse does nothing.
                if (Constants.AddBankFlag == "M" && ImgEllipse == "greenright.png"
                    && ContinueBtnColor == Color.FromHex("#150F96"))
                {
                    // GetOtpCode handles its own errors and offline case without rethrowing, so
                    // the OTP page is pushed even after an alert.
                    await GetOtpCode();
                    await Navigation.PushAsync(new KeyOTPNumberPage(IsPageType));
                }
                // With any flag other than "M", including null, only the button color is checked.
                if (Constants.AddBankFlag != "M" && ContinueBtnColor == Color.FromHex("#150F96"))
                {
                    await GetOtpCode();
                    await Navigation.PushAsync(new KeyOTPNumberPage(IsPageType));
                }
            }
            catch
            { }
        }
        /// <summary>
        /// OTPApi
        /// </summary>
        /// <returns></returns>
        public async Task GetOtpCode()
        {
            try
            {
                // Cleared on every exit path below: the callbacks, after Task.Run, offline, and in
                // the catch.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Runs the request off the UI thread; because of ConfigureAwait(false), the
                    // code after this await may also continue on a pool thread.
                    await Task.Run(async () =>
                    {
                        // With no _businessCode nothing is sent, and loading is cleared right
                        // after the task.
                        if (_businessCode != null)
                        {
                            // The coalesced copies guarantee GeneralOtpSentTo is never set to
                            // null.
                            var Emailphone = Settings.GeneralEmailAddress == null ? string.Empty : Settings.GeneralEmailAddress;
                            var phoneOnly = Settings.GeneralPhoneNumber == null ? string.Empty : Settings.GeneralPhoneNumber;
                            // Both branches reduce to 1 when the phone is non-blank, whether or
                            // not an email exists, else 2; e.g. phone "", email set gives 2, so
                            // the OTP target becomes the email, and both blank gives 2 with an
                            // empty target.
                            var sendBysms = !string.IsNullOrWhiteSpace(Settings.GeneralPhoneNumber) && !string.IsNullOrWhiteSpace(Settings.GeneralEmailAddress) ? 1
                            //number only
                                : !string.IsNullOrWhiteSpace(Settings.GeneralPhoneNumber) ? 1
                            // no phone
                                : 2;
                            if (sendBysms == 1)
                            {
                                Settings.GeneralOtpSentTo = phoneOnly;
                            }
                            else if (sendBysms == 2)
                            {
                                Settings.GeneralOtpSentTo = Emailphone;
                            }
                            // otpType repeats the same phone-first rule, but phoneNo and email are
                            // sent as stored, possibly null, not the coalesced copies.
                            await _businessCode.RequestOtpApi(new RequestOtpModel
                            {
                                appName = "CNMobile",
                                phoneNo = Settings.GeneralPhoneNumber,
                                email = Settings.GeneralEmailAddress,
                                otpType = !string.IsNullOrWhiteSpace(Settings.GeneralPhoneNumber) && !string.IsNullOrWhiteSpace(Settings.GeneralEmailAddress) ? 1
                                          : !string.IsNullOrWhiteSpace(Settings.GeneralPhoneNumber) ? 1
                                          : 2
                            }, async (resObj) =>
                            {
                                try
                                {
                                    // Only queues the work; the Showloading reset after this runs
                                    // immediately, and this catch does not see exceptions thrown
                                    // inside the queued lambda.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        var requestList = resObj as ResponseOtpModel;
                                        if (requestList != null)
                                        {
                                            Showloading = false;
                                            // Only an exact "OK" stores the reference number for
                                            // the OTP page; any other message just hides the
                                            // loading dialog.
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
                                    Showloading = false;
                                }
                                catch (Exception)
                                {
                                    UserDialog.HideLoading();
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                                UserDialog.HideLoading();
                            });
                        }
                    }).ConfigureAwait(false);
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    // Hides any loading dialog before the offline alert, which is awaited so the
                    // caller resumes only after it is dismissed.
                    UserDialogs.Instance.Loading().Hide();
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                // Covers failures before or while starting the request, including connectivity
                // checks and the _businessCode call itself.
                Showloading = false;
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Get UserInfo api.
        /// This method get the user info from the server
        /// </summary>
        public async Task GetUserInfo()
        {
            // Fetches the current user's profile and copies its bank payout fields into Constants,
            // using the same loading, connectivity and main-thread pattern as GetOtpCode.
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // Takes no request arguments; the response must be a
                            // UserInfoResponseModel, otherwise the callback changes nothing.
                            await _businessCode.GetUserInfoApi(async (resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        var res = resObj as UserInfoResponseModel;
                                        if (res != null)
                                        {
                                            // AddBankFlag chosen here decides later whether
                                            // Continue also requires the green ellipse.
                                            Constants.AddBankFlag = res.claimPaidToFlag;
                                            Constants.HasBankData = res.HasBankData;
                                            // Constants.BankAcountData must already be non-null,
                                            // since only its fields are assigned here.
                                            Constants.BankAcountData.accountNumber = res.memberAccountNo;
                                            Constants.BankAcountData.bankName = res.memberBankName;
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                    // Runs after the task completes and may execute off the UI thread because of
                    // ConfigureAwait(false).
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Load Detail Relate member
        /// </summary>
        public async Task GetRelateInfo()
        {
            // Like GetUserInfo, but fetches data for the claim member related to the signed-in
            // member and writes the same Constants fields.
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // Sends the signed-in member number and Constants.ClaimMemberNo; if
                            // GetUserInfo also runs, whichever callback reaches the main thread
                            // last leaves its values in Constants.
                            await _businessCode.GetRelateInfoApi(Settings.GeneralMemberNo, Constants.ClaimMemberNo, async (resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        var res = resObj as UserInfoResponseModel;
                                        if (res != null)
                                        {
                                            // These writes overwrite the flag and bank data that
                                            // Continue and other readers of Constants rely on.
                                            Constants.AddBankFlag = res.claimPaidToFlag;
                                            Constants.HasBankData = res.HasBankData;
                                            Constants.BankAcountData.accountNumber = res.memberAccountNo;
                                            Constants.BankAcountData.bankName = res.memberBankName;
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                    // Clears loading even if the queued main-thread update has not run yet.
                    Showloading = false;
                }
                else
                {
                    // Offline: clears loading and awaits a connection alert without calling the
                    // server.
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                // Any exception ends with a generic alert; Constants keep their previous values.
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
        #endregion
    }
}
