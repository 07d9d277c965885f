/*
 * View model for a promotion page. It loads a promotion collection through the base class's
 * business layer when the device is online and exposes it for binding, together with an item
 * width, an indicator list and a loading flag, and it pops the page on back. GetPromotionApi
 * raises the loading flag and runs the request on a background task. The success callback hands
 * the cast result to the main thread, where PromotionCollection is assigned and the flag is
 * cleared. Each property setter raises a change notification only when the new value differs from
 * the stored one.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Promotion
{
    public class PromotionPageVM : BaseViewModel
    {
        #region FIELD
        /// <summary>
        /// Resolved from the Xamarin.Forms DependencyService in the constructor; it is a public
        /// field, so callers can reach it directly.
        /// </summary>
        public IEventTracker eventTracker;
        PromotionCollectionModel _PromotionCollection;
        int _ItemWidth;
        ObservableCollection<PromotionPage.IndicatorListModel> _IndicatorList;
        bool _Showloading;

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// The navigation passed here is the one BackCommand pops, so it must belong to the page
        /// this view model is bound to.
        /// </summary>
        public PromotionPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the PromotionCollection.
        /// </summary>
        /// <value>The PromotionCollection.</value>
        public PromotionCollectionModel PromotionCollection
        {
            get { return _PromotionCollection; }
            set
            {
                // Reference comparison, so assigning the same instance raises no notification.
                if (_PromotionCollection != value)
                {
                    _PromotionCollection = value;
                    OnPropertyChanged(nameof(PromotionCollection));
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the item.
        /// </summary>
        /// <value>The width of the item.</value>
        public int ItemWidth
        {
            get { return _ItemWidth; }
            set
            {
                if (_ItemWidth != value)
                {
                    _ItemWidth = value;
                    OnPropertyChanged(nameof(ItemWidth));
                }
            }
        }

        /// <summary>
        /// Gets or sets the indicator list.
        /// </summary>
        /// <value>The indicator list.</value>
        public ObservableCollection<PromotionPage.IndicatorListModel> IndicatorList
        {
            get { return _IndicatorList; }
            set
            {
                if (_IndicatorList != value)
                {
                    _IndicatorList = value;
                    OnPropertyChanged(nameof(IndicatorList));
                }
            }
        }

        /// <summary>
        /// Gets or sets the showloading.
        /// </summary>
        /// <value>The showloading.</value>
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
        /// Gets the image showloading.
        /// </summary>
        /// <value>The image showloading.</value>
        public string ImgeShowloading
        {
            get
            {
                // Any language setting other than exactly "Thai" picks the English animation.
                return Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";
            }
        }

        #endregion

        #region COMMANDS

        /// <summary>
        /// Get-only and created in the constructor, so the binding sees one command for the view
        /// model's lifetime.
        /// </summary>
        public DelegateCommand BackCommand { get; }

        #endregion

        #region PUBLIC

        /// <summary>
        /// Gets the promotion API.
        /// </summary>
        /// <returns>The promotion API.</returns>
        public async Task GetPromotionApi()
        {
            try
            {
                Showloading = true;
                // When offline, no request is made; the user sees an alert and the loading flag is
                // cleared after it is dismissed.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The request runs off the UI thread, and ConfigureAwait(false) lets the rest
                    // of the method continue without returning to the UI context.
                    await Task.Run(async () =>
                       {
                           // _businessCode comes from the base class; when it is null, the task
                           // completes without making a request.
                           if (_businessCode != null)
                           {
                               // The first callback receives the response as an object; the second
                               // is the failure path and only clears the loading flag.
                               await _businessCode.GetPromotionApi(async (resObj) =>
                               {
                                   try
                                   {
                                       PromotionCollectionModel result = resObj as PromotionCollectionModel;
                                       // Bound properties are set on the main thread because their
                                       // change notifications drive the UI.
                                       Device.BeginInvokeOnMainThread(async () =>
                                       {
                                           // A response that is not a PromotionCollectionModel
                                           // becomes null from the as cast and leaves the
                                           // collection and loading flag unchanged.
                                           if (result != null)
                                           {
                                               // Assigning a fresh model first means the next
                                               // assignment always differs from the stored
                                               // reference, so a notification fires even if the
                                               // same instance came back.
                                               PromotionCollection = new PromotionCollectionModel();
                                               PromotionCollection = result;
                                               Showloading = false;
                                           }

                                       });
                                   }
                                   catch (Exception)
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
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    Showloading = false;
                }
            }
            catch (Exception)
            {
                // Exceptions reaching this point, from the connectivity check, the dialog or the
                // awaited task, end in a generic alert.
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        #endregion

        #region PRIVATE

        /// <summary>
        /// Backs the command async.
        /// </summary>
        /// <param name="obj">Object.</param>
        async void BackCommandAsync(object obj)
        {
            // The false argument pops the page without an animation.
            await Navigation.PopAsync(false);
        }

        #endregion
    }
}
