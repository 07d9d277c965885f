/*
 * View model for the page after an online claim is submitted. It holds a batch number that
 * notifies bindings when it changes, and two commands that rebuild the navigation stack. Each
 * command removes middle pages, inserts its target page just below the current one, then pops
 * without animation so the target is shown.
 */
using System;
using System.Linq;

using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public class SubmitOnlineClaimPageVM : BaseViewModel
    {
        public SubmitOnlineClaimPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            ReturnClaimPageCommand = new Common.DelegateCommand(ReturnClaimPageCommandAsync);
            ClaimStatusCommand = new Common.DelegateCommand(ClaimStatusCommandAsync);
        }

        string _BatchNo;
        public string BatchNo
        {
            get => _BatchNo;
            set
            {
                if (_BatchNo != value)
                {
                    _BatchNo = value;
                    OnPropertyChanged("BatchNo");
                }
            }
        }

        public Common.DelegateCommand ReturnClaimPageCommand { get; }
        private async void ReturnClaimPageCommandAsync(object obj)
        {
            // clear page for make sure
            var _AllPage = Navigation.NavigationStack.Count;
            // Indices count down from just below the top, so earlier removals never shift later
            // targets: with stack A,B,C,D,E this removes D, C and B, leaving A,E.
            for (var i = 2; i <= _AllPage - 1; i++)
            {
                Navigation.RemovePage(Navigation.NavigationStack[_AllPage - i]);
            }

            // insert ClaimPage
            Navigation.InsertPageBefore(new ClaimPage(), Navigation.NavigationStack.Last());
            // Pop without animation drops the current page, leaving A,ClaimPage.
            await Navigation.PopAsync(false);
        }

        public Common.DelegateCommand ClaimStatusCommand { get; }
        private async void ClaimStatusCommandAsync(object obj)
        {
            // clear page for make sure
            var _AllPage = Navigation.NavigationStack.Count;
            // The bound stops one lower than above, so the second page is kept: A,B,C,D,E becomes
            // A,B,E, and after insert and pop, A,B,ClaimStatusPage.
            for (var i = 2; i <= _AllPage - 2; i++)
            {
                Navigation.RemovePage(Navigation.NavigationStack[_AllPage - i]);
            }

            // insert ClaimStatusPage
            Navigation.InsertPageBefore(new ClaimStatusPage(), Navigation.NavigationStack.Last());
            await Navigation.PopAsync(false);
        }
    }
}
