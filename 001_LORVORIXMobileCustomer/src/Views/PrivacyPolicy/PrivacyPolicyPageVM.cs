/*
 * Exposes a back command that pops the current page off the navigation stack handed in by the page
 * that creates this view model.
 */
using System;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Views.Landing;

namespace LORVORIX.MobileCustomer.Views.PrivacyPolicy
{
    public class PrivacyPolicyPageVM : BaseViewModel
    {
        public PrivacyPolicyPageVM(INavigation _Nav):base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }
        public DelegateCommand BackCommand {get;}

        private async void BackCommandAsync(object obj)
        {
            // Removes the top page of that stack, which is this page when the command fires from
            // it.
            await Navigation.PopAsync();
        }
    }
}
