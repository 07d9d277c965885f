/*
 * Shows a promotions list and opens promotion details. The constructor creates the view model,
 * passing it this page's Navigation, and binds it to the page. OnAppearing loads promotion data
 * through the view model when none is held yet. Tapping the header promotion or a list item sends
 * a "promotion_list" tracking event with that promotion's id and Thai and English titles, then
 * pushes a detail page for it.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Promotion
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionPage : ContentPage, INavigationActionBarConfig
    {
        protected PromotionPageVM promotionPageVM;
        public int AnimationStyle { get; set; }
        public PromotionPage()
        {
            InitializeComponent();
            AnimationStyle = 0;
            promotionPageVM = new PromotionPageVM(Navigation);
            BindingContext = promotionPageVM;
            // On iOS, keeps the page content inside the safe area.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

        }

        protected override async void OnAppearing()
        {
            // Because of this null check, data is fetched on first appearance but not again when
            // returning from a detail page; if the fetch leaves the collection null, the next
            // appearance tries again.
            if (promotionPageVM.PromotionCollection == null)
            {
                await promotionPageVM.GetPromotionApi();

            }
        }
        async void PromotionHead_Tapped(System.Object sender, System.EventArgs e)
        {
            // Any exception from building the event, tracking or navigation is swallowed, so a
            // failed tap does nothing visible.
            try
            {
                var TrackData = new Dictionary<string,string> {
                            { "promotion_id", promotionPageVM.PromotionCollection.Main.Id },
                            { "promotion_topic_th", promotionPageVM.PromotionCollection.Main.TitleTh },
                            { "promotion_topic_en", promotionPageVM.PromotionCollection.Main.TitleEn }
                        };
                promotionPageVM.eventTracker.SendEvent("promotion_list", TrackData);

                await Navigation.PushAsync(new PromotionDetailPage(promotionPageVM.PromotionCollection.Main));


            }
            catch
            {
            }

        }

        async void Promotion_Tapped(System.Object sender, System.EventArgs e)
        {
            // Each list item's Grid carries its PromotionModel as BindingContext, so the tapped
            // item's data comes from the sender.
            var promotionmodel = (sender as Grid).BindingContext as PromotionModel;
            var TrackData = new Dictionary<string, string> {
                            { "promotion_id", promotionmodel.Id },
                            { "promotion_topic_th", promotionmodel.TitleTh },
                            { "promotion_topic_en", promotionmodel.TitleEn }
                        };
            promotionPageVM.eventTracker.SendEvent("promotion_list", TrackData);

            await Navigation.PushAsync(new PromotionDetailPage(promotionmodel));


        }

        public class IndicatorListModel
        {
            public bool IsCurrent { get; set; }
            public bool IsNotCurrent { get; set; }
            public string Id { get; set; }
        }
    }
}
