/*
 * A Xamarin.Forms page that shows three feed sections (articles, videos and podcasts) from a view
 * model it builds and binds in its constructor. When the page appears, it loads the feed only
 * while all three lists are still null. It then reveals each section whose list has at least one
 * item. Tapping a section's "all" link logs an event and pushes a list page for that content kind.
 * Tapping a single item reads it from the tapped Grid's binding context, logs its id, titles and
 * category, and pushes a details page.
 */
namespace LORVORIX.MobileCustomer.Views.GoodStory
{
    using System;
    using System.Collections.Generic;
    using LORVORIX.MobileCustomer.CustomControl;
    using LORVORIX.MobileCustomer.Interfaces;
    using LORVORIX.MobileCustomer.Models;
    using Xamarin.Forms;
    using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// New feed.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFeed : ContentPage
    {
        /// <summary>
        /// The good story page vm.
        /// </summary>
        protected GoodStoryPageVM _GoodStoryPageVM;

        /// <summary>
        /// The event tracker.
        /// </summary>
        private IEventTracker eventTracker;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:LORVORIX.MobileCustomer.Views.GoodStory.NewFeed"/> class.
        /// </summary>
     public NewFeed()
        {
            InitializeComponent();
            // Safe-area insets are applied only on iOS, keeping the page content inside the
            // device's safe area there.
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            // The three "all" handlers send events through this tracker, while the item handlers
            // send through the view model's own eventTracker field.
            this.eventTracker = DependencyService.Get<IEventTracker>();

            // The view model receives this page's Navigation so it can navigate on its own, and it
            // must exist before OnAppearing reads its lists.
            _GoodStoryPageVM = new GoodStoryPageVM(Navigation);
            BindingContext = _GoodStoryPageVM;
        }

        /// <summary>
        /// Raises the appearing event.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The fetch runs only while every list is null, so coming back from a pushed page does
            // not fetch again; once any list is set, even to an empty list, no reload happens
            // here.
            if (_GoodStoryPageVM.ArticleList == null && _GoodStoryPageVM.VideoList == null && _GoodStoryPageVM.PodcastList == null)
            {
                await _GoodStoryPageVM.GetNewFeed();
            }

            // Sections are only ever switched to visible, never hidden, so a section shown once
            // stays shown; a null or zero-count list leaves its visibility unchanged.
            if (_GoodStoryPageVM.ArticleList != null && _GoodStoryPageVM.ArticleList.Count != 0)
                ArticleSection.IsVisible = true;

            if (_GoodStoryPageVM.VideoList != null && _GoodStoryPageVM.VideoList.Count != 0)
                VideoSection.IsVisible = true;

            if (_GoodStoryPageVM.PodcastList != null && _GoodStoryPageVM.PodcastList.Count != 0)
                PodcastSection.IsVisible = true;
        }

        /// <summary>
        /// Articles all tapped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private async void ArticleAll_Tapped(object sender, EventArgs e)
        {
            this.eventTracker.SendEvent("allarticles_tab", null);
            // Each "all" handler passes its own kind string, here "Article", with "Video" and
            // "Podcast" in the handlers below.
            await Navigation.PushAsync(new SubNewFeed("Article"));
        }

        /// <summary>
        /// Articles the item tapped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private async void ArticleItem_Tapped(object sender, EventArgs e)
        {
            // The sender is taken as the item's Grid, whose BindingContext is the article; its
            // fields fill the event parameters, each keyed with an "article_" prefix.
            var item = (sender as Grid).BindingContext as ArticleContent;
            var parameter = new Dictionary<string, string>()
            {
                {"article_id", item.id},
                {"article_title_th", item.nameTh},
                {"article_title_en", item.nameEn},
                {"article_category_id", item.categoryID},
                {"article_category_th", item.catNameTh},
                {"article_category_en", item.catNameEn}
            };
            _GoodStoryPageVM.eventTracker.SendEvent("articles", parameter);
            // Unlike the video and podcast handlers, the article details page is built without a
            // kind string.
            await Navigation.PushAsync(new NewFeedDetailsPage(item));
        }

        /// <summary>
        /// Videos all tapped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private async void VideoAll_Tapped(object sender, EventArgs e)
        {
            this.eventTracker.SendEvent("allvideos_tab", null);
            await Navigation.PushAsync(new SubNewFeed("Video"));
        }

        /// <summary>
        /// Videos the item tapped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private async void VideoItem_Tapped(object sender, EventArgs e)
        {
            // Videos and podcasts share the MediaContent type, and the second argument to
            // NewFeedDetailsPage is what tells them apart.
            var item = (sender as Grid).BindingContext as MediaContent;
            var parameter = new Dictionary<string, string>()
            {
                {"video_id", item.id},
                {"video_title_th", item.nameTh},
                {"video_title_en", item.nameEn},
                {"video_category_id", item.categoryID},
                {"video_category_th", item.catNameTh},
                {"video_category_en", item.catNameEn}
            };
            _GoodStoryPageVM.eventTracker.SendEvent("videos", parameter);
            await Navigation.PushAsync(new NewFeedDetailsPage(item, "Video"));
        }

        /// <summary>
        /// Podcasts all tapped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private async void PodcastAll_Tapped(object sender, EventArgs e)
        {
            this.eventTracker.SendEvent("allpodcasts_tab", null);
            await Navigation.PushAsync(new SubNewFeed("Podcast"));
        }

        /// <summary>
        /// Podcasts the item tapped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private async void PodcastItem_Tapped(object sender, EventArgs e)
        {
            // This follows the same steps as the video handler; only the key prefix, the event
            // name and the kind string differ.
            var item = (sender as Grid).BindingContext as MediaContent;
            var parameter = new Dictionary<string, string>()
            {
                {"podcast_id", item.id},
                {"podcast_title_th", item.nameTh},
                {"podcast_title_en", item.nameEn},
                {"podcast_category_id", item.categoryID},
                {"podcast_category_th", item.catNameTh},
                {"podcast_category_en", item.catNameEn}
            };
            _GoodStoryPageVM.eventTracker.SendEvent("podcasts", parameter);
            await Navigation.PushAsync(new NewFeedDetailsPage(item, "Podcast"));
        }
    }
}
