/*
 * Loads news items for a page and exposes them as bindable properties, together with a loading
 * flag and a language-dependent loading animation. GetNewsList checks connectivity, calls the
 * business layer's GetNewsApi on a worker task, and in the success callback copies the Thai or
 * English topic and description into shared display fields before replacing AllNewsList on the
 * main thread. Showloading is shared between the outer method, the success path and the failure
 * callback, and each of them may clear it. The back command pops the navigation stack given to the
 * constructor.
 */
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Models;
using System.Collections.Generic;
using Plugin.Connectivity;
using LORVORIX.MobileCustomer.Helpers;




namespace LORVORIX.MobileCustomer.Views.News
{
    public class NewsPageVM: BaseViewModel
    {
       

        /// <summary>
        /// Backing fields. The setters below raise change notifications only when the new value
        /// differs, and for the collections that test is by reference, so changing a list in place
        /// raises nothing.
        /// </summary>
        private ObservableCollection<NewsImage> _NewsList;
        private ObservableCollection<AllNews> _AllNewsList;      
        private bool _Showloading;


        /// <summary>
        /// Passes null to the base constructor. The navigation object given here is the stack whose
        /// top page BackCommand removes.
        /// </summary>
        public NewsPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            
        }

        public ObservableCollection<NewsImage> NewsList
        {
            get
            {
                return _NewsList;
            }
            set
            {
                if (_NewsList != value)
                {
                    _NewsList = value;
                    OnPropertyChanged("NewsList");
                }
            }
        }
        public ObservableCollection<AllNews> AllNewsList
        {
            get
            {
                return _AllNewsList;
            }
            set
            {
                if (_AllNewsList != value)
                {
                    _AllNewsList = value;
                    OnPropertyChanged("AllNewsList");
                }
            }
        }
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
                    OnPropertyChanged("Showloading");
                }
            }
        }

        /// <summary>
        /// Computed on each read and never announced through OnPropertyChanged, so a language
        /// change appears only when the binding reads this property again. Any value other than
        /// exactly "Thai", null included, selects the English gif.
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
                {
                    return "showloading_en.gif";
                }
            }
        }

        public DelegateCommand BackCommand { get; }




        /// <summary>
        /// Being async void, this handler does not return any exception from PopAsync to whoever
        /// ran the command.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Showloading is set to true first and cleared on each handled outcome. If _businessCode
        /// is null, nothing here sets it back to false.
        /// </summary>
        public async Task GetNewsList()
        {
            try
            {
                Showloading = true;
                // An offline device skips the API call entirely and goes to the alert branch.
                if (CrossConnectivity.Current.IsConnected)
                {
                     // The request runs on a pool thread, and ConfigureAwait(false) lets the rest
                     // of this method resume off the UI thread. For that reason the success path
                     // marshals its UI changes with BeginInvokeOnMainThread.
                     await Task.Run(async () =>
                           {
                               
                                    if (_businessCode != null)
                                    {
                                        await _businessCode.GetNewsApi(async resObj =>
                                        {
                                            try
                                            {
                                                List<AllNews> requestList = (((GetNewsModel)resObj).content);
                                                // The list replacement is queued rather than
                                                // awaited, so AllNewsList may still hold its old
                                                // value when GetNewsList's task completes.
                                                Device.BeginInvokeOnMainThread(async () =>
                                                {
                                                    try
                                                    {
                                                        if (requestList != null)
                                                        {
                                                            if (requestList.Count > 0)
                                                            {
                                                                // Each item is changed in place before it is
                                                                // wrapped. Example: with the language set to
                                                                // "English", TopicInEngANdThai gets topicEN and
                                                                // DescriptionInEngANdThai gets descriptionEN. Only
                                                                // the exact value "Thai" picks the TH fields.
                                                                foreach (var item in requestList)
                                                                {
                                                                    if (Settings.GeneralSelectedLanguage == "Thai")
                                                                    {
                                                                        item.TopicInEngANdThai = item.topicTH;
                                                                        item.DescriptionInEngANdThai = item.descriptionTH;
                                                                    }
                                                                    else
                                                                    {
                                                                        item.TopicInEngANdThai = item.topicEN;
                                                                        item.DescriptionInEngANdThai = item.descriptionEN;
                                                                    }
                                                                }

                                                                // A new collection is assigned instead of filling
                                                                // the old one, so the setter's reference check
                                                                // passes and bindings are notified once.
                                                                AllNewsList = new ObservableCollection<AllNews>(requestList);
                                                                Showloading = false;
                                                            }
                                                            else
                                                            {
                                                                // A non-null but empty result is treated like a
                                                                // missing one: loading is cleared and the same
                                                                // generic alert is shown.
                                                                Showloading = false;
                                                                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            Showloading = false;
                                                            Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                                        }

                                                    }
                                                    catch (Exception)
                                                    {
                                                        UserDialog.HideLoading();
                                                    }

                                                });
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }, failed: objj =>
                                       {
                                           // Runs when the business layer reports failure. It
                                           // clears both the dialog loader and the Showloading
                                           // flag but shows no message.
                                           UserDialog.HideLoading();
                                           Showloading = false;
                                       });
                                    }
                               
                           }).ConfigureAwait(false);

                }
                else
                {
                    Showloading = false;
                    // Awaited, so the method's task finishes only after the alert task completes.
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                // Reached by exceptions that surface from the awaited worker task. Exceptions
                // raised inside the queued main-thread block are handled there instead.
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");

            }

        }
    }
}
