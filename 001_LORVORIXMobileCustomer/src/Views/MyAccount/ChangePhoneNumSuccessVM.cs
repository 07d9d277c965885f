/*
 * View model for a success screen after a phone number change. The constructor takes the
 * navigation, wires the Back and Continue commands, and records from Constants.IsPageType which
 * flow opened the screen. Continue rebuilds the navigation stack under the current page so that
 * popping reveals the account page, with the home page, plus the other page for the non-home flow,
 * beneath it. PhoneNumber and BatchNo raise change notifications for binding.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Views.Other;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class ChangePhoneNumSuccessVM : BaseViewModel
    {
        #region Declaration

        private string _PhoneNumber;
        private string _BatchNo;
        public string pageType = string.Empty;

        #endregion

        #region Constructor

        public ChangePhoneNumSuccessVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);

            // Any value other than "HomePage", including null, selects the "OthersPage" flow.
            if (Constants.IsPageType == "HomePage")
            {
                pageType = "HomePage";
            }
            else
            {
                pageType = "OthersPage";
            }
        }

        #endregion

        #region Properties

        public string PhoneNumber
        {
            get
            {
                return _PhoneNumber;
            }
            set
            {
                // Assigning an equal value raises no notification, so bindings are not refreshed.
                if (_PhoneNumber != value)
                {
                    _PhoneNumber = value;
                    OnPropertyChanged("PhoneNumber");
                }

            }
        }

        public string BatchNo
        {
            get
            {
                return _BatchNo;
            }
            set
            {
                if (_BatchNo != value)
                {
                    _BatchNo = value;
                    OnPropertyChanged("BatchNo");
                }
            }
        }

        public DelegateCommand BackCommand { get; }

        public DelegateCommand ContinueCommand { get; }

        #endregion

        #region Method

        /// <summary>
        /// Pops only this page, returning to whatever page lies beneath it.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        private async void ContinueCommandAsync(object obj)
        {
            if (pageType == "HomePage")
            {
                int PageConut = Navigation.NavigationStack.Count;
                // Removes every page except the top (current) one, back to front. Example with
                // stack [A,B,C,D], count 4: index 2 removes C, then index 1 removes B, then index
                // 0 removes A, leaving [D].
                for (int i = 0; i < PageConut - 1; i++)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[PageConut - i - 2]);
                }
                // Each insert goes directly below the current page, so the order of inserts
                // becomes the stack order: [Home, MyAccount, current].
                Navigation.InsertPageBefore(new HomepageCustomer.HomepageCustomerPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();
            }
            else
            {
                int PageConut = Navigation.NavigationStack.Count;
                for (int i = 0; i < PageConut - 1; i++)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[PageConut - i - 2]);
                }
                Navigation.InsertPageBefore(new HomepageCustomer.HomepageCustomerPage(), Navigation.NavigationStack.Last());
                // Here the stack becomes [Home, Other, MyAccount, current] before the pop.
                Navigation.InsertPageBefore(new OtherPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();
            }
        }

        #endregion
    }
}
