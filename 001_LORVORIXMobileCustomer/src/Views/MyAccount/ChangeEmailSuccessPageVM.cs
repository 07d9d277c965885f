/*
 * View model for the screen shown after an email change succeeds, exposing Email and BatchNo as
 * bindable properties plus back and my-account commands. The constructor reads
 * Constants.IsPageType once to fix pageType. MyAccountCommand later uses pageType to rebuild the
 * navigation stack underneath the current page, then pops it so the user lands on MyAccountPage
 * with a matching history behind it.
 */
using System;
using System.Linq;
using LORVORIX.MobileCustomer.Views.MyAccount;

using Xamarin.Essentials;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.Other;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class ChangeEmailSuccessPageVM : BaseViewModel
    {
        #region Fields
        string _Email;
        /// <summary>
        /// Set once in the constructor: any IsPageType other than "HomePage" becomes "OthersPage",
        /// and it is passed on to MyAccountPage.
        /// </summary>
        public string pageType = string.Empty;
        string _BatchNo;
        #endregion
        #region Constructors
        /// <summary>
        /// Primary constructor  
        /// </summary>
        public ChangeEmailSuccessPageVM(INavigation _Nav)
            : base(null)
        {
            this.Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            MyAccountCommand = new DelegateCommand(MyAccountCommandAsync);
            if(Constants.IsPageType == "HomePage") {
                pageType = "HomePage";
            }
            else {
                pageType = "OthersPage";
            }
        }
        #endregion
        #region Properties
        public string Email
        {
            set
            {
                // Skipping equal values keeps PropertyChanged from firing when the binding writes
                // back the same text.
                if (_Email != value)
                {
                    _Email = value;
                    OnPropertyChanged(nameof(Email));
                }
            }
            get
            {
                return _Email;
            }
        }
        public string BatchNo
        {
            set
            {
                if (_BatchNo != value)
                {
                    _BatchNo = value;
                    OnPropertyChanged(nameof(BatchNo));
                }
            }
            get
            {
                return _BatchNo;
            }
        }
        #endregion
        #region Commands
        public DelegateCommand BackCommand { get; }
        #endregion

        #region Commands
        public DelegateCommand MyAccountCommand { get; }
        #endregion
        #region Methods
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        private async void MyAccountCommandAsync(object obj)
        {
            if (pageType == "HomePage")
            {
                // Removes every page below the top. The index uses the original count, so with 4
                // pages it removes index 2, then 1, then 0 as the stack shrinks, leaving only the
                // current page; with 1 page nothing is removed.
                var count = Navigation.NavigationStack.Count;
                for (int i = 0; i < count - 1; i++)
                    Navigation.RemovePage(Navigation.NavigationStack[count - i - 2]);
                // Insertions go before the current page, so after PopAsync the stack is
                // HomepageCustomerPage then MyAccountPage on top.
                Navigation.InsertPageBefore(new HomepageCustomerPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();
            }
            else
            {
                var Count = Navigation.NavigationStack.Count;
                for (int i = 0; i < Count - 1; i++)
                    Navigation.RemovePage(Navigation.NavigationStack[Count - i - 2]);
                // Same rebuild as the home branch, but OtherPage sits between the home page and
                // MyAccountPage, so back from MyAccountPage returns to OtherPage.
                Navigation.InsertPageBefore(new HomepageCustomerPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new OtherPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();
            }
        }
        #endregion
    }
}
