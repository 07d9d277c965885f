/*
 * Drives the email step of a customer flow. The entered email is checked against a pattern and
 * written into the shared Constants.NewUserRegitration record. Then, depending on
 * Constants.Policy, ForgotPassFlag and UpgradeFlag, a member verification call and an OTP request
 * run before the app moves to the OTP entry page, a mismatch page or a verification popup. The
 * verification callbacks run on the main thread and set Verify, MismatchFlag and HasMemberNo,
 * which the continue handler reads after the awaited call returns. VerifyType must be assigned
 * before a verification call, because it is sent as the request's typeVerify.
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

namespace LORVORIX.MobileCustomer.Views.VerifyEmail
{
    public class VerifyEmailPageVM : BaseViewModel
    {
        #region Constants and Fields

        const string _mail = @"^([0-9a-zA-Z]([\+\-_\.][0-9a-zA-Z]+)*)+@(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]*\.)+[a-zA-Z0-9]{2,17})$";
        /// <summary>
        /// Holds the most recent verification popup. A fresh instance is created each time just
        /// before it is pushed, and nothing else in this class reads it.
        /// </summary>
        VerificationPopUpPage VerificationPopUp;

        string _Email;
        /// <summary>
        /// Starts false, while IsEmailVisible starts true. Nothing in this class assigns either
        /// afterwards, so their values come from outside callers or the bound view.
        /// </summary>
        bool _IsEmailEnteryVisible;

        bool _IsEmailVisible = true;
        /// <summary>
        /// Result of the last verification call. It is reset to false when a call starts and set
        /// from the response's VerifyStatus.
        /// </summary>
        bool _Verify;
        /// <summary>
        /// Holds "1" or "2", as set by the continue handler. Both verification methods copy it into
        /// the request's typeVerify.
        /// </summary>
        string _VerifyType;
        bool _Showloading;

        /// <summary>
        /// Set from the response's MismatchStatus. The registration and upgrade branches send the
        /// user to the mismatch page when it is true.
        /// </summary>
        bool _MismatchFlag;

        /// <summary>
        /// Copied from the response's HasMemberNo. This class writes it but never reads it.
        /// </summary>
        bool _HasMemberNo;

        /// <summary>
        /// Initial grey text colour and matching arrow image for the continue button. No method in
        /// this class changes them.
        /// </summary>
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        string _ContinueBtnArrow = "lightGrayArrow.png";

        #endregion

        #region ctor

        /// <summary>
        /// Passes null to the base constructor and keeps the given INavigation, which every push,
        /// pop and popup in this class uses.
        /// </summary>
        public VerifyEmailPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            #region Commands

            // Both handlers are async void, so executing a command returns at the handler's first
            // await rather than when navigation finishes.
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);

            #endregion
        }

        #endregion

        #region Command

        public DelegateCommand BackCommand { get; }
        public DelegateCommand EmailCommand { get; }
        public DelegateCommand ContinueCommand { get; }

        #endregion

        #region Properties

        /// <summary>
        /// Bound to the entry field. It raises a change notification only when the value actually
        /// differs, and Validate and GetOtpCode read it directly.
        /// </summary>
        public string Email
        {
            get { return _Email; }
            set { if (_Email != value) { _Email = value; OnPropertyChanged(nameof(Email)); } }
        }
        public bool IsEmailVisible
        {
            get => _IsEmailVisible;
            set
            {
                if (_IsEmailVisible != value)
                {
                    _IsEmailVisible = value;
                    OnPropertyChanged(nameof(IsEmailVisible));
                }
            }
        }
        public bool IsEmailEnteryVisible
        {
            get => _IsEmailEnteryVisible;
            set
            {
                if (_IsEmailEnteryVisible != value)
                {
                    _IsEmailEnteryVisible = value;
                    OnPropertyChanged(nameof(IsEmailEnteryVisible));
                }
            }
        }
        public bool Verify
        {
            get => _Verify;
            set
            {
                if (_Verify != value)
                {
                    _Verify = value;
                    OnPropertyChanged(nameof(Verify));
                }
            }
        }
        public string VerifyType
        {
            get => _VerifyType;
            set
            {
                if (_VerifyType != value)
                {
                    _VerifyType = value;
                    OnPropertyChanged(nameof(VerifyType));
                }
            }
        }
        public bool Showloading
        {
            get => _Showloading;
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
        /// Picks the localised loading animation from Settings.GeneralSelectedLanguage. "Thai"
        /// gives the Thai file, and every other value, including null, gives the English one. It is
        /// computed on every read, and no change notification is raised for it.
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

        public bool MismatchFlag
        {
            get => _MismatchFlag;
            set
            {
                if (_MismatchFlag != value)
                {
                    _MismatchFlag = value;
                    OnPropertyChanged(nameof(MismatchFlag));
                }
            }
        }

        public bool HasMemberNo
        {
            get => _HasMemberNo;
            set
            {
                if (_HasMemberNo != value)
                {
                    _HasMemberNo = value;
                    OnPropertyChanged(nameof(HasMemberNo));
                }
            }
        }

        public Color ContinueBtnColorText
        {
            get => _ContinueBtnColorText;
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
            get => _ContinueBtnArrow;
            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged(nameof(ContinueBtnArrow));
                }
            }
        }
        #endregion

        #region Async Function

        /// <summary>
        /// Pops this page without animation.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync(animated: false);
        }

        /// <summary>
        /// Entry point of the continue button. It validates the email, stores it, and then picks
        /// one of five paths. Three flags decide the path: whether Constants.Policy is
        /// "HavePolicy", then ForgotPassFlag, then UpgradeFlag (upgrade is checked only in the
        /// policy case). Forgot-password is tested first, so when both flags are set it wins over
        /// upgrade.
        /// </summary>
        async void ContinueCommandAsync(object obj)
        {
            // Validate shows its own alert on failure, so the handler just stops without touching
            // the shared record.
            bool flag = await Validate();
            if (!flag)
                return;

            // The email is written before any branching because the required-field checks and both
            // verification requests read it from the shared record.
            Constants.NewUserRegitration.email = Email;
            if (Constants.Policy == "HavePolicy")
            {
                #region forgot password

                if (Constants.ForgotPassFlag)
                {
                    // Must be set before VerifyUserData, which sends it as typeVerify.
                    VerifyType = "1";
                    // Every check here needs non-whitespace English first and last names,
                    // nationality and email in the shared record. The email part always holds
                    // after a successful Validate, since a matching address starts with a letter
                    // or digit. If any field is blank, the popup is shown instead of calling the
                    // server.
                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality)
                                    && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.email))
                    {
                        // Awaited so that Verify and MismatchFlag hold this call's response before
                        // they are read. Both were reset to false at the start of the call.
                        await VerifyUserData();
                        if (Verify)
                        {
                            // The OTP is requested before the OTP page is pushed. GetOtpCode
                            // stores the reference number in Settings.GeneralOtpCode, and it
                            // handles its own failures without returning a result, so the push
                            // happens whatever its outcome.
                            await GetOtpCode();
                            await Navigation.PushAsync(new KeyOTPNumberPage());
                        }
                        else
                        {
                            // A failed forgot-password verification ends on the popup, and the
                            // user stays on this page.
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
                    // The upgrade path sends typeVerify "2". VerifyUserData also reads UpgradeFlag
                    // to choose which nationality value to send.
                    VerifyType = "2";
                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality)
                                    && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.email))
                    {
                        await VerifyUserData();
                        if (Verify)
                        {
                            // A mismatch takes precedence over the OTP step. For example,
                            // VerifyStatus true with MismatchStatus true goes to the mismatch page
                            // and no OTP is requested.
                            if (MismatchFlag)
                            {
                                await Navigation.PushAsync(new RegisterMismatchPage());
                            }
                            else
                            {
                                await GetOtpCode();
                                await Navigation.PushAsync(new KeyOTPNumberPage());
                            }
                        }
                        else 
                        { 
                            // On a failed verification, a mismatch still leads to the mismatch
                            // page. Only a failure with no mismatch shows the popup.
                            if (MismatchFlag)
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
                    // This is the registration path when a policy exists. It sends typeVerify "1",
                    // and RegisFlag is set before verification so later pages see the flow as a
                    // registration.
                    VerifyType = "1";
                    Constants.RegisFlag = true;
                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality)
                                    && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.email))
                    {
                        // Unlike the other paths, this one calls PolicyVerifyData. That method
                        // clears memberNo and fills a null nationality from Constants.Nationality
                        // before sending the request.
                        await PolicyVerifyData();
                        // Here Verify does not change the result. Both branches end on the
                        // mismatch page when MismatchFlag is true and on OTP plus the OTP page
                        // otherwise. For example, Verify false with MismatchFlag false still
                        // requests an OTP.
                        if (Verify)
                        {
                            if (MismatchFlag)
                            {
                                await Navigation.PushAsync(new RegisterMismatchPage());
                            }
                            else
                            {
                                await GetOtpCode();
                                await Navigation.PushAsync(new KeyOTPNumberPage());
                            }
                        }
                        else
                        {
                            if (MismatchFlag)
                            {
                                await Navigation.PushAsync(new RegisterMismatchPage());
                            }
                            else
                            {
                                await GetOtpCode();
                                await Navigation.PushAsync(new KeyOTPNumberPage());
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
            #endregion
            else
            {
                #region forgot password
                // Forgot password without a policy behaves the same as the policy case: typeVerify
                // "1", VerifyUserData, then OTP or popup.
                if (Constants.ForgotPassFlag)
                {
                    VerifyType = "1";
                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality)
                                && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.email))
                    {
                        await VerifyUserData();
                        if (Verify)
                        {
                            await GetOtpCode();
                            await Navigation.PushAsync(new KeyOTPNumberPage());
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
                #endregion
                else
                {
                    // Plain registration without a policy skips member verification and the
                    // required-field check entirely. It marks the flow as a registration and goes
                    // straight to the OTP request.
                    Constants.RegisFlag = true;
                    await GetOtpCode();
                    await Navigation.PushAsync(new KeyOTPNumberPage());
                }
            }
            
        }

        /// <summary>
        /// Requests an OTP for the current Email, along with the mobile number stored in the shared
        /// record. On an "OK" response, the returned reference number is kept in
        /// Settings.GeneralOtpCode for the next page. The task completes once the API call it
        /// awaits completes. The response itself is handled later on the main thread.
        /// </summary>
        public async Task GetOtpCode()
        {
            try
            {
                Showloading = true;
                // When offline, no request is sent; the user gets an alert and the method returns
                // normally.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The request is built and sent off the calling thread. Property changes made
                    // from its callbacks are marshalled back to the main thread below.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // A null mobile number is sent as an empty string, so the request
                            // never carries null for phoneNo.
                            string mobileNo = Constants.NewUserRegitration.mobileNo == null ? string.Empty : Constants.NewUserRegitration.mobileNo;
                            // The destination is recorded before the request is sent, so the
                            // setting holds the email even if the request later fails.
                            Settings.GeneralOtpSentTo = Email;
                            // otpType 2 is sent together with both the email and the phone number.
                            // The server decides how these values are used.
                            var req = new RequestOtpModel
                            {
                                appName = "CNMobile",
                                phoneNo = mobileNo,
                                email = Email,
                                otpType = 2
                            };
                            // The first delegate handles a response object and the second clears
                            // the loading flag. Which outcomes reach each one is decided by
                            // RequestOtpApi.
                            await _businessCode.RequestOtpApi(req, async (resObj) =>
                            {
                                try
                                {
                                    // Showloading is bound to the view, so it is changed on the
                                    // main thread. The inner try is needed because the posted
                                    // delegate runs later, outside the outer try.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            var requestList = resObj as ResponseOtpModel;
                                            if (requestList != null)
                                            {
                                                // Only the exact message "OK" stores the reference
                                                // number. Any other message clears loading and
                                                // leaves the previous GeneralOtpCode in place.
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
                                        }
                                        catch (Exception)
                                        {
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            },
                            (objj) =>
                            {
                                // Clears loading so the spinner stops when the API reports through
                                // this delegate.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Both the Acr loading dialog and the page's own loading flag are cleared
                    // before the alert, so no spinner stays on top of it.
                    UserDialogs.Instance.Loading().Hide();
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    return;
                }
            }
            catch (Exception)
            {
                // Any exception raised while starting the request hides loading and shows a
                // generic alert. Exceptions inside the posted callback are caught there and only
                // clear loading.
                Showloading = false;
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Sends a member verification for the policy registration path. It copies the results into
        /// the shared record and into Verify, MismatchFlag and HasMemberNo. Unlike VerifyUserData,
        /// it clears memberNo first, falls back to Constants.Nationality, and sends the record's
        /// own nationality.
        /// </summary>
        public async Task PolicyVerifyData()
        {
            try
            {
                Showloading = true;
                // Resetting both flags first means a response that never arrives leaves them
                // false, instead of keeping an earlier call's result.
                Verify = false;
                MismatchFlag = false;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // memberNo is cleared before the call so that the value left afterwards
                        // comes only from this response.
                        Constants.NewUserRegitration.memberNo = null;
                        // Only a null nationality is replaced. An empty string is kept as it is.
                        if (Constants.NewUserRegitration.nationality == null)
                        {
                            Constants.NewUserRegitration.nationality = Constants.Nationality;
                        }
                        // Each nullable string is turned into an empty string, so the request
                        // model receives "" instead of null.
                        DateTime birthDate = Constants.NewUserRegitration.birthDate;
                        string email = Constants.NewUserRegitration.email == null ? string.Empty : Constants.NewUserRegitration.email;
                        string firstNameEN = Constants.NewUserRegitration.firstNameEN == null ? string.Empty : Constants.NewUserRegitration.firstNameEN;
                        string firstNameTH = Constants.NewUserRegitration.firstNameTH == null ? string.Empty : Constants.NewUserRegitration.firstNameTH;
                        string gander = Constants.NewUserRegitration.gender == null ? string.Empty : Constants.NewUserRegitration.gender;
                        string idCardNo = Constants.NewUserRegitration.idCardNo == null ? string.Empty : Constants.NewUserRegitration.idCardNo;
                        string lastNameEN = Constants.NewUserRegitration.lastNameEN == null ? string.Empty : Constants.NewUserRegitration.lastNameEN;
                        string lastNameTH = Constants.NewUserRegitration.lastNameTH == null ? string.Empty : Constants.NewUserRegitration.lastNameTH;
                        string memberNo = Constants.NewUserRegitration.memberNo == null ? string.Empty : Constants.NewUserRegitration.memberNo;
                        string middelNameEN = Constants.NewUserRegitration.middleNameEN == null ? string.Empty : Constants.NewUserRegitration.middleNameEN;
                        string middelNameTH = Constants.NewUserRegitration.middleNameTH == null ? string.Empty : Constants.NewUserRegitration.middleNameTH;
                        string mobileNo = Constants.NewUserRegitration.mobileNo == null ? string.Empty : Constants.NewUserRegitration.mobileNo;
                        string nationality = Constants.NewUserRegitration.nationality == null ? string.Empty : Constants.NewUserRegitration.nationality;
                        string passportNo = Constants.NewUserRegitration.passportNo == null ? string.Empty : Constants.NewUserRegitration.passportNo;
                        var policyStatus = Constants.NewUserRegitration.policyStatus;
                        // If no business client is available, nothing is sent and the flags stay
                        // false. A null client means no server request.
                        if (_businessCode != null)
                        {
                            // typeVerify takes the current VerifyType, which the caller sets to
                            // "1" on this path.
                            await _businessCode.MemberVerifyApi(new PolicyVerifyRequestModel
                            {
                                birthDate = birthDate,
                                email = email,
                                firstNameEN = firstNameEN,
                                gender = gander,
                                idCardNo = idCardNo,
                                lastNameEN = lastNameEN,
                                middleNameEN = middelNameEN,
                                mobileNo = mobileNo,
                                nationality = nationality,
                                passportNo = passportNo,
                                typeVerify = VerifyType
                            }, async (resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            var res = resObj as PolicyVerifyResponseModel;
                                            if (res != null)
                                            {
                                                // memberNo is filled in order of precedence: the
                                                // top-level MemberNo, then MemberDetail, then
                                                // AccountDetail. Each later source is used only
                                                // while the value is still blank. For example, a
                                                // null top-level value, MemberDetail "M1" and
                                                // AccountDetail "A1" give "" then "M1", and
                                                // AccountDetail is skipped.
                                                Constants.NewUserRegitration.memberNo = res.MemberNo == null ? string.Empty : res.MemberNo;
                                                Constants.NewUserRegitration.memberStatus = res.ResponseCode;
                                                // MemberDetail is the only source for birthday and
                                                // ID card. Its names are written first and can be
                                                // overwritten by the blocks below.
                                                if (res.MemberDetail != null)
                                                {
                                                    if(string.IsNullOrWhiteSpace(Constants.NewUserRegitration.memberNo))
                                                        Constants.NewUserRegitration.memberNo = res.MemberDetail.MemberNo == null ? string.Empty : res.MemberDetail.MemberNo;
                                                    Constants.NewUserRegitration.memberFirstnameTH = res.MemberDetail.FirstNameTH == null ? string.Empty : res.MemberDetail.FirstNameTH;
                                                    Constants.NewUserRegitration.memberMiddlenameTH = res.MemberDetail.MiddleNameTH == null ? string.Empty : res.MemberDetail.MiddleNameTH;
                                                    Constants.NewUserRegitration.memberLastnameTH = res.MemberDetail.LastNameTH == null ? string.Empty : res.MemberDetail.LastNameTH;
                                                    Constants.NewUserRegitration.memberFirstnameEN = res.MemberDetail.FirstNameEN == null ? string.Empty : res.MemberDetail.FirstNameEN;
                                                    Constants.NewUserRegitration.memberMiddlenameEN = res.MemberDetail.MiddelNameEN == null ? string.Empty : res.MemberDetail.MiddelNameEN;
                                                    Constants.NewUserRegitration.memberLastnameEN = res.MemberDetail.LastNameEN == null ? string.Empty : res.MemberDetail.LastNameEN;
                                                    Constants.NewUserRegitration.memberBirthday = res.MemberDetail.Birthday == null ? string.Empty : res.MemberDetail.Birthday;
                                                    Constants.NewUserRegitration.memberIDCard = res.MemberDetail.IDCard == null ? string.Empty : res.MemberDetail.IDCard;
                                                }
                                                // AccountDetail overwrites all six name fields when
                                                // present but leaves birthday and ID card as
                                                // MemberDetail set them.
                                                if (res.AccountDetail != null)
                                                {
                                                    if (string.IsNullOrWhiteSpace(Constants.NewUserRegitration.memberNo))
                                                        Constants.NewUserRegitration.memberNo = res.AccountDetail.MemberNo == null ? string.Empty : res.AccountDetail.MemberNo;
                                                    Constants.NewUserRegitration.memberFirstnameTH = res.AccountDetail.FirstnameTH == null ? string.Empty : res.AccountDetail.FirstnameTH;
                                                    Constants.NewUserRegitration.memberMiddlenameTH = res.AccountDetail.MiddleNameTH == null ? string.Empty : res.AccountDetail.MiddleNameTH;
                                                    Constants.NewUserRegitration.memberLastnameTH = res.AccountDetail.LastNameTH == null ? string.Empty : res.AccountDetail.LastNameTH;
                                                    Constants.NewUserRegitration.memberFirstnameEN = res.AccountDetail.FirstnameEN == null ? string.Empty : res.AccountDetail.FirstnameEN;
                                                    Constants.NewUserRegitration.memberMiddlenameEN = res.AccountDetail.MiddleNameEN == null ? string.Empty : res.AccountDetail.MiddleNameEN;
                                                    Constants.NewUserRegitration.memberLastnameEN = res.AccountDetail.LastnameEN == null ? string.Empty : res.AccountDetail.LastnameEN;
                                                }

                                                // YourInformation is applied last, so its names win
                                                // over both earlier blocks when it is present.
                                                if (res.YourInformation != null)
                                                {
                                                    Constants.NewUserRegitration.memberFirstnameTH = res.YourInformation.FirstnameTH == null ? string.Empty : res.YourInformation.FirstnameTH;
                                                    Constants.NewUserRegitration.memberMiddlenameTH = res.YourInformation.MiddlenameTH == null ? string.Empty : res.YourInformation.MiddlenameTH;
                                                    Constants.NewUserRegitration.memberLastnameTH = res.YourInformation.LastnameTH == null ? string.Empty : res.YourInformation.LastnameTH;
                                                    Constants.NewUserRegitration.memberFirstnameEN = res.YourInformation.FirstnameEN == null ? string.Empty : res.YourInformation.FirstnameEN;
                                                    Constants.NewUserRegitration.memberMiddlenameEN = res.YourInformation.MiddlenameEN == null ? string.Empty : res.YourInformation.MiddlenameEN;
                                                    Constants.NewUserRegitration.memberLastnameEN = res.YourInformation.LastnameEN == null ? string.Empty : res.YourInformation.LastnameEN;
                                                    // The title prefix is derived from the English title
                                                    // and the current UI language through
                                                    // Constants.GetPrefixID, with an empty first
                                                    // argument.
                                                    Constants.ID_PreName = Constants.GetPrefixID("", res.YourInformation.TitleEN, Settings.GeneralSelectedLanguage);
                                                }
                                                // These three flags are the values the continue
                                                // handler reads after this method's task completes.
                                                Verify = res.VerifyStatus;
                                                MismatchFlag = res.MismatchStatus;
                                                HasMemberNo = res.HasMemberNo;
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                Showloading = false;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            },
                            (objj) =>
                            {
                                // Clears loading for outcomes the API routes to this delegate. The
                                // verify flags keep the false values set at the start.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // When offline, the flags keep their reset values of false. On the
                    // registration path the caller then goes to OTP unless a mismatch is flagged.
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    return;
                }
            }
            catch (Exception)
            {
                // Unlike GetOtpCode, failures here only clear loading and show no alert.
                Showloading = false;
            }
        }

        /// <summary>
        /// Sends a member verification for the forgot-password and upgrade paths. It uses the same
        /// request and response mapping as PolicyVerifyData, except that memberNo is not cleared
        /// first and the nationality sent is reduced to "Thai" or empty. It also clears the loading
        /// flag once the background task finishes.
        /// </summary>
        public async Task VerifyUserData()
        {
            try
            {
                Showloading = true;
                Verify = false;
                MismatchFlag = false;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        DateTime birthDate = Constants.NewUserRegitration.birthDate;
                        string email = Constants.NewUserRegitration.email == null ? string.Empty : Constants.NewUserRegitration.email;
                        string firstNameEN = Constants.NewUserRegitration.firstNameEN == null ? string.Empty : Constants.NewUserRegitration.firstNameEN;
                        string gander = Constants.NewUserRegitration.gender == null ? string.Empty : Constants.NewUserRegitration.gender;
                        string idCardNo = Constants.NewUserRegitration.idCardNo == null ? string.Empty : Constants.NewUserRegitration.idCardNo;
                        string lastNameEN = Constants.NewUserRegitration.lastNameEN == null ? string.Empty : Constants.NewUserRegitration.lastNameEN;
                        string middelNameEN = Constants.NewUserRegitration.middleNameEN == null ? string.Empty : Constants.NewUserRegitration.middleNameEN;
                        string mobileNo = Constants.NewUserRegitration.mobileNo == null ? string.Empty : Constants.NewUserRegitration.mobileNo;
                        // With UpgradeFlag set, the nationality comes from Constants.Nationality,
                        // and otherwise from Settings.GeneralThaiPeople. In either case only the
                        // exact value "Thai" is sent. For example, "Thai" is sent as "Thai", and
                        // "Other" or null is sent as "".
                        string nationality = Constants.UpgradeFlag ? Constants.Nationality == "Thai" ? Constants.Nationality : string.Empty : Settings.GeneralThaiPeople == "Thai" ? Settings.GeneralThaiPeople : string.Empty;
                        string passportNo = Constants.NewUserRegitration.passportNo == null ? string.Empty : Constants.NewUserRegitration.passportNo;
                        if (_businessCode != null)
                        {
                            // typeVerify is "1" for forgot password and "2" for upgrade, as set by
                            // the caller.
                            await _businessCode.MemberVerifyApi(new PolicyVerifyRequestModel
                            {
                                birthDate = birthDate,
                                email = email,
                                firstNameEN = firstNameEN,
                                gender = gander,
                                idCardNo = idCardNo,
                                lastNameEN = lastNameEN,
                                middleNameEN = middelNameEN,
                                mobileNo = mobileNo,
                                nationality = nationality,
                                passportNo = passportNo,
                                typeVerify = VerifyType
                            }, async (resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            var res = resObj as PolicyVerifyResponseModel;
                                            if (res != null)
                                            {
                                                // Same mapping and precedence as in
                                                // PolicyVerifyData. Because memberNo was not cleared
                                                // beforehand, this line always replaces any earlier
                                                // value, and null becomes "".
                                                Constants.NewUserRegitration.memberNo = res.MemberNo == null ? string.Empty : res.MemberNo;
                                                Constants.NewUserRegitration.memberStatus = res.ResponseCode;
                                                if (res.MemberDetail != null)
                                                {
                                                    if (string.IsNullOrWhiteSpace(Constants.NewUserRegitration.memberNo))
                                                        Constants.NewUserRegitration.memberNo = res.MemberDetail.MemberNo == null ? string.Empty : res.MemberDetail.MemberNo;
                                                    Constants.NewUserRegitration.memberFirstnameTH = res.MemberDetail.FirstNameTH == null ? string.Empty : res.MemberDetail.FirstNameTH;
                                                    Constants.NewUserRegitration.memberMiddlenameTH = res.MemberDetail.MiddleNameTH == null ? string.Empty : res.MemberDetail.MiddleNameTH;
                                                    Constants.NewUserRegitration.memberLastnameTH = res.MemberDetail.LastNameTH == null ? string.Empty : res.MemberDetail.LastNameTH;
                                                    Constants.NewUserRegitration.memberFirstnameEN = res.MemberDetail.FirstNameEN == null ? string.Empty : res.MemberDetail.FirstNameEN;
                                                    Constants.NewUserRegitration.memberMiddlenameEN = res.MemberDetail.MiddelNameEN == null ? string.Empty : res.MemberDetail.MiddelNameEN;
                                                    Constants.NewUserRegitration.memberLastnameEN = res.MemberDetail.LastNameEN == null ? string.Empty : res.MemberDetail.LastNameEN;
                                                    Constants.NewUserRegitration.memberBirthday = res.MemberDetail.Birthday == null ? string.Empty : res.MemberDetail.Birthday;
                                                    Constants.NewUserRegitration.memberIDCard = res.MemberDetail.IDCard == null ? string.Empty : res.MemberDetail.IDCard;
                                                }
                                                if (res.AccountDetail != null)
                                                {
                                                    if (string.IsNullOrWhiteSpace(Constants.NewUserRegitration.memberNo))
                                                        Constants.NewUserRegitration.memberNo = res.AccountDetail.MemberNo == null ? string.Empty : res.AccountDetail.MemberNo;
                                                    Constants.NewUserRegitration.memberFirstnameTH = res.AccountDetail.FirstnameTH == null ? string.Empty : res.AccountDetail.FirstnameTH;
                                                    Constants.NewUserRegitration.memberMiddlenameTH = res.AccountDetail.MiddleNameTH == null ? string.Empty : res.AccountDetail.MiddleNameTH;
                                                    Constants.NewUserRegitration.memberLastnameTH = res.AccountDetail.LastNameTH == null ? string.Empty : res.AccountDetail.LastNameTH;
                                                    Constants.NewUserRegitration.memberFirstnameEN = res.AccountDetail.FirstnameEN == null ? string.Empty : res.AccountDetail.FirstnameEN;
                                                    Constants.NewUserRegitration.memberMiddlenameEN = res.AccountDetail.MiddleNameEN == null ? string.Empty : res.AccountDetail.MiddleNameEN;
                                                    Constants.NewUserRegitration.memberLastnameEN = res.AccountDetail.LastnameEN == null ? string.Empty : res.AccountDetail.LastnameEN;
                                                }

                                                if (res.YourInformation != null)
                                                {
                                                    Constants.NewUserRegitration.memberFirstnameTH = res.YourInformation.FirstnameTH == null ? string.Empty : res.YourInformation.FirstnameTH;
                                                    Constants.NewUserRegitration.memberMiddlenameTH = res.YourInformation.MiddlenameTH == null ? string.Empty : res.YourInformation.MiddlenameTH;
                                                    Constants.NewUserRegitration.memberLastnameTH = res.YourInformation.LastnameTH == null ? string.Empty : res.YourInformation.LastnameTH;
                                                    Constants.NewUserRegitration.memberFirstnameEN = res.YourInformation.FirstnameEN == null ? string.Empty : res.YourInformation.FirstnameEN;
                                                    Constants.NewUserRegitration.memberMiddlenameEN = res.YourInformation.MiddlenameEN == null ? string.Empty : res.YourInformation.MiddlenameEN;
                                                    Constants.NewUserRegitration.memberLastnameEN = res.YourInformation.LastnameEN == null ? string.Empty : res.YourInformation.LastnameEN;
                                                    Constants.ID_PreName = Constants.GetPrefixID("", res.YourInformation.TitleEN, Settings.GeneralSelectedLanguage);
                                                }
                                                // Read by the continue handler after this task
                                                // completes to choose between OTP, mismatch page and
                                                // popup.
                                                Verify = res.VerifyStatus;
                                                MismatchFlag = res.MismatchStatus;
                                                HasMemberNo = res.HasMemberNo;
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                Showloading = false;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            },
                            (objj) =>
                            {
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                    // This runs after the background task finishes, whether or not a response has
                    // been handled, so loading stops even when no callback runs.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    // When offline, the user is alerted and Verify stays false, so the caller
                    // shows the popup unless MismatchFlag is set.
                    return;
                }
            }
            catch (Exception)
            {
                Showloading = false;
            }
        }

        #endregion
        #region Function
        /// <summary>
        /// Returns false after showing an alert when the email is empty or fails the pattern, and
        /// true otherwise. Nothing in it is awaited, so the returned task is already complete when
        /// the caller awaits it.
        /// </summary>
        public async Task<bool> Validate()
        {
            // A null or empty email stops here, before the pattern is tried. Whitespace-only input
            // passes this check but fails the pattern, which needs a leading letter or digit.
            if (String.IsNullOrEmpty(Email))
            {
                UserDialog.HideLoading();
                UserDialogs.Instance.Alert("Please enter email.");
                return false;
            }

            // The 250 ms timeout bounds the matching time; if it is exceeded, Regex.IsMatch throws
            // RegexMatchTimeoutException, which is treated here as an invalid email.
            bool isMatch;
            try
            {
                // IgnoreCase has no effect on the result, since the pattern already lists both
                // upper and lower case letters.
                isMatch = Regex.IsMatch(Email, _mail, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                isMatch = false;
            }
            // A timeout and a non-match lead to the same "not valid" alert.
            if (!isMatch)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Email is not valid.");
                return false;
            }
            return true;
        }
        #endregion
    }
}
