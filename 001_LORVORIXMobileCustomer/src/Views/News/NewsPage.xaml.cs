/*
 * Shows a news list whose view model is created once and reloaded on each appearance; the header
 * depends on login state, and tapping an item opens its details page and then clears the
 * selection.
 */
using System;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPage : ContentPage
    {
        protected NewsPageVM _NewsPageVM;
        public NewsPage()
        {
           
                InitializeComponent();
            _NewsPageVM = new NewsPageVM(this.Navigation);
            BindingContext = _NewsPageVM;
            this.On<iOS>().SetUseSafeArea(true);
            // Logged-in users get the alternate header text without the background image.
            if (Helpers.Constants.IsUserLogin)
            {
                lblHeader.Text = AppResource.LabelExtraServiceInApp;
                ImgBgHeader.IsVisible = false;
            }
            else{
                ImgBgHeader.IsVisible = true;
            }

        }

        protected async override void OnAppearing()
        {


            // This reloads the list on every appearance, including return from a details page.
            await _NewsPageVM.GetNewsList();
        }
       
        async void LvNews_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this event again with null, which this check
            // ignores.
            if (e.SelectedItem == null)
                return;
            var selectedNews = e.SelectedItem as WellnessSubModel;
            await Navigation.PushAsync(new NewsDetailsPage(selectedNews,true));
            ((ListView)sender).SelectedItem = null;

        }
    }
}
