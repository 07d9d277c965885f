/*
 * View model for a page listing earned reward points, with a loading indicator, a back command and
 * the fetch logic. The page awaits GetPointEarnAll. It checks connectivity, then runs the
 * inherited _businessCode request on a background thread. A successful result replaces
 * EarnPointData with a copy sorted newest first, assigned on the main thread so bindings refresh.
 * Showloading is set at the start and cleared on the success, second-callback, offline and
 * exception paths.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Helpers;
using System.Linq;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    internal class GetPointAllPageVM : BaseViewModel
    {
        #region "Html Text and Image"
        private ObservableCollection<PointModel> _EarnPointData;

        private bool _Showloading;
        #endregion

        public GetPointAllPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;
            this.BackCommand = new DelegateCommand(BackCommandAsync);
        }
        #region"TemplateBinding Properties"

        public ObservableCollection<PointModel> EarnPointData
        {
            get
            {
                return this._EarnPointData;
            }
            set
            {
                // Change notification fires only when the reference differs, so refreshing the
                // list needs a new collection instance rather than edits to the existing one.
                if (this._EarnPointData != value)
                {
                    this._EarnPointData = value;
                    this.OnPropertyChanged("EarnPointData");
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
                    this.OnPropertyChanged("Showloading");
                }
            }
        }

        public  string ImgeShowloading {
            get {
                // Only an exact "Thai" setting selects the Thai animation; any other value,
                // including null, falls back to English.
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else {
                    return "showloading_en.gif";
                }
            }
        }

        public DelegateCommand BackCommand { get; }
        #endregion

        private async void BackCommandAsync(object obj)
        {
            // Passing false pops the page without a transition animation.
            await this.Navigation.PopAsync(false);
        }

        public async Task GetPointEarnAll()
        {
            try
            {
                this.Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetPointEarnAllApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as ObservableCollection<PointModel>;
                                    // The callback runs off the UI thread because of Task.Run, so
                                    // the bound collection is assigned on the main thread.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {

                                        // A null result, or a result of another type, leaves the
                                        // previously shown data unchanged.
                                        if (result != null)
                                        {
                                            // Items are ordered by CreatedDate descending, so a
                                            // point earned later is listed before one earned
                                            // earlier.
                                            this.EarnPointData = new ObservableCollection<PointModel>(result.OrderByDescending(x => x.CreatedDate));
                                        }

                                    });
                                    // This runs right after the assignment is queued, so the
                                    // indicator can clear before the list appears.
                                    this.Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    this.Showloading = false;
                                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                // The second callback only clears the indicator and shows no
                                // alert.
                                this.Showloading = false;

                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the whole fetch are swallowed here after clearing the indicator,
                // with no message to the user.
                this.Showloading = false;
            }
        }
    }
}
