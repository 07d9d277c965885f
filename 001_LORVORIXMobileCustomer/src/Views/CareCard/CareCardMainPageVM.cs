/*
 * Loads the member's policies from the business service and turns each one into a carousel card.
 * It also holds the fields and tab state that the care card page binds to. GetBenefitAll fills
 * PolicyList and CareCardList in the same order. CurrentPolicy, which nothing here sets, drives
 * the tabs: SelectTab, run by the three tab commands, restyles the tab strip, fetches member
 * inquiry or guide book data when needed, and then calls TemplateChanged to swap ContentTemplate.
 * Every fetch raises Showloading while it runs and clears it in a finally, so the loading overlay
 * hides even when the call throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using Xamarin.Forms;
using Info = LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates;
using Coverage = LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates;
using Eservice = LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.EserviceTemplates;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    /// <summary>
    /// Backs the care card page: one card per policy in the carousel (CareCardList and PolicyList in
    /// the same order), the shown policy's fields, and the policy info, coverage and e-service tabs,
    /// whose section is a template picked from the policy's category and card type.
    /// </summary>
    public class CareCardMainPageVM : BaseViewModel
    {
        public IEventTracker eventTracker;

        /// <summary>
        /// Each tab command calls SelectTab with a fixed index (0 info, 1 coverage, 2 e-service),
        /// and TemplateChanged's visibility checks rely on that mapping. BackCommand pops the
        /// Navigation passed in here, so the page must hand over its own.
        /// </summary>
        public CareCardMainPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            eventTracker = DependencyService.Get<IEventTracker>();
            BackCommand = new DelegateCommand(async (obj) => await Navigation.PopAsync());
            PolicyInforCommand = new DelegateCommand((obj) => SelectTab(0));
            CoverageCommand = new DelegateCommand((obj) => SelectTab(1));
            EServiceCommand = new DelegateCommand((obj) => SelectTab(2));
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand PolicyInforCommand { get; }
        public DelegateCommand CoverageCommand { get; }
        public DelegateCommand EServiceCommand { get; }

        public int TapIndex { get; set; }
        public int CardCurrentIndex { get; set; }
        public int BannerImageCount { get; set; }
        public List<Policy> PolicyList { get; set; }
        public PolicyCategory CategoryFlag { get; set; }
        public InsureCardType InsureCardTypeFlag { get; set; }

        ObservableCollection<Card> _CareCardList;
        public ObservableCollection<Card> CareCardList { get => _CareCardList; set { _CareCardList = value; OnPropertyChanged(); } }
        Policy _CurrentPolicy;
        public Policy CurrentPolicy { get => _CurrentPolicy; set { _CurrentPolicy = value; OnPropertyChanged(); } }
        ObservableCollection<Benefit> _BenifitsList;
        public ObservableCollection<Benefit> BenifitsList { get => _BenifitsList; set { _BenifitsList = value; OnPropertyChanged(); } }
        ObservableCollection<MemberInquiryDataInfoResponseModel> _MemberInquiryCollection;
        public ObservableCollection<MemberInquiryDataInfoResponseModel> MemberInquiryCollection { get => _MemberInquiryCollection; set { _MemberInquiryCollection = value; OnPropertyChanged(); } }
        ObservableCollection<GuideBookModel> _GuideBookList;
        public ObservableCollection<GuideBookModel> GuideBookList { get => _GuideBookList; set { _GuideBookList = value; OnPropertyChanged(); } }
        ControlTemplate _ContentTemplate;
        public ControlTemplate ContentTemplate { get => _ContentTemplate; set { _ContentTemplate = value; OnPropertyChanged(); } }

        /// <summary>
        /// Only IsVisibleMain starts true. The three tab flags start false, so until SelectTab
        /// runs, TemplateChanged finds neither e-service nor coverage visible and picks an info
        /// template.
        /// </summary>
        bool _IsVisibleMain = true, _IsTappedVisible, _IsPolicyInfoVisible, _IsCoverageVisible, _IsEServiceVisible, _Showloading;
        public bool IsVisibleMain { get => _IsVisibleMain; set { _IsVisibleMain = value; OnPropertyChanged(); } }
        public bool IsTappedVisible { get => _IsTappedVisible; set { _IsTappedVisible = value; OnPropertyChanged(); } }
        public bool IsPolicyInfoVisible { get => _IsPolicyInfoVisible; set { _IsPolicyInfoVisible = value; OnPropertyChanged(); } }
        public bool IsCoverageVisible { get => _IsCoverageVisible; set { _IsCoverageVisible = value; OnPropertyChanged(); } }
        public bool IsEServiceVisible { get => _IsEServiceVisible; set { _IsEServiceVisible = value; OnPropertyChanged(); } }
        public bool Showloading { get => _Showloading; set { _Showloading = value; OnPropertyChanged(); } }
        /// <summary>
        /// Read on every get: the Thai gif is used only when the language setting is exactly
        /// "Thai", and the English one for any other value, including null.
        /// </summary>
        public string ImgeShowloading => Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";

        string _PolicyInfoImg, _CoverageImg, _EserviceImg, _PolicyInforTxtColor, _CoverageTxtColor, _EserviceTxtColor, _BkColorColumn1, _BkColorColumn2, _BkColorColumn3;
        public string PolicyInfoImg { get => _PolicyInfoImg; set { _PolicyInfoImg = value; OnPropertyChanged(); } }
        public string CoverageImg { get => _CoverageImg; set { _CoverageImg = value; OnPropertyChanged(); } }
        public string EserviceImg { get => _EserviceImg; set { _EserviceImg = value; OnPropertyChanged(); } }
        public string PolicyInforTxtColor { get => _PolicyInforTxtColor; set { _PolicyInforTxtColor = value; OnPropertyChanged(); } }
        public string CoverageTxtColor { get => _CoverageTxtColor; set { _CoverageTxtColor = value; OnPropertyChanged(); } }
        public string EserviceTxtColor { get => _EserviceTxtColor; set { _EserviceTxtColor = value; OnPropertyChanged(); } }
        public string BkColorColumn1 { get => _BkColorColumn1; set { _BkColorColumn1 = value; OnPropertyChanged(); } }
        public string BkColorColumn2 { get => _BkColorColumn2; set { _BkColorColumn2 = value; OnPropertyChanged(); } }
        public string BkColorColumn3 { get => _BkColorColumn3; set { _BkColorColumn3 = value; OnPropertyChanged(); } }

        string _ActiveText, _ActiveTextColor, _ActiveImg, _PayerName, _InsuredName, _PolicyEffDate, _PolicyExpDate, _MemberEffDate, _MemberExpDate,
            _PolicyNumber, _MembershipNumber, _Subscriber, _PaymentInstallment, _PaymentMethod, _PremiumAmount;
        public string ActiveText { get => _ActiveText; set { _ActiveText = value; OnPropertyChanged(); } }
        public string ActiveTextColor { get => _ActiveTextColor; set { _ActiveTextColor = value; OnPropertyChanged(); } }
        public string ActiveImg { get => _ActiveImg; set { _ActiveImg = value; OnPropertyChanged(); } }
        public string PayerName { get => _PayerName; set { _PayerName = value; OnPropertyChanged(); } }
        public string InsuredName { get => _InsuredName; set { _InsuredName = value; OnPropertyChanged(); } }
        public string PolicyEffDate { get => _PolicyEffDate; set { _PolicyEffDate = value; OnPropertyChanged(); } }
        public string PolicyExpDate { get => _PolicyExpDate; set { _PolicyExpDate = value; OnPropertyChanged(); } }
        public string MemberEffDate { get => _MemberEffDate; set { _MemberEffDate = value; OnPropertyChanged(); } }
        public string MemberExpDate { get => _MemberExpDate; set { _MemberExpDate = value; OnPropertyChanged(); } }
        public string PolicyNumber { get => _PolicyNumber; set { _PolicyNumber = value; OnPropertyChanged(); } }
        public string MembershipNumber { get => _MembershipNumber; set { _MembershipNumber = value; OnPropertyChanged(); } }
        public string Subscriber { get => _Subscriber; set { _Subscriber = value; OnPropertyChanged(); } }
        public string PaymentInstallment { get => _PaymentInstallment; set { _PaymentInstallment = value; OnPropertyChanged(); } }
        public string PaymentMethod { get => _PaymentMethod; set { _PaymentMethod = value; OnPropertyChanged(); } }
        public string PremiumAmount { get => _PremiumAmount; set { _PremiumAmount = value; OnPropertyChanged(); } }

        /// <summary>
        /// Loads the member's policies and builds one card per policy. Cards keep the server's card
        /// of the policy when it sends one; the flags Newtonsoft skips are set from the policy.
        /// </summary>
        public async Task GetBenefitAll()
        {
            // Being offline is the only case that tells the user; every other early return and
            // failure below ends silently.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                return;
            }
            // With no business service nothing loads, and CareCardList keeps its previous value,
            // which may be null.
            if (_businessCode == null)
                return;
            Showloading = true;
            try
            {
                BenefitAndCardResponseModel response = null;
                // The token is taken before the call so that a cancel requested while the call
                // runs is still seen below. The return then leaves both lists untouched, and the
                // finally still hides the loader.
                var token = CancelTokenSource.Token;
                // The result arrives through the first callback as a BenefitAndCardResponseModel.
                // The second callback discards its argument, so when only it runs, response stays
                // null.
                await Task.Run(() => _businessCode.GetBenefitAndCardApi((resObj) => response = resObj as BenefitAndCardResponseModel, (obj) => { }, token));
                if (token.IsCancellationRequested)
                    return;
                // Only a response whose responseCode is "0000" yields policies. Any other code, a
                // null response or null data all give an empty list, so PolicyList is never null
                // after this line.
                PolicyList = response?.responseCode == "0000" ? response.responseData?.policies ?? new List<Policy>() : new List<Policy>();
                var cards = PolicyList.Select(ToCard).ToList();
                // Arrows mark where the carousel can move: with three cards, card 0 shows only the
                // right arrow, card 1 both, and card 2 only the left. A single card shows neither.
                for (int i = 0; i < cards.Count; i++)
                {
                    cards[i].LeftImgVisible = i > 0;
                    cards[i].RightImgVisible = i < cards.Count - 1;
                }
                // A new collection replaces the old one rather than being filled in place, so the
                // setter's change notification rebinds the carousel once.
                CareCardList = new ObservableCollection<Card>(cards);
                // IsTappedVisible is false when the response brought no policies.
                IsTappedVisible = cards.Any();
            }
            catch (Exception)
            {
            }
            finally
            {
                Showloading = false;
            }
        }

        /// <summary>
        /// Only the first card in policy.cards is reused; any further cards are ignored. Without
        /// one, a card is built from the policy, with Id, PolicyNo and PolicyNumber all set to
        /// policyNo. Its front and back images are left null when the policy has no cardUrls.
        /// </summary>
        static Card ToCard(Policy policy)
        {
            var card = policy.cards?.FirstOrDefault() ?? new Card
            {
                Id = policy.policyNo,
                PolicyNo = policy.policyNo,
                PolicyNumber = policy.policyNo,
                MemberNo = policy.MemberNo,
                MemberFullName = policy.NameShow,
                Subsriber = policy.subscriberShow,
                EffectiveDate = policy.memberEffDate,
                ExpiryDate = policy.memberExpDate,
                PlanId = policy.planID,
                FrontCardShow = policy.cardUrls == null ? null : policy.FrontCardShow,
                BackCardShow = policy.cardUrls == null ? null : policy.BackCardShow,
            };
            // Empty lists replace null ones, so the card's remark and benefit lists are never null
            // for anything that iterates or binds them.
            card.RemarkList = card.RemarkList ?? new List<Remark>();
            card.CardsBenifitList = card.CardsBenifitList ?? new List<CardBenifitHead>();
            // These flags are copied on both paths and overwrite whatever a server card held, so
            // the card's flags always match its policy.
            card.CardTypeFlag = policy.CardTypeFlag;
            card.CategoryFlag = policy.CategoryFlag;
            card.InsureCardTypeFlag = policy.InsureCardTypeFlag;
            card.InsuredTypeFlag = policy.InsuredTypeFlag;
            card.HasTemplate = policy.HasTemplate;
            card.BauSpecificType = policy.BauSpecificType;
            return card;
        }

        /// <summary>
        /// The insured on the shown multi-insured policy, for its coverage section.
        /// </summary>
        public async Task GetMemberInquiry()
        {
            // Unlike GetBenefitAll, being offline returns here without an alert, and
            // MemberInquiryCollection keeps its old value.
            if (CurrentPolicy == null || _businessCode == null || !CrossConnectivity.Current.IsConnected)
                return;
            Showloading = true;
            try
            {
                // The inquiry is keyed by the shown policy's MemberNo, policyNo and ContNo.
                var request = new MemberInquiryModelRequest { MemberNo = CurrentPolicy.MemberNo, PolicyNo = CurrentPolicy.policyNo, ContNo = CurrentPolicy.ContNo };
                ObservableCollection<MemberInquiryDataInfoResponseModel> response = null;
                await Task.Run(() => _businessCode.MemberListInquiryByPolicyApi(request, (resObj) => response = resObj as ObservableCollection<MemberInquiryDataInfoResponseModel>, (obj) => { }));
                // A null result becomes an empty collection. SelectTab fetches again whenever the
                // collection is empty, so an empty answer is retried on the next coverage tap
                // while a non-empty one is kept.
                MemberInquiryCollection = response ?? new ObservableCollection<MemberInquiryDataInfoResponseModel>();
            }
            catch (Exception)
            {
            }
            finally
            {
                Showloading = false;
            }
        }

        /// <summary>
        /// Fetches the guide books for the shown policy by policy number and business category.
        /// SelectTab calls this each time the e-service tab opens, so GuideBookList is replaced
        /// every time, with an empty collection when the call returns nothing.
        /// </summary>
        async Task GetGuideBook()
        {
            if (CurrentPolicy == null || _businessCode == null || !CrossConnectivity.Current.IsConnected)
                return;
            Showloading = true;
            try
            {
                var request = new GuideBookRequestModel { PolicyNo = CurrentPolicy.policyNo, BusinessCategory = CurrentPolicy.businessCategory };
                ObservableCollection<GuideBookModel> response = null;
                await Task.Run(() => _businessCode.GetGuideBookApi(request, (resObj) => response = resObj as ObservableCollection<GuideBookModel>, (obj) => { }));
                GuideBookList = response ?? new ObservableCollection<GuideBookModel>();
            }
            catch (Exception)
            {
            }
            finally
            {
                Showloading = false;
            }
        }

        /// <summary>
        /// Opens a tab (0 policy info, 1 coverage, 2 e-service): the open tab gets the orange icon,
        /// blue text and the filled bar, the others are grey on white.
        /// </summary>
        async void SelectTab(int tab)
        {
            // The visual properties are set before any check, so the strip restyles even when no
            // policy is shown; only the fetches and the template below need CurrentPolicy.
            PolicyInfoImg = tab == 0 ? "policyinfo.png" : "policyinfogray.png";
            CoverageImg = tab == 1 ? "protectionorg.png" : "protection.png";
            EserviceImg = tab == 2 ? "eserviceornge.png" : "eservice.png";
            // These three flags are mutually exclusive, and TemplateChanged reads them, so they
            // must be set before it is called at the end.
            IsPolicyInfoVisible = tab == 0;
            IsCoverageVisible = tab == 1;
            IsEServiceVisible = tab == 2;
            PolicyInforTxtColor = tab == 0 ? "#150F96" : "#4B4E53";
            CoverageTxtColor = tab == 1 ? "#150F96" : "#4B4E53";
            EserviceTxtColor = tab == 2 ? "#150F96" : "#4B4E53";
            BkColorColumn1 = tab == 0 ? "#150F96" : "#FFFFFF";
            BkColorColumn2 = tab == 1 ? "#150F96" : "#FFFFFF";
            BkColorColumn3 = tab == 2 ? "#150F96" : "#FFFFFF";
            // Without a policy the tab strip still changes, but ContentTemplate keeps its previous
            // template.
            if (CurrentPolicy == null)
                return;
            // Coverage for a BAU multi-insured policy with InsuredType "1" needs the member list.
            // It is fetched only while the collection is null or empty, so a list filled by an
            // earlier tap causes no call.
            if (tab == 1 && CurrentPolicy.CategoryFlag == PolicyCategory.BAU && CurrentPolicy.InsureCardTypeFlag == InsureCardType.MultiInsured
                && CurrentPolicy.InsuredType == "1" && (MemberInquiryCollection == null || !MemberInquiryCollection.Any()))
                await GetMemberInquiry();
            // The guide book is fetched again on every e-service tap.
            if (tab == 2)
                await GetGuideBook();
            // Runs after the awaited fetches, so the new template appears only once their data has
            // loaded.
            TemplateChanged(CurrentPolicy);
        }

        /// <summary>
        /// Shows the open tab's section for the policy: its category and card type pick the info or
        /// coverage template; e-service has one template for all. A multi-insured BAU card shows
        /// the member's own coverage: the multi-insured coverage template waits on the plan-code
        /// benefit service its code-behind calls.
        /// </summary>
        public void TemplateChanged(Policy policy)
        {
            // A null policy leaves ContentTemplate as it was.
            if (policy == null)
                return;
            bool bau = policy.CategoryFlag == PolicyCategory.BAU;
            // Individual policies share the LIPMI templates.
            bool lipmi = policy.CategoryFlag == PolicyCategory.LIPMI || policy.CategoryFlag == PolicyCategory.Individual;
            bool payer = policy.InsureCardTypeFlag == InsureCardType.Payer;
            bool multi = policy.InsureCardTypeFlag == InsureCardType.MultiInsured;
            Type template;
            // E-service takes precedence over coverage, which takes precedence over info; with no
            // tab flag set, the info branch runs. For example, an Individual policy with a Payer
            // card on the coverage tab gets Coverage.LipmiPayerTemplate. On coverage, an LHB
            // policy gets Coverage.LhbTemplate, any category not named gets
            // Coverage.GroupTemplate, and BAU non-payer cards, multi-insured included, get
            // BauSelfInsuredTemplate. On info, any category other than BAU, LIPMI or Individual
            // gets Info.LhbTemplate.
            if (IsEServiceVisible)
                template = typeof(Eservice.StandardTemplate);
            else if (IsCoverageVisible)
                template = bau ? (payer ? typeof(Coverage.BauPayerTemplate) : typeof(Coverage.BauSelfInsuredTemplate))
                    : lipmi ? (payer ? typeof(Coverage.LipmiPayerTemplate) : typeof(Coverage.LipmiTemplate))
                    : policy.CategoryFlag == PolicyCategory.LHB ? typeof(Coverage.LhbTemplate) : typeof(Coverage.GroupTemplate);
            else
                template = bau ? (payer ? typeof(Info.BauPayerTemplate) : multi ? typeof(Info.BauMultiInsuredTemplate) : typeof(Info.BauSelfInsuredTemplate))
                    : lipmi ? (payer ? typeof(Info.LipmiPayerTemplate) : typeof(Info.LipmiTemplate))
                    : typeof(Info.LhbTemplate);
            // A new ControlTemplate is built on each call, so the setter raises a change even when
            // the same template type is picked again.
            ContentTemplate = new ControlTemplate(template);
        }
    }
}
