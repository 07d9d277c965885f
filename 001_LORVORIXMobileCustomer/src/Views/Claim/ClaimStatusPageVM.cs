/*
 * View model for the claim status screen. It checks the connection, asks the base class's business
 * service for the selected member's claims, and puts the callback result into the open tab's list
 * and the shown list. GetMemberReleted builds the member picker from the current selection plus
 * the children the service returns. Both fetches need _businessCode and a connection, and both end
 * quietly when either is missing. A cancelled token makes GetClaimStatus drop its result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    /// <summary>
    /// Backs the claim status screen: the insured whose claims are shown, the family members to pick
    /// from, and the claims of the open tab (the five latest, or those of the past year).
    /// </summary>
    public class ClaimStatusPageVM : BaseViewModel
    {
        public IEventTracker eventTracker;

        public ClaimStatusPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        public DelegateCommand BackCommand { get; }

        ObservableCollection<Result> _ClaimStatusList, _ClaimLastList, _ClaimYearList;
        public ObservableCollection<Result> ClaimStatusList { get => _ClaimStatusList; set { _ClaimStatusList = value; OnPropertyChanged(); } }
        public ObservableCollection<Result> ClaimLastList { get => _ClaimLastList; set { _ClaimLastList = value; OnPropertyChanged(); } }
        public ObservableCollection<Result> ClaimYearList { get => _ClaimYearList; set { _ClaimYearList = value; OnPropertyChanged(); } }

        MemberInquiryForClaimResponseModel _PolicyRelationshipSelected;
        public MemberInquiryForClaimResponseModel PolicyRelationshipSelected { get => _PolicyRelationshipSelected; set { _PolicyRelationshipSelected = value; OnPropertyChanged(); } }

        ObservableCollection<MemberInquiryForClaimResponseModel> _PolicyRelationshipCollection;
        public ObservableCollection<MemberInquiryForClaimResponseModel> PolicyRelationshipCollection { get => _PolicyRelationshipCollection; set { _PolicyRelationshipCollection = value; OnPropertyChanged(); } }

        /// <summary>
        /// _IsTabLatestItems starts true and _IsTabRetrospective false, so the first load asks for
        /// the latest five unless a tab is changed first.
        /// </summary>
        bool _HasInsuredList, _IsShowPolicyList, _IsTabLatestItems = true, _IsTabRetrospective, _Showloading;
        public bool HasInsuredList { get => _HasInsuredList; set { _HasInsuredList = value; OnPropertyChanged(); } }
        public bool IsShowPolicyList { get => _IsShowPolicyList; set { _IsShowPolicyList = value; OnPropertyChanged(); } }
        public bool IsTabLatestItems { get => _IsTabLatestItems; set { _IsTabLatestItems = value; OnPropertyChanged(); } }
        public bool IsTabRetrospective { get => _IsTabRetrospective; set { _IsTabRetrospective = value; OnPropertyChanged(); } }
        public bool Showloading { get => _Showloading; set { _Showloading = value; OnPropertyChanged(); } }

        /// <summary>
        /// Only the exact value "Thai" picks the Thai animation; any other language setting, null
        /// included, gets the English one.
        /// </summary>
        public string ImgeShowloading => Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";

        /// <summary>
        /// Loads the selected insured's claims for the open tab: the five latest, or (with no limit)
        /// those of the past year. The tab's own list and the shown list both get the result.
        /// </summary>
        public async Task GetClaimStatus()
        {
            // Unlike GetMemberReleted, a missing connection here alerts the user. The lists keep
            // whatever they held before.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                return;
            }
            // _businessCode comes from the base class. Returning here happens before the loader is
            // shown, so nothing has to be reset.
            if (_businessCode == null)
                return;
            // The finally block clears this on every path out of the try, including the early
            // return on cancellation.
            Showloading = true;
            try
            {
                // The tab is read once, before the call. If the user switches tabs while the
                // request runs, the result still goes to the list of the tab that asked for it.
                bool retrospective = IsTabRetrospective;
                var request = new ClaimEnquiryRequestModel
                {
                    MemberNo = PolicyRelationshipSelected?.MemberNo,
                    PolicyNoList = PolicyRelationshipSelected?.PolicyNoList ?? new List<string>(),
                    SearchLimit = retrospective ? "" : "5"
                };
                ClaimStatusResponseModel response = null;
                // The token is taken before the call and checked after it. A cancellation during
                // the request discards the result and leaves all three lists untouched.
                var token = CancelTokenSource.Token;
                // The reply arrives only through the success callback; the failure callback
                // ignores its argument. The code reads response after the awaited call, so it
                // relies on the callback having run by then.
                await Task.Run(() => _businessCode.ClaimEquiryApi(request, (resObj) => response = resObj as ClaimStatusResponseModel, (obj) => { }, token));
                if (token.IsCancellationRequested)
                    return;
                // A failed call or a reply without data gives an empty list, so the screen clears
                // instead of keeping the previous member's claims.
                var results = response?.responseData?.results ?? new List<Result>();
                if (retrospective)
                    ClaimYearList = new ObservableCollection<Result>(results);
                else
                    ClaimLastList = new ObservableCollection<Result>(results);
                // Each property gets its own collection over the same items, so changes to one
                // collection do not alter the other.
                ClaimStatusList = new ObservableCollection<Result>(results);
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
        /// Lists the policyholder first, then the children insured with them, as the claim form does.
        /// </summary>
        public async Task GetMemberReleted()
        {
            // Returns without any alert or change when offline or without a service.
            if (!CrossConnectivity.Current.IsConnected || _businessCode == null)
                return;
            try
            {
                ObservableCollection<MemberInquiryForClaimResponseModel> response = null;
                await Task.Run(() => _businessCode.GetMemberInquiryForClaimApi(InsuredTypes.Child, (resObj) => response = resObj as ObservableCollection<MemberInquiryForClaimResponseModel>, (obj) => { }));
                if (response == null)
                    return;
                // Precondition: PolicyRelationshipSelected already holds the policyholder. It is
                // placed first exactly as it is, ahead of the returned children.
                var members = new ObservableCollection<MemberInquiryForClaimResponseModel> { PolicyRelationshipSelected };
                foreach (var item in response)
                    members.Add(item);
                PolicyRelationshipCollection = members;
                // A policyholder with two children gives a count of 3 and shows the picker. With
                // no children the count is 1 and the picker stays hidden.
                HasInsuredList = members.Count > 1;
            }
            catch (Exception)
            {
            }
        }

        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
    }
}
