/*
 * Binds the page to a view model built with its navigation, reloads earned points each time the
 * page appears, and clears list selection after each tap.
 */
using System;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GetPointAllPage : ContentPage
    {
        GetPointAllPageVM getPointAllPage;

        public GetPointAllPage() 
        {
            InitializeComponent();
            getPointAllPage = new GetPointAllPageVM(Navigation);

            this.BindingContext = getPointAllPage;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
        }
        protected async override void OnAppearing()
        {

            base.OnAppearing();
            // This runs on every appearance, so the list also refreshes when returning to this
            // page from another.
            await getPointAllPage.GetPointEarnAll();

        }
        
        /// <summary>
        /// Clearing SelectedItem removes the row highlight so the same row can be tapped again, and
        /// it raises this handler once more with a null item.
        /// </summary>
        void GetPointList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            
            
            ((ListView)sender).SelectedItem = null;

        }
    }
}
