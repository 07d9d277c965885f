/*
 * Page that shows the view model's app list in MainList, reloading it each time the page appears
 * and showing a loading flag while it loads. A tapped item is passed, with the section whose id
 * matches its sectionID, to the view model, which also handles hardware back presses.
 */
using LORVORIX.MobileCustomer.Models;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Telemed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Services : ContentPage
    {
        protected TelemedVM TM_VM;
        public Services()
        {
            InitializeComponent();
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            // The view model gets this page's Navigation and also serves as its binding context.
            TM_VM = new TelemedVM(Navigation);
            BindingContext = TM_VM;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            TM_VM.Showloading = true;
            await TM_VM.GetTelemedApps();
            // A null list leaves MainList's earlier items source in place.
            if (TM_VM.virtualAppList != null)
            {
                BindableLayout.SetItemsSource(MainList, TM_VM.virtualAppList);
            }
            TM_VM.Showloading = false;
        }

        private void SelectedItem_Tapped(object sender, EventArgs e)
        {
            VirtualAppList SVL = (sender as Grid).BindingContext as VirtualAppList;
            // FirstOrDefault gives null when no section id matches.
            VirtualSectionList VS = TM_VM.virtualAppList.Where(s => s.id == SVL.sectionID).FirstOrDefault();
            TM_VM.ApplicationTap(SVL,VS);
        }

        protected override bool OnBackButtonPressed()
        {
            TM_VM.BackToMainCommand.Execute(null);
            // Returning true cancels the default back navigation, leaving it to the command.
            return true;
        }
    }
}
