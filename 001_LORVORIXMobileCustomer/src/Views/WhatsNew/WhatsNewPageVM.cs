/*
 * View-model for a what's-new screen that exposes three bindable values: a loading flag, a
 * loading-animation file name chosen by language, and the fetched collection. GetWhatsNewApi
 * raises the flag, checks connectivity, then calls the business layer on a pool thread with a
 * success callback and a failure callback. The success path hops to the main thread, strips a
 * placeholder main item and publishes the result. Either callback, or an exception in the success
 * handler, clears the flag, while being offline clears it and shows an alert. Navigation must be
 * supplied at construction, since BackCommand pops from it.
 */
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.WhatsNew
{
    public class WhatsNewPageVM : BaseViewModel
    {
        #region Declaration
        /// <summary>
        /// Resolved once from DependencyService in the constructor, which returns null when no
        /// implementation is registered for the interface.
        /// </summary>
        public Interfaces.IEventTracker eventTracker;
        bool _Showloading;
        private WhatsNewCollectionModel _WhatsNewCollection;
        #endregion

        #region Constructor
        public WhatsNewPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            eventTracker = DependencyService.Get<Interfaces.IEventTracker>();
        }
        #endregion

        #region Property
        public bool Showloading
        {
            get
            {
                return _Showloading;
            }
            set
            {
                // Notifies only on a real change, so repeated writes of the same value from the
                // callbacks do not re-fire bindings.
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
        }

        public string ImgeShowloading
        {
            get
            {
                // Recomputed on every read and never announced through OnPropertyChanged, so a
                // language switch after binding keeps showing the old file until the binding
                // re-reads it; any setting other than exactly "Thai" yields the English file.
                return Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";
            }
        }

        public WhatsNewCollectionModel WhatsNewCollection
        {
            get
            {
                return _WhatsNewCollection;
            }
            set
            {
                if (_WhatsNewCollection != value)
                {
                    _WhatsNewCollection = value;
                    OnPropertyChanged("WhatsNewCollection");
                }
            }
        }
        #endregion

        #region Command
        public DelegateCommand BackCommand { get; }
        private async void BackCommandAsync(object obj) => await Navigation.PopAsync();
        #endregion

        #region BusinessCode
        public async Task GetWhatsNewApi()
        {
            try
            {
                // Set before the connectivity check, and cleared before the offline alert.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // ConfigureAwait(false) lets the rest of this method resume off the UI thread,
                    // which is why the success callback marshals back with BeginInvokeOnMainThread
                    // before touching bound properties.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetWhatsNewApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as WhatsNewCollectionModel;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            // Assigning a fresh empty model before the real result
                                            // raises two change notifications, so bindings briefly
                                            // see an empty collection before the filtered result
                                            // arrives.
                                            WhatsNewCollection = new WhatsNewCollectionModel();

                                            // A main item whose Thai and English titles both match
                                            // these exact strings is treated as the placeholder
                                            // headline image and dropped, so the screen shows no
                                            // main item; both titles must match, and a null
                                            // TitleTh or TitleEn does not match.
                                            if (result.Main != null && "รูปของ Solrario".Equals(result.Main.TitleTh) && "Image of Solrario".Equals(result.Main.TitleEn))
                                            {
                                                result.Main = null;
                                            }

                                            WhatsNewCollection = result;
                                            Showloading = false;

                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            }, (obj) =>
                            {
                                // The failure callback only clears the loading flag, so the user
                                // sees no alert on this path.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                    // Returning here skips the offline branch below; the outer catch still handles
                    // exceptions thrown while awaiting the background work.
                    return;
                }
                Showloading = false;
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");

            }
            catch (Exception)
            {
                // Reached for exceptions thrown outside the callbacks, such as from the
                // connectivity check or the offline alert; this path leaves Showloading as it was.
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
        #endregion
    }
}
