/*
 * Shows a row of category tabs (WellnessData) and, below it, the sub-items of the selected
 * category, all held in one GoodStoryPageVM created in the constructor. Each time the page
 * appears, the first visit calls GetWellness and later visits call GetWellnessNoloading. After
 * loading, the page re-highlights the tab remembered in HeaderITapndex and rebinds both lists.
 * Tapping a tab updates that remembered tab, the highlight and SubData. Choosing a sub-item sends
 * an "articles" tracking event and opens NewsDetailsPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels;
using LORVORIX.MobileCustomer.Views.News;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.GoodStory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GoodStoryPage : ContentPage, INavigationActionBarConfig
    {
        /// <summary>
        /// Lives as long as the page, so HeaderITapndex and the loaded data persist when the page
        /// is left and shown again.
        /// </summary>
        protected GoodStoryPageVM _GoodStoryPageVM;
        private int _currentIndex;
        public int AnimationStyle { set; get; }

        public GoodStoryPage()
        {
            InitializeComponent();
            this._GoodStoryPageVM = new GoodStoryPageVM(this.Navigation);
            this.BindingContext = this._GoodStoryPageVM;
            AnimationStyle = 0;

            this.On<iOS>().SetUseSafeArea(true);

            // Constants.IsUserLogin is read once, when the page is built, so the header text does
            // not change if the login state changes later.
            if (Constants.IsUserLogin)
            {
                lblHeader.Text = AppResource.LabelExtraServiceInApp;
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A null WellnessData means nothing has been loaded yet, which is normally the first
            // appearance.
            if (this._GoodStoryPageVM.WellnessData == null)
            {

                await this._GoodStoryPageVM.GetWellness();
            }
            else
            {
                await this._GoodStoryPageVM.GetWellnessNoloading();
            }
            // A non-null HeaderITapndex means a tab was tapped earlier, and that selection is
            // restored against the refreshed data.
            if (this._GoodStoryPageVM.HeaderITapndex != null)
            {
                // Matching is by Id, not by reference, because the refreshed items may be new
                // objects.
                foreach (var item in this._GoodStoryPageVM.WellnessData)
                {
                    if (this._GoodStoryPageVM.HeaderITapndex.Id == item.Id)
                    {
                        item.HeaderBGColors = Color.FromHex("#0082C9");
                    }
                    else
                    {
                        item.HeaderBGColors = Color.FromHex("#150F96");
                    }
                }
                // Setting ItemsSource to null before assigning the same collection makes the
                // ListView reload it instead of seeing an unchanged assignment.
                LvTabHeader.ItemsSource = null;
                LvTabHeader.ItemsSource = this._GoodStoryPageVM.WellnessData;
                var tab = this._GoodStoryPageVM.WellnessData.Where(x => x.Id == this._GoodStoryPageVM.HeaderITapndex.Id).FirstOrDefault();
                // If no refreshed category has the remembered Id, tab is null and the current
                // SubData is kept.
                if (tab != null)
                    this._GoodStoryPageVM.SubData = new System
                            .Collections.ObjectModel.ObservableCollection<WellnessSubModel>(tab.Sub);
                // LvNews is rebound even when SubData was kept, so the list shows the view model's
                // current collection.
                LvNews.ItemsSource = null;
                LvNews.ItemsSource = this._GoodStoryPageVM.SubData;
            }
            else
            {
                // With no remembered tab, both lists show whatever the view model loaded.
                LvTabHeader.ItemsSource = null;
                LvTabHeader.ItemsSource = this._GoodStoryPageVM.WellnessData;
                LvNews.ItemsSource = null;
                LvNews.ItemsSource = this._GoodStoryPageVM.SubData;
            }
        }

        void TabHeader_Tapped(object sender, EventArgs e)
        {
            headerScroll.ScrollToAsync((sender as Grid),ScrollToPosition.Center,true);

            // Each header Grid's BindingContext is the WellnessModel it displays, which is how the
            // tapped category is found.
            var tab = (sender as Grid).BindingContext as WellnessModel;
            this._GoodStoryPageVM.WellnessData.IndexOf(tab);
            // Storing the tab here lets OnAppearing restore the same selection after navigating
            // back.
            this._GoodStoryPageVM.HeaderITapndex = tab;

            foreach (var item in this._GoodStoryPageVM.WellnessData)
            {
                if (tab.Id == item.Id)
                {
                    item.HeaderBGColors = Color.FromHex("#0082C9");
                }
                else
                {
                    item.HeaderBGColors = Color.FromHex("#150F96");
                }
            }
            LvTabHeader.ItemsSource = null;
            LvTabHeader.ItemsSource = this._GoodStoryPageVM.WellnessData;
            var Etab = this._GoodStoryPageVM.WellnessData.Where(x => x.Id == tab.Id).FirstOrDefault();
            // Copying Sub into a new ObservableCollection gives LvNews a separate collection for
            // the chosen category.
            this._GoodStoryPageVM.SubData = new System.Collections.ObjectModel.ObservableCollection<WellnessSubModel>(Etab.Sub);
            LvNews.ItemsSource = null;
            LvNews.ItemsSource = this._GoodStoryPageVM.SubData;
        }

        async void LvNews_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end of this handler raises ItemSelected again with
            // null, and this return ignores that call.
            if (e.SelectedItem == null)
                return;
            var NewsData = e.SelectedItem as WellnessSubModel;

            // Each key takes a field of the chosen item; for example, "article_id" takes its Id.
            Dictionary<string, string> attributes = new Dictionary<string, string>()
            {
                {"article_id", NewsData.Id },
                {"article_title_th", NewsData.TitleTH},
                {"article_title_en", NewsData.TitleEN },
                {"article_category_id", NewsData.CatagoryID },
                {"article_category_th", NewsData.CategoryNameTH },
                {"article_category_en", NewsData.CategoryNameEN }
            };
            this._GoodStoryPageVM.eventTracker.SendEvent("articles", attributes);
            await Navigation.PushAsync(new NewsDetailsPage(NewsData,true));
            (sender as ListView).SelectedItem = null;
        }
    }
}
