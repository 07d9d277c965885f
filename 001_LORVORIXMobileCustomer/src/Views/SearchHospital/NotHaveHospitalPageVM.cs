using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using Plugin.Connectivity;
using LORVORIX.MobileCustomer.Model.Request;
using Xamarin.Essentials;
using LORVORIX.MobileCustomer.Model.Response;
using Plugin.Media;
using LORVORIX.MobileCustomer.Views.AccessingTheCustomerFileByPhoneOnly;
using LORVORIX.MobileCustomer.Views.ChangeRequestData;
using LORVORIX.MobileCustomer.Views.ProfileCustomer;
using LORVORIX.MobileCustomer.Views.HistoryOfServices;
using LORVORIX.MobileCustomer.Model;
using LORVORIX.MobileCustomer.Views.ConsentForExchangingMedicalInformation;
using LORVORIX.MobileCustomer.Views.DeliveryAreas;
using LORVORIX.MobileCustomer.Helpers.HospitalData;
using LORVORIX.MobileCustomer.Views.ListOfPatients;
using LORVORIX.MobileCustomer.Views.ConsentInformation;
using LORVORIX.MobileCustomer.Views.HospitalView;
using LORVORIX.MobileCustomer.Views.RequestForMedicalReport;
using LORVORIX.MobileCustomer.Views.PersonalInformation;
using LORVORIX.MobileCustomer.Views.MedRecord;
using Rg.Plugins.Popup.Extensions;
using LORVORIX.MobileCustomer.Views.PaymentPage;
using LORVORIX.MobileCustomer.Views.HospitalBalance;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.SearchTreatment;
using LORVORIX.MobileCustomer.Views.ChangePassword;
using LORVORIX.MobileCustomer.Views.Regis;
using LORVORIX.MobileCustomer.Views.Landing;
using LORVORIX.MobileCustomer.Views.HospitalNearYou;

namespace LORVORIX.MobileCustomer.Views.SearchHospital
{
    /// <summary>
    /// View model for the screen shown when no hospital matches; its only action sends the user
    /// back to a root page chosen by where they came from.
    /// </summary>
    public class NotHaveHospitalPageVM : BaseViewModel
    {
        private readonly IAdvertiseId _advertiseIdManager;

        public NotHaveHospitalPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;

            BacktoMainCommand = new DelegateCommand(ExecuteBacktoMainCommand);
            // Resolved here but not used by the back action.
            _advertiseIdManager = DependencyService.Get<IAdvertiseId>();
        }

        public DelegateCommand BacktoMainCommand { get; }

        /// <summary>
        /// Runs as async void with nothing awaited, so it completes synchronously when the command
        /// executes.
        /// </summary>
        private async void ExecuteBacktoMainCommand(object obj)
        {
            // The match is an exact, case-sensitive string comparison, so any other value,
            // including null, falls through to the landing screen.
            if(Settings.GeneralThisPage== "HomepageCustomerPage")
            {
                // Replacing MainPage rather than popping discards the whole current navigation
                // stack, so back cannot return to this screen.
                Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
            }
            else
            {
                Application.Current.MainPage = (new NavigationPage(new LandingPage()));
            }
            
        }

    }
}
