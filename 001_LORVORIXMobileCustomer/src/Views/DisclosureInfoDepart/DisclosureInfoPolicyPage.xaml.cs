/*
 * Shows a Xamarin.Forms page where the user picks one of two mutually exclusive options, wishes or
 * no desire. Each tap handler records the choice in the shared static Constants flags, shows the
 * chosen grid and check icon, and hides the other option's. It also enables the confirm grid and
 * sets the bound view model's continue button colour.
 */
using System;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.DisclosureInfoDepart
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisclosureInfoPolicyPage : ContentPage
    {
        protected DisclosureInfoPolicyVM disclosureInfoPolicyVM;

        public DisclosureInfoPolicyPage()
        {
            InitializeComponent();
            // The view model is kept in a field so the tap handlers update the same instance that
            // is bound here.
            disclosureInfoPolicyVM = new DisclosureInfoPolicyVM(Navigation);
            BindingContext = disclosureInfoPolicyVM;
            On<iOS>().SetUseSafeArea(true);
        }

        void BtnWishes_Tapped(object sender, EventArgs e)
        {
            // Setting both flags together leaves exactly one of them true after a tap.
            Constants.IsWishes = true;
            Constants.IsNoDesire = false;
            GrdWishes.IsVisible = true;
            imgWishesCircle.IsVisible = false;
            imgWishesCheck.IsVisible = true;
            imgDesireCircle.IsVisible = true;
            imgDesireCheck.IsVisible = false;
            GrdNoDesire.IsVisible = false;
            // Confirm becomes usable only after a choice, and neither handler disables it again.
            GrdConfirm.IsEnabled = true;
            disclosureInfoPolicyVM.ContinueBtnColor = "#150F96";
        }

        void BtnNoDesire_Tapped(object sender, EventArgs e)
        {
            // Mirrors the wishes handler with the roles swapped.
            Constants.IsNoDesire = true;
            Constants.IsWishes = false;
            GrdNoDesire.IsVisible = true;
            imgDesireCircle.IsVisible = false;
            imgDesireCheck.IsVisible = true;
            imgWishesCircle.IsVisible = true;
            imgWishesCheck.IsVisible = false;
            GrdWishes.IsVisible = false;
            GrdConfirm.IsEnabled = true;
            disclosureInfoPolicyVM.ContinueBtnColor = "#150F96";
        }
    }
}
