/*
 * Backs a page that lists affiliated hospitals for a chosen province. GetAllOrganization checks
 * connectivity, then calls the business layer on a background thread, passing Province as a filter
 * and the base class cancellation token. On the main thread it then replaces AllOrganizationList
 * and fills each item's HospitalName in the current language. Showloading drives a loading
 * indicator whose image also follows the language setting. One command navigates to a search page,
 * the other to a province picker after logging a tracking event.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Models;
using Rg.Plugins.Popup.Extensions;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Multilingual;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Plugin.Multilingual.Abstractions;
using LORVORIX.MobileCustomer.Interfaces;
using System.Runtime.CompilerServices;
using LORVORIX.MobileCustomer.Views.SelectProvince;
using LORVORIX.MobileCustomer.Views.SearchHospital;

namespace LORVORIX.MobileCustomer.Views.AffiliatHospital
{
    public class AffiliatHospitalPageVM : BaseViewModel
    {
        Page CurrentPage;
        public IEventTracker eventTracker;

        /// <summary>
        /// Passes null to the base constructor. Navigation and the page are kept here, and the
        /// event tracker is resolved once from the dependency service.
        /// </summary>
        public AffiliatHospitalPageVM(INavigation _Nav, Page _page) : base(null)
        {
            Navigation = _Nav;
            CurrentPage = _page;
            BackCommand = new DelegateCommand(BackCommandAsync);
            SelectProvinceCommand = new DelegateCommand(ExecuteSelectProvinceCommand);
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        #region Get All Organization

        public DelegateCommand BackCommand { get; }
		public DelegateCommand SelectProvinceCommand { get; }

        private ObservableCollection<AllOrganizations> _AllOrganizationList;
        /// <summary>
        /// Starts empty rather than null, so a request made before a province is chosen sends an
        /// empty string. The setter only notifies when the value actually changes.
        /// </summary>
        private string _Province = string.Empty;

        public string Province
        {
            get { return _Province; }
            set
            {
                if (_Province != value)
                {
                    _Province = value;
                    OnPropertyChanged(nameof(Province));
                }
            }
        }

        public ObservableCollection<AllOrganizations> AllOrganizationList
        {
            get { return _AllOrganizationList; }
            set
            {
                if (_AllOrganizationList != value)
                {
                    _AllOrganizationList = value;
                    OnPropertyChanged(nameof(AllOrganizationList));
                }

            }
        }

        private bool _Showloading = false;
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
        /// Computed on each read and never raises a change notification, so a bound view only sees
        /// a new language when it reads the property again. Any value other than exactly "Thai"
        /// yields the English image.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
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
        /// Each path through this method clears Showloading and hides the dialog loader. Without a
        /// network it shows an alert instead of calling the API, and an exception thrown outside
        /// the callbacks becomes a generic alert.
        /// </summary>
        public async Task GetAllOrganization()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The code after this await resumes on the captured context, the UI thread
                    // when called from it.
                    await Task.Run(async () =>
                    {
                        // When no business layer is set, the call is skipped and the list keeps
                        // its previous value.
                        if (_businessCode != null)
                        {
                            // Takes a success callback, a failure callback, the current Province
                            // as filter, and the base token so the request can be cancelled.
                            await _businessCode.GetAllOrganizationApi(async (resObj) =>
                            {
                                try
                                {
                                    // If the response is another type, the as cast gives null,
                                    // reading content throws, and the catch below clears the
                                    // loading state.
                                    var requestList = (resObj as GetAllOrganizationModel).content;
                                    // The list is replaced on the main thread because the view
                                    // binds to it. A null or empty result leaves the old list in
                                    // place and only hides the loader.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null && requestList.Count > 0)
                                        {
                                            AllOrganizationList = new ObservableCollection<AllOrganizations>(requestList);
                                            // With GeneralSelectedLanguage equal to "Thai", each
                                            // HospitalName takes hospitalTH; otherwise it takes
                                            // hospitalENG. This runs after the new collection is
                                            // assigned, on every reload.
                                            foreach (var val in AllOrganizationList)
                                            {
                                                if (Settings.GeneralSelectedLanguage == "Thai")
                                                {
                                                    val.HospitalName = val.hospitalTH;
                                                }
                                                else
                                                {
                                                    val.HospitalName = val.hospitalENG;
                                                }
                                            }

                                            UserDialogs.Instance.HideLoading();
                                        }
                                        else
                                        {
                                            UserDialogs.Instance.HideLoading();
                                        }
                                        Showloading = false;
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    UserDialogs.Instance.HideLoading();
                                }
                            }, (objj) =>
                            {
                                // Failure callback: the error object is ignored and only the
                                // loading state is cleared.
                                Showloading = false;
                                UserDialogs.Instance.HideLoading();
                            }, Province, CancelTokenSource.Token);
                        }
                        // Clears the indicator once the API call returns, which can be before the
                        // main-thread work queued by the success callback has run.
                        Showloading = false;
                    });
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    UserDialogs.Instance.HideLoading();
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                Showloading = false;
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
        #endregion
        #region Events

        /// <summary>
        /// Pushes a new SearchHospitalPage rather than popping this page, so each use adds a page
        /// to the navigation stack.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
			await Navigation.PushAsync(new SearchHospitalPage(null));
		}
		async void ExecuteSelectProvinceCommand(object obj)
		{
			// The event is sent before navigation, so it is logged even if the push then fails.
			eventTracker.SendEvent("hospitals_province", null);
			await Navigation.PushAsync(new SelectProvincePage());
		}
		#endregion
	}
}
