/*
 * Loads the hospitals for one province and exposes them to a page through bindable properties.
 * GetAllProvinceHospital is the entry point. It first checks connectivity, then calls the business
 * API on a worker thread, and applies the result on the main thread. The result picks each
 * hospital's display name by the selected language and sets two mutually exclusive visibility
 * flags. Showloading is raised at the start and cleared on every path, and Province must be set
 * before the call because it is sent as the query argument. Two commands navigate onward, one of
 * them sending a tracking event first.
 */
using System.Linq;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Acr.UserDialogs;
using Xamarin.Forms;
using SimpleAuth;
using Xamarin.Essentials;
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Views.AffiliatHospital;

namespace LORVORIX.MobileCustomer.Views.SelectProvince
{
    /// <summary>
    /// Plain data holder with settable properties; the two position values are kept as strings
    /// rather than numbers.
    /// </summary>
    public class HospitalLists
    {
        public int Id { get; set; }
        public string HospitalName { get; set; }
        public string HospitalAddress { get; set; }
        public string HospitalNo { get; set; }
        public string HospitalLat { get; set; }
        public string HospitalLog { get; set; }
    }

    /// <summary>
    /// Page state is shared with the view only through the property setters, each of which raises
    /// change notification only when the value actually differs.
    /// </summary>
    public class SelectProvinceDetailPageVM : BaseViewModel
    {
        /// <summary>
        /// Resolved through DependencyService in the constructor; if no implementation is
        /// registered it stays null and ExecuteAffiliatHospitalCommand would fail on SendEvent.
        /// </summary>
        public IEventTracker eventTracker;
        private string _HospitalName;

        private string _Province;
        private bool _IsHospital;
        private bool _IsNoHospital;

        private ObservableCollection<AllProvinceHospital> _AllProvinceList; 

        private bool _Showloading;

        /// <summary>
        /// The base receives null, so the view model relies on the base class's _businessCode and
        /// UserDialog members as set up there.
        /// </summary>
        public SelectProvinceDetailPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            AffiliatHospitalCommand = new DelegateCommand(ExecuteAffiliatHospitalCommand);
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand AffiliatHospitalCommand { get; }

        public string HospitalName
        {
            get { return _HospitalName; }
            set
            {
                if (_HospitalName != value)
                {
                    _HospitalName = value;
                    OnPropertyChanged(nameof(HospitalName));
                }
            }
        }

        /// <summary>
        /// Passed as the final argument to GetAllProvinceHospitalApi, so it must hold the chosen
        /// province before GetAllProvinceHospital runs.
        /// </summary>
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

        /// <summary>
        /// Paired with IsNoHospital: after a successful callback exactly one of the two is true,
        /// while before the first load both are false.
        /// </summary>
        public bool IsHospital
        {
            get { return _IsHospital; }
            set
            {
                if (_IsHospital != value)
                {
                    _IsHospital = value;
                    OnPropertyChanged(nameof(IsHospital));
                }
            }
        }

        public bool IsNoHospital
        {
            get { return _IsNoHospital; }
            set
            {
                if (_IsNoHospital != value)
                {
                    _IsNoHospital = value;
                    OnPropertyChanged(nameof(IsNoHospital));
                }
            }
        }


