/*
 * View model for a page listing all point-burn records. It fetches them through _businessCode,
 * sorts them newest first and exposes them for binding, along with a loading flag and a loading
 * image that depends on the language. GetPointBurnAll checks connectivity, runs the call on a
 * background task and resets Showloading on each path it handles. The Navigation passed to the
 * constructor is what BackCommand later pops.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    class UsePointAllPageVM : BaseViewModel
    {
        public UsePointAllPageVM(INavigation _Nav) : base(null)
        {
            // Navigation must be set here before BackCommand can be invoked, since the back
            // handler pops through it.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }

        ObservableCollection<PointModel> _BurnPointData;
        public ObservableCollection<PointModel> BurnPointData
        {
            set
            {
                // The reference comparison skips the change notification when the same collection
                // instance is assigned again.
                if (_BurnPointData != value)
                {
                    _BurnPointData = value;
                    OnPropertyChanged(nameof(BurnPointData));
                }
            }
            get
            {
                return _BurnPointData;
            }
        }

        bool _Showloading;
        public bool Showloading
        {
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
            get
            {
                return _Showloading;
            }
        }
        public string ImgeShowloading
        {
            get
            {
                // Only the exact value "Thai" selects the Thai gif; any other value, including
                // null, falls back to English.
                if (Settings.GeneralSelectedLanguage == "Thai")
                    return "showloading_th.gif";
                else
                    return "showloading_en.gif";
            }
        }

        #region COMMANDS
        public DelegateCommand BackCommand { get; }
        #endregion

        #region BACK
        private async void BackCommandAsync(object obj)
        {
            // Passing false pops the page without an animation.
            await Navigation.PopAsync(false);
        }
        #endregion

        public async Task GetPointBurnAll()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // ConfigureAwait(false) means the code after this await may resume off the UI
                    // thread.
                    await Task.Run(async () =>
                    {
                        //bussiness
                        if (_businessCode != null)
                        {
                            await _businessCode.GetPointBurnAllApi(async resObj =>
                            {
                                try
                                {
                                    // The as-cast yields null if the callback returns another
                                    // type, leaving BurnPointData unchanged.
                                    var result = resObj as ObservableCollection<PointModel>;
                                    // The bound collection is replaced on the main thread, but
                                    // Showloading below is set without waiting, so the flag can
                                    // clear before the list appears.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            // Records dated 3, 1 and 2 of a month are listed as 3,
                                            // 2, 1.
                                            BurnPointData = new ObservableCollection<PointModel>(result.OrderByDescending(x => x.CreatedDate));

                                        }
                                    });
                                    Showloading = false;

                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, objj =>
                            {
                                // This second callback handles a failed call and only hides the
                                // loader, with no alert.
                                Showloading = false;
                            });

                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed here after hiding the loader, without informing the
                // user.
                Showloading = false;
            }
        }
    }
}
