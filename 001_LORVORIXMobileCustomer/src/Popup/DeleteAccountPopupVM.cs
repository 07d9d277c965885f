/*
 * Backs a popup with two commands. Close only dismisses the popup. Continue clears the stored
 * access token, user id and the shared registration fields in Constants, waits one second,
 * dismisses the popup, then replaces the app's root page with a new navigation stack starting at
 * LandingPage.
 */
using System;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Views.Landing;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Popup
{
    public class DeleteAccountPopupVM : Views.BaseViewModel
    {
        private IEventTracker eventTracker;

        /// <summary>
        /// The base view model gets null, and navigation comes only from the argument.
        /// </summary>
        public DeleteAccountPopupVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;
            this.CloseCommand = new DelegateCommand(CloseCommandAsync);
            this.ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }
        public DelegateCommand CloseCommand { get; }
        public DelegateCommand ContinueCommand { get; }
        async void CloseCommandAsync(object obj)
        {
            await PopupNavigation.Instance.PopAsync(true);

        }

        /// <summary>
        /// Local data is cleared before any page changes, so no later page sees the old token or
        /// registration values.
        /// </summary>
        async void ContinueCommandAsync(object obj)
        {
            Settings.GeneralAccessToken = string.Empty;
            Constants.NewUserRegitration.email = string.Empty;
            Constants.NewUserRegitration.firstNameEN = string.Empty;
            Constants.NewUserRegitration.firstNameTH = string.Empty;
            Constants.NewUserRegitration.gender = string.Empty;
            Constants.NewUserRegitration.idCardNo = string.Empty;
            Constants.NewUserRegitration.lastNameEN = string.Empty;
            Constants.NewUserRegitration.lastNameTH = string.Empty;
            Constants.NewUserRegitration.middleNameEN = string.Empty;
            Constants.NewUserRegitration.mobileNo = string.Empty;
            Constants.NewUserRegitration.nationality = string.Empty;
            Constants.NewUserRegitration.passportNo = string.Empty;
            Constants.NewUserRegitration.nationality = null;
            Settings.GeneralUserId = null;
            // Keeps the popup on screen for 1000 ms before it is dismissed.
            await System.Threading.Tasks.Task.Delay(1000);
            await PopupNavigation.Instance.PopAsync(true);
            // Setting MainPage discards the whole previous navigation stack, so back navigation
            // cannot return to earlier pages.
            Application.Current.MainPage = new NavigationPage(new LandingPage());
        }
    }
}
