/*
 * Shows a virtual section's picture, a Thai or English info message and a remark, and passes the
 * chosen virtual app's link to TelemedVM when tapped. Back navigation, from the page action or the
 * device button, also goes through the view model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Views.Telemed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GoToAppPage : ContentPage
    {
        VirtualAppList virtualapp = new VirtualAppList();
        VirtualSectionList virtualSection = new VirtualSectionList();

        protected TelemedVM TM_VM;

        public GoToAppPage(VirtualAppList vapp, VirtualSectionList vsec)
        {
            InitializeComponent();
            On<iOS>().SetUseSafeArea(true);
            // The view model gets this page's Navigation, so every page change below goes through
            // it.
            TM_VM = new TelemedVM(Navigation);
            virtualapp = vapp;
            virtualSection = vsec;

            // This reads virtualSection, so it must run after the constructor arguments are stored
            // above.
            SectionImg.Source = virtualSection.picture;

            // Only the exact value "Thai" picks Thai text; any other setting falls back to
            // English.
            sec_1.Text = Settings.GeneralSelectedLanguage == "Thai" ? virtualSection.infoMessageTH : virtualSection.infoMessageEN;

            sec_2.Text = Settings.GeneralSelectedLanguage == "Thai" ? "หมายเหตุ : " + virtualSection.remarkMessageTH : "Remark : " + virtualSection.remarkMessageEN;

        }

        void GoToAppTapped(object sender, System.EventArgs e)
        {
            // Uses the link of the app passed to the constructor, not a default instance.
            TM_VM.GoToAppTap(virtualapp.link);
        }

        /***************    Action        ***************/
        /// <summary>
        /// Action - Back to previous page
        /// </summary>
        void BackToPreviousPage(object sender, System.EventArgs e)
        {
            TM_VM.BackToPreviousPage();
        }

        /// <summary>
        /// Handles the device back button by returning to the previous page.
        /// </summary>
        /// <returns>Always <c>true</c>, the press is handled here.</returns>
        protected override bool OnBackButtonPressed()
        {
            TM_VM.BackToPreviousPage();
            // Returning true stops the platform's default back handling, so only the view model
            // navigates.
            return true;
        }


    }
}
