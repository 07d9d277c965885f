/*
 * Displays the details of one news item given as a WellnessSubModel. The constructor builds the
 * page, creates a NewsDetailsPageVM bound as the binding context and hands it the item's Id;
 * OnAppearing then asks that view model to load the detail.
 */
using LORVORIX.MobileCustomer.Models;
using System;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsDetailsPage : Xamarin.Forms.ContentPage
    {
        protected NewsDetailsPageVM _NewsDetailsPageVM;
        int _currentIndex;
        int BannerImageCount;
        AllNews newsDetails;
        WellnessSubModel WellnessSub;

        public NewsDetailsPage(WellnessSubModel _news, bool _type)
        {

            try
            {
                InitializeComponent();

                Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page
            .SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

                _NewsDetailsPageVM = new NewsDetailsPageVM(Navigation);
                BindingContext = _NewsDetailsPageVM;

                // The Id must be set here, before the page appears, because GetNewsDetail runs
                // from OnAppearing.
                _NewsDetailsPageVM.NewsId = _news.Id;
            }
            catch (Exception ex)
            {
            }
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Xamarin.Forms raises OnAppearing each time the page is shown, so the detail is
            // loaded again on every return to this page.
            await _NewsDetailsPageVM.GetNewsDetail();
        }

    }
}
