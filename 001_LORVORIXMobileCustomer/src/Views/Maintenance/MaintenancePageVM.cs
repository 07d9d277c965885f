using LORVORIX.MobileCustomer.Common;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Maintenance
{
    public class MaintenancePageVM : BaseViewModel
    {
        public MaintenancePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            OkCommand = new DelegateCommand(OkCommandAsync);

        }
        public DelegateCommand OkCommand { get; }
        /// <summary>
        /// The name aside, this runs synchronously.
        /// </summary>
        private void OkCommandAsync(object obj)
        {
            // Quitting the application is what ends the app from the maintenance screen.
            Xamarin.Forms.Application.Current.Quit();
        }

     }
}
