/*
 * View model for a language-change page whose back command resets two shared static flags and then
 * pops the current page from the navigation stack.
 */
using System;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Language
{
    public class ChangeLanguagePageVM : BaseViewModel
    {
        #region CTOR

        public ChangeLanguagePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }
        private async void BackCommandAsync(object obj)
        {
            // Both flags are cleared before the pop is awaited, so they are already false while
            // the previous page reappears.
            Constants.IsSettingPage = false;
            Constants.IsLandingPage = false;
             await Navigation.PopAsync();
        }
        #endregion

        #region VARIABLES

        public DelegateCommand BackCommand { get; }
          #endregion
    }
}
