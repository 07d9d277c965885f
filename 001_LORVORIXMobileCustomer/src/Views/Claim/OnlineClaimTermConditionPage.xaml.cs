/*
 * Code-behind for the online claim consent page: it builds the view model with the page's
 * Navigation, binds it, and turns taps into consent-flag changes on that view model.
 */
using System;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineClaimTermConditionPage : ContentPage
    {
        protected OnlineClaimTermConditionVM onlineClaimTermConditionVM;

        public OnlineClaimTermConditionPage()
        {
            InitializeComponent();
            // Kept in a field so the tap handler changes the same instance the page is bound to.
            onlineClaimTermConditionVM = new OnlineClaimTermConditionVM(Navigation);
            BindingContext = onlineClaimTermConditionVM;

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<iOS>(), true);
        }

        /// <summary>
        /// Accept becomes Reject and any other state becomes Accept; ValidatedFunc then runs after
        /// every tap, so the view model sees each new value.
        /// </summary>
        void Part1Accept_Tapped(object sender, System.EventArgs e)
        {
            if (onlineClaimTermConditionVM.Part1Flag != ConsentState.Accept)
            {
                onlineClaimTermConditionVM.Part1Flag = ConsentState.Accept;
            }
            else
            {
                onlineClaimTermConditionVM.Part1Flag = ConsentState.Reject;
            }

            onlineClaimTermConditionVM.ValidatedFunc();
        }
    }
}
