/*
 * Shows the outcome of changing the account's Facebook link, with the given Facebook id in a
 * label. The second constructor's flag chooses the success panel or the failure panel. Tapping
 * return rebuilds the navigation stack under this page and pops it, so the user lands on
 * MyAccountPage.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeFacebookSuccessPage : ContentPage
	{
        /// <summary>
        /// Set to "HomePage" only when Constants.IsPageType is "HomePage", otherwise "OthersPage";
        /// it picks how the stack is rebuilt and is passed to MyAccountPage.
        /// </summary>
        public string pageType = string.Empty;
        protected bool flagCheck;

        public ChangeFacebookSuccessPage(string FacebookId)
		{
			InitializeComponent ();

            On<iOS>().SetUseSafeArea(true);

            FacebookIdName.Text = FacebookId;

            if (Constants.IsPageType == "HomePage")
            {
                pageType = "HomePage";
            }
            else
            {
                pageType = "OthersPage";
            }
        }

        public ChangeFacebookSuccessPage(string FacebookId,bool _flag)
        {
            InitializeComponent();

            On<iOS>().SetUseSafeArea(true);
            flagCheck = _flag;
            FacebookIdName.Text = FacebookId;

            if (Constants.IsPageType == "HomePage")
            {
                pageType = "HomePage";
            }
            else
            {
                pageType = "OthersPage";
            }

            // A false flag hides the success panel and shows the failure panel instead.
            if (!flagCheck)
            {
                stkSuccess.IsVisible = false;
                stkUnsuccess.IsVisible = true;
            }
        }

        private async void ReturnMyAccount_Tapped(object sender, EventArgs e)
        {
            if (pageType == "HomePage")
            {
                var pageCount = Navigation.NavigationStack.Count;
                // Removes every page under this one from the top down, so lower indices stay
                // valid: with a count of 4, indices 2, 1 and 0 are removed, leaving only this
                // page.
                for (int i = 0; i < pageCount-1; i++)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[pageCount - i - 2]);
                }

                // Inserting before the current top page keeps it on top, so the pop below reveals
                // MyAccountPage with the home page beneath it.
                Navigation.InsertPageBefore(new HomepageCustomer.HomepageCustomerPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();

            }
            else
            {
                var pageCount = Navigation.NavigationStack.Count;
                for (int i = 0; i < pageCount - 1; i++)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[pageCount - i - 2]);
                }
                Navigation.InsertPageBefore(new HomepageCustomer.HomepageCustomerPage(), Navigation.NavigationStack.Last());
                // The other branch also puts OtherPage between the home page and MyAccountPage.
                Navigation.InsertPageBefore(new Other.OtherPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();

            }
        }
    }
}
