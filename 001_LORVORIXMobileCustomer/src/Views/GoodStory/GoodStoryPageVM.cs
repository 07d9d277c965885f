/*
 * Loads and holds the data for a screen of news feed, article, video, podcast and wellness
 * content. Each public loader checks connectivity, calls a matching method on the inherited
 * `_businessCode` from a background task, and passes it a success callback and a second callback.
 * The success callback posts its work to the UI thread, where it filters the response by the
 * current language (`Settings.GeneralSelectedLanguage`) and assigns it to bindable properties that
 * raise change notifications. `HeaderSelectedID` is shared by the article, video and podcast
 * loaders, and each of them marks the matching category header with a highlight color.
 * `Showloading` is set on when a request starts and cleared on every outcome path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using Plugin.Connectivity;
using LORVORIX.MobileCustomer;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Resources;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;
using GalaSoft.MvvmLight.Command;
using Xamarin.Auth;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using SimpleAuth.Shared.Services;
using SimpleAuth;
using SimpleAuth.Shared.Models;
using LORVORIX.MobileCustomer.Views.Login;
using LORVORIX.MobileCustomer.Interfaces;

namespace LORVORIX.MobileCustomer.Views.GoodStory
{
    /// <summary>
    /// View model behind the content screen. Every bindable property follows the same pattern: a
    /// backing field plus a setter that notifies only when the new value differs from the stored
    /// one.
    /// </summary>
    public class GoodStoryPageVM : BaseViewModel
    {
        /// <summary>
        /// Resolved once in the constructor through the Xamarin.Forms DependencyService. It is
        /// public so that the page can reach it through this instance.
        /// </summary>
        public IEventTracker eventTracker;
        /// <summary>
        /// Passes null to the base constructor and keeps the page's navigation stack, which
        /// `BackCommand` uses to pop the page.
        /// </summary>
        public GoodStoryPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            // The command wraps an async void handler, so the command returns before the pop
            // animation or navigation finishes.
            BackCommand = new DelegateCommand((obj) => BackCommandAsync(obj));
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        private ObservableCollection<WellnessModel> _WellnessData;
        /// <summary>
        /// The setter compares by reference. Assigning a new collection raises a notification,
        /// while adding to or clearing the existing one does not. The loaders below always build
        /// new collections for this reason.
        /// </summary>
        public ObservableCollection<WellnessModel> WellnessData
        {
            get
            {
                return _WellnessData;
            }
            set
            {
                if (_WellnessData != value)
                {
                    _WellnessData = value;
                    OnPropertyChanged("WellnessData");
                }
            }
        }

        private ObservableCollection<WellnessSubModel> _SubData;
        /// <summary>
        /// Sub-items of the first wellness entry. `GetWellness` and `GetWellnessNoloading` fill it
        /// from `WellnessData[0].Sub` each time they get a non-empty response.
        /// </summary>
        public ObservableCollection<WellnessSubModel> SubData
        {
            get
            {
                return _SubData;
            }
            set
            {
                if (_SubData != value)
                {
                    _SubData = value;
                    OnPropertyChanged("SubData");
                }
            }
        }

        private bool _Showloading;
        /// <summary>
        /// Drives the loading overlay. Each loader sets it on, or in the refresh case to the passed
        /// flag, and each success, error and offline branch sets it back to false.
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
                    OnPropertyChanged("Showloading");
                }
            }
        }

        /// <summary>
        /// A computed property with no change notification. A binding reads it once and will not
        /// pick up a later language switch until the page rebinds.
        /// </summary>
        public string ImgeShowloading => Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";
        private NewFeedModel _NewFeedData;
        /// <summary>
        /// Raw feed response from `GetNewFeed`, stored before the language filtering so the
        /// unfiltered lists stay available to bindings.
        /// </summary>
        public NewFeedModel NewFeedData
        {
            get
            {
                return _NewFeedData;
            }
            set
            {
                if (_NewFeedData != value)
                {
                    _NewFeedData = value;
                    OnPropertyChanged("NewFeedData");
                }
            }
        }

        private List<ArticleContent> _ArticleList;
        /// <summary>
        /// At most five feed articles whose name in the selected language is not blank, in the
        /// order the response gives them.
        /// </summary>
        public List<ArticleContent> ArticleList
        {
            get
            {
                return _ArticleList;
            }
            set
            {
                if (_ArticleList != value)
                {
                    _ArticleList = value;
                    OnPropertyChanged("ArticleList");
                }
            }
        }
        private List<MediaContent> _VideoList;
        /// <summary>
        /// At most five feed videos, filtered the same way as `ArticleList`.
        /// </summary>
        public List<MediaContent> VideoList
        {
            get
            {
                return _VideoList;
            }
            set
            {
                if (_VideoList != value)
                {
                    _VideoList = value;
                    OnPropertyChanged("VideoList");
                }
            }
        }
        private List<MediaContent> _PodcastList;
        /// <summary>
        /// At most five feed podcasts, filtered the same way as `ArticleList`.
        /// </summary>
        public List<MediaContent> PodcastList
        {
            get
            {
                return _PodcastList;
            }
            set
            {
                if (_PodcastList != value)
                {
                    _PodcastList = value;
                    OnPropertyChanged("PodcastList");
                }
            }
        }

        private ObservableCollection<ArticleCategories> _ArticleWithCat;
        /// <summary>
        /// Article categories that contain at least one article. Each category's `HeaderBGColors`
        /// marks whether it matches `HeaderSelectedID`.
        /// </summary>
        public ObservableCollection<ArticleCategories> ArticleWithCat
        {
            get
            {
                return _ArticleWithCat;
            }
            set
            {
                if (_ArticleWithCat != value)
                {
                    _ArticleWithCat = value;
                    OnPropertyChanged("ArticleWithCat");
                }
            }
        }
        private ObservableCollection<ArticleContent> _ArticleInCat;
        /// <summary>
        /// Articles of the selected category, ordered by `orderNumber` descending. Each item's
        /// `ind` alternates 1, 0, 1, … so the view can stripe rows.
        /// </summary>
        public ObservableCollection<ArticleContent> ArticleInCat
        {
            get
            {
                return _ArticleInCat;
            }
            set
            {
                if (_ArticleInCat != value)
                {
                    _ArticleInCat = value;
                    OnPropertyChanged("ArticleInCat");
                }
            }
        }


        private ObservableCollection<VideoCategories> _VideoWithCat;
        /// <summary>
        /// Video categories that contain at least one video, with header colors set the same way as
        /// for articles.
        /// </summary>
        public ObservableCollection<VideoCategories> VideoWithCat
        {
            get
            {
                return _VideoWithCat;
            }
            set
            {
                if (_VideoWithCat != value)
                {
                    _VideoWithCat = value;
                    OnPropertyChanged("VideoWithCat");
                }
            }
        }
        private ObservableCollection<MediaContent> _VideoInCat;
        /// <summary>
        /// Videos of the selected category in response order, with alternating `ind` values.
        /// </summary>
        public ObservableCollection<MediaContent> VideoInCat
        {
            get
            {
                return _VideoInCat;
            }
            set
            {
                if (_VideoInCat != value)
                {
                    _VideoInCat = value;
                    OnPropertyChanged("VideoInCat");
                }
            }
        }


        private ObservableCollection<PodcastCategories> _PodcastWithCat;
        /// <summary>
        /// Podcast categories whose name in the selected language is not blank. Unlike articles and
        /// videos, a category is not dropped when its list is empty.
        /// </summary>
        public ObservableCollection<PodcastCategories> PodcastWithCat
        {
            get
            {
                return _PodcastWithCat;
            }
            set
            {
                if (_PodcastWithCat != value)
                {
                    _PodcastWithCat = value;
                    OnPropertyChanged("PodcastWithCat");
                }
            }
        }
        private ObservableCollection<MediaContent> _PodcastInCat;
        /// <summary>
        /// Podcasts of the selected category in response order, with alternating `ind` values.
        /// </summary>
        public ObservableCollection<MediaContent> PodcastInCat
        {
            get
            {
                return _PodcastInCat;
            }
            set
            {
                if (_PodcastInCat != value)
                {
                    _PodcastInCat = value;
                    OnPropertyChanged("PodcastInCat");
                }
            }
        }


        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// Pops without animation. The `obj` parameter from the command is ignored.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync(false);
        }
        /// <summary>
        /// The returned Task completes when the business call's task completes. The property
        /// assignments are only posted to the UI thread at that point, so callers cannot rely on
        /// the lists being set when the await returns.
        /// </summary>
        public async Task GetNewFeed()
        {
            try
            {
                Showloading = true;
                // When offline, no request is made. The loader is hidden and an alert is shown
                // instead.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The business call runs on a thread-pool thread. `ConfigureAwait(false)` is
                    // harmless here because nothing after the await touches UI state.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetNewFeedApi(async (resObj) =>
                            {
                                try
                                {
                                    // A failed cast yields null rather than throwing, and the null
                                    // check on the UI thread then skips every assignment.
                                    var requestList = resObj as Models.NewFeedModel;
                                    // Bound properties are changed on the UI thread because the
                                    // callback may arrive on a background thread.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // Both the response and its `content` must be present.
                                        // Otherwise the previous lists stay as they were and only
                                        // the loader is hidden.
                                        if (requestList != null && requestList.content != null)
                                        {

                                            NewFeedData = requestList;
                                            // The language check picks which name field must be
                                            // non-blank. For example, with 8 articles of which 2
                                            // have a blank `nameTh`, Thai keeps the first 5 of the
                                            // remaining 6.
                                            if (Settings.GeneralSelectedLanguage == "Thai")
                                            {
                                                ArticleList = requestList.content.articleList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).Take(5).ToList();
                                                VideoList = requestList.content.videoList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).Take(5).ToList();
                                                PodcastList = requestList.content.podcastList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).Take(5).ToList();
                                            }
                                            else
                                            {
                                                ArticleList = requestList.content.articleList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).Take(5).ToList();
                                                VideoList = requestList.content.videoList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).Take(5).ToList();
                                                PodcastList = requestList.content.podcastList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).Take(5).ToList();
                                            }

                                        }
                                        // Runs whether or not the data was usable, so the overlay
                                        // always closes once the UI work has been posted and runs.
                                        Showloading = false;
                                    });
                                }
                                catch (Exception)
                                {
                                    // Handles exceptions thrown while casting or posting in the
                                    // callback. It hides the loader and shows a generic alert.
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                // The second callback only hides the loader. It leaves the
                                // existing lists untouched and shows no message.
                                Showloading = false;
                            });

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
                // Exceptions escaping the background task or the connectivity check end here. The
                // loader is hidden and no alert is shown.
                Showloading = false;
            }
        }
        private string _HeaderSelectedID;
        /// <summary>
        /// The one selection key shared by the article, video and podcast loaders. A refresh of any
        /// of them keeps whichever category ID is stored here.
        /// </summary>
        public string HeaderSelectedID
        {
            get
            {
                return _HeaderSelectedID;
            }
            set
            {
                if (_HeaderSelectedID != value)
                {
                    _HeaderSelectedID = value;
                    OnPropertyChanged("HeaderSelectedID");
                }
            }
        }

        private WellnessModel _HeaderITapndex;
        /// <summary>
        /// Holds a tapped `WellnessModel` and raises change notification. Nothing in this class
        /// sets or reads it.
        /// </summary>
        public WellnessModel HeaderITapndex
        {
            get
            {
                return _HeaderITapndex;
            }
            set
            {
                if (_HeaderITapndex != value)
                {
                    _HeaderITapndex = value;
                    OnPropertyChanged("HeaderITapndex");
                }
            }
        }
        
        /// <summary>
        /// `showLoading` doubles as the initial-load flag. When true, it shows the overlay and
        /// resets the selection to the first category. When false, it refreshes in the background
        /// and keeps the current `HeaderSelectedID`.
        /// </summary>
        public async Task GetArticles(bool showLoading)
        {
            try
            {
                Showloading = showLoading;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetNewFeedArticlesApi(async (resObj) =>
                            {
                                try
                                {
                                    // The response is expected as `ArticlesResponse`, whose
                                    // `content` is a list of categories, each carrying its own
                                    // `articleList`.
                                    var requestList = resObj as ArticlesResponse;
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        if (requestList != null && requestList.content != null)
                                        {
                                            ObservableCollection<ArticleCategories> articleCategoriesList = new ObservableCollection<ArticleCategories>();
                                            // Categories with no articles are dropped before
                                            // selection. For example, a response of categories A(0
                                            // items), B(3), C(2) yields B and C, and on an initial
                                            // load B becomes the selected header.
                                            articleCategoriesList = new ObservableCollection<ArticleCategories>(requestList.content.Where(s => s.articleList.Count > 0).ToList());
                                            // Only an initial load changes the selection. A
                                            // refresh keeps the stored ID even if that category
                                            // has since disappeared.
                                            if (showLoading && articleCategoriesList.Count > 0)
                                                HeaderSelectedID = articleCategoriesList.First().id;
                                            // Every remaining category gets a color. The one
                                            // matching `HeaderSelectedID` gets the highlight color
                                            // and all others get the unselected color. If no ID
                                            // matches, none is highlighted.
                                            foreach (ArticleCategories i in articleCategoriesList)
                                            {
                                                if (HeaderSelectedID == i.id)
                                                    i.HeaderBGColors = Color.FromHex("#150F96");
                                                else
                                                    i.HeaderBGColors = Color.FromHex("#AFAFAF");

                                            }
                                            // The initial load can take `First()` safely because
                                            // the count check guards it.
                                            if (showLoading && articleCategoriesList.Count > 0)
                                            {
                                                if (Settings.GeneralSelectedLanguage == "Thai")
                                                {
                                                    // Articles are sorted by `orderNumber` descending,
                                                    // so orders 1, 5, 3 display as 5, 3, 1. Videos and
                                                    // podcasts keep the order of the response.
                                                    ArticleInCat = new ObservableCollection<ArticleContent>(articleCategoriesList.First().articleList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).OrderByDescending(y => y.orderNumber).ToList());
                                                }
                                                else
                                                {
                                                    ArticleInCat = new ObservableCollection<ArticleContent>(articleCategoriesList.First().articleList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).OrderByDescending(y => y.orderNumber).ToList());
                                                }
                                            }
                                            else
                                            {
                                                // On a refresh, the stored ID is looked up again. If
                                                // the category was filtered out or removed,
                                                // `content` is null and the list becomes empty
                                                // instead of throwing.
                                                var content = articleCategoriesList.Where(s => s.id == HeaderSelectedID).FirstOrDefault();
                                                if (Settings.GeneralSelectedLanguage == "Thai")
                                                {
                                                    ArticleInCat = new ObservableCollection<ArticleContent>(content == null ? new List<ArticleContent>() : content.articleList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).OrderByDescending(y => y.orderNumber).ToList());
                                                }
                                                else
                                                {
                                                    ArticleInCat = new ObservableCollection<ArticleContent>(content == null ? new List<ArticleContent>() : content.articleList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).OrderByDescending(y => y.orderNumber).ToList());
                                                }
                                            }
                                            // Numbering starts at 1, so the first item gets `ind`
                                            // 1, the second 0, the third 1, and so on. These
                                            // values are written into the same objects that
                                            // `ArticleWithCat` holds.
                                            int index = 1;
                                            foreach (var item in ArticleInCat)
                                            {
                                                item.ind = index % 2;
                                                index++;
                                            }

                                            // Categories are published after `ArticleInCat`, so
                                            // both are consistent by the time the header list's
                                            // change notification fires.
                                            ArticleWithCat = articleCategoriesList;
                                        }
                                        // Hides the overlay in every case, including when
                                        // `showLoading` was false and it was never shown.
                                        Showloading = false;
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });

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
        /// Same flow as `GetArticles`, but over `VideosResponse` categories and their `videoList`,
        /// and without sorting.
        /// </summary>
        public async Task GetVideos(bool showLoading)
        {
            try
            {
                // A false `showLoading` keeps the overlay hidden during a background refresh.
                Showloading = showLoading;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetNewFeedVideosApi(async (resObj) =>
                            {
                                try
                                {
                                    var requestList = resObj as VideosResponse;
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        if (requestList != null && requestList.content != null)
                                        {
                                            ObservableCollection<VideoCategories> VideoCategoriesList = new ObservableCollection<VideoCategories>();
                                            // Categories with an empty `videoList` are removed
                                            // before the first one is chosen as the default
                                            // selection.
                                            VideoCategoriesList = new ObservableCollection<VideoCategories>(requestList.content.Where(s => s.videoList.Count > 0).ToList());
                                            // Only an initial load with at least one category
                                            // resets `HeaderSelectedID`. Because the ID is shared,
                                            // that overwrites a selection made on the articles or
                                            // podcasts tab.
                                            if (showLoading && VideoCategoriesList.Count > 0)
                                                HeaderSelectedID = VideoCategoriesList.First().id;
                                            foreach (VideoCategories i in VideoCategoriesList)
                                            {
                                                if (HeaderSelectedID == i.id)
                                                    i.HeaderBGColors = Color.FromHex("#150F96");
                                                else
                                                    i.HeaderBGColors = Color.FromHex("#AFAFAF");

                                            }
                                            // The initial load shows the first category's videos,
                                            // filtered to items with a non-blank name in the
                                            // current language.
                                            if (showLoading && VideoCategoriesList.Count > 0)
                                            {
                                                if (Settings.GeneralSelectedLanguage == "Thai")
                                                {
                                                    VideoInCat = new ObservableCollection<MediaContent>(VideoCategoriesList.First().videoList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).ToList());
                                                }
                                                else
                                                {
                                                    VideoInCat = new ObservableCollection<MediaContent>(VideoCategoriesList.First().videoList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).ToList());
                                                }
                                            }
                                            else
                                            {
                                                // A refresh reuses the stored ID and falls back to
                                                // an empty list when no category matches.
                                                var content = VideoCategoriesList.Where(s => s.id == HeaderSelectedID).FirstOrDefault();
                                                if (Settings.GeneralSelectedLanguage == "Thai")
                                                {
                                                    VideoInCat = new ObservableCollection<MediaContent>(content == null ? new List<MediaContent>() : content.videoList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).ToList());
                                                }
                                                else
                                                {
                                                    VideoInCat = new ObservableCollection<MediaContent>(content == null ? new List<MediaContent>() : content.videoList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).ToList());
                                                }
                                            }


                                            // Sets alternating `ind` values starting with 1, the
                                            // same way as for articles.
                                            int index = 1;
                                            foreach (var item in VideoInCat)
                                            {
                                                item.ind = index % 2;
                                                index++;
                                            }

                                            // Publishes the video categories after `VideoInCat`
                                            // has been built.
                                            VideoWithCat = VideoCategoriesList;
                                        }
                                        Showloading = false;
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });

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
        /// Same flow as `GetVideos` over `PodcastsResponse`. Here the categories themselves are
        /// filtered by name instead of by whether they have items.
        /// </summary>
        public async Task GetPodcasts(bool showLoading)
        {
            try
            {
                Showloading = showLoading;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetNewFeedPodcastsApi(async (resObj) =>
                            {
                                try
                                {
                                    var requestList = resObj as PodcastsResponse;
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        if (requestList != null && requestList.content != null)
                                        {
                                            ObservableCollection<PodcastCategories> podcastCategoriesList = new ObservableCollection<PodcastCategories>();


                                            // The filter is on the category's `nameTh`/`nameEn`,
                                            // not on its podcast count. A named category with an
                                            // empty `podcastList` is kept and can become the
                                            // default selection, which leaves `PodcastInCat`
                                            // empty.
                                            if (Settings.GeneralSelectedLanguage == "Thai")
                                            {
                                                podcastCategoriesList = new ObservableCollection<PodcastCategories>(requestList.content.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).ToList());
                                            }
                                            else
                                            {
                                                podcastCategoriesList = new ObservableCollection<PodcastCategories>(requestList.content.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).ToList());
                                            }
                                            // A default selection needs at least one named
                                            // category. Otherwise the shared `HeaderSelectedID`
                                            // keeps its previous value.
                                            if (showLoading && podcastCategoriesList.Count > 0)
                                                HeaderSelectedID = podcastCategoriesList.First().id;

                                            // Uses the same highlight rule as the other two
                                            // categories: only an exact ID match gets the selected
                                            // color.
                                            foreach (PodcastCategories i in podcastCategoriesList)
                                            {
                                                if (HeaderSelectedID == i.id)
                                                    i.HeaderBGColors = Color.FromHex("#150F96");
                                                else
                                                    i.HeaderBGColors = Color.FromHex("#AFAFAF");

                                            }
                                            if (showLoading && podcastCategoriesList.Count > 0)
                                            {
                                                if (Settings.GeneralSelectedLanguage == "Thai")
                                                {

                                                    // Podcast items keep response order. Only those with
                                                    // a non-blank name in the current language are
                                                    // shown.
                                                    PodcastInCat = new ObservableCollection<MediaContent>(podcastCategoriesList.First().podcastList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).ToList());
                                                }
                                                else
                                                {
                                                    PodcastInCat = new ObservableCollection<MediaContent>(podcastCategoriesList.First().podcastList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).ToList());
                                                }
                                            }
                                            else
                                            {
                                                // A refresh keeps the shared selection. A missing
                                                // category produces an empty list.
                                                var content = podcastCategoriesList.Where(s => s.id == HeaderSelectedID).FirstOrDefault();
                                                if (Settings.GeneralSelectedLanguage == "Thai")
                                                {
                                                    PodcastInCat = new ObservableCollection<MediaContent>(content == null ? new List<MediaContent>() : content.podcastList.Where(s => !string.IsNullOrWhiteSpace(s.nameTh)).ToList());
                                                }
                                                else
                                                {
                                                    PodcastInCat = new ObservableCollection<MediaContent>(content == null ? new List<MediaContent>() : content.podcastList.Where(s => !string.IsNullOrWhiteSpace(s.nameEn)).ToList());
                                                }
                                            }
                                            // Sets alternating `ind` values starting with 1 over
                                            // the podcasts just selected.
                                            int index = 1;
                                            foreach (var item in PodcastInCat)
                                            {
                                                item.ind = index % 2;
                                                index++;
                                            }
                                            // Publishes the podcast categories after the item
                                            // list.
                                            PodcastWithCat = podcastCategoriesList;
                                        }
                                        Showloading = false;
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });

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
        /// Reports a view of one article by ID. The response content is ignored and only the loader
        /// state changes.
        /// </summary>
        public async Task AddArticleView(string id)
        {
            try
            {
                // The overlay stays up from here until either callback posts its reset to the UI
                // thread.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.NewFeedAddViewArticleByIDApi(id, async (resObj) =>
                            {
                                try
                                {
                                    // The success callback does nothing but hide the loader. There
                                    // is no counter or list for this view model to update.
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Showloading = false;
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                // Unlike the list loaders, the second callback here clears the
                                // loader on the UI thread.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Showloading = false;
                                });
                            });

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
        /// Same flow as `AddArticleView`, reporting a view of the video with the given ID.
        /// </summary>
        public async Task AddVideoView(string id)
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.NewFeedAddViewVideoByIDApi(id, async (resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Showloading = false;
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Showloading = false;
                                });
                            });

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
        /// Same flow as `AddArticleView`, reporting a view of the podcast with the given ID.
        /// </summary>
        public async Task AddPodcastView(string id)
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.NewFeedAddViewPodcastByIDApi(id, async (resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Showloading = false;
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Showloading = false;
                                });
                            });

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
        /// Loads wellness headers with the overlay shown. The first entry becomes the selected
        /// header, and its sub-items fill `SubData`.
        /// </summary>
        public async Task GetWellness()
        {
            try
            {
                // The overlay stays up until the UI-thread callback, the error path or the second
                // callback clears it.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetWellnessApi(async (resObj) =>
                            {
                                try
                                {
                                    // The response is expected to already be an
                                    // `ObservableCollection<WellnessModel>`. Any other type leaves
                                    // the existing data unchanged.
                                    var requestList = resObj as ObservableCollection<WellnessModel>;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null)
                                        {
                                            // An empty response leaves `WellnessData` and
                                            // `SubData` as they were and only hides the loader.
                                            if (requestList.Count > 0)
                                            {
                                                WellnessData = new ObservableCollection<WellnessModel>(requestList);
                                                // Only element 0 is given the highlight color here.
                                                // The other entries keep whatever `HeaderBGColors`
                                                // value the response objects carry.
                                                WellnessData[0].HeaderBGColors = Color.FromHex("#150F96");
                                                // `SubData` is copied from the first entry's `Sub`.
                                                // The constructor used here throws if `Sub` is null,
                                                // and that exception surfaces inside the posted UI
                                                // action rather than in this method.
                                                SubData = new ObservableCollection<WellnessSubModel>(WellnessData[0].Sub);
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                Showloading = false;
                                            }
                                        }
                                        // Clears the loader again after both branches, so a null
                                        // response also closes the overlay.
                                        Showloading = false;

                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });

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
        /// Identical to `GetWellness` except that the overlay is never turned on, for refreshes
        /// that must not block the screen.
        /// </summary>
        public async Task GetWellnessNoloading()
        {
            try
            {
                // Set to false rather than true, so the later resets have no visible effect unless
                // another loader turned the overlay on meanwhile.
                Showloading = false;
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetWellnessApi(async (resObj) =>
                            {
                                try
                                {
                                    var requestList = resObj as ObservableCollection<WellnessModel>;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null)
                                        {
                                            if (requestList.Count > 0)
                                            {
                                                // Like the loading variant, this replaces the
                                                // collection and resets the selection to the first
                                                // entry and its sub-items.
                                                WellnessData = new ObservableCollection<WellnessModel>(requestList);
                                                WellnessData[0].HeaderBGColors = Color.FromHex("#150F96");
                                                SubData = new ObservableCollection<WellnessSubModel>(WellnessData[0].Sub);
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                Showloading = false;
                                            }
                                        }
                                        Showloading = false;

                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });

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


    }
}
