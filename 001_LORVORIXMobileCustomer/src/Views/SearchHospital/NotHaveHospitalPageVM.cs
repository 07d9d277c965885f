/*
 * Page view model whose one command replaces the app's root page, choosing the customer homepage
 * or the landing page from a stored setting naming a page.
 */
using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.ChangePassword;
using LORVORIX.MobileCustomer.Views.Landing;

namespace LORVORIX.MobileCustomer.Views.SearchHospital
{
    public class NotHaveHospitalPageVM : BaseViewModel
    {
        private readonly IAdvertiseId _advertiseIdManager;

        public NotHaveHospitalPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;

            BacktoMainCommand = new DelegateCommand(ExecuteBacktoMainCommand);
            _advertiseIdManager = DependencyService.Get<IAdvertiseId>();
        }

        public DelegateCommand BacktoMainCommand { get; }

        private async void ExecuteBacktoMainCommand(object obj)
        {
            // The match is exact and case-sensitive, so any other value, null included, falls
            // through to the landing page.
            if(Settings.GeneralThisPage== "HomepageCustomerPage")
            {
                // Assigning MainPage swaps the whole root, so the current navigation stack is
                // discarded rather than popped, and back cannot return here.
                Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
            }
            else
            {
                Application.Current.MainPage = (new NavigationPage(new LandingPage()));
            }
            
        }

    }
}
