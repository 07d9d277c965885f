/*
 * Code-behind for the reward points page, which binds to a view model built with this page's
 * Navigation and switches between an earned-points history and a used-points history. On each
 * appearance it shows the cached balance from Settings, awaits the earn and loyalty loads in
 * order, then writes the resulting balance back to Settings. The two tap handlers set the same
 * four visibility flags and two button colors, and load data only when the tapped history was not
 * already showing.
 */
using LORVORIX.MobileCustomer.Helpers;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardPointsPage : ContentPage
    {
        /// <summary>
        /// The single view model instance, which is also the BindingContext, so the handlers change
        /// the same object the bindings read.
        /// </summary>
        RewardPointsPageVM rewardPointsPageVM;
        public RewardPointsPage()
        {
            InitializeComponent();

            rewardPointsPageVM = new RewardPointsPageVM(Navigation);
            BindingContext = rewardPointsPageVM;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Shows the stored balance before the two awaited loads finish.
            rewardPointsPageVM.BalancePoint = Settings.GeneralAppPoint;
            await rewardPointsPageVM.GetPointEarn();
            await rewardPointsPageVM.GetPointLoyalty();
            // Saves whatever BalancePoint holds after both loads, so the next appearance starts
            // from that value.
            Settings.GeneralAppPoint = rewardPointsPageVM.BalancePoint;
            
        }


        private async void AcceptGetPointsHistory_Tapped(object sender, System.EventArgs e)
        {
            // When the earned history is already showing, only the visuals are reapplied and no
            // reload happens.
            if (GetPoint.IsVisible)
            {
                BTNGetPoint.BackgroundColor = Color.FromHex("#150F96");
                BTNUsePoint.BackgroundColor = Color.FromHex("#AFAFAF");

                UsePoint.IsVisible = false;
                GetPoint.IsVisible = true;
                UsePointAll.IsVisible = false;
                GetPointAll.IsVisible = true;
            }
            else
            {
                BTNGetPoint.BackgroundColor = Color.FromHex("#150F96");
                BTNUsePoint.BackgroundColor = Color.FromHex("#AFAFAF");

                UsePoint.IsVisible = false;
                GetPoint.IsVisible = true;
                UsePointAll.IsVisible = false;
                GetPointAll.IsVisible = true;

                await rewardPointsPageVM.GetPointEarn();   
            }
        }

        private async void AcceptUsePointsHistory_Tapped(object sender, System.EventArgs e)
        {
            // Fetches burned points only when switching from the earned view, not on repeated taps
            // of the same tab.
            if (!UsePoint.IsVisible)
            {
                BTNGetPoint.BackgroundColor = Color.FromHex("#AFAFAF");
                BTNUsePoint.BackgroundColor = Color.FromHex("#150F96");

                UsePoint.IsVisible = true;
                GetPoint.IsVisible = false;
                UsePointAll.IsVisible = true;
                GetPointAll.IsVisible = false;

                await rewardPointsPageVM.GetPointBurn();
            }
            else
            {
                BTNGetPoint.BackgroundColor = Color.FromHex("#AFAFAF");
                BTNUsePoint.BackgroundColor = Color.FromHex("#150F96");

                UsePoint.IsVisible = true;
                GetPoint.IsVisible = false;
                UsePointAll.IsVisible = true;
                GetPointAll.IsVisible = false;
            }
            
        }

        

        void UsePointList_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            var item = sender as ListView;
            // Clearing the selection removes the highlight so the same row can be tapped again.
            item.SelectedItem = null;
        }

        void GetPointList_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            var item = sender as ListView;
            item.SelectedItem = null;
        }

    }
}
