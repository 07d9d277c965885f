/*
 * View model for a claim start page that offers two navigation commands. Back pops the current
 * page, while start claiming swaps the top page for the terms-and-conditions page, so going back
 * from there skips this page.
 */
using System;
using System.Linq;
using LORVORIX.MobileCustomer.Common;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public class OnlineClaimPageVM : BaseViewModel
    {
        public OnlineClaimPageVM(INavigation _Nav) : base(null)
        {
            // Both commands use this navigation handle, so it must be set before either command
            // runs.
            this.Navigation = _Nav;
            this.BackCommand = new DelegateCommand(BackCommandAsync);
            this.StartClaimingCommand = new DelegateCommand(StartClaimingCommandAsync);
        }
        
        public DelegateCommand BackCommand { get; }

        public DelegateCommand StartClaimingCommand { get; }

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        private async void StartClaimingCommandAsync(object obj)
        {
            // Inserting the terms page under the top entry and then popping it lands the user on
            // the terms page. Last() throws if the navigation stack is empty.
            Navigation.InsertPageBefore(new OnlineClaimTermConditionPage(), Navigation.NavigationStack.Last());
            await Navigation.PopAsync();
        }

    }
}
