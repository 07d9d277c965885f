/*
 * View model for a success page with two commands on the injected navigation stack: one pops the
 * current page, the other pushes a new OtherPage.
 */
using System;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;

namespace LORVORIX.MobileCustomer.Views.ElectronicPolicy
{
    public class SuccessElePolicyPageVM : BaseViewModel
    {
        public SuccessElePolicyPageVM(INavigation _Nav) : base(null)
        {
            // Both command handlers use Navigation, so it must be set before either command fires.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            BackMenuPageCommand = new DelegateCommand(ExecuteBackMenuPageCommand);
        }

        #region Command

        public DelegateCommand BackCommand { get; }
        public DelegateCommand BackMenuPageCommand { get; }

        #region BackCommand

        /// <summary>
        /// An async void handler returns to the command before the pop finishes.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        #endregion

        #region BackMenuPageCommand

        private async void ExecuteBackMenuPageCommand(object obj)
        {
            // The success page stays on the stack beneath the pushed page.
            await Navigation.PushAsync(new Other.OtherPage());
        }

        #endregion
    }

    #endregion
}
