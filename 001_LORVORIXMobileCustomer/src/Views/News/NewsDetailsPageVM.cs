/*
 * View model behind a news detail page that fetches one wellness record by NewsId and exposes it
 * for data binding, together with a loading flag and a back command. GetNewsDetail reads NewsId
 * when it runs, so NewsId must be set before it is called. The call runs on a background thread,
 * and any change to bound properties is posted back to the main thread. Each settable property
 * raises PropertyChanged only when its value really changes, so assigning the same value again
 * does not refresh the view.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Views.News
{
    /// <summary>
    /// Item type for a page indicator, such as carousel dots. IsCurrent and IsNotCurrent are
    /// separate properties, and nothing here keeps them opposite, so whoever fills them must set
    /// both.
    /// </summary>
    public class IndicatorModel
    {
        public bool IsCurrent { get; set; }
        public bool IsNotCurrent { get; set; }
        public string Id { get; set; }
    }
    public class NewsDetailsPageVM : BaseViewModel
    {
        #region--- Constructor

        /// <summary>
        /// Passes null to the base view model and keeps the given INavigation, which
        /// BackCommandAsync later uses to pop the page.
        /// </summary>
        public NewsDetailsPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(this.BackCommandAsync);
        }

        #endregion

        #region --- Fields

        private bool _PageType;
        private double _slidePosition;
        private ObservableCollection<NewsDetailImage> _NewsDetailList;
        private ObservableCollection<BannerImageList> _BannerImage;
        private ObservableCollection<IndicatorModel> _IndicatorList;
        private string _NewsId;
        private string _Topic;
        private string _Description;
        private bool _Showloading;
        private WellnessSubModel _WellnessSubData;

        #endregion--

        #region--- Properties

        public bool PageType
        {
            get { return this._PageType; }
            set
            {
                if (this._PageType != value)
                {
                    this._PageType = value;
                    OnPropertyChanged("PageType");
                }
            }
        }
        /// <summary>
        /// The setter compares doubles exactly, so any tiny change in position raises a
        /// notification.
        /// </summary>
        public double SlidePosition
        {
            get { return this._slidePosition; }
            set
            {
                if (this._slidePosition != value)
                {
                    this._slidePosition = value;
                    OnPropertyChanged("SlidePosition");
                }
            }
        }
        public ObservableCollection<NewsDetailImage> NewsDetailList
        {
            get { return this._NewsDetailList; }
            set
            {
                if (this._NewsDetailList != value)
                {
                    this._NewsDetailList = value;
                    OnPropertyChanged("NewsDetailList");
                }
            }
        }
        public ObservableCollection<BannerImageList> BannerImage
        {
            get { return this._BannerImage; }
            set
            {
                if (this._BannerImage != value)
                {
                    this._BannerImage = value;
                    OnPropertyChanged("BannerImage");
                }
            }
        }
        /// <summary>
        /// This class only stores this collection and notifies about it; none of its methods fill
        /// it.
        /// </summary>
        public ObservableCollection<IndicatorModel> IndicatorList
        {
            get { return this._IndicatorList; }
            set
            {
                if (this._IndicatorList != value)
                {
                    this._IndicatorList = value;
                    OnPropertyChanged("IndicatorList");
                }
            }
        }
        public string NewsId
        {
            get { return this._NewsId; }
            set
            {
                if (this._NewsId != value)
                {
                    this._NewsId = value;
                    OnPropertyChanged("NewsId");
                }
            }
        }
        public string Topic
        {
            get { return this._Topic; }
            set
            {
                if (this._Topic != value)
                {
                    this._Topic = value;
                    OnPropertyChanged("Topic");
                }
            }
        }
        public string Description
        {
            get { return this._Description; }
            set
            {
                if (this._Description != value)
                {
                    this._Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// Bound to the loading indicator. GetNewsDetail sets it to true at the start and clears it
        /// on each exit path: offline, exception, or once the fetch returns.
        /// </summary>
        public bool Showloading
        {
            get { return this._Showloading; }
            set
            {
                if (this._Showloading != value)
                {
                    this._Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
        } 
        /// <summary>
        /// Read-only and never announced through PropertyChanged, so a binding reads it once and
        /// does not update when the language setting changes later. Only the exact value "Thai"
        /// selects the Thai animation; any other value, null included, gives the English one.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else
                {
                    return "showloading_en.gif";
                }
            }
        } 
        public WellnessSubModel WellnessSubData
        {
            get { return this._WellnessSubData; }
            set
            {
                if (this._WellnessSubData != value)
                {
                    this._WellnessSubData = value;
                    OnPropertyChanged("WellnessSubData");
                }
            }
        }

        #endregion--

        #region--- Commands

        public DelegateCommand BackCommand { get; }

        #endregion--

        #region --- Method(GetNewsDetail)

        /// <summary>
        /// Shows the loading flag, then loads the record only if the device reports a connection.
        /// The actual call runs inside Task.Run so that the business layer does not block the UI
        /// thread.
        /// </summary>
        public async Task GetNewsDetail()
        {
            try
            {
                Showloading = true;
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // If no business object is available, nothing is fetched, but the
                        // main-thread reset after Task.Run still hides the loading flag.
                        if (_businessCode != null)
                        {
                            #region----------(GetWellnessByIdApi)

                            // Takes a success callback, an error callback and the id as arguments;
                            // the result is handed over through the success callback, not
                            // returned.
                            await _businessCode.GetWellnessByIdApi(
                            //on success
                            async (resObj) =>
                            {
                                try
                                {
                                    // The "as" cast yields null when the response is not a
                                    // WellnessSubModel, which leads to the branch that only hides
                                    // the loading flag.
                                    var result = resObj as WellnessSubModel;
                                    // WellnessSubData is bound to the view, so it is set on the
                                    // main thread even though this callback runs off it.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            try
                                            {
                                                this.WellnessSubData = result;
                                                Showloading = false;
                                            }
                                            catch (Exception ex)
                                            {
                                                Showloading = false;
                                            }
                                        }
                                        else
                                        {
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    UserDialog.HideLoading();
                                }
                            },

                            //on error
                            (objj) =>
                            {
                                // The error callback hides the Acr.UserDialogs loading popup but
                                // leaves WellnessSubData unchanged, so the page keeps whatever it
                                // showed before.
                                UserDialog.HideLoading();
                            }, NewsId);
                            // This runs once GetWellnessByIdApi has returned, whatever the result.
                            // It is queued to the main thread behind work that the success
                            // callback queued there, so it runs after WellnessSubData is set.
                            Device.BeginInvokeOnMainThread(() => Showloading = false);
                        }
                    }).ConfigureAwait(false);

                    #endregion
                    // Because of ConfigureAwait(false), this line may run on a thread-pool thread,
                    // so the flag is reset through the main thread rather than set directly.
                    Device.BeginInvokeOnMainThread(() => Showloading = false);
                }
                else
                {
                    // With no network, the flag is cleared first so the alert is not shown on top
                    // of the loading animation, and the method then waits until the user dismisses
                    // the alert.
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                // Any exception from the connectivity check, the background task or the alert ends
                // up here, and it only hides the loading flag; the caller's await does not see a
                // failure.
                Showloading = false;
            }
        }

        #endregion--

        #region--- Async method(BackCommandAsync)

        /// <summary>
        /// DelegateCommand passes the command parameter in, but it is ignored; the method just pops
        /// the current page from the navigation stack that the constructor stored.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        #endregion

    }// Close class
}// Close Namespace
