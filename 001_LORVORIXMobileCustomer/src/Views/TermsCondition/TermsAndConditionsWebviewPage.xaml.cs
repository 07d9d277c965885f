/*
 * Loads the given address into the Browser web view, or a blank page when it is empty or
 * unparseable, keeping content inside the iOS safe area; tapping back pops this page without
 * animation.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System;

namespace LORVORIX.MobileCustomer.Views.TermsCondition
{
    public partial class TermsAndConditionsWebviewPage : ContentPage
    {
        public TermsAndConditionsWebviewPage(string _url)
        {
            InitializeComponent();
            this.On<iOS>().SetUseSafeArea(true);

            try
            {
                // A relative or malformed string such as "terms.html" makes the Uri constructor
                // throw, so the catch below shows the blank page instead.
                Uri uri = !String.IsNullOrWhiteSpace(_url) ? new Uri(_url) : new Uri("about://blank");
                Browser.Source = uri;
            }
            catch
            {
                Browser.Source = new Uri("about://blank");
            }
        }

        async void BackButton_Tapped(object sender, System.EventArgs e)
        {
            await Navigation.PopAsync(false);
        }
    }
}
