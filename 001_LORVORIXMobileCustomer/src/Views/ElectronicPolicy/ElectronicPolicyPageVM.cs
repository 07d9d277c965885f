/*
 * Backs the electronic policy screen: its two commands move through the navigation stack given to
 * the constructor, one popping back to the previous page and the other pushing the policy email
 * page.
 */
using System;
using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;


namespace LORVORIX.MobileCustomer.Views.ElectronicPolicy
{
    public class ElectronicPolicyPageVM : BaseViewModel
    {
        public ElectronicPolicyPageVM(INavigation _Nav) : base(null)
        {
            // Both command handlers navigate through this stack.
            Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);
            NeedSomeDetailCommand = new DelegateCommand(NeedSomeDetailCommandAsync);
        }

        #region properties
        public DelegateCommand BackCommand { get; }
        public DelegateCommand NeedSomeDetailCommand { get; }
        #endregion

        #region methods

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        private async void NeedSomeDetailCommandAsync(object obj)
        {
            // Each run creates and pushes a fresh email page.
            await Navigation.PushAsync(new ElectronicPolicyEmailPage());
        }
        #endregion

    }
}
