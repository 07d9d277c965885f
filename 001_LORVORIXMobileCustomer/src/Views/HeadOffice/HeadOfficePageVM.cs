/*
 * View model for a head office page with two commands: one pops the current page from the
 * navigation stack passed to the constructor, and the other hands a tel: URI to the launcher
 * helper.
 */
using System;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.HeadOffice
{
    public class HeadOfficePageVM : BaseViewModel
    {
        public HeadOfficePageVM(INavigation _Nav): base(null)
        {
            Navigation = _Nav;
            BackCommand= new DelegateCommand(BackCommandAsync);
            CallServiceCenterCommand = new DelegateCommand(ExecuteCallServiceCenterCommand);
        }
        public DelegateCommand BackCommand { get; }
        public DelegateCommand CallServiceCenterCommand { get; }
        private async void BackCommandAsync(object obj)
        {
            // This relies on the INavigation stored in the constructor; the page being popped must
            // have been pushed onto that stack.
            await Navigation.PopAsync();
        }
        private async void ExecuteCallServiceCenterCommand(object obj)
        {
            LauncherExtension.Launcher(new Uri($"tel:5550100"));
        }
    }
}
