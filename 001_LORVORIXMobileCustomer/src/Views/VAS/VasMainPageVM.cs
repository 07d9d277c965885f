/*
 * View model for the VAS list page, exposing the list, a loading flag and a has-items flag for
 * binding. GetVasAsync checks connectivity and then calls _businessCode.GetVasApi inside Task.Run.
 * The success callback moves onto the main thread, marks the last item and publishes a fresh
 * collection. Every exit path, including the error callback and both catch blocks, clears
 * Showloading. BackCommand swaps the whole application page for the customer homepage. FlagClick,
 * _businessCode and CancelTokenSource are not declared here and come through BaseViewModel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.VAS
{
    public class VasMainPageVM : BaseViewModel
    {
        ObservableCollection<VasReponseModel> _VasCollection;

        bool _Showloading;
        bool _HasCollection;

        /// <summary>
        /// The base constructor receives null, and the page's INavigation is stored afterwards;
        /// BackCommand has only a getter, so this is the one place it is assigned.
        /// </summary>
        public VasMainPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }

        public ObservableCollection<VasReponseModel> VasCollection
        {
            get { return _VasCollection; }
            set
            {
                if (_VasCollection != value)
                {
                    _VasCollection = value;
                    OnPropertyChanged(nameof(VasCollection));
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
        /// Returns the Thai gif only when the language setting equals "Thai" exactly; any other
        /// value gives the English gif. It raises no change notification of its own.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                    return "showloading_th.gif";
                else
                    return "showloading_en.gif";
            }
        }

        public bool HasCollection
        {
            get { return _HasCollection; }
            set
            {
                if (_HasCollection != value)
                {
                    _HasCollection = value;
                    OnPropertyChanged(nameof(HasCollection));
                }
            }
        }


        #region Commands
        public DelegateCommand BackCommand { get; }
        #endregion

        #region Helper
        /// <summary>
        /// FlagClick is cleared before MainPage is replaced and set again afterwards, so a repeated
        /// tap is ignored while the guard is down. Setting MainPage drops the current navigation
        /// stack instead of popping one page.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;
                Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());

                FlagClick = true;
            }
        }
        #endregion

        #region API
        public async Task GetVasAsync()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // When _businessCode is null, nothing is fetched and only the flag reset
                        // after the task ends takes effect.
                        if (_businessCode != null)
                        {
                            await _businessCode.GetVasApi((resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // Only a non-empty ObservableCollection updates the list;
                                        // any other result keeps the previous collection and
                                        // HasCollection but still ends loading.
                                        if (resObj is ObservableCollection<VasReponseModel> response)
                                        {
                                            if (response != null && response.Any())
                                            {
                                                // With three items, only the third gets IsLastIndex
                                                // true. Copying into a new collection gives the
                                                // setter a different reference, so it raises the
                                                // change.
                                                response.LastOrDefault().IsLastIndex = true;
                                                VasCollection = new ObservableCollection<VasReponseModel>(response);

                                                HasCollection = true;
                                            }
                                        }

                                        Showloading = false;
                                    });

                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);

                    // Clears the flag once the background task finishes, which also covers paths
                    // where neither callback ran.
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
                // Unlike the no-network case, this alert is not awaited.
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        #endregion
    }
}
