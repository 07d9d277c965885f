/*
 * Backs the first claim-submission screen. It holds bindable state for a list of related insured
 * members, admission and departure dates split into day, month and year strings, an entered
 * amount, and the look of a Continue button. GetMemberReleted loads members through _businessCode
 * on a background task, then rebuilds PolicyRelationshipCollection on the main thread with the
 * current selection first. The Continue button stays inert until other code sets ContinueBtnColor
 * to one exact hex colour. Continue then copies Amount into shared Constants and opens the second
 * page with IsPageType. Each property raises a change notification only when its new value differs
 * from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;
using Rg.Plugins.Popup.Services;
using Plugin.Connectivity;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    /// <summary>
    /// The base constructor gets null, so everything this view model needs (Navigation, commands,
    /// language flag) is set in its own constructor.
    /// </summary>
    public class ClaimSubmissionPageOneVM : BaseViewModel
    {
        #region==============Internal Variables
        /// <summary>
        /// These three start values give the disabled grey look; because ContinueCommandAsync
        /// checks the colour, the button does nothing while this grey value stays in place.
        /// </summary>
        Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        string _ContinueBtnArrow = "lightGrayArrow.png";

        /// <summary>
        /// Rebuilt as a new instance by GetMemberReleted rather than cleared, so the setter fires
        /// and bindings pick up the new list.
        /// </summary>
        ObservableCollection<MemberInquiryForClaimResponseModel> _PolicyRelationshipCollection;
        /// <summary>
        /// GetMemberReleted inserts this value at index 0 of the rebuilt list, so it should be set
        /// before that call; if it is still null, index 0 holds null.
        /// </summary>
        MemberInquiryForClaimResponseModel _PolicyRelationshipSelected;
        /// <summary>
        /// Only ever switched to true here, when the rebuilt list holds more than the leading
        /// selection; nothing in this class sets it back to false.
        /// </summary>
        bool _HasInsuredList;
        bool _IsShowPolicyList;
        bool _IsThaiLanguage;
        /// <summary>
        /// Not read here except to be handed to the ClaimSubmissionPageTwo constructor when
        /// Continue succeeds.
        /// </summary>
        string _IsPageType;
        bool _ContinueBtnState;

        /// <summary>
        /// Day, month and year are kept as separate strings, one triple each for the plain date,
        /// admission and departure, so each picker column can bind on its own.
        /// </summary>
        string _dates;
        string _months;
        string _years;

        string _datesAdmission;
        string _monthsAdmission;
        string _yearsAdmission;

        string _datesDeparture;
        string _monthsDeparture;
        string _yearsDeparture;

        /// <summary>
        /// Each date has a DateTime value plus a separate display string; the two are stored
        /// independently and nothing here keeps them in step.
        /// </summary>
        DateTime _OPDate;
        string _SelectedOPDate;
        DateTime _IPADate;
        string _SelectedIPADate;
        DateTime _IPDDate;
        string _SelectedIPDDate;

        /// <summary>
        /// Kept as text for entry binding and converted to decimal only when Continue runs.
        /// </summary>
        string _Amount;
        bool _Showloading;
        #endregion

        #region==== Constructor ====
        /// <summary>
        /// Only stores the navigation handle and wires the commands; no data is loaded until
        /// GetMemberReleted is called.
        /// </summary>
        public ClaimSubmissionPageOneVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
            // Read once at construction, so a later language change is not reflected here, unlike
            // ImgeShowloading which reads the setting on every get.
            IsThaiLanguage = Settings.GeneralSelectedLanguage == "Thai";
        }
        #endregion

        #region============ Public Properties
        public ObservableCollection<MemberInquiryForClaimResponseModel> PolicyRelationshipCollection
        {
            get { return _PolicyRelationshipCollection; }
            set
            {
                // Compares by reference, so adding items to the existing collection does not come
                // through this setter; only the collection's own change events report that.
                if (_PolicyRelationshipCollection != value)
                {
                    _PolicyRelationshipCollection = value;
                    OnPropertyChanged();
                }
            }
        }

        public MemberInquiryForClaimResponseModel PolicyRelationshipSelected
        {
            get { return _PolicyRelationshipSelected; }
            set
            {
                if (_PolicyRelationshipSelected != value)
                {
                    _PolicyRelationshipSelected = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool HasInsuredList { 
            get { return _HasInsuredList; } 
            set {
                if (_HasInsuredList != value) {
                    _HasInsuredList = value;
                    OnPropertyChanged(nameof(HasInsuredList));
                }
            } }

        public bool IsShowPolicyList
        {
            get { return _IsShowPolicyList; }
            set
            {
                if (_IsShowPolicyList != value)
                {
                    _IsShowPolicyList = value;
                    OnPropertyChanged(nameof(IsShowPolicyList));
                }
            }
        }

        public bool IsThaiLanguage
        {
            get { return _IsThaiLanguage; }
            set
            {
                if (_IsThaiLanguage != value)
                {
                    _IsThaiLanguage = value;
                    OnPropertyChanged(nameof(IsThaiLanguage));
                }
            }
        }

        public string IsPageType
        { 
            get { return _IsPageType; } 
            set {
                if (_IsPageType != value)
                {
                    _IsPageType = value;
                    OnPropertyChanged(nameof(IsPageType));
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

        public string dates
        {
            get { return _dates; }
            set
            {
                if (_dates != value)
                {
                    _dates = value;
                    OnPropertyChanged("dates");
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
                    OnPropertyChanged("months");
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
                    OnPropertyChanged("years");
                }
            }
        }

        public string datesAdmission
        {
            get { return _datesAdmission; }
            set
            {
                if (_datesAdmission != value)
                {
                    _datesAdmission = value;
                    OnPropertyChanged("datesAdmission");
                }
            }
        }

        public string monthsAdmission
        {
            get { return _monthsAdmission; }
            set
            {
                if (_monthsAdmission != value)
                {
                    _monthsAdmission = value;
                    OnPropertyChanged("monthsAdmission");
                }
            }
        }

        public string yearsAdmission
        {
            get { return _yearsAdmission; }
            set
            {
                if (_yearsAdmission != value)
                {
                    _yearsAdmission = value;
                    OnPropertyChanged("yearsAdmission");
                }
            }
        }

        public string datesDeparture
        {
            get { return _datesDeparture; }
            set
            {
                if (_datesDeparture != value)
                {
                    _datesDeparture = value;
                    OnPropertyChanged("datesDeparture");
                }
            }
        }

        public string monthsDeparture
        {
            get { return _monthsDeparture; }
            set
            {
                if (_monthsDeparture != value)
                {
                    _monthsDeparture = value;
                    OnPropertyChanged("monthsDeparture");
                }
            }
        }

        public string yearsDeparture
        {
            get { return _yearsDeparture; }
            set
            {
                if (_yearsDeparture != value)
                {
                    _yearsDeparture = value;
                    OnPropertyChanged("yearsDeparture");
                }
            }
        }

        public DateTime OPDate
        {
            get { return _OPDate; }
            set
            {
                if (_OPDate != value)
                {
                    _OPDate = value;
                    OnPropertyChanged("OPDate");
                }
            }
        }
        public string SelectedOPDate
        {
            get { return _SelectedOPDate; }
            set
            {
                if (_SelectedOPDate != value)
                {
                    _SelectedOPDate = value;
                    OnPropertyChanged("SelectedOPDate");
                }
            }
        }

        public DateTime IPADate
        {
            get { return _IPADate; }
            set
            {
                if (_IPADate != value)
                {
                    _IPADate = value;
                    OnPropertyChanged("IPADate");
                }
            }
        }
        public string SelectedIPADate
        {
            get { return _SelectedIPADate; }
            set
            {
                if (_SelectedIPADate != value)
                {
                    _SelectedIPADate = value;
                    OnPropertyChanged("SelectedIPADate");
                }
            }
        }

        public DateTime IPDDate
        {
            get { return _IPDDate; }
            set
            {
                if (_IPDDate != value)
                {
                    _IPDDate = value;
                    OnPropertyChanged("IPDDate");
                }
            }
        }
        public string SelectedIPDDate
        {
            get { return _SelectedIPDDate; }
            set
            {
                if (_SelectedIPDDate != value)
                {
                    _SelectedIPDDate = value;
                    OnPropertyChanged("SelectedIPDDate");
                }
            }
        }


        public string Amount
        {
            get { return _Amount; }
            set
            {
                if (_Amount != value)
                {
                    _Amount = value;
                    OnPropertyChanged("Amount");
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
                    OnPropertyChanged("Showloading");
                }
            }
        }
        /// <summary>
        /// Computed on each read and never announced through OnPropertyChanged, so the loader image
        /// follows the language setting only when a binding reads it again.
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
        /// Commands
        /// </summary>
        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// Always executable; the enabled check lives inside ContinueCommandAsync, not in a
        /// CanExecute test.
        /// </summary>
        public DelegateCommand ContinueCommand { get; }
        #endregion



        #region===== Functions
        /// <summary>
        /// Shows the loader, checks connectivity, then calls the member inquiry for
        /// InsuredTypes.Child on a background task and builds the list from the success callback.
        /// Every exit path clears Showloading.
        /// </summary>
        public async Task GetMemberReleted()
        {
            Showloading = true;
            try
            {            
                // When offline, no request is made; the else branch only hides the loader.
                if (CrossConnectivity.Current.IsConnected)
                {
                    //Execute in background
                    await Task.Run(async () =>
                    {
                       
                        // _businessCode comes from the base class; if it is null, nothing is
                        // fetched and the list keeps its previous value.
                        if (_businessCode != null)
                        {
                            //Get List
                            await _businessCode.GetMemberInquiryForClaimApi(InsuredTypes.Child, (resObj) => {

                                try
                                {
                                    // The callback may arrive off the UI thread, so all changes to
                                    // bound properties are posted to the main thread.
                                    Device.BeginInvokeOnMainThread(async() => {

                                        // A result of any other type casts to null and leaves the
                                        // list unchanged; note that Showloading is then left to
                                        // the outer code to clear.
                                        var response = resObj as ObservableCollection<MemberInquiryForClaimResponseModel>;

                                        if (response != null)
                                        {
                                            Showloading = false;

                                            // An empty response leaves the previous collection and
                                            // HasInsuredList untouched.
                                            if (response.Any())
                                            {
                                                PolicyRelationshipCollection = new ObservableCollection<MemberInquiryForClaimResponseModel>();

                                                //Insert Policy Holder at Index 0
                                                PolicyRelationshipCollection.Add(PolicyRelationshipSelected);

                                                // Example: a selection plus two returned members
                                                // gives Count 3, so the check below sets
                                                // HasInsuredList; a selection plus zero members
                                                // never reaches this loop.
                                                foreach (var item in response)
                                                {
                                                    PolicyRelationshipCollection.Add(item);
                                                }

                                                // Count above 1 means at least one member came back
                                                // besides the leading selection.
                                                if (PolicyRelationshipCollection?.Count > 1)
                                                {
                                                    HasInsuredList = true;
                                                }
                                            }
                                        }
                                    });

                                }
                                catch (Exception ex) { }

                            }, (objj) => {

                            });
                        }
                    }).ConfigureAwait(false);

                    // Runs once the background task completes; after ConfigureAwait(false) this
                    // continuation may run on a pool thread rather than the UI thread.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                }
            }
            catch (Exception ex){
                // Any exception from the connectivity check or the background task lands here and
                // only hides the loader.
                Showloading = false;
            }
        }


        /// <summary>
        /// Pops the current page off the navigation stack.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Proceeds only when the button shows the enabled colour, so whatever code validates the
        /// form must set ContinueBtnColor to exactly #150F96.
        /// </summary>
        async void ContinueCommandAsync(object obj)
        {
            if (ContinueBtnColor == Color.FromHex("#150F96"))
            {
                // Convert.ToDecimal on a null string gives 0, while non-numeric text throws
                // FormatException; parsing uses the current culture. The value goes into shared
                // static state so later pages can read it, and Constants.ObjClaimRequestModel must
                // already exist.
                Constants.PatientAmount = Convert.ToDecimal(Amount);
                Constants.ObjClaimRequestModel.netPresentedAmount = Convert.ToDecimal(Amount);
                // IsPageType is handed on so the second page can tell which form it continues.
                await Navigation.PushAsync(new ClaimSubmissionPageTwo(IsPageType));
            }
        }
        #endregion
    }
}
