/*
 * View model whose single OK command sends the app back to a new landing page.
 */
using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;
namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    public class RegisterMismatchPageVM : BaseViewModel
    {
        public RegisterMismatchPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            OkCommand = new DelegateCommand(OkCommandAsync);
        }
        public DelegateCommand OkCommand
        {
            get;
        }
        private void OkCommandAsync(object obj)
        {
            // Replacing the root page, rather than pushing onto Navigation, drops the current page
            // stack, so back navigation cannot return here.
            Application.Current.MainPage = new NavigationPage(new LORVORIX.MobileCustomer.Views.Landing.LandingPage());
        }
    }
}
