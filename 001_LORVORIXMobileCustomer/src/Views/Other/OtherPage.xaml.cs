/*
 * Shows the "Other" page of the customer app and decides, from the user's policy and member
 * status, whether its upgrade or revenue sections are visible. The constructor creates the view
 * model and binds it to the page. Each time the page appears, the flags are first set from cached
 * settings, then set again from freshly fetched user info, and the notification count is loaded.
 * Leaving the page cancels pending work and stops listening for count updates.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using System;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Page = Xamarin.Forms.Page;

namespace LORVORIX.MobileCustomer.Views.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherPage : ContentPage, INavigationActionBarConfig
    {
        public int AnimationStyle { get; set; }

        /// <summary>
        /// Created once in the constructor and used as BindingContext, so the visibility flags set
        /// on it drive the bound view.
        /// </summary>
        protected OtherPageVM otherPageVM;

        public OtherPage()
        {
            InitializeComponent();
            AnimationStyle = 0;

            otherPageVM = new OtherPageVM(Navigation);
            BindingContext = otherPageVM;

            // Keeps page content inside the iOS safe-area insets.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Replaced on every appearance because OnDisappearing cancels the previous source,
                // and a cancelled source cannot be reused.
                otherPageVM.CancelTokenSource = new CancellationTokenSource();
            }
            catch { }

            //Navigate to this page
            Constants.NavigateToAnotherPage = "Other";
            
            //--1. Check user is normal or has policy
            {
                // A policy shows revenue, a member number without a policy hides both, and neither
                // shows upgrade; cached values give the view a state before the request finishes.
                if (Settings.GeneralUserPolicy == "HavePolicy")
                {
                    //Have ploicy
                    otherPageVM.UpgradeVisible = false;
                    otherPageVM.RevenueVisible = true;
                }
                else
                {
                    //Have MemberNo
                    if (Settings.GeneralMemberNo != string.Empty)
                    {
                        otherPageVM.UpgradeVisible = false;
                        otherPageVM.RevenueVisible = false;
                    }
                    //Normal User
                    else
                    {
                        otherPageVM.UpgradeVisible = true;
                        otherPageVM.RevenueVisible = false;
                    }
                }
            }

            //--2. Check has bau category
            otherPageVM.HasBauCate = Settings.GeneralHasBauCategory;

            //--3. Get User Info
            await otherPageVM.GetUserInfo();

            //--1. Check policy after request
            if (otherPageVM.PolicyStatus == true)
            {
                //Have ploicy
                otherPageVM.UpgradeVisible = false;
                // Same mapping, now using the fetched values, which override the cached result.
                otherPageVM.RevenueVisible = true;
            }
            else
            {
                //Have MemberNo
                if (otherPageVM.MemberNo != string.Empty)
                {
                    otherPageVM.UpgradeVisible = false;
                    otherPageVM.RevenueVisible = false;
                }
                //Normal User
                else
                {
                    otherPageVM.UpgradeVisible = true;
                    otherPageVM.RevenueVisible = false;
                }
            }

            //--3. Notification count
            await otherPageVM.GetNotiCount();
            // Other code can trigger a recount by sending this message; the refresh runs on the
            // main thread because it updates bound properties.
            MessagingCenter.Subscribe<string>(this, "GetNotiCount", (sender) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await otherPageVM.GetNotiCount();
                });
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Matches OnAppearing: stops view-model work tied to this token and removes the
                // subscription.
                otherPageVM.CancelTokenSource.Cancel();
                MessagingCenter.Unsubscribe<string>(this, "GetNotiCount");
            }
            catch { }
        }

        protected override bool OnBackButtonPressed()
        {
            // Replaces the whole main page with the homepage instead of popping; returning true
            // stops the default back navigation.
            Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new HomepageCustomer.HomepageCustomerPage());
            return true;
        }

    }
}
