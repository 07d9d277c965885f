/*
 * View model for a questionnaire list page. It loads survey groups and the loyalty point balance
 * through `_businessCode`, and exposes them via bound properties that raise change notifications,
 * plus a loading flag and a "coming soon" flag. `GetSurveyAll` checks connectivity and calls
 * `GetAllSurveyGroupApi` on a background task. Its success callback then prepares each group's
 * questions on the main thread before publishing the collection. `GetPointLoyalty` follows the
 * same callback pattern to store the balance in `Settings`, and `BackCommand` pops the page from
 * the navigation given to the constructor.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.Login;
using Plugin.Connectivity;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    public class QuestionnaireAllVM : BaseViewModel
    {
        #region Constructors

        /// <summary>
        /// Resolved once in the constructor through the Xamarin.Forms `DependencyService`.
        /// </summary>
        public IEventTracker eventTracker;

        /// <summary>
        /// Stores the navigation that `BackCommand` later pops from.
        /// </summary>
        public QuestionnaireAllVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        #endregion

        #region -- Public Properties --

        private bool _Showloading;
        /// <summary>
        /// Raises a change only when the value differs. `GetSurveyAll` sets it true first, and its
        /// success, error-callback, offline and exception paths each set it false.
        /// </summary>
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
        /// Starts true so the empty state shows until a result with at least one group arrives.
        /// </summary>
        private bool _ShowComingSoon = true;
        public bool ShowComingSoon
        {
            get => _ShowComingSoon;
            set
            {
                if (_ShowComingSoon != value)
                {
                    _ShowComingSoon = value;
                    OnPropertyChanged("ShowComingSoon");
                }
            }
        }
        /// <summary>
        /// Picks the loading animation by language: only the exact value "Thai" gives the Thai
        /// file, and anything else, including null, gives English.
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
                    return "showloading_en.gif";
            }
        }
        private ObservableCollection<SurveyGroupModel> _SurveyGroupCollection;
        /// <summary>
        /// Replaced as a whole instance rather than edited in place, so the binding is told of the
        /// new list through the property change.
        /// </summary>
        public ObservableCollection<SurveyGroupModel> SurveyGroupCollection
        {
            get => _SurveyGroupCollection;
            set
            {
                if (_SurveyGroupCollection != value)
                {
                    _SurveyGroupCollection = value;
                    OnPropertyChanged("SurveyGroupCollection");
                }
            }
        }
        #endregion

        #region -- DelegateCommand --

        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// Pops the current page without animation.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync(false);
        }
        #endregion
        public async Task GetSurveyAll()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () => {

                        if (_businessCode != null)
                        {
                            await _businessCode.GetAllSurveyGroupApi(async (resObj) =>
                            {
                                try
                                {
                                    // A response of any other type casts to null, which leads to
                                    // `ShowComingSoon` being set true.
                                    var result = resObj as ObservableCollection<SurveyGroupModel>;
                                    // Collection and flag changes are marshalled to the main
                                    // thread because the callback can run on the background task.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            #region hight
                                            var dataList1 = result;
                                            foreach (var item in dataList1)
                                            {
                                                // Only groups with a blank `Url` get their questions
                                                // prepared here. The first question is marked
                                                // visible, and `First` needs at least one question
                                                // in the list.
                                                if (string.IsNullOrWhiteSpace(item.Url))
                                                {
                                                    var data = item.Questions.First();
                                                    data.ShowQuest = true;
                                                    foreach (var x in item.Questions)
                                                    {
                                                        // For questions with this flag, the slider starts at
                                                        // `Min` and its item count is `Max` minus `Min`. For
                                                        // example, `Min` 1 and `Max` 10 give a start of 1
                                                        // and 9 items. `Min` and `Max` must both have values
                                                        // here.
                                                        if (x.Flag == 144145002)
                                                        {
                                                            x.CurrentSlideScore = x.Min.Value;
                                                            x.SlideScoreNumberOfItems = x.Max.Value - x.Min.Value;
                                                        }
                                                    }
                                                }

                                            }
                                            SurveyGroupCollection = new ObservableCollection<SurveyGroupModel>(dataList1);
                                            // A non-empty result hides the coming-soon view. An
                                            // empty result leaves the flag at its previous value.
                                            if (dataList1.Count() > 0)
                                            {
                                                ShowComingSoon = false;
                                            }
                                            #endregion
                                        }
                                        else
                                        {
                                            ShowComingSoon = true;
                                        }
                                        Showloading = false;
                                    });
                                    // Runs right after the main-thread block is queued, so loading
                                    // can turn off before the collection is set. The queued block
                                    // clears it again when it runs.
                                    Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    // Catches failures in the cast and queueing only, and shows a
                                    // generic alert.
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                // Error callback from the API call: it only stops the loading
                                // indicator.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {

                    Showloading = false;
                    // Offline path: the API is never called, and the user is told to retry.
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while starting or awaiting the work only clears the loading
                // flag, with no message shown.
                Showloading = false;
            }

        }

        /// <summary>
        /// Updates the stored loyalty balance. The background task is started without being
        /// awaited, so the method returns before the balance is fetched.
        /// </summary>
        public async void GetPointLoyalty()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    Task.Run(() => {

                        if (_businessCode != null)
                        {
                            _businessCode.GetLoyaltyPointApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as PointLoyaltyModel;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            // `GeneralAppPoint` only changes when a
                                            // `PointLoyaltyModel` arrives. A null or other-typed
                                            // response leaves the previous balance in place.
                                            Settings.GeneralAppPoint = result.Balance;
                                        }
                                    });
                                    Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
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
                    // The offline path matches `GetSurveyAll`: no request is made, and an alert is
                    // shown instead.
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                Showloading = false;
            }

        }
    }
}
