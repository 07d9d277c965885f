/*
 * A view model for a hospital search screen: it loads the organization's hospitals from the
 * business layer, exposes them for binding and sends the user on to follow-up pages. Both loaders
 * call an API method on _businessCode with a success and a failure callback. The success path
 * copies flaxNetworkid and, on the main thread, replaces AllHospitalList with the hospitals that
 * have a latitude. Showloading is the shared busy flag: the loaders raise it before the call and
 * clear it in their success, failure and error paths, and the View All and Select Province
 * commands do nothing while it is true. flaxNetworkid, set by the last load, decides which page
 * those commands open.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.AffiliatHospital;
using LORVORIX.MobileCustomer.Views.SelectProvince;
using System;
using Acr.UserDialogs;
using Plugin.Connectivity;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LORVORIX.MobileCustomer.Views.SearchHospital
{
    /// <summary>
    /// Navigation, _businessCode, CancelTokenSource and OnPropertyChanged are not declared here, so
    /// they are inherited from BaseViewModel.
    /// </summary>
    public class SearchHospitalPageVM : BaseViewModel
    {
        public string Pagetype;
        public IEventTracker eventTracker;
       public DelegateCommand BackCommand { get; }
        public DelegateCommand SelectProvinceCommand { get; }
        public DelegateCommand ViewAllCommand { get; }
        String _IsPageType;
        ObservableCollection<AllHospital> _AllHospitalList;
        string _LabelSearchName;
        Boolean _IsNoHospital;
        Boolean _IsAllHospitalList;
        Boolean _Showloading;
        

        /// <summary>
        /// The bindable properties below share one pattern: the setter stores the value and raises
        /// OnPropertyChanged with the property's name only when the value differs, so assigning the
        /// same value again sends no notification.
        /// </summary>
        public string IsPageType
        {
            get
            {
                return _IsPageType;
            }
            set
            {
                if (_IsPageType != value)
                {
                    _IsPageType = value;
                    OnPropertyChanged("IsPageType");
                }
            }
        }

        bool _FlagChk = true;

        public bool FlagChk
        {
            get
            {
                return _FlagChk;
            }
            set
            {
                if (_FlagChk != value)
                {
                    _FlagChk = value;
                    OnPropertyChanged("FlagChk");
                }
            }
        }
        /// <summary>
        /// The inequality check compares references, so each load that builds a new
        /// ObservableCollection notifies the view even when the items match the old ones.
        /// </summary>
        public ObservableCollection<AllHospital> AllHospitalList
        {
            get
            {
                return _AllHospitalList;
            }
            set
            {
                if (_AllHospitalList != value)
                {
                    _AllHospitalList = value;
                    OnPropertyChanged("AllHospitalList");
                }
            }
        }
        public string LabelSearchName
        {
            get
            {
                return _LabelSearchName;
            }
            set
            {
                if (_LabelSearchName != value)
                {
                    _LabelSearchName = value;
                    OnPropertyChanged("LabelSearchName");
                }
            }
        }
        public Boolean IsNoHospital
        {
            get
            {
                return _IsNoHospital;
            }
            set
            {
                if (_IsNoHospital != value)
                {
                    _IsNoHospital = value;
                    OnPropertyChanged("IsNoHospital");
                }
            }
        }
        public Boolean IsAllHospitalList
        {
            get
            {
                return _IsAllHospitalList;
            }
            set
            {
                if (_IsAllHospitalList != value)
                {
                    _IsAllHospitalList = value;
                    OnPropertyChanged("IsAllHospitalList");
                }
            }
        }
        /// <summary>
        /// Bound busy flag that also gates ExecuteViewAllCommand and ExecuteSelectProvinceCommand,
        /// so taps during a load are ignored.
        /// </summary>
        public Boolean Showloading
        {
            get
            {
                return _Showloading;
            }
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
        /// Computed on each read and never announced through OnPropertyChanged; any language value
        /// other than "Thai", null included, yields the English image.
        /// </summary>
        public String ImgeShowloading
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
        bool? _flaxNetworkid;
        /// <summary>
        /// The setter stores a changed value but raises no notification, so bindings are not
        /// refreshed; only the commands read it. It stays null until a load sets it.
        /// </summary>
        public bool? flaxNetworkid
        {
            get
            {
                return _flaxNetworkid;
            }
            set
            {
                var oldValue = _flaxNetworkid;
                var valNetWorkId = value;

                if (oldValue != valNetWorkId)
                {
                    _flaxNetworkid = value;
                }
            }
        }

        /// <summary>
        /// The passed INavigation is kept for pushes and removals, and the event tracker is
        /// resolved once here through DependencyService.
        /// </summary>
        public SearchHospitalPageVM(INavigation _Nav) : base()
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ViewAllCommand = new DelegateCommand(ExecuteViewAllCommand);
            SelectProvinceCommand = new DelegateCommand(ExecuteSelectProvinceCommand);
            eventTracker = DependencyService.Get<IEventTracker>();

        }

        /// <summary>
        /// Logs the tap before navigating; the event is not sent while a load is running.
        /// </summary>
        private async void ExecuteViewAllCommand(object obj)
        {
            if (Showloading == false)
            {
                eventTracker.SendEvent("hospitals_all");
                // Only a non-null true leads to the no-hospital page; null or false opens the
                // affiliated hospital list.
                if (flaxNetworkid == true)
                {
                    await Navigation.PushAsync(new Views.SearchHospital.NotHaveHospitalPage(false));
                }
                else
                {
                    await Navigation.PushAsync(new AffiliatHospitalPage());

                }
            }
        }

        /// <summary>
        /// Same gating and branching as ExecuteViewAllCommand, with the province picker as the
        /// normal destination.
        /// </summary>
        private async void ExecuteSelectProvinceCommand(object obj)
        {
            if (Showloading == false)
            {
                eventTracker.SendEvent("hospitals_province");
                if (flaxNetworkid == true)
                {
                    await Navigation.PushAsync(new Views.SearchHospital.NotHaveHospitalPage(false));
                }
                else
                {
                    await Navigation.PushAsync(new SelectProvincePage());
                }
            }
        }

        private async void BackCommandAsync(object obj)
        {
            // The count is read from the application's main page stack, while the removals below
            // act on this view model's Navigation.
            int pageCount = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Count;

            // Each pass removes the page just below the top, pageCount - 2 times. With five pages,
            // three are removed, leaving the root and the current page, and PopAsync(false) then
            // returns to the root without animation. With two or fewer pages the loop does not
            // run.
            for (int i = 0; i < pageCount - 2; i++)
            {
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
            }
    
            await Navigation.PopAsync(false);

        }

        /// <summary>
        /// Returns once the background call has been awaited; the list itself is replaced later
        /// through BeginInvokeOnMainThread, so the caller cannot rely on AllHospitalList being
        /// filled when this task completes.
        /// </summary>
        public async Task GetOrganization()
        {
            try
            {
                // Raised first, so the commands are blocked for the whole load.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // With no business object nothing is called, and Showloading stays true.
                        if (_businessCode != null)
                            await _businessCode.GetOrganizationApi(async (resObj) =>
                            {
                                try
                                {
                                    // The as cast yields null for any other type; the next line
                                    // then throws, and the catch below clears the flag.
                                    GetOrganizationModel result = resObj as GetOrganizationModel;
                                    List<AllHospital> requestList = result.content;
                                    flaxNetworkid = result.flaxNetworkid;
                                    // AllHospitalList and Showloading are bound to the view, so
                                    // they are set on the main thread rather than on the Task.Run
                                    // thread that delivers the callback.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            // An empty or null result leaves the previous
                                            // AllHospitalList in place and only clears the busy
                                            // flag.
                                            if (requestList != null && requestList.Count != 0)
                                            {
                                                // Entries without a latitude are dropped, so every
                                                // listed hospital has a latitude.
                                                AllHospitalList = new ObservableCollection<AllHospital>(requestList.Where(x => x.latitude != null));
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                Showloading = false;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Showloading = false;
                                        }

                                    });

                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                }
                            }, (obj) =>
                            {
                                // The failure callback also hides any Acr.UserDialogs loading
                                // overlay before clearing the flag.
                                UserDialogs.Instance.HideLoading();
                                Showloading = false;

                            }, CancelTokenSource.Token);
                    }
                        ).ConfigureAwait(false);

                }
                else
                {
                    // Offline: the flag is cleared before the alert is awaited, so the commands
                    // work again while the alert is shown.
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");

                }
            }
            catch (Exception ex)
            {
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
        /// <summary>
        /// Same flow as GetOrganization, step for step, but it calls GetOrganizationApiFix on
        /// _businessCode.
        /// </summary>
        public async Task GetOrganizationFix()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetOrganizationApiFix(async (resObj) =>
                            {
                                try
                                {
                                    GetOrganizationModel result = resObj as GetOrganizationModel;
                                    List<AllHospital> requestList = result.content;
                                    flaxNetworkid = result.flaxNetworkid;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            if (requestList != null && requestList.Count != 0)
                                            {
                                                AllHospitalList = new ObservableCollection<AllHospital>(requestList.Where(x => x.latitude != null));
                                                Showloading = false;
                                            }
                                            else {
                                                Showloading = false;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Showloading = false;
                                        }

                                    });

                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                }
                            }, (obj) =>
                            {
                                UserDialogs.Instance.HideLoading();
                                Showloading = false;

                            }, CancelTokenSource.Token);
                    }
                        ).ConfigureAwait(false);

                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");

                }
            }
            catch (Exception ex)
            {
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// The hospitals the name search keeps; the page clears it and refills it from the search.
        /// </summary>
        public ObservableCollection<AllHospital> HospitalList { get; set; } = new ObservableCollection<AllHospital>();
        public string MapOrHospital { get; set; }
        public bool allowToGetPhysician { get; set; }

        /// <summary>
        /// Replaces AllHospitalList with the nearby hospitals whose name contains the given text.
        /// </summary>
        public async Task GetOrganization_ByName(string name)
        {
            // Offline or with no business object it returns at once, leaving AllHospitalList
            // unchanged; unlike the loaders it never touches Showloading.
            if (!CrossConnectivity.Current.IsConnected || _businessCode == null)
                return;
            GetOrganizationModel result = null;
            // The callback assigns result, and the failure callback does nothing. If the success
            // callback never runs, result stays null and the list below becomes empty.
            await Task.Run(() => _businessCode.GetOrganizationApi((resObj) => result = resObj as GetOrganizationModel, (obj) => { }, CancelTokenSource.Token));
            // Keeps hospitals with a latitude whose name contains the text, ignoring case: "sia"
            // matches "Siam Hospital". A null HospitalName counts as "", which matches only an
            // empty search, and an empty search keeps every hospital with a latitude. The name
            // must not be null, as IndexOf throws on a null argument.
            AllHospitalList = new ObservableCollection<AllHospital>((result?.content ?? new List<AllHospital>())
                .Where(x => x.latitude != null && (x.HospitalName ?? "").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0));
        }
    }
} 
