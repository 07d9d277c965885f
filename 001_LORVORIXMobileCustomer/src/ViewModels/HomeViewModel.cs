using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Views;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.ViewModels
{
    /// <summary>
    /// The local-authentication demo's home page: on iOS it asks Health Kit for access and keeps
    /// the step total with the others the app stores.
    /// </summary>
    public class HomeViewModel : BaseViewModel
    {
        public HomeViewModel(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
        }

        public bool IsiOS => Device.RuntimePlatform == Device.iOS;

        public void OnHealthKitAsync()
        {
            var healthKit = DependencyService.Get<IHealthKit>();
            healthKit.GetHealthPermissionAsync(granted =>
            {
                if (granted)
                    healthKit.FetchSteps(total => Helpers.Settings.GeneralTotalStepsCount = System.Math.Floor(total).ToString());
            });
        }
    }
}
