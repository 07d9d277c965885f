/*
 * View model for a page shown after an address change; it keeps the navigation passed in and
 * exposes one command that opens OtherPage.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using Plugin.Multilingual;
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class ChangeAddressSuccessPageVM : BaseViewModel
    {
        #region Constructors

        public ChangeAddressSuccessPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
          
            BackToMenuCommand = new DelegateCommand(BackToMenuCommandAsync);
        }

        #endregion

        #region Command

        public DelegateCommand BackToMenuCommand { get; }

        private async void BackToMenuCommandAsync(Object obj)
        {

            // Pushes rather than pops, so this page stays on the navigation stack beneath
            // OtherPage.
            await Navigation.PushAsync(new Other.OtherPage());

        }
        #endregion
    }
}