        /// <summary>
        /// Replaced wholesale with a new collection on each load, so the setter's reference
        /// comparison always sees a change and notifies the view.
        /// </summary>
        public ObservableCollection<AllProvinceHospital> AllProvinceList
        {
            get => _AllProvinceList;
            set
            {
                if (_AllProvinceList != value)
                {
                    _AllProvinceList = value;
                    OnPropertyChanged(nameof(AllProvinceList));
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
        /// Computed on every read and never announced through OnPropertyChanged, so a binding keeps
        /// the image chosen when it first read it. For example, "Thai" gives showloading_th.gif,
        /// while any other value, including null, gives showloading_en.gif.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                string imgeName;

                if (Settings.GeneralSelectedLanguage == "Thai")
                    imgeName = "showloading_th.gif";
                else
                    imgeName = "showloading_en.gif";

                return imgeName;
            }
        }

        public async Task GetAllProvinceHospital()
        {
            try
            {
                // Raised before the connectivity check, which is why every branch below, including
                // the offline one, has to clear it again.
                Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    // Task.Run keeps the API call off the UI thread. ConfigureAwait(false) means
                    // the code after the await may resume on a worker thread, so UI updates are
                    // queued to the main thread.
                    await Task.Run(async () =>
                    {
                        // When _businessCode is null no request is made, and only the queued reset
                        // after the await clears the loading state.
                        if (_businessCode != null)
                            await _businessCode.GetAllProvinceHospitalApi(async resObj =>
                                {
                                    try
                                    {

                                    // The as-cast turns a response of any other type into null,
                                    // which takes the no-hospital branch.
                                    var requestList = (resObj as GetAllProvinceHospitalModel)?.content;
                                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // A null list and an empty list are treated alike; both
                                        // show the no-hospital state.
                                        if (requestList != null && requestList.Any())
                                        {
                                            AllProvinceList = new ObservableCollection<AllProvinceHospital>(requestList);

                                            foreach (var allProvinceHospital in AllProvinceList)
                                            {
                                                // Each item's display name comes from the language
                                                // setting; with "Thai" the name is copied from
                                                // hospitalTH, otherwise from hospitalENG.
                                                if (Settings.GeneralSelectedLanguage == "Thai")
                                                {
                                                    allProvinceHospital.HospitalName = allProvinceHospital.hospitalTH;
                                                }
                                                else
                                                {
                                                    allProvinceHospital.HospitalName = allProvinceHospital.hospitalENG;
                                                }

                                            }
                                           
                                            IsHospital = true;
                                            IsNoHospital = false;
                                            UserDialogs.Instance.HideLoading();
                                        }
                                        else
                                        {
                                            IsNoHospital = true;
                                            IsHospital = false;
                                            UserDialogs.Instance.HideLoading();
                                        }
                                        Showloading = false;
                                    });
                                    }
                                    catch (Exception)
                                    {
                                        // Only the cast and the queuing are guarded here; an
                                        // exception inside the main-thread lambda runs later and
                                        // is not caught by this block.
                                        Showloading = false;
                                        UserDialog.HideLoading();
                                    }
                                }, objj =>
                                {
                                    // Failure callback: it ends loading but leaves IsHospital and
                                    // IsNoHospital as they were, so the previous result stays
                                    // visible.
                                    Showloading = false;
                                    UserDialog.HideLoading();
                                }, Province);
                    }).ConfigureAwait(false);

                    // Queued after the list update, so it also ends loading when no callback ran.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => Showloading = false);
                }
                else
                {
                    // Offline path: loading is cleared before the alert is awaited, so the spinner
                    // is gone while the message shows.
                    Showloading = false;
                    UserDialogs.Instance.Loading().Hide();
                    await UserDialogs.Instance.AlertAsync(
                        "No Network Connection found, Please try again!",
                        "Alert", "Okay");
                }

            }
            catch (Exception)
            {
                // Catches exceptions from the awaited Task.Run, including those thrown by the API
                // call itself. The alert here is shown without being awaited.
                Showloading = false;
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert(
                  "Something went wrong please try again.",
                  "Alert", "OK");
            }
        }

        private async void BackCommandAsync(object obj)
        {
            // Goes back by pushing a new SelectProvincePage onto the navigation stack.
            await Navigation.PushAsync(new SelectProvincePage());
        }

        private async void ExecuteAffiliatHospitalCommand(object obj)
        {
            // The tracking event is sent before navigation starts, so it is recorded even if the
            // push fails.
            eventTracker.SendEvent("hospitals_all");
            await Navigation.PushAsync(new AffiliatHospitalPage());
        }
    }
}
