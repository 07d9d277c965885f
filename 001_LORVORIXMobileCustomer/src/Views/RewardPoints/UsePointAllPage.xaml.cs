/*
 * Code-behind for a Xamarin.Forms page that binds a view model built with this page's navigation
 * and has it load point-burn data each time the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsePointAllPage : ContentPage
    {
        UsePointAllPageVM usePointAllPage;
        public UsePointAllPage()
        {
            InitializeComponent();
            usePointAllPage = new UsePointAllPageVM(Navigation);
            BindingContext = usePointAllPage;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the data reloads when navigating back here.
            await usePointAllPage.GetPointBurnAll();
        }
        
        /// <summary>
        /// Clearing the selection lets the same row be selected again.
        /// </summary>
        private void UsePointList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
