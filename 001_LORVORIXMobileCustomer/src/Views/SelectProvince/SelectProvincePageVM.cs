/*
 * Loads the list of provinces from a business-layer API and exposes it for binding, labelling each
 * province with its Thai or English name according to the saved language setting. GetProvince
 * turns the loading flag on and checks connectivity. It then calls the API inside a background
 * task and hands the result to the main thread, where the list is replaced and the flag cleared.
 * Two commands push pages onto the navigation object given to the constructor: one opens a
 * hospital search page, the other opens the affiliated-hospitals page after sending a tracking
 * event. The bindable properties raise change notifications only when their value actually
 * changes.
 */
using System;
using LORVORIX.MobileCustomer.Common;
using Newtonsoft.Json;
using LORVORIX.MobileCustomer.Views.AffiliatHospital;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Models;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Interfaces;
using SimpleAuth.Providers;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.SearchHospital;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.SelectProvince
{
    public class SelectProvinceList
    {
        public string CityName { get; set; }

    }
    public class SelectProvincePageVM : BaseViewModel
    {
        Page CurrentPage;
        /// <summary>
        /// Resolved once in the constructor through DependencyService and used only to send the
        /// affiliated-hospitals event.
        /// </summary>
        public IEventTracker eventTracker;

        /// <summary>
        /// The base constructor receives null. Each command forwards its parameter to an async void
        /// handler, so executing the command returns before the navigation finishes.
        /// </summary>
        public SelectProvincePageVM(INavigation _Nav, Page _Page) : base(null)
        {
            CurrentPage = _Page;
            Navigation = _Nav;
            BackCommand = new DelegateCommand((obj) => BackCommandAsync(obj));
            AffiliatHospitalCommand = new DelegateCommand((obj) => ExecuteAffiliatHospitalCommand(obj));
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand AffiliatHospitalCommand { get; }

        private ObservableCollection<Province> _AllProvinceList;

        /// <summary>
        /// Replaced as a whole rather than edited in place, so bound lists refresh through this
        /// single change notification.
        /// </summary>
        public ObservableCollection<Province> AllProvinceList { get { return _AllProvinceList; } set { if (_AllProvinceList != value) { _AllProvinceList = value; OnPropertyChanged(nameof(AllProvinceList)); } } }

        bool _Showloading;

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
        /// Computed on every read from the saved language: "Thai" gives the Thai animation and any
        /// other value the English one. It raises no notification, so a language switch appears
        /// only when the binding reads it again.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                return LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";
            }
        }

        /// <summary>
        /// A null or empty result keeps whatever list was already there. When _businessCode is null
        /// no request is made, and only the trailing main-thread post clears the loading flag.
        /// </summary>
        public async Task GetProvince()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // ConfigureAwait(false) means the code after this await may resume off the UI
                    // thread, so the Showloading update below is posted to the main thread.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetProvinceApi(async (resObj) =>
                            {
                                try
                                {
                                    // If the response is not a GetProvinceModel, the as cast
                                    // yields null, reading content throws, and the catch below
                                    // hides the loading indicators.
                                    var requestList = (resObj as GetProvinceModel).content;
                                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // Example: three provinces with Thai selected become a new
                                        // three-item collection whose ProvinceName values are
                                        // copied from provinceTn.
                                        if (requestList != null && requestList.Count > 0)
                                        {
                                            AllProvinceList = new ObservableCollection<Province>(requestList);
                                            foreach (var item in AllProvinceList)
                                            {
                                                // The language is read for each item on every load,
                                                // so reloading after a language change relabels the
                                                // whole list.
                                                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                                {
                                                    item.ProvinceName = item.provinceTn;
                                                }
                                                else
                                                {
                                                    item.ProvinceName = item.provinceEn;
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
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    UserDialogs.Instance.HideLoading();
                                }
                            }, (objj) =>
                            {
                                // Failure callback from the API: it only clears the loading
                                // indicators and shows the user no message.
                                Showloading = false;
                                UserDialogs.Instance.HideLoading();
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                    // Queued after the list update, so it also ends loading when no callback ran.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => Showloading = false);
                }
                else
                {
                    // Offline path: both loading indicators are hidden before the alert is
                    // awaited, so only the message stays on screen.
                    Showloading = false;
                    UserDialogs.Instance.HideLoading();
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                Showloading = false;
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        async void BackCommandAsync(object obj)
        {
            // Pushes a new SearchHospitalPage, built with a null argument, instead of popping, so
            // each use adds another page to the stack.
            await Navigation.PushAsync(new SearchHospitalPage(null));
        }

        async void ExecuteAffiliatHospitalCommand(object obj)
        {
            // The event is sent before navigation starts, so it is recorded even if the push
            // fails.
            eventTracker.SendEvent("hospitals_all", null);
            await Navigation.PushAsync(new AffiliatHospitalPage());
        }
    }
}
