/*
 * A Xamarin.Forms page that shows one feed, which is articles, videos or podcasts depending on the
 * string passed to its constructor. The feed appears as a row of category tabs above a list of
 * items from the selected category. Each time the page appears, it sets a Thai or English header
 * from Settings.GeneralSelectedLanguage and calls the matching loader, which awaits the view
 * model's fetch and then rebinds the tabs and the item layout. Tapping a tab replaces the view
 * model's item collection with that category's items and recolors the old and new tabs, using the
 * view model's HeaderSelectedID to remember the current tab between taps. Tapping an item sends an
 * analytics event and then pushes NewFeedDetailsPage.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels;
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.GoodStory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubNewFeed : ContentPage, INavigationActionBarConfig
    {
        /// <summary>
        /// Created once per page instance and used as the binding context; it holds the fetched
        /// category and item collections plus the selected category id that both the loaders and
        /// the tap handler read and write.
        /// </summary>
        protected GoodStoryPageVM _GoodStoryPageVM;

        /// <summary>
        /// Expected to be "Article", "Video" or "Podcast"; no switch in this class has a default
        /// branch, so any other value loads nothing, leaves the header unchanged and makes item
        /// taps do nothing.
        /// </summary>
        string contentType;
        int _currentIndex = 0;

        public int AnimationStyle { get; set; }

        public SubNewFeed(string content)
        {
            InitializeComponent();

            contentType = content;
            // Gives the view model this page's navigation stack.
            _GoodStoryPageVM = new GoodStoryPageVM(this.Navigation);
            BindingContext = _GoodStoryPageVM;
            AnimationStyle = 0;
            // Keeps the page's content inside the safe area on iOS.
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }

        /// <summary>
        /// Runs on every appearance, including the return from a details page, so the feed is
        /// fetched again each time. The loaders are async void and are not awaited, so this method
        /// finishes before any data arrives.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            switch (contentType)
            {
                case "Article":
                    if (Settings.GeneralSelectedLanguage == "Thai")
                    {
                        lblHeader.Text = "ไลฟ์สไตล์";
                    }
                    else
                    {
                        lblHeader.Text = "Lifestyle";
                    }
                    GetArticle();
                    break;

                case "Video":
                    if (Settings.GeneralSelectedLanguage == "Thai")
                    {
                        lblHeader.Text = "คลิปวิดีโอ";
                    }
                    else
                    {
                        lblHeader.Text = "Videos";
                    }
                    GetVideo();
                    break;

                case "Podcast":
                    if (Settings.GeneralSelectedLanguage == "Thai")
                    {
                        lblHeader.Text = "พอดแคสต์";
                    }
                    else
                    {
                        lblHeader.Text = "Podcasts";
                    }
                    GetPodcast();
                    break;
            }
        }

        private async void GetArticle()
        {
            // A null category list means this is the first load for this page instance, so the
            // fetch is called with true; later appearances pass false. What the flag changes is
            // decided inside the view model.
            if (_GoodStoryPageVM.ArticleWithCat == null)
            {
                await _GoodStoryPageVM.GetArticles(true);
            }
            else
            {
                await _GoodStoryPageVM.GetArticles(false);
            }

            // Clearing the source first forces the tab list to rebind even when the view model
            // hands back the same collection instance, because assigning an identical reference
            // would not count as a change.
            LvTabHeader.ItemsSource = null;
            LvTabHeader.ItemsSource = _GoodStoryPageVM.ArticleWithCat;

            // ToList binds a snapshot, so later changes to ArticleInCat only appear after this
            // call or the same call in the tap handler runs again.
            BindableLayout.SetItemsSource(LvNews, _GoodStoryPageVM.ArticleInCat.ToList());
        }

        private async void GetVideo()
        {
            if (_GoodStoryPageVM.VideoWithCat == null)
            {
                await _GoodStoryPageVM.GetVideos(true);
            }
            else
            {
                await _GoodStoryPageVM.GetVideos(false);
            }

            LvTabHeader.ItemsSource = null;
            LvTabHeader.ItemsSource = _GoodStoryPageVM.VideoWithCat;

            BindableLayout.SetItemsSource(LvNews, _GoodStoryPageVM.VideoInCat.ToList());
        }

        private async void GetPodcast()
        {
            if (_GoodStoryPageVM.PodcastWithCat == null)
            {
                await _GoodStoryPageVM.GetPodcasts(true);
            }
            else
            {
                await _GoodStoryPageVM.GetPodcasts(false);
            }

            LvTabHeader.ItemsSource = null;
            LvTabHeader.ItemsSource = _GoodStoryPageVM.PodcastWithCat;

            BindableLayout.SetItemsSource(LvNews, _GoodStoryPageVM.PodcastInCat.ToList());
        }

        private void TabHeader_Tapped(object sender, EventArgs e)
        {
            // Not awaited, so the tapped tab scrolls to the center while the selection update
            // below runs at the same time.
            headerScroll.ScrollToAsync((sender as Grid), ScrollToPosition.Center, true);

            // Counter for the alternating row flag: starting at 1, the items get ind values 1, 0,
            // 1, 0 in order.
            int x = 1;

            switch (contentType)
            {
                case "Article":
                    ArticleCategories Artitem = (sender as Grid).BindingContext as ArticleCategories;

                    // First throws if no category has the current HeaderSelectedID, so the view
                    // model must have set it to a loaded category before any tab can be tapped.
                    // This lookup also runs before the early return below.
                    int PreviousArtindex = _GoodStoryPageVM.ArticleWithCat.IndexOf(_GoodStoryPageVM.ArticleWithCat.Where(s => s.id == _GoodStoryPageVM.HeaderSelectedID).First());
                    int Artindex = _GoodStoryPageVM.ArticleWithCat.IndexOf(Artitem);

                    // Tapping the tab that is already selected only scrolls it into view and
                    // changes nothing else.
                    if (_GoodStoryPageVM.HeaderSelectedID == Artitem.id)
                    {
                        return;
                    }
                    else
                    {
                        _GoodStoryPageVM.HeaderSelectedID = Artitem.id;

                        // Resets the previously selected tab to the unselected background, then
                        // gives the tapped tab the highlighted one.
                        _GoodStoryPageVM.ArticleWithCat[PreviousArtindex].HeaderBGColors = Color.FromHex("#AFAFAF");

                        _GoodStoryPageVM.ArticleWithCat[Artindex].HeaderBGColors = Color.FromHex("#150F96");

                        // Articles are sorted by orderNumber from highest to lowest, while videos
                        // and podcasts further down keep the order of their category lists.
                        _GoodStoryPageVM.ArticleInCat = new System.Collections.ObjectModel.ObservableCollection<ArticleContent>(_GoodStoryPageVM.ArticleWithCat[Artindex].articleList.OrderByDescending(o => o.orderNumber).ToList());

                        foreach (var item in _GoodStoryPageVM.ArticleInCat)
                        {
                            // For example, three articles get ind values 1, 0 and 1 in display
                            // order.
                            item.ind = x % 2;
                            x = x + 1;
                        }

                        // Rebinds the tab list with the same null-first reset used by the loaders,
                        // then shows a snapshot of the newly chosen category's items.
                        LvTabHeader.ItemsSource = null;
                        LvTabHeader.ItemsSource = _GoodStoryPageVM.ArticleWithCat;

                        BindableLayout.SetItemsSource(LvNews, _GoodStoryPageVM.ArticleInCat.ToList());
                    }

                    break;

                case "Video":
                    VideoCategories Vitem = (sender as Grid).BindingContext as VideoCategories;

                    int PreviousVindex = _GoodStoryPageVM.VideoWithCat.IndexOf(_GoodStoryPageVM.VideoWithCat.Where(s => s.id == _GoodStoryPageVM.HeaderSelectedID).First());
                    int Vindex = _GoodStoryPageVM.VideoWithCat.IndexOf(Vitem);

                    if (_GoodStoryPageVM.HeaderSelectedID == Vitem.id)
                    {
                        return;
                    }
                    else
                    {
                        _GoodStoryPageVM.HeaderSelectedID = Vitem.id;

                        _GoodStoryPageVM.VideoWithCat[PreviousVindex].HeaderBGColors = Color.FromHex("#AFAFAF");

                        _GoodStoryPageVM.VideoWithCat[Vindex].HeaderBGColors = Color.FromHex("#150F96");

                        // Wraps the tapped category's videoList in a new collection without
                        // re-sorting it.
                        _GoodStoryPageVM.VideoInCat = new System.Collections.ObjectModel.ObservableCollection<MediaContent>(_GoodStoryPageVM.VideoWithCat[Vindex].videoList);

                        foreach (var item in _GoodStoryPageVM.VideoInCat)
                        {
                            // Same alternating flag as for articles, starting at 1 for the first
                            // video.
                            item.ind = x % 2;
                            x = x + 1;
                        }

                        LvTabHeader.ItemsSource = null;
                        LvTabHeader.ItemsSource = _GoodStoryPageVM.VideoWithCat;

                        BindableLayout.SetItemsSource(LvNews, _GoodStoryPageVM.VideoInCat.ToList());
                    }

                    break;

                case "Podcast":
                    PodcastCategories Pitem = (sender as Grid).BindingContext as PodcastCategories;

                    // Same lookup as the article branch; it throws if HeaderSelectedID matches no
                    // podcast category.
                    int PreviousPindex = _GoodStoryPageVM.PodcastWithCat.IndexOf(_GoodStoryPageVM.PodcastWithCat.Where(s => s.id == _GoodStoryPageVM.HeaderSelectedID).First());
                    int Pindex = _GoodStoryPageVM.PodcastWithCat.IndexOf(Pitem);

                    if (_GoodStoryPageVM.HeaderSelectedID == Pitem.id)
                    {
                        return;
                    }
                    else
                    {
                        _GoodStoryPageVM.HeaderSelectedID = Pitem.id;

                        _GoodStoryPageVM.PodcastWithCat[PreviousPindex].HeaderBGColors = Color.FromHex("#AFAFAF");

                        _GoodStoryPageVM.PodcastWithCat[Pindex].HeaderBGColors = Color.FromHex("#150F96");

                        // Podcasts use the same MediaContent type as videos and keep the order of
                        // podcastList.
                        _GoodStoryPageVM.PodcastInCat = new System.Collections.ObjectModel.ObservableCollection<MediaContent>(_GoodStoryPageVM.PodcastWithCat[Pindex].podcastList);

                        foreach (var item in _GoodStoryPageVM.PodcastInCat)
                        {
                            item.ind = x % 2;
                            x = x + 1;
                        }

                        LvTabHeader.ItemsSource = null;
                        LvTabHeader.ItemsSource = _GoodStoryPageVM.PodcastWithCat;

                        BindableLayout.SetItemsSource(LvNews, _GoodStoryPageVM.PodcastInCat.ToList());
                    }
                    break;
            }
        }

        /// <summary>
        /// The sender is expected to be the tapped item's Grid with the item as its BindingContext;
        /// the as casts give null for anything else, and the property reads that follow would then
        /// throw.
        /// </summary>
        private async void LvNews_ItemSelected(object sender, EventArgs e)
        {
            switch (contentType)
            {
                case "Article":
                    //Log Event
                    ArticleContent a = (sender as Grid).BindingContext as ArticleContent;

                    // Six fields identify the article and its category in both languages; values
                    // are passed as they are, including null.
                    Dictionary<string, string> table1 = new Dictionary<string, string>
                    {
                        { "article_id", a.id},
                        { "article_title_th", a.nameTh},
                        { "article_title_en", a.nameEn},
                        { "article_category_id", a.categoryID},
                        { "article_category_th", a.catNameTh},
                        { "article_category_en", a.catNameEn}
                    };

                    // The event is sent before navigation starts, so it is logged even if the push
                    // fails.
                    _GoodStoryPageVM.eventTracker.SendEvent("articles", table1);

                    // Articles use the single-argument constructor, while videos and podcasts
                    // share MediaContent and pass a type string so the details page can tell them
                    // apart.
                    await Navigation.PushAsync(new NewFeedDetailsPage(a));

                    break;

                case "Video":
                    //Log Event
                    MediaContent v = (sender as Grid).BindingContext as MediaContent;

                    Dictionary<string, string> table2 = new Dictionary<string, string>
                    {
                        { "video_id", v.id},
                        { "video_title_th", v.nameTh},
                        { "video_title_en", v.nameEn},
                        { "video_category_id", v.categoryID},
                        { "video_category_th", v.catNameTh},
                        { "video_category_en", v.catNameEn}
                    };

                    // Same event shape as for articles, with video_ keys and the event name
                    // "videos".
                    _GoodStoryPageVM.eventTracker.SendEvent("videos", table2);

                    await Navigation.PushAsync(new NewFeedDetailsPage(v, "Video"));

                    break;

                case "Podcast":
                    //Log Event
                    MediaContent p = (sender as Grid).BindingContext as MediaContent;

                    Dictionary<string, string> table3 = new Dictionary<string, string>
                    {
                        { "podcast_id", p.id},
                        { "podcast_title_th", p.nameTh},
                        { "podcast_title_en", p.nameEn},
                        { "podcast_category_id", p.categoryID},
                        { "podcast_category_th", p.catNameTh},
                        { "podcast_category_en", p.catNameEn}
                    };

                    // Podcasts log under "podcasts" with podcast_ keys, mirroring the other two
                    // branches.
                    _GoodStoryPageVM.eventTracker.SendEvent("podcasts", table3);

                    await Navigation.PushAsync(new NewFeedDetailsPage(p, "Podcast"));

                    break;
            }
        }
    }
}
