/*
 * Decides what the customer homepage does when location tracing runs. It checks a stored Settings
 * flag and the platform's location status. Depending on those, it shows a first-time location
 * popup, opens the hospital search page, or shows a popup about location being disabled or denied.
 * When the page leaves the screen, it cancels the view model's token source and drops its
 * MessagingCenter subscriptions.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Resx;
using LORVORIX.MobileCustomer.Views.SearchHospital;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
    public partial class HomepageCustomerPage : ContentPage
    {
        #region ==========   Define  ==========

        #endregion

        #region TraceGPS
        public async Task TraceGPS()
        {
            // Set first, before any popup or navigation in either platform branch.
            Settings.GeneralThisPage = "HomepageCustomerPage";

            if(Device.OS == TargetPlatform.Android)
            {
                // Only Android waits one second before checking; the other branch repeats the same
                // steps with no delay.
                await Task.Delay(1000);

                // Settings hold strings, so only the exact literal "false" shows the first-time
                // popup; any other value goes to the status check.
                if(Settings.GeneralIsLocation == "false") // ไม่เคยแสดง Popup Dialog นี้มาก่อน
                {
                    LocationNoPopupPage = new LocationNoPopup();
                    await Navigation.PushPopupAsync(LocationNoPopupPage);
                }
                else
                {
                    var val = DependencyService.Get<ILocationTrack>().LocationServicesEnabled();

                    // The status is a string; a value other than the three compared here matches
                    // neither branch, so nothing is shown.
                    if(val == "AppAuthorized")
                    {
                        Settings.GeneralAllowLocation = "true";
                        // GeneralAllowLocation is set to "true" before the hospital search page is
                        // pushed onto the normal navigation stack with a null argument.
                        await Navigation.PushAsync(new SearchHospitalPage(null));
                    }                        
                    else if(val == "ServiceDisabled" || val == "AppDenied")
                    {
                        // The status string is passed on so the popup gets which of the two cases
                        // applies.
                        LocationServicePopupPage = new LocationServicePopup(val);
                        await Navigation.PushPopupAsync(LocationServicePopupPage);
                    }
                }
            }
            else
            { 
                if(Settings.GeneralIsLocation == "false") // ไม่เคยแสดง Popup Dialog นี้มาก่อน
                {
                    LocationNoPopupPage = new LocationNoPopup();
                    await Navigation.PushPopupAsync(LocationNoPopupPage);
                }
                else
                {                
                    var val = DependencyService.Get<ILocationTrack>().LocationServicesEnabled();

                    if(val == "AppAuthorized")
                    {
                        Settings.GeneralAllowLocation = "true";
                        await Navigation.PushAsync(new SearchHospitalPage(null));
                    }                        
                    else if(val == "ServiceDisabled" || val == "AppDenied")
                    {
                        LocationServicePopupPage = new LocationServicePopup(val);
                        await Navigation.PushPopupAsync(LocationServicePopupPage);
                    }
                }
            }   
        }        
        #endregion

        #region OnDisappearing
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            try
            {
                // Any exception lands in the empty catch, so if Cancel throws, the two Unsubscribe
                // calls below are skipped.
                homepageCustomerPageVM.CancelTokenSource.Cancel();

                MessagingCenter.Unsubscribe<string>(this, "GetNotiCount");
                MessagingCenter.Unsubscribe<string>(this, "FitbitConnect");
            }
            catch
            {
            }
        }
        #endregion

    }
}
