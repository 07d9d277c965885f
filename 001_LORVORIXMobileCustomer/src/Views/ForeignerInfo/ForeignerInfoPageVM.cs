/*
 * Backs a form page where a foreign customer enters a passport number, names, birth date, gender,
 * nationality and a choice of phone or email verification, each held in a bindable property that
 * raises change notification only when the value differs. The continue command checks the fields
 * in a fixed order and copies them into the shared static Constants.NewUserRegitration record. It
 * then pushes a mobile or email verification page, with the branch picked by the static
 * ForgotPassFlag and UpgradeFlag. Two verify methods later read that same shared record and send
 * it to the member verification API on a background task. They publish the response's verify,
 * mismatch and member-number flags back through bindable properties on the main thread.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Views.NewCustomer;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.ForeignerInfo
{
    public class ForeignerInfoPageVM : BaseViewModel
    {
        /// <summary>
        /// Stores the navigation used to push and pop pages and wires each command to its handler;
        /// null is passed to the base constructor.
        /// </summary>
        public ForeignerInfoPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;
            this.BackCommand = new DelegateCommand(this.BackCommandAsync);
            this.TelephoneCommand = new DelegateCommand(this.ExecuteTelephoneCommand);
            this.EmailCommand = new DelegateCommand(this.ExecuteEmailCommand);
            this.MaleCommand = new DelegateCommand(this.ExecuteMaleCommand);
            this.FemaleCommand = new DelegateCommand(this.ExecuteFemaleCommand);
            this.ContinueCommand = new DelegateCommand(this.ExecuteContinueCommand);
        }

        #region Global Declaration

        /// <summary>
        /// Holds the popup shown in the upgrade branch when a name or nationality is blank; kept in
        /// a field so the shown instance stays referenced after the command returns.
        /// </summary>
        private VerificationPopUpPage VerificationPopUp;
        /// <summary>
        /// Plain fields, not notifying properties, so views are not told when they change. The
        /// telephone and email commands set them as an exclusive pair, and the continue command
        /// reads only IsVerifiedByTelephone, sending every other case to email verification.
        /// </summary>
        public bool IsVerifiedByTelephone = false;
        public bool IsVerifiedByEmail = false;
        string _dates;
        string _Sepratedates;
        string _months;
        string _years;
        /// <summary>
        /// Starting look of the phone and email buttons: #150F96 text on white means unselected,
        /// and the commands swap to white text on #150F96 for the selected one.
        /// </summary>
        string _MobileImgChange = "rgphone.png";
        string _MobileClrtxt = "#150F96";
        string _PhoneBGClr = "#ffffff";
        string _MailImgChange = "rgmail.png";
        string _MailClrtxt = "#150F96";
        string _EmailBGClr = "#ffffff";
        string _MaleBGClr = "#ffffff";
        string _FemaleBGClr = "#ffffff";
        string _MaleClrtxt = "#150F96";
        string _FemaleClrtxt = "#150F96";
        string _PassportNumber = string.Empty;
        string _FirstName = string.Empty;
        string _MiddleName;
        string _LastName = string.Empty;
        DateTime _DateOfBirth;
        string _Gender = string.Empty;
        string _Nationality = string.Empty;
        string _DOB;
        string _VerifiedBy = string.Empty;
        /// <summary>
        /// The continue button starts grey. The continue command acts only when ContinueBtnColor
        /// equals #150F96, so this color doubles as the enabled flag and must be set to exactly
        /// that value for a tap to do anything.
        /// </summary>
        Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        string _ContinueBtnArrow = "lightGrayArrow.png";
        bool _IsCustomer;
        bool _Showloading;
        /// <summary>
        /// Sent as typeVerify in both API requests. The continue command sets it to 1 for
        /// forgot-password and registration and to 2 for upgrade, so it needs to be set before
        /// either verify method runs or the request carries whatever it held before.
        /// </summary>
        string _VerifyType;
        /// <summary>
        /// These three start false and change only from an API response, or, for Verify, from a
        /// failed registration call.
        /// </summary>
        bool _Verify = false;
        bool _MismatchFlag = false;
        bool _HasMemberNo = false;
        #endregion

        #region Command

        public DelegateCommand BackCommand { get; }
        public DelegateCommand TelephoneCommand { get; }
        public DelegateCommand EmailCommand { get; }
        public DelegateCommand MaleCommand { get; }
        public DelegateCommand FemaleCommand { get; }
        public DelegateCommand ContinueCommand { get; }

        #endregion

        #region Properties

        /// <summary>
        /// Every property below follows one pattern: compare, store, then raise the change event
        /// only on a real change, so assigning an equal value causes no rebinding.
        /// </summary>
        public string dates
        {
            get { return _dates; }
            set
            {
                if (_dates != value)
                {
                    _dates = value;
                    OnPropertyChanged(nameof(dates));
                }
            }
        }
        public string Sepratedates
        {
            get { return _Sepratedates; }
            set
            {
                if (_Sepratedates != value)
                {
                    _Sepratedates = value;
                    OnPropertyChanged(nameof(Sepratedates));
                }
            }
        }
        public string months
        {
            get { return _months; }
            set
            {
                if (_months != value)
                {
                    _months = value;
                    OnPropertyChanged(nameof(months));
                }
            }
        }
        public string years
        {
            get { return _years; }
            set
            {
                if (_years != value)
                {
                    _years = value;
                    OnPropertyChanged(nameof(years));
                }
            }
        }
        public string MobileImgChange
        {
            get { return _MobileImgChange; }
            set
            {
                if (_MobileImgChange != value)
                {
                    _MobileImgChange = value;
                    OnPropertyChanged(nameof(MobileImgChange));
                }
            }
        }
        public string MobileClrtxt
        {
            get { return _MobileClrtxt; }
            set
            {
                if (_MobileClrtxt != value)
                {
                    _MobileClrtxt = value;
                    OnPropertyChanged(nameof(MobileClrtxt));
                }
            }
        }
        public string PhoneBGClr
        {
            get { return _PhoneBGClr; }
            set
            {
                if (_PhoneBGClr != value)
                {
                    _PhoneBGClr = value;
                    OnPropertyChanged(nameof(PhoneBGClr));
                }
            }
        }
        public string MailImgChange
        {
            get { return _MailImgChange; }
            set
            {
                if (_MailImgChange != value)
                {
                    _MailImgChange = value;
                    OnPropertyChanged(nameof(MailImgChange));
                }
            }
        }
        public string MailClrtxt
        {
            get { return _MailClrtxt; }
            set
            {
                if (_MailClrtxt != value)
                {
                    _MailClrtxt = value;
                    OnPropertyChanged(nameof(MailClrtxt));
                }
            }
        }
        public string EmailBGClr
        {
            get { return _EmailBGClr; }
            set
            {
                if (_EmailBGClr != value)
                {
                    _EmailBGClr = value;
                    OnPropertyChanged(nameof(EmailBGClr));
                }
            }
        }
        public string MaleBGClr
        {
            get { return _MaleBGClr; }
            set
            {
                if (_MaleBGClr != value)
                {
                    _MaleBGClr = value;
                    OnPropertyChanged(nameof(MaleBGClr));
                }
            }
        }
        public string FemaleBGClr
        {
            get { return _FemaleBGClr; }
            set
            {
                if (_FemaleBGClr != value)
                {
                    _FemaleBGClr = value;
                    OnPropertyChanged(nameof(FemaleBGClr));
                }
            }
        }
        public string MaleClrtxt
        {
            get { return _MaleClrtxt; }
            set
            {
                if (_MaleClrtxt != value)
                {
                    _MaleClrtxt = value;
                    OnPropertyChanged(nameof(MaleClrtxt));
                }
            }
        }
        public string FemaleClrtxt
        {
            get { return _FemaleClrtxt; }
            set
            {
                if (_FemaleClrtxt != value)
                {
                    _FemaleClrtxt = value;
                    OnPropertyChanged(nameof(FemaleClrtxt));
                }
            }
        }
        public string PassportNumber
        {
            get { return _PassportNumber; }
            set
            {
                if (_PassportNumber != value)
                {
                    _PassportNumber = value;
                    OnPropertyChanged(nameof(PassportNumber));
                }
            }
        }
        public string FirstName
        {
            get { return _FirstName; }
            set
            {
                if (_FirstName != value)
                {
                    _FirstName = value;
                    OnPropertyChanged(nameof(FirstName));
                }
            }
        }
        public string MiddleName
        {
            get { return _MiddleName; }
            set
            {
                if (_MiddleName != value)
                {
                    _MiddleName = value;
                    OnPropertyChanged(nameof(MiddleName));
                }
            }
        }   
        public string LastName
        {
            get { return _LastName; }
            set
            {
                if (_LastName != value)
                {
                    _LastName = value;
                    OnPropertyChanged(nameof(LastName));
                }
            }
        }
        /// <summary>
        /// Holds the default DateTime until something assigns it; this value, not DOB, is what the
        /// continue command copies into the shared record.
        /// </summary>
        public DateTime DateOfBirth
        {
            get { return _DateOfBirth; }
            set
            {
                if (_DateOfBirth != value)
                {
                    _DateOfBirth = value;
                    OnPropertyChanged(nameof(DateOfBirth));
                }
            }
        }

        public string Gender
        {
            get { return _Gender; }
            set
            {
                if (_Gender != value)
                {
                    _Gender = value;
                    OnPropertyChanged(nameof(Gender));
                }
            }
        }
        public string Nationality
        {
            get { return _Nationality; }
            set
            {
                if (_Nationality != value)
                {
                    _Nationality = value;
                    OnPropertyChanged(nameof(Nationality));
                }
            }
        }
        /// <summary>
        /// Text form of the birth date. Validate tests only this, so a blank DOB stops the flow
        /// even when DateOfBirth has been set.
        /// </summary>
        public string DOB
        {
            get { return _DOB; }
            set
            {
                if (_DOB != value)
                {
                    _DOB = value;
                    OnPropertyChanged(nameof(DOB));
                }
            }
        }
        public string VerifiedBy
        {
            get { return _VerifiedBy; }
            set
            {
                if (_VerifiedBy != value)
                {
                    _VerifiedBy = value;
                    OnPropertyChanged(nameof(VerifiedBy));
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
        public bool IsCustomer
        {
            get { return _IsCustomer; }
            set
            {
                if (_IsCustomer != value)
                {
                    _IsCustomer = value;
                    OnPropertyChanged(nameof(IsCustomer));
                }
            }
        }
        /// <summary>
        /// Raises its event with a literal name, as do VerifyType, Verify, MismatchFlag and
        /// HasMemberNo. Renaming any of these means updating the string too, or bound views stop
        /// refreshing.
        /// </summary>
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
        /// Computed on each read from Settings.GeneralSelectedLanguage: exactly "Thai" gives the
        /// Thai gif, and any other value, null included, gives the English one. It raises no change
        /// event, so a view picks up a language change only when it reads the binding again.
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
        #endregion

        #region Methods

        /// <summary>
        /// Pops this page off the navigation stack, returning to the page beneath it.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        /// <summary>
        /// Selects male by swapping the two gender buttons' colors so only one looks active, and
        /// sets Gender, which Validate requires to be non-empty.
        /// </summary>
        private async void ExecuteMaleCommand(object obj)
        {
            MaleClrtxt = "#FFFFFF";
            MaleBGClr = "#150F96";
            FemaleClrtxt = "#150F96";
            FemaleBGClr = "#FFFFFF";
            Gender = "Male";
        }
        /// <summary>
        /// Mirror of the male command with the colors reversed.
        /// </summary>
        private async void ExecuteFemaleCommand(object obj)
        {
            MaleClrtxt = "#150F96";
            MaleBGClr = "#FFFFFF";
            FemaleClrtxt = "#FFFFFF";
            FemaleBGClr = "#150F96";
            Gender = "Female";
        }
        /// <summary>
        /// Selecting telephone clears the email in the shared registration record, so an address
        /// left from an earlier email choice is not sent with the verify request. Setting
        /// VerifiedBy satisfies the last Validate check.
        /// </summary>
        private async void ExecuteTelephoneCommand(object obj)
        {
            MobileClrtxt = "#FFFFFF";
            PhoneBGClr = "#150F96";
            MailClrtxt = "#150F96";
            EmailBGClr = "#FFFFFF";
            VerifiedBy = "Telephone";
            IsVerifiedByTelephone = true;
            IsVerifiedByEmail = false;
            Constants.NewUserRegitration.email = "";
        }
        /// <summary>
        /// Mirror of the telephone command; it clears the stored mobile number instead of the
        /// email.
        /// </summary>
        private async void ExecuteEmailCommand(object obj)
        {
            MobileClrtxt = "#150F96";
            PhoneBGClr = "#FFFFFF";
            MailClrtxt = "#FFFFFF";
            EmailBGClr = "#150F96";
            VerifiedBy = "Email";
            IsVerifiedByEmail = true;
            IsVerifiedByTelephone = false;
            Constants.NewUserRegitration.mobileNo = "";
        }
        /// <summary>
        /// Validates, copies the form into the shared record, then branches. Forgot-password uses
        /// VerifyType 1. Upgrade uses 2 and can show a popup instead of navigating. The default
        /// branch marks registration and policy state before navigating.
        /// </summary>
        private async void ExecuteContinueCommand(object obj)
        {
            // The button color acts as the enabled flag; with any other color the tap does nothing
            // and shows no message.
            if (ContinueBtnColor == Color.FromHex("#150F96"))
            {
                // Validate has already shown an alert for the first failing field, so returning
                // here needs no further message.
                var ress = await Validate();
                if (!ress)
                {
                    return;
                }
                // Written into the static record rather than this instance, so the verify methods
                // and the pages pushed next read these values. MiddleName is not copied here, so
                // middleNameEN keeps whatever the record already held.
                Constants.NewUserRegitration.passportNo = PassportNumber;
                Constants.NewUserRegitration.firstNameEN = FirstName;
                Constants.NewUserRegitration.lastNameEN = LastName;
                Constants.NewUserRegitration.birthDate = DateOfBirth;
                Constants.NewUserRegitration.gender = Gender;
                Constants.NewUserRegitration.nationality = Nationality;
                // ForgotPassFlag is tested before UpgradeFlag, so when both are set the
                // forgot-password branch wins.
                if (Constants.ForgotPassFlag)
                {
                  VerifyType = "1";
                    // Reads back the record just written. A telephone choice goes to mobile
                    // verification; anything else goes to email verification.
                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality) )
                    {
                        if (IsVerifiedByTelephone)
                        {
                            await Navigation.PushAsync(new VerifyByMobilePage());
                        }
                        else
                        {
                            await Navigation.PushAsync(new LORVORIX.MobileCustomer.Views.VerifyEmail.VerifyEmailPage());
                        }
                    }
                }
                else if(Constants.UpgradeFlag)
                {
                    // Upgrade marks the later API request with typeVerify 2.
                    VerifyType = "2";
                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality))
                    {
                        if (IsVerifiedByTelephone)
                        {
                            await Navigation.PushAsync(new VerifyByMobilePage());
                        }
                        else
                        {
                            await Navigation.PushAsync(new LORVORIX.MobileCustomer.Views.VerifyEmail.VerifyEmailPage());
                        }
                    }
                    else
                    {
                        // Pushed as a popup over the current page instead of a new page, so the
                        // form stays underneath.
                        VerificationPopUp = new VerificationPopUpPage();
                        await Navigation.PushPopupAsync(VerificationPopUp);
                    }
                }
                else
                {
                    // Marks the shared state as a registration before the name check and before
                    // any page is pushed.
                    Constants.RegisFlag = true;
                    VerifyType = "1";
                    if (!string.IsNullOrWhiteSpace(Constants.NewUserRegitration.firstNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.lastNameEN) && !string.IsNullOrWhiteSpace(Constants.NewUserRegitration.nationality) )
                    {
                        // Set only when names and nationality are present, just before navigation.
                        Constants.Policy = "HavePolicy";
                        if (IsVerifiedByTelephone)
                        {
                            await Navigation.PushAsync(new VerifyByMobilePage());
                        }
                        else
                        {
                            await Navigation.PushAsync(new LORVORIX.MobileCustomer.Views.VerifyEmail.VerifyEmailPage());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks fields in a fixed order and stops at the first failure, hiding any loading dialog
        /// and alerting for that field only. For example, a blank passport and a blank first name
        /// show just the passport alert. Names, passport and nationality reject whitespace-only
        /// text, while DOB, Gender and VerifiedBy reject only null or empty. Returns true once
        /// every check passes.
        /// </summary>
        public async Task<bool> Validate()
        {
            if (string.IsNullOrWhiteSpace(PassportNumber))
            {
                // Hiding loading first keeps a loading dialog from staying over the alert.
                UserDialog.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please enter passport number.");
                return false;
            }
            if (string.IsNullOrWhiteSpace(FirstName))
            {
                UserDialog.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please enter first name.");
                return false;
            }
            if (string.IsNullOrWhiteSpace(LastName))
            {
                UserDialog.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please enter last name.");
                return false;
            }
            if (string.IsNullOrEmpty(DOB))
            {
                UserDialog.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please select date of birth.");
                return false;
            }
            if (string.IsNullOrEmpty(Gender))
            {
                UserDialog.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please select gender.");
                return false;
            }
            if (string.IsNullOrWhiteSpace(Nationality))
            {
                UserDialog.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please enter nationality.");
                return false;
            }
            // VerifiedBy is set only by the telephone or email command, so the user must tap one
            // of them to pass.
            if (string.IsNullOrEmpty(VerifiedBy))
            {
                UserDialog.HideLoading();
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please select verified option.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the shared registration record to the member verification API on a background task
        /// and maps the response onto Verify, MismatchFlag and HasMemberNo. The loading flag is on
        /// for the duration, and an alert is shown when offline.
        /// </summary>
        public async Task VerifyUserWhenRegister()
        {
            try
            {
                Showloading = true;
                // Connectivity is checked before any work. When offline, loading is cleared and an
                // alert is awaited instead of calling the API.
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // Clears any member number left in the shared record from an earlier run
                        // before verifying.
                        Constants.NewUserRegitration.memberNo = null;
                        // Only a null nationality falls back to Constants.Nationality; an empty
                        // string is kept as it is.
                        if (Constants.NewUserRegitration.nationality == null)
                        {
                            Constants.NewUserRegitration.nationality = Constants.Nationality;
                        }
                        var birthDate = Constants.NewUserRegitration.birthDate;
                        // Each text field is turned from null into an empty string, so the request
                        // carries no null strings. birthDate is passed unchanged.
                        var email = Constants.NewUserRegitration.email != null ? Constants.NewUserRegitration.email : string.Empty;
                        var firstNameEN = Constants.NewUserRegitration.firstNameEN != null ? Constants.NewUserRegitration.firstNameEN : string.Empty;
                        var firstNameTH = Constants.NewUserRegitration.firstNameTH != null ? Constants.NewUserRegitration.firstNameTH : string.Empty;
                        var gender = Constants.NewUserRegitration.gender != null ? Constants.NewUserRegitration.gender : string.Empty;
                        var idCardNo = Constants.NewUserRegitration.idCardNo != null ? Constants.NewUserRegitration.idCardNo : string.Empty;
                        var lastNameEN = Constants.NewUserRegitration.lastNameEN != null ? Constants.NewUserRegitration.lastNameEN : string.Empty;
                        var lastNameTH = Constants.NewUserRegitration.lastNameTH != null ? Constants.NewUserRegitration.lastNameTH : string.Empty;
                        var middleNameEN = Constants.NewUserRegitration.middleNameEN != null ? Constants.NewUserRegitration.middleNameEN : string.Empty;
                        var mobileNo = Constants.NewUserRegitration.mobileNo != null ? Constants.NewUserRegitration.mobileNo : string.Empty;
                        var nationality = Constants.NewUserRegitration.nationality != null ? Constants.NewUserRegitration.nationality : string.Empty;
                        var passportNo = Constants.NewUserRegitration.passportNo != null ? Constants.NewUserRegitration.passportNo : string.Empty;
                        // When _businessCode is null the call is skipped, no flags change, and
                        // loading is still cleared once the task ends.
                        if (_businessCode != null)
                            await _businessCode.MemberVerifyApi(new PolicyVerifyRequestModel()
                            {
                                birthDate = birthDate,
                                email = email,
                                firstNameEN = firstNameEN,
                                gender = gender,
                                idCardNo = idCardNo,
                                lastNameEN = lastNameEN,
                                middleNameEN = middleNameEN,
                                mobileNo = mobileNo,
                                nationality = nationality,
                                passportNo = passportNo,
                                typeVerify = VerifyType

                            }, (resObj) =>
                            {
                                try
                                {
                                    
                                    // Updates are posted to the main thread so bound properties
                                    // change on the UI thread. The try guards only the posting,
                                    // because the posted lambda runs later, outside it.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // A null response, or one of another type, only clears
                                        // loading and leaves the three flags at their previous
                                        // values.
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
                                catch (Exception ex)
                                {
                                    UserDialog.HideLoading();
                                }
                            }, (objj) =>
                            {
                                // The failure callback sets the properties directly, without
                                // posting to the main thread, and resets Verify to false.
                                Verify = false;
                                Showloading = false;
                            });
                    }).ConfigureAwait(false);
                    // Because of ConfigureAwait(false) this may run off the main thread; it clears
                    // loading whatever the callbacks did.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                // Any exception only clears loading; this path shows no message.
                Showloading = false;
            }
        }

        /// <summary>
        /// Same flow as the registration check, but for forgot-password and upgrade. The record's
        /// member number and nationality are left untouched, the nationality sent is derived rather
        /// than read from the record, and Thai names fill the English name slots when
        /// Constants.Nationality is "Thai".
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
                        var email = Constants.NewUserRegitration.email != null ? Constants.NewUserRegitration.email : string.Empty;
                        var firstNameEN = Constants.NewUserRegitration.firstNameEN != null ? Constants.NewUserRegitration.firstNameEN : string.Empty;
                        var firstNameTH = Constants.NewUserRegitration.firstNameTH != null ? Constants.NewUserRegitration.firstNameTH : string.Empty;
                        var gender = Constants.NewUserRegitration.gender != null ? Constants.NewUserRegitration.gender : string.Empty;
                        var idCardNo = Constants.NewUserRegitration.idCardNo != null ? Constants.NewUserRegitration.idCardNo : string.Empty;
                        var lastNameEN = Constants.NewUserRegitration.lastNameEN != null ? Constants.NewUserRegitration.lastNameEN : string.Empty;
                        var lastNameTH = Constants.NewUserRegitration.lastNameTH != null ? Constants.NewUserRegitration.lastNameTH : string.Empty;
                        var middleNameEN = Constants.NewUserRegitration.middleNameEN != null ? Constants.NewUserRegitration.middleNameEN : string.Empty;
                        var mobileNo = Constants.NewUserRegitration.mobileNo != null ? Constants.NewUserRegitration.mobileNo : string.Empty;
                        // The nationality sent is either "Thai" or empty. In upgrade it comes from
                        // Constants.Nationality; otherwise it comes from
                        // Settings.GeneralThaiPeople. For example, upgrade with
                        // Constants.Nationality "Thai" sends "Thai", and upgrade with any other
                        // value sends an empty string, whatever the record's nationality holds.
                        var nationality = Constants.UpgradeFlag ? (Constants.Nationality == "Thai" ? Constants.Nationality : string.Empty) : (Settings.GeneralThaiPeople == "Thai" ? Settings.GeneralThaiPeople : string.Empty);
                        var passportNo = Constants.NewUserRegitration.passportNo != null ? Constants.NewUserRegitration.passportNo : string.Empty;
                        // Skipped when _businessCode is null. The name fields depend on
                        // Constants.Nationality, so for a Thai user the Thai first and last names
                        // go into the English fields, and for anyone else the English names do.
                        if (_businessCode != null)
                            await _businessCode.MemberVerifyApi(new PolicyVerifyRequestModel()
                            {
                                birthDate = birthDate,
                                email = email,
                                firstNameEN = Constants.Nationality == "Thai" ? firstNameTH : firstNameEN,
                                gender = gender,
                                idCardNo = idCardNo,
                                lastNameEN = Constants.Nationality == "Thai" ? lastNameTH:lastNameEN,
                                middleNameEN = middleNameEN,
                                mobileNo = mobileNo,
                                nationality = nationality,
                                passportNo = passportNo,
                                typeVerify = VerifyType

                            }, (resObj) =>
                            {
                                try
                                {

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // Same mapping as in registration: only a
                                        // PolicyVerifyResponseModel updates the three flags.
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
                                catch (Exception ex)
                                {
                                    UserDialog.HideLoading();
                                }
                            }, (objj) =>
                            {
                                // Unlike the registration failure callback, this one leaves Verify
                                // at its previous value and only clears loading.
                                Showloading = false;
                            });
                    }).ConfigureAwait(false);
                    // Clears loading after the task, possibly off the main thread, whether or not
                    // the API was called.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                // Here an exception also shows a generic alert after clearing loading.
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
        #endregion
    }
}
