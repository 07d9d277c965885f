/*
 * Shows the first part of the telemed terms without a navigation bar or back button, and records
 * an accept or reject tap as a string flag on the page's TermsConditionViewModel.
 */
using LORVORIX.MobileCustomer.ViewModel.Telemed;
using GalaSoft.MvvmLight.Views;
using Microsoft.AppCenter.Crashes;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Telemed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsConditionPageOne : ContentPage
    {
        public TermsConditionPageOne()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
        }

        async void Part1Accept_Tapped(object sender, EventArgs e)
        {
            // The binding context must already be a TermsConditionViewModel, or this cast throws.
            TermsConditionViewModel dc = (TermsConditionViewModel)this.BindingContext;

            dc.Part1Flag = "Accept";
        }


        async void Part1Reject_Tapped(object sender, EventArgs e)
        {
            TermsConditionViewModel dc = (TermsConditionViewModel)this.BindingContext;

            // The same property is overwritten, so the last tap wins.
            dc.Part1Flag = "Reject";
        }
    }
}
