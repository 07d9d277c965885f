/*
 * Backs a reward points page: it holds earned and used point lists, a point balance with its
 * detail rows, a link value and a loading flag for binding, and its commands move between pages.
 * GetPointEarn, GetPointBurn, GetPointLoyalty and GiftBoxDetails each follow one pattern: raise
 * Showloading, check connectivity, run a `_businessCode` call on the thread pool, and take either
 * a success callback that posts property updates to the main thread or a failure callback that
 * only clears the flag. All four share the one Showloading flag. The constructor must run first,
 * because it sets Navigation and the event tracker that the commands use.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    /// <summary>
    /// Each bindable property raises OnPropertyChanged with its own name only when the new value
    /// differs from the stored one, so assigning an equal value sends no notification.
    /// </summary>
    class RewardPointsPageVM : BaseViewModel
    {
        /// <summary>
        /// Passes null to the base constructor and keeps the given navigation so that later pushes
        /// and pops act on the caller's stack.
        /// </summary>
        public RewardPointsPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            GiftBoxCommand = new DelegateCommand(ExecuteGiftBoxCommand);
            GetPointAllCommand = new DelegateCommand(ExecuteGetPointAllCommand);
            UsePointAllCommand = new DelegateCommand(ExecuteUsePointAllCommand);
            // AddMonths clamps the day to the end of the target month, so 31 May gives 28 or 29
            // February. QueryDate then takes that month's first day at midnight UTC: an InitDate
            // of 15 Feb gives 1 Feb 00:00 UTC.
            InitDate = System.DateTime.UtcNow.AddMonths(-3);
            QueryDate = new DateTime(InitDate.Year, InitDate.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            eventTracker = DependencyService.Get<IEventTracker>();
        }
        /// <summary>
        /// Resolved once in the constructor through DependencyService and used by the gift box
        /// command to log its event.
        /// </summary>
        public IEventTracker eventTracker;
        private ObservableCollection<PointModel> _EarnPointData;
        public ObservableCollection<PointModel> EarnPointData
        {
            get => _EarnPointData;
            set
            {
                // ObservableCollection compares by reference here, so each freshly built
                // collection that the fetch methods assign always raises the notification, even
                // when its items match the old ones.
                if (_EarnPointData != value)
                {
                    _EarnPointData = value;
                    OnPropertyChanged("EarnPointData");
                }
            }
        }

        private ObservableCollection<PointModel> _BurnPointData;
        public ObservableCollection<PointModel> BurnPointData
        {
            get => _BurnPointData;
            set
            {
                if (_BurnPointData != value)
                {
                    _BurnPointData = value;
                    OnPropertyChanged("BurnPointData");
                }
            }
        }

        private string _Giftboxurl;
        public string Giftboxurl
        {
            get => _Giftboxurl;
            set
            {
                if (_Giftboxurl != value)
                {
                    _Giftboxurl = value;
                    OnPropertyChanged("Giftboxurl");
                }
            }
        }

        private bool _Showloading;
        public bool Showloading
        {
            get => _Showloading;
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
        /// Picks the Thai loading image when the language setting is exactly "Thai" and the English
        /// one for any other value. It raises no change notification, so a binding gets the value
        /// only when it reads the property.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                return "showloading_en.gif";
            }
        }

        private int _BalancePoint;
        public int BalancePoint
        {
            get => _BalancePoint;
            set
            {
                if (_BalancePoint != value)
                {
                    _BalancePoint = value;
                    OnPropertyChanged("BalancePoint");
                }
            }
        }

        private DateTime _InitDate;
        public DateTime InitDate
        {
            get => _InitDate;
            set
            {
                if (_InitDate != value)
                {
                    _InitDate = value;
                    OnPropertyChanged("InitDate");
                }
            }
        }

        private DateTime _QueryDate;
        public DateTime QueryDate
        {
            get => _QueryDate;
            set
            {
                if (_QueryDate != value)
                {
                    _QueryDate = value;
                    OnPropertyChanged("QueryDate");
                }
            }
        }

        private ObservableCollection<PointBalanceDetailModel> _PointBalanceList;
        public ObservableCollection<PointBalanceDetailModel> PointBalanceList
        {
            get => _PointBalanceList;
            set
            {
                if (_PointBalanceList != value)
                {
                    _PointBalanceList = value;
                    OnPropertyChanged("PointBalanceList");
                }
            }
        }

        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// Pops the current page without animation.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync(false);
        }

        public DelegateCommand GiftBoxCommand { get; }
        /// <summary>
        /// Logs the "gift_box" event before pushing the web view page, so the event is sent even if
        /// the navigation fails.
        /// </summary>
        private async void ExecuteGiftBoxCommand(object obj)
        {
            eventTracker.SendEvent("gift_box");
            await Navigation.PushAsync(new GiftBoxWebviewPage("giftbox"));
        }

        public DelegateCommand GetPointAllCommand { get; }
        /// <summary>
        /// Opens the full list of earned points on a new page. UsePointAllCommand does the same for
        /// used points.
        /// </summary>
        private async void ExecuteGetPointAllCommand(object obj)
        {
            await Navigation.PushAsync(new GetPointAllPage());
        }

        public DelegateCommand UsePointAllCommand { get; }
        private async void ExecuteUsePointAllCommand(object obj)
        {
            await Navigation.PushAsync(new UsePointAllPage());
        }

        /// <summary>
        /// Loads earned points into EarnPointData. Every way out of this method clears Showloading:
        /// success, the failure callback, no connection, a missing `_businessCode`, or any
        /// exception.
        /// </summary>
        public async Task GetPointEarn()
        {
            try
            {
                Showloading = true;
                // When the device reports no connection, no call is made and the user is shown an
                // alert instead.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Task.Run with an async lambda returns the inner task, so the await waits for
                    // the API call itself. ConfigureAwait(false) lets the code after it continue
                    // on a pool thread.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetPointEarnApi(async (resObj) =>
                            {
                                try
                                {
                                    // The `as` cast gives null for any other response type, and
                                    // the posted update then leaves the current list in place.
                                    var result = resObj as ObservableCollection<PointModel>;
                                    // Only the collection assignment is posted to the main thread,
                                    // and the items are copied into a new collection so the bound
                                    // list is a separate object from the response.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            EarnPointData = new ObservableCollection<PointModel>(result);
                                        }
                                    });

                                    // This runs right after the post is queued, so the flag can
                                    // drop before the posted list assignment has run.
                                    Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                // The failure callback ignores its argument and shows no message.
                                // It only ends the loading state.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                    // This also covers the case where `_businessCode` is null and neither callback
                    // ever runs.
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
                // Exceptions that reach this point are swallowed without an alert, leaving the
                // page as it was apart from the cleared flag.
                Showloading = false;
            }
        }

        /// <summary>
        /// Same flow as GetPointEarn, but it calls GetPointBurnApi and fills BurnPointData with the
        /// used points.
        /// </summary>
        public async Task GetPointBurn()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetPointBurnApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as ObservableCollection<PointModel>;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            // A null or differently typed response leaves
                                            // BurnPointData unchanged.
                                            BurnPointData = new ObservableCollection<PointModel>(result);
                                        }
                                    });

                                    Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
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
                Showloading = false;
            }
        }

        /// <summary>
        /// Loads the point balance and its detail rows. Unlike the earn and burn loaders, it has no
        /// flag reset after the Task.Run await, so clearing the flag there rests on the callbacks.
        /// </summary>
        public async Task GetPointLoyalty()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetLoyaltyPointApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as PointLoyaltyModel;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            // Balance and detail list are set together in one
                                            // main-thread action, so a binding never sees a new
                                            // balance paired with an old list from this call.
                                            BalancePoint = result.Balance;
                                            PointBalanceList = new ObservableCollection<PointBalanceDetailModel>(result.PointDetailList);
                                        }
                                    });

                                    Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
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
            catch (Exception ex)
            {
                Showloading = false;
            }
        }

        /// <summary>
        /// Fetches the gift box link value into Giftboxurl. It passes a new GiftBoxResponseModel as
        /// the first argument of GetGiftBoxApi.
        /// </summary>
        public async Task GiftBoxDetails()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetGiftBoxApi(new GiftBoxResponseModel(), async (resObj) =>
                            {
                                try
                                {
                                    // A response that is not a GiftBoxResponseModel makes this
                                    // line throw, which leads to the alert below. A null content
                                    // leaves the link empty.
                                    var result = (resObj as GiftBoxResponseModel).content;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // Here the flag is cleared inside the main-thread action,
                                        // in the same step as the link assignment.
                                        Showloading = false;
                                        // The value comes from the content's transactionID. A null
                                        // content sets Giftboxurl to null, which raises a
                                        // notification only if a value was set before.
                                        Giftboxurl = result?.transactionID;
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                // A failed request keeps any earlier Giftboxurl and only ends the
                                // loading state.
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
            catch (Exception ex)
            {
                // Like the other loaders, this swallows the exception after clearing the flag.
                Showloading = false;
            }
        }
    }
}
