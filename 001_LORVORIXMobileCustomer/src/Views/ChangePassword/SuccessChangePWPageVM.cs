/*
 * Backs the screen shown after a password change, with one command that pops this page and one
 * that rebuilds the navigation stack before popping. Which stack it builds depends on the shared
 * static Constants.ForgotPassFlag: it lands on a login page when the flag is set, otherwise on
 * settings beneath the home and other pages.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.Login;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.Other;
using LORVORIX.MobileCustomer.Views.Setting;
using LORVORIX.MobileCustomer.Views.ChangePassword;

namespace LORVORIX.MobileCustomer.Views.ChangePassword
{
    public class SuccessChangePWPageVM : BaseViewModel
    {
        private string _NameBtn;

        public SuccessChangePWPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);
            ReturnSettingCommand = new DelegateCommand(ExecuteReturnSettingCommand);

        }

        public string NameBtn
        {
            get
            {
                return _NameBtn;
            }
            set
            {
                if (_NameBtn != value)
                {
                    _NameBtn = value;
                    OnPropertyChanged("NameBtn");
                }
            }
        }

        #region Commands

        public DelegateCommand BackCommand { get; }
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();

        }
        public DelegateCommand ReturnSettingCommand { get; }
        private async void ExecuteReturnSettingCommand(object obj)
        {
            if (Constants.ForgotPassFlag)
            {
                // Each pass removes the page just below the current one, so only the root and this
                // page remain; for example, [A,B,C,D,E] becomes [A,E].
                for (var i = Navigation.NavigationStack.Count; i > 2; i--)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[i - 2]);
                }
                // The login page goes below this page, so the pop that follows leaves [root,
                // login].
                Navigation.InsertPageBefore(new LoginPage(), Navigation.NavigationStack[Navigation.NavigationStack.Count - 1]);
                await Navigation.PopAsync();

                // Clearing the flag after navigating keeps a later visit to this page from taking
                // the login route again.
                Constants.ForgotPassFlag = false;
            }
            else
            {
                // Going down to i = 2 also removes the root, leaving only this page; for example,
                // [A,B,C,D,E] becomes [E].
                for (var i = Navigation.NavigationStack.Count; i > 1; i--)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[i - 2]);
                }
                // After these three inserts and the pop, the stack is [home, other, settings],
                // with settings shown.
                Navigation.InsertPageBefore(new HomepageCustomerPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new OtherPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new SettingsPage(null), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();
            }
        }
        #endregion
    }
}
