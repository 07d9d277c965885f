using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    /// <summary>
    /// The page asking whether the user already has a policy; the choice itself is handled by the
    /// page, so the view model only takes the user back.
    /// </summary>
    public class ExistingOrNewCustomerPageVM : BaseViewModel
    {
        public ExistingOrNewCustomerPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }

        public DelegateCommand BackCommand { get; }

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
    }
}
