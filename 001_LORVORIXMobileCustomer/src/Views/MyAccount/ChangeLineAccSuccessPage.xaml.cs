/*
 * Shows the outcome of changing a line account with the given line ID, and on tap rebuilds the
 * navigation stack so that leaving this page lands on the account page. Each constructor maps
 * Constants.IsPageType to pageType, and the tap handler uses pageType both to choose which pages
 * sit beneath the account page and to pass it on to MyAccountPage.
 */
using System;
using System.Linq;
using Autofac;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.ViewModels;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.Other;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeLineAccSuccessPage : ContentPage
    {
        protected bool flagCheck;
        public string pageType = string.Empty;
        public ChangeLineAccSuccessPage (string LineID)
        {
            InitializeComponent ();
            On<iOS>().SetUseSafeArea(true);
            // Any value other than "HomePage", including null, maps to "OthersPage".
            if (Constants.IsPageType == "HomePage")
            {
                pageType = "HomePage";
            }
            else
            {
                pageType = "OthersPage";
            }

            LineIdName.Text = LineID;
        }
        /// <summary>
        /// A false flag hides the success panel and shows the failure one; the one-argument
        /// constructor leaves the panels as the XAML sets them.
        /// </summary>
        public ChangeLineAccSuccessPage(string LineID,bool _flag)
        {
            InitializeComponent();
            On<iOS>().SetUseSafeArea(true);
            flagCheck = _flag;
            LineIdName.Text = LineID;
            if (Constants.IsPageType == "HomePage")
            {
                pageType = "HomePage";
            }
            else
            {
                pageType = "OthersPage";
            }

            if (!flagCheck)
            {
                stkSuccess.IsVisible = false;
                stkUnsuccess.IsVisible = true;
            }
        }

        async void ReturnMyAccount_Tapped(object sender, EventArgs e)
        {
            if (pageType == "HomePage")
            {
                // The count is read once, so indices stay fixed while pages are removed from just
                // below the top down to index 0; with 4 pages, indices 2, 1 and 0 go, leaving only
                // this page.
                for (int i = Navigation.NavigationStack.Count, x = 0; x < i - 1; x++)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[i - x - 2]);
                }

                // Inserting before the top page keeps this order, so PopAsync reveals
                // MyAccountPage with HomepageCustomerPage behind it.
                Navigation.InsertPageBefore(new HomepageCustomerPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                    await Navigation.PopAsync();
            }
            else
            {
                for (int i = Navigation.NavigationStack.Count, x = 0; x < i - 1; x++)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[i - x - 2]);
                }

                Navigation.InsertPageBefore(new HomepageCustomerPage(), Navigation.NavigationStack.Last());
                // OtherPage sits between the homepage and the account page, so going back from the
                // account page reaches it first.
                Navigation.InsertPageBefore(new OtherPage(), Navigation.NavigationStack.Last());

                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());


                await Navigation.PopAsync();
            }

        }
    }
}
