/*
 * Shows a list of affiliated hospitals held by the view model, with a search box that filters it,
 * row taps that open a details page, and a tap action that dials a hospital's number. Each time
 * the page appears, it gives the view model a new CancellationTokenSource and awaits
 * GetAllOrganization. When the page disappears, it cancels that source. Errors from both steps are
 * swallowed by empty catch blocks. Selecting a row sends a "hospitals_list" tracking event before
 * the details page is pushed.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.AffiliatHospital
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AffiliatHospitalPage : ContentPage, INavigationActionBarConfig
    {
        public int AnimationStyle { get; set; }
        /// <summary>
        /// Holds the last number dialled by ContactUs_Tapped, without the "tel:" prefix.
        /// </summary>
        public string PhoneNumber = string.Empty;
        protected AffiliatHospitalPageVM affiliatHospitalPageVM;
        public AffiliatHospitalPage()
        {
            InitializeComponent();
            // The view model gets this page's navigation stack and the page itself, and becomes
            // the binding context, so XAML bindings resolve against it.
            affiliatHospitalPageVM = new AffiliatHospitalPageVM(this.Navigation, this);
            BindingContext = affiliatHospitalPageVM;
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            AnimationStyle = 0;
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // A new source is made on every appearance because a cancelled source cannot be
                // reset, and OnDisappearing cancels this instance.
                affiliatHospitalPageVM.CancelTokenSource = new System.Threading.CancellationTokenSource();
                await affiliatHospitalPageVM.GetAllOrganization();
            }
            catch { }
        }

        private async void AllHospitalList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem on the next line raises ItemSelected again with null, and this
            // return stops that second pass.
            if (e.SelectedItem == null) return;
            (sender as ListView).SelectedItem = null; // de-select the row
            AllOrganizations orgnization = e.SelectedItem as AllOrganizations;
            Dictionary<string, string> paramiters = new Dictionary<string, string> { { "hospital_id", orgnization.id }, { "hospital_no", orgnization.no.ToString() }, { "hospital_name_th", orgnization.hospitalTH }, { "hospital_name_en", orgnization.hospitalENG } };
            affiliatHospitalPageVM.eventTracker.SendEvent("hospitals_list", paramiters);
            await Navigation.PushAsync(new HospitalDetails(orgnization, null, null));
        }
        private void CustomEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // While the list is empty, the search box leaves ItemsSource unchanged.
            if (affiliatHospitalPageVM.AllOrganizationList.Any())
            {
                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    // Empty text restores the full list; otherwise rows are kept whose
                    // HospitalName contains the text regardless of case, so "city" matches "City
                    // Hospital".
                    if (String.IsNullOrEmpty(e.NewTextValue))
                    {
                        AllHospitalList.ItemsSource = affiliatHospitalPageVM.AllOrganizationList;
                    }
                    else
                    {
                        var filter = txtSearch.Text;
                        // Where is lazy, so the match runs when the ListView enumerates the
                        // result, using the captured filter text.
                        AllHospitalList.ItemsSource = affiliatHospitalPageVM.AllOrganizationList.Where(x => x.HospitalName.ToLower().Contains(filter.ToLower()));
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(e.NewTextValue))
                    {
                        AllHospitalList.ItemsSource = affiliatHospitalPageVM.AllOrganizationList;
                    }
                    else
                    {
                        var filter = txtSearch.Text;
                        AllHospitalList.ItemsSource = affiliatHospitalPageVM.AllOrganizationList.Where(x => x.HospitalName.ToLower().Contains(filter.ToLower()));
                    }
                }
            }
        }
        private void ContactUs_Tapped(object sender, EventArgs e)
        {
            // The tapped Grid's binding context is the row's AllOrganizations item.
            var details = (sender as Grid).BindingContext as AllOrganizations;
            PhoneNumber = details.forAutomaticCall;
            LauncherExtension.Launcher(new Uri("tel:" + PhoneNumber));
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // This signals cancellation to any work that received this visit's token.
                affiliatHospitalPageVM.CancelTokenSource.Cancel();
            }
            catch { }
        }

    }
}
