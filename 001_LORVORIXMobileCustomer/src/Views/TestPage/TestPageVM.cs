/*
 * Offers a refresh command and an IsRefreshing flag to the page. Running the command sets the
 * flag, then queues a main-thread action that clears it again.
 */
using LORVORIX.MobileCustomer.Common;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.TestPage
{
    public class TestPageVM : BaseViewModel
    {
        bool _IsRefreshing;

        public TestPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            RefreshHomePage = new DelegateCommand(ExecuteRefreshHomePage);
        }

        #region-------------------------------------Icommand---------------------------------
        public DelegateCommand RefreshHomePage { get; }
        #endregion

        #region-------------------------------------two-way-binding---------------------------------
        public bool IsRefreshing
        {
            get { return _IsRefreshing; }
            set
            {
                // Notifies bindings only on a real change, so setting the same value twice raises
                // one event.
                if (_IsRefreshing != value)
                {
                    _IsRefreshing = value;
                    OnPropertyChanged("IsRefreshing");
                }
            }
        }
        private async void ExecuteRefreshHomePage(object obj)
        {
            IsRefreshing = true;
            // Nothing is awaited or loaded first, so the flag returns to false on the next
            // main-thread pass.
            Device.BeginInvokeOnMainThread(() =>
                                                 {
                                                     IsRefreshing = false;
                                                 });
        }
        #endregion

    }
}
