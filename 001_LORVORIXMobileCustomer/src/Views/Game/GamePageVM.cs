/*
 * Loads game listings through the inherited business-code object and opens a selected game in a
 * web view page. GetGame, GetGameApp and PrepareGameAppUser follow the same pattern. Each sets
 * Showloading, checks connectivity and runs the API call inside Task.Run. Its success callback
 * hands the result to the main thread, which updates bindable state and clears Showloading.
 * GetGame replaces GameData while GetGameApp appends to whatever GameData holds. Because both
 * updates are queued with BeginInvokeOnMainThread, the final contents depend on which update runs
 * last, not on when each method's Task completes.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.Utility;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Game
{
    class GamePageVM : BaseViewModel
    {
        /// <summary>
        /// Resolved with GlobalInstance, so every view model gets the same shared tracker instead
        /// of a new one.
        /// </summary>
        public IEventTracker eventTracker;

        private bool _Showloading;
        private ObservableCollection<GameModel> _GameData;
        private ObservableCollection<GameAppDataModel> _GameAppData;
        /// <summary>
        /// The base class receives null here, so the loaders below get their API access only
        /// through the inherited _businessCode. They skip the request when it is null.
        /// </summary>
        public GamePageVM(INavigation _Nav) : base(null)
        {

            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            BackToActivitiesCommand = new DelegateCommand(BackToActivitiesCommandAsync);
            eventTracker = DependencyService.Get<IEventTracker>(DependencyFetchTarget.GlobalInstance);

        }

        /// <summary>
        /// Raises a change notification only when the value actually changes, so repeated true or
        /// false assignments from the callbacks cost nothing.
        /// </summary>
        public bool Showloading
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
                    OnPropertyChanged(nameof(Showloading));
                }
            }
        }

        /// <summary>
        /// Only the exact setting "Thai" selects the Thai animation; any other value, including
        /// null, falls back to English. No change notification is raised for this property, so a
        /// language switch shows only when the binding reads it again.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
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
        /// The setter notifies only on a new reference. Items added to the existing collection, as
        /// GetGameApp does, are reported by the collection's own CollectionChanged event instead.
        /// </summary>
        public ObservableCollection<GameModel> GameData
        {
            get
            {
                return _GameData;
            }
            set
            {
                if (_GameData != value)
                {
                    _GameData = value;
                    OnPropertyChanged(nameof(GameData));
                }
            }
        }

        public ObservableCollection<GameAppDataModel> GameAppData
        {
            get
            {
                return _GameAppData;
            }
            set
            {
                if (_GameAppData != value)
                {
                    _GameAppData = value;
                    OnPropertyChanged(nameof(GameAppData));
                }
            }
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand BackToActivitiesCommand { get; }

        /// <summary>
        /// Pops without animation; as an async void command handler, any exception from PopAsync is
        /// not observed by the caller.
        /// </summary>
        async private void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync(false);
        }

        /// <summary>
        /// The loop body runs exactly once (i is only 1). It removes the page directly beneath this
        /// one and then pops this page, going back two levels. For example, [Activities, List,
        /// Game] becomes [Activities, Game] and then Activities. With fewer than two pages on the
        /// stack, the index Count - 2 is out of range.
        /// </summary>
        async private void BackToActivitiesCommandAsync(object obj)
        {
            for (int i = 1; i < 2; i++)
            {
                Page pageToRemove = Navigation.NavigationStack[Navigation.NavigationStack.Count - 2];
                Navigation.RemovePage(pageToRemove);
            }
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Errors in the cast and in scheduling are caught inside the callback, but code running
        /// later on the main thread is outside that try. The outer catch only clears the loading
        /// flag, without any message.
        /// </summary>
        public async Task GetGame()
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
                            await _businessCode.GetGameApi
                           (async (object resObj) =>
                            {
                                try
                                {
                                    // The as cast yields null for any other result type, in which
                                    // case GameData is left as it was and only the loading flag is
                                    // cleared.
                                    ObservableCollection<GameModel> requestList = resObj as ObservableCollection<GameModel>;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null)
                                        {
                                            // Copying into a new collection gives GameData a new
                                            // reference, which is what makes the setter raise its
                                            // notification.
                                            this.GameData = new ObservableCollection<GameModel>(requestList);
                                        }
                                       
                                        this.Showloading = false;
                                    });

                                }catch(Exception)
                                {
                                    this.Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            },
                           (object objj) =>
                           {
                               // The failure callback only hides the loader; no alert is shown on
                               // this path.
                               this.Showloading = false;
                           });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Offline requests never reach the API; the flag is cleared before the alert
                    // so the loader does not sit behind the dialog.
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception) { this.Showloading = false; }
           
        }

        /// <summary>
        /// GameAppData is reset to an empty collection on every call. GameData keeps its current
        /// items so the loop below appends to them.
        /// </summary>
        public async Task GetGameApp()
        {
            this.GameAppData = new ObservableCollection<GameAppDataModel>();
            // Ensures the later Add calls have a collection to work on when GetGame has not
            // populated it yet.
            this.GameData = this.GameData == null ? new ObservableCollection<GameModel>() : this.GameData;
            try
            {
                this.Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetGameAppApi
                           (async (object resObj) =>
                            {
                                try
                                {
                                    // If resObj is not a GameAppsModel, the as cast gives null and
                                    // reading content throws. The catch below turns this into the
                                    // generic alert.
                                    List<GameAppDataModel> requestList = (resObj as GameAppsModel).content;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null)
                                        {
                                            foreach(GameAppDataModel list in requestList)
                                            {
                                                GameModel newListing = new GameModel();
                                                // The image source follows the same language rule as
                                                // ImgeShowloading. The Thai picture is used only for
                                                // "Thai", otherwise the English one; both are Base64
                                                // strings converted to an image.
                                                newListing.newGameAppImage = Utility.Utility.ConvertBase64ToImage(Helpers.Settings.GeneralSelectedLanguage == "Thai" ? list.picture : list.pictureEN);
                                                newListing.TitleTH = list.title;
                                                newListing.TitleEN = list.titleEN;
                                                newListing.newGameAppID = list.id;
                                                // Each Add raises a collection change, so the list
                                                // grows item by item on the main thread.
                                                this.GameData.Add(newListing);
                                            }
                                        }

                                        this.Showloading = false;
                                    });

                                }
                                catch (Exception)
                                {
                                    this.Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            },
                           (object objj) =>
                           {
                               this.Showloading = false;
                           });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception) { this.Showloading = false; }

        }

        /// <summary>
        /// Sends userData to the prepare endpoint and turns the returned string into the parameter
        /// string passed to GameWebviewPage along with gameName.
        /// </summary>
        public async Task PrepareGameAppUser(string gameName , GameAppUserPrepareRequest userData)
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
                            await _businessCode.PrepareGameAppUserApi(userData,
                            (async (object resObj) =>
                            {
                                try
                                {
                                    string requestList = (resObj as GameAppUserPrepareResponse).content;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null)
                                        {
                                            // The response is split on '=', keeping the first '='
                                            // literal and writing every later one as %3D. For
                                            // example, "token=abc==" splits into "token", "abc",
                                            // "" and "", which rebuilds as "token=abc%3D%3D". A
                                            // string with no '=' passes through unchanged.
                                            var arr = requestList.Split('=');
                                            var codeWithoutEqualPrefix = "";
                                            var d = 0;
                                            foreach (var s in arr)
                                            {
                                                if (d == 0)
                                                    codeWithoutEqualPrefix += s;
                                                else if (d == 1)
                                                    codeWithoutEqualPrefix = codeWithoutEqualPrefix + '=' + s;
                                                else
                                                    codeWithoutEqualPrefix = codeWithoutEqualPrefix + "%3D" + s;

                                                d = d + 1;
                                            }
                                            // The language parameter uses the same rule: TH only
                                            // for the exact "Thai" setting, otherwise EN.
                                            codeWithoutEqualPrefix = (Helpers.Settings.GeneralSelectedLanguage == "Thai" ? codeWithoutEqualPrefix + "&lang=TH" : codeWithoutEqualPrefix + "&lang=EN");
                                            // The service base URI is sent as Base64 of its UTF-8
                                            // bytes and appended after the '=' handling above.
                                            string encoded = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(WebServiceDetails.BaseUri));
                                            codeWithoutEqualPrefix = codeWithoutEqualPrefix + "&systemID=" + encoded;
                                            // Navigation runs inside the main-thread block, so the
                                            // page push happens on the UI thread even though the
                                            // request ran in Task.Run.
                                            await Navigation.PushAsync(new GameWebviewPage(gameName, codeWithoutEqualPrefix));

                                        }

                                        this.Showloading = false;
                                    });

                                }
                                catch (Exception)
                                {
                                    this.Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }),
                           (object objj) =>
                           {
                               // As in the other loaders, a failed prepare call clears the loader
                               // silently and no page is pushed.
                               this.Showloading = false;
                           });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception) { this.Showloading = false; }

        }

    }
}
