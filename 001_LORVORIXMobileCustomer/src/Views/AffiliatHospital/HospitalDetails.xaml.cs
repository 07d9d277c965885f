/*
 * Displays one hospital's name, address, phone numbers and coordinates by copying them from a
 * caller-supplied object into a view model that the page binds to. The constructor creates the
 * view model with the page's Navigation and sets it as binding context. It then fills it from up
 * to three possible sources, checked in a fixed order. Each later non-null source overwrites what
 * an earlier one set, and the selected language decides between Thai and English text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using LORVORIX.MobileCustomer.ViewModels;
using Newtonsoft.Json;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Views.AffiliatHospital
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HospitalDetails : ContentPage
    {
        /// <summary>
        /// Also serves as the BindingContext, so the page's bindings read the values assigned in
        /// the constructor.
        /// </summary>
        protected HospitalDetailsVM hospitalDetailsVM;
        public HospitalDetails(AllOrganizations hospital, AllProvinceHospital hospitalLists, AllHospital serachList)
        {
            InitializeComponent();
            hospitalDetailsVM = new HospitalDetailsVM(Navigation);
            this.BindingContext = hospitalDetailsVM;
            if (hospital != null)
            {
                // Only the exact string "Thai" selects the Thai fields; any other value, including
                // null, falls through to the English ones.
                if (Settings.GeneralSelectedLanguage=="Thai")
                {
                    hospitalDetailsVM.HosName = hospital.hospitalTH;
                    hospitalDetailsVM.Address = hospital.addressTH;
                }
                else
                {
                    hospitalDetailsVM.HosName = hospital.hospitalENG;
                    hospitalDetailsVM.Address = hospital.addressEN;
                }
                hospitalDetailsVM.Call = hospital.phoneNo;
                hospitalDetailsVM.PhoneNumber = hospital.forAutomaticCall;
                hospitalDetailsVM.HospitalLat = hospital.latitude.ToString();
                hospitalDetailsVM.HospitalLog = hospital.longitude.ToString();
            }
            // Checked after hospital, so when both are non-null these values replace the ones set
            // above.
            if (hospitalLists != null)
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    hospitalDetailsVM.HosName = hospitalLists.hospitalTH;
                    hospitalDetailsVM.Address = hospitalLists.addressTH;
                }
                else
                {
                    hospitalDetailsVM.HosName = hospitalLists.hospitalENG;
                    hospitalDetailsVM.Address = hospitalLists.addressEN;
                }
                hospitalDetailsVM.Call = hospitalLists.phoneNo;
                hospitalDetailsVM.PhoneNumber = hospitalLists.forAutomaticCall;
                hospitalDetailsVM.HospitalLat = hospitalLists.latitude.ToString();
                hospitalDetailsVM.HospitalLog = hospitalLists.longitude.ToString();
            }
            // Checked last, so a non-null search result wins over both other arguments; if all
            // three are null, none of these properties is assigned.
            if (serachList != null)
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    hospitalDetailsVM.HosName = serachList.hospitalTH;
                    hospitalDetailsVM.Address = serachList.addressTH;
                }
                else
                {
                    hospitalDetailsVM.HosName = serachList.hospitalENG;
                    hospitalDetailsVM.Address = serachList.addressEN;
                }
                hospitalDetailsVM.Call = serachList.phoneNo;
                hospitalDetailsVM.PhoneNumber = serachList.forAutomaticCall;
                hospitalDetailsVM.HospitalLat = serachList.latitude.ToString();
                hospitalDetailsVM.HospitalLog = serachList.longitude.ToString();
            }
            // Keeps the page's content inside the iOS safe area.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
        }
        /// <summary>
        /// Adds nothing beyond the base behaviour.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
