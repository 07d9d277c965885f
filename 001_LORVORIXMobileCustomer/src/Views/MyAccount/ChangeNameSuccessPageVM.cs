/*
 * View model for the page shown after a name change, exposing a surname and batch number that
 * notify bound views when they change. Its back command simply pops the current page. The
 * back-to-account command clears every page beneath the current one and inserts the home page,
 * then MyAccountPage, with OtherPage between them on the non-home route. It then pops, so
 * MyAccountPage is shown. The route depends on pageType, which is fixed in the constructor.
 */
using System;
using System.Linq;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.Other;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    /// <summary>
    /// ChangeNameSuccessPageVM
    /// </summary>
    public class ChangeNameSuccessPageVM : BaseViewModel
    {
        string _ChangeNameSureName;
        string _BatchNo;
        public DelegateCommand BackCommand { get; }
        public DelegateCommand BackAccountCommand { get; }
        public DelegateCommand RecordCommandCommand { get; }
        /// <summary>
        /// Holds either "HomePage" or "OthersPage". It chooses which stack BackAccountCommandAsync
        /// rebuilds and is passed on to MyAccountPage.
        /// </summary>
        public string pageType = string.Empty;


        public ChangeNameSuccessPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync); ;
            BackAccountCommand = new DelegateCommand(BackAccountCommandAsync);

            // Constants.IsPageType is read only here, so a later change to it does not affect an
            // existing instance.
            if (Constants.IsPageType == "HomePage")
            {
                pageType = "HomePage";
            }
            else
            {
                pageType = "OthersPage";
            }
        }

        public string ChangeNameSureName
        {
            get { return _ChangeNameSureName; }
            set
            {
                // Skipping equal values means an assignment that changes nothing raises no
                // PropertyChanged.
                if (_ChangeNameSureName != value)
                {
                    _ChangeNameSureName = value;
                    OnPropertyChanged("ChangeNameSureName");
                }
            }
        }

        public string BatchNo
        {
            get { return _BatchNo; }
            set
            {
                if (_BatchNo != value)
                {
                    _BatchNo = value;
                    OnPropertyChanged("BatchNo");
                }
            }
        }

        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        async void ExecuteRecordCommandCommand(object obj)
        {
            await Navigation.PushAsync(new ChangeNameSuccessPage());
        }

        async void BackAccountCommandAsync(object obj)
        {
            if (pageType == "HomePage")
            {
                int mainPage = Navigation.NavigationStack.Count;
                // Each pass removes the page just below the top, and the stack shrinks as it goes.
                // For example, with [A,B,C,D] the passes remove C, then B, then A, leaving only D.
                for (int i = 0; i < mainPage - 1; i = i + 1)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[mainPage - i - 2]);
                }
                // Each insert goes directly beneath the current page, so pages appear in the order
                // they are inserted, giving [Home, MyAccount, current].
                Navigation.InsertPageBefore(new HomepageCustomer.HomepageCustomerPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                // Popping the current page leaves MyAccountPage on top.
                await Navigation.PopAsync();
            }
            else
            {
                int mainPage = Navigation.NavigationStack.Count;
                for (int i = 0; i < mainPage - 1; i = i + 1)
                {
                    Navigation.RemovePage(Navigation.NavigationStack[mainPage - i - 2]);
                }

                Navigation.InsertPageBefore(new HomepageCustomer.HomepageCustomerPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new OtherPage(), Navigation.NavigationStack.Last());
                Navigation.InsertPageBefore(new MyAccountPage(pageType), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();
            }
        }
    }
}
