/*
 * Checks an entered ID card number against the member service and moves to the next page of the
 * registration, forgot-password or upgrade flow. The continue command stores the number in the
 * shared Constants.NewUserRegitration record and picks a flow from the static ForgotPassFlag and
 * UpgradeFlag. It then calls one of two verify methods, which build a PolicyVerifyRequestModel
 * from that record and pass it to MemberVerifyApi with a success and an error callback. Those
 * callbacks write the Verify, MismatchFlag and HasMemberNo properties, and the continue command
 * reads them after the await to choose a page or the verification popup.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Views.NoPolicy;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    public class IdNumberVerifyPageVM : BaseViewModel
    {
		/// <summary>
		/// Holds the popup most recently pushed when verification fails. Each failing continue
		/// replaces it with a new instance.
		/// </summary>
		VerificationPopUpPage VerificationPopUp;

		private string _IdNumber;
        public string IdNumber
        {
            get { return _IdNumber; }
            set
            {
                if (_IdNumber != value)
                {
                    _IdNumber = value;
                    OnPropertyChanged("IdNumber");
                }
            }
        }

        private bool _ConfirmByPhoneEmail;
        public bool ConfirmByPhoneEmail
        {
            get { return _ConfirmByPhoneEmail; }
            set
            {
                if (_ConfirmByPhoneEmail != value)
                {
                    _ConfirmByPhoneEmail = value;
                    OnPropertyChanged("ConfirmByPhoneEmail");
                }
            }
        }

        private bool _IsCustomer;
        public bool IsCustomer
        {
            get { return _IsCustomer; }
            set
            {
                if (_IsCustomer != value)
                {
                    _IsCustomer = value;
                    OnPropertyChanged("IsCustomer");
                }
            }
        }

        /// <summary>
        /// Bound loading indicator. Each verify method sets it at the start and clears it in the
        /// callbacks, after the background work and in the offline and exception branches.
        /// </summary>
        private bool _Showloading;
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
        /// Has no backing field and raises no change notice, so a language change made while the
        /// page is open shows only when the binding reads it again.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                return Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";
            }
        }

        /// <summary>
        /// Sent as typeVerify in the request. ContinueCommandAsync sets it to "1" for
        /// forgot-password and registration and to "2" for upgrade, always before calling a verify
        /// method.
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
        /// Result of the last verify call. The continue command uses it together with MismatchFlag
        /// to pick the next page.
        /// </summary>
        private bool _Verify;
        public bool Verify
        {
            get { return _Verify; }
            set
            {
                if (_Verify != value)
                {
                    _Verify = value;
                    OnPropertyChanged("Verify");
                }
            }
        }

        private bool _CheckValidateIdCard;
        public bool CheckValidateIdCard
        {
            get { return _CheckValidateIdCard; }
            set
            {
                if (_CheckValidateIdCard != value)
                {
                    _CheckValidateIdCard = value;
                    OnPropertyChanged("CheckValidateIdCard");
                }
            }
        }

        /// <summary>
        /// Set only from the service response. The error callbacks leave it at its previous value,
        /// so a mismatch from an earlier attempt still steers a later one.
        /// </summary>
        private bool _MismatchFlag;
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

        /// <summary>
        /// Filled from the response on each success. Nothing in this class reads it.
        /// </summary>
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
        /// The initial grey text colour and the arrow image below are starting values for the
        /// continue button. This class never changes them.
        /// </summary>
        private Color _ContinueBtnColorText = Color.FromHex("#afafaf");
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
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged("ContinueBtnArrow");
                }
            }
        }

        public DelegateCommand BackCommand { get; }

        public DelegateCommand ContinueCommand { get; }

        /// <summary>
        /// The navigation passed in is kept on the base view model and used for both page pushes
        /// and popup pushes.
        /// </summary>
        public IdNumberVerifyPageVM(INavigation _Nav)
        {
            Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);

            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }

        /// <summary>
        /// Pops one page, so the user goes back to whichever page pushed this one.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
			await Navigation.PopAsync();
        }

        /// <summary>
        /// Routes by flow. Forgot-password ignores MismatchFlag. Upgrade and registration send any
        /// mismatch to RegisterMismatchPage, whatever Verify says. Example: registration with
        /// Verify false and MismatchFlag false sets Policy "NotYetHavePolicy" and opens
        /// RegisterInfoPage.
        /// </summary>
        async void ContinueCommandAsync(object obj)
        {
            // The number is written to shared state before the blank check, so a blank entry still
            // overwrites any earlier idCardNo.
            Constants.NewUserRegitration.idCardNo = IdNumber;
            // ForgotPassFlag is checked before UpgradeFlag, so the forgot-password branch wins
            // when both are set.
            if (Constants.ForgotPassFlag)
            {
                VerifyType = "1";
                // Set before verification and whatever its result, so forgot-password always
                // continues as "HavePolicy".
                Constants.Policy = "HavePolicy";
				if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.idCardNo))
				{
					await VerifyUserWhenForgotAndUpgrade();
					// When offline, the verify method has already shown an alert and left the
					// flags as they were, so the command stops instead of acting on old results.
					if (!CrossConnectivity.Current.IsConnected)
						return;

                    // A verified user goes on to mobile verification. Otherwise the verification
                    // popup is shown as a modal over this page.
                    if (Verify)
                        await Navigation.PushAsync(new VerifyByMobilePage());
                    else
					{
                        VerificationPopUp = new VerificationPopUpPage();
                        await Navigation.PushPopupAsync(VerificationPopUp, true);
                    }
                }
            }
            else if (Constants.UpgradeFlag)
            {
                // Upgrade uses typeVerify "2" and leaves Constants.Policy unchanged.
                VerifyType = "2";
                if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.idCardNo))
                {
                    await VerifyUserWhenForgotAndUpgrade();
                    if (!CrossConnectivity.Current.IsConnected)
                        return;

                    if (Verify)
                    {
                        if (MismatchFlag)
							await Navigation.PushAsync(new RegisterMismatchPage());
						else
                            await Navigation.PushAsync(new VerifyByMobilePage());
                    }
                    else
                    {
						if (MismatchFlag)
							await Navigation.PushAsync(new RegisterMismatchPage());
						else
						{
							VerificationPopUp = new VerificationPopUpPage();
                            await Navigation.PushPopupAsync(VerificationPopUp, true);
						}
                    }
                }
            }
            else
            {
                // Set before the blank check, so even an empty entry marks the session as a
                // registration.
                Constants.RegisFlag = true;
                VerifyType = "1";
                // A null, empty or whitespace number does nothing, with no message, beyond the
                // flag and type settings above.
                if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.idCardNo))
                {
                    await VerifyUserWhenRegister();
                    if (!CrossConnectivity.Current.IsConnected)
                        return;

                    // For registration the policy flag comes from the verify result. Verified
                    // users are marked as having a policy and non-verified ones as not yet having
                    // one.
                    if (Verify)
                    {
                        if (MismatchFlag)
                            await Navigation.PushAsync(new RegisterMismatchPage());
                        else
                        {
                            Constants.Policy = "HavePolicy";
                            await Navigation.PushAsync(new VerifyByMobilePage());
                        }
                    }
                    else
                    {
                        if (MismatchFlag)
                            await Navigation.PushAsync(new RegisterMismatchPage());
                        else
                        {
                            Constants.Policy = "NotYetHavePolicy";
                            await Navigation.PushAsync(new RegisterInfoPage(false, null));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registration check. It sends the personal details already held in
        /// Constants.NewUserRegitration plus the ID number and blocks until MemberVerifyApi
        /// returns. Any exception clears the loading flag and is swallowed without telling the
        /// user.
        /// </summary>
        public async Task VerifyUserWhenRegister()
        {
            try
            {
                // Set before the connectivity check so the indicator also covers the offline alert
                // path.
                Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    // The request is built and sent on a thread-pool thread, and the UI-bound
                    // properties are written back through the main-thread dispatch inside the
                    // callbacks.
                    await Task.Run(async () =>
                    {
                        // Cleared before every registration check, so no member number from an
                        // earlier attempt stays in the shared record.
                        Constants.NewUserRegitration.memberNo = null;

                        // A missing nationality is filled from Constants.Nationality and written
                        // back to the shared record, not just used for this request.
                        if (Constants.NewUserRegitration.nationality == null)
                            Constants.NewUserRegitration.nationality = Constants.Nationality;
                        var birthDate = Constants.NewUserRegitration.birthDate;
                        // Null text fields go out as empty strings. birthDate is passed through
                        // unchanged.
                        var email = Constants.NewUserRegitration.email == null ? string.Empty : Constants.NewUserRegitration.email;
                        var firstNameEN = Constants.NewUserRegitration.firstNameEN == null ? string.Empty : Constants.NewUserRegitration.firstNameEN;
                        var gendeTrylr = Constants.NewUserRegitration.gender == null ? string.Empty : Constants.NewUserRegitration.gender;
                        var idCardNo = Constants.NewUserRegitration.idCardNo == null ? string.Empty : Constants.NewUserRegitration.idCardNo;
                        var lastNameEN = Constants.NewUserRegitration.lastNameEN == null ? string.Empty : Constants.NewUserRegitration.lastNameEN;
                        var middleNameEN = Constants.NewUserRegitration.middleNameEN == null ? string.Empty : Constants.NewUserRegitration.middleNameEN;
                        var nationality = Constants.NewUserRegitration.nationality == null ? string.Empty : Constants.NewUserRegitration.nationality;
                        var passportNo = Constants.NewUserRegitration.passportNo == null ? string.Empty : Constants.NewUserRegitration.passportNo;

                        // If no business object is set, no request is sent. The flags keep their
                        // old values, and only the loading flag is cleared afterwards.
                        if (_businessCode != null)
                        {
                            await _businessCode.MemberVerifyApi(
                            new PolicyVerifyRequestModel()
                            {
                                birthDate = birthDate,
                                email = email,
                                firstNameEN = firstNameEN,
                                gender = gendeTrylr,
                                idCardNo = idCardNo,
                                lastNameEN = lastNameEN,
                                middleNameEN = middleNameEN,
                                nationality = nationality,
                                passportNo = passportNo,
                                typeVerify = VerifyType
                            },
                            async (resObj) =>
                            {
                                try
                                {
                                    // The try around this call covers only queuing the work.
                                    // Exceptions thrown inside the queued lambda are not caught by
                                    // the catch below.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        var res = resObj as PolicyVerifyResponseModel;

                                        // A response that is not a PolicyVerifyResponseModel
                                        // leaves Verify and MismatchFlag as they were and only
                                        // hides the loading indicator.
                                        if (res != null)
                                        {
                                            Verify = res.VerifyStatus;
                                            MismatchFlag = res.MismatchStatus;
                                            HasMemberNo = res.HasMemberNo;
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
                                // The error callback clears only Verify, so the caller treats a
                                // service error as not verified and then branches on the old
                                // MismatchFlag.
                                Verify = false;
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);

                    // Clears the indicator once the background work ends, including when no
                    // callback ran.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    // When offline, no request is sent and the flags are not reset. The caller
                    // then stops without choosing a page.
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                Showloading = false;
            }
        }

        /// <summary>
        /// Forgot-password and upgrade check. It differs from registration in sending Thai names
        /// when the nationality is Thai, in taking nationality from flags and settings instead of
        /// the record, and in not clearing memberNo. Exceptions here show a generic alert.
        /// </summary>
        public async Task VerifyUserWhenForgotAndUpgrade()
        {
            try
            {
                Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        var birthDate = Constants.NewUserRegitration.birthDate;
                        var email = Constants.NewUserRegitration.email == null ? string.Empty : Constants.NewUserRegitration.email;
                        var firstNameEN = Constants.NewUserRegitration.firstNameEN == null ? string.Empty : Constants.NewUserRegitration.firstNameEN;
                        var firstNameTH = Constants.NewUserRegitration.firstNameTH == null ? string.Empty : Constants.NewUserRegitration.firstNameTH;
                        var gendeTrylr = Constants.NewUserRegitration.gender == null ? string.Empty : Constants.NewUserRegitration.gender;
                        var idCardNo = Constants.NewUserRegitration.idCardNo == null ? string.Empty : Constants.NewUserRegitration.idCardNo;
                        var lastNameEN = Constants.NewUserRegitration.lastNameEN == null ? string.Empty : Constants.NewUserRegitration.lastNameEN;
                        var lastNameTH = Constants.NewUserRegitration.lastNameTH == null ? string.Empty : Constants.NewUserRegitration.lastNameTH;
                        var middleNameEN = Constants.NewUserRegitration.middleNameEN == null ? string.Empty : Constants.NewUserRegitration.middleNameEN;
                        // Upgrade sends Constants.Nationality only when it is "Thai", or else an
                        // empty string. Forgot-password does the same with
                        // Settings.GeneralThaiPeople. Example: upgrade with Nationality "Thai"
                        // sends "Thai". Forgot with GeneralThaiPeople "Other" sends "".
                        var nationality = Constants.UpgradeFlag ? Constants.Nationality == "Thai" ? Constants.Nationality : string.Empty : Settings.GeneralThaiPeople == "Thai" ? Settings.GeneralThaiPeople : string.Empty;
                        var passportNo = Constants.NewUserRegitration.passportNo == null ? string.Empty : Constants.NewUserRegitration.passportNo;

                        if (_businessCode != null)
                        {
                            // The name swap in the request below always tests
                            // Constants.Nationality, even in the forgot-password flow, where
                            // nationality itself comes from settings. With "Thai", firstNameTH and
                            // lastNameTH go into the EN fields, and middleNameEN is sent as is.
                            await _businessCode.MemberVerifyApi(
                            new PolicyVerifyRequestModel()
                            {
                                birthDate = birthDate,
                                email = email,
                                firstNameEN = Constants.Nationality == "Thai" ? firstNameTH : firstNameEN,
                                gender = gendeTrylr,
                                idCardNo = idCardNo,
                                lastNameEN = Constants.Nationality == "Thai" ? lastNameTH : lastNameEN,
                                middleNameEN = middleNameEN,
                                nationality = nationality,
                                passportNo = passportNo,
                                typeVerify = VerifyType
                            },
                            async (resObj) =>
                            {
                                try
                                {
                                    // Same result handling as registration. The three flags are
                                    // written on the main thread, and a null or other-typed
                                    // response only hides the indicator.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        var res = resObj as PolicyVerifyResponseModel;

                                        if (res != null)
                                        {
                                            Verify = res.VerifyStatus;
                                            MismatchFlag = res.MismatchStatus;
                                            HasMemberNo = res.HasMemberNo;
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
                                // Like registration, the forgot/upgrade error callback clears
                                // Verify, and it leaves MismatchFlag untouched.
                                Verify = false;
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);

                    // Reached after the background task finishes, whether or not a callback
                    // updated the flags.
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
                // Unlike registration, a failure here is shown to the user. The caller still goes
                // on to read Verify and MismatchFlag, which keep their values from before the
                // call.
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
    }
}
