/*
 * View model for a page whose one command takes the user back by popping the current page off the
 * navigation stack passed to the constructor.
 */
namespace LORVORIX.MobileCustomer.Views.PageNotHave
{
    using LORVORIX.MobileCustomer.Common;
    using LORVORIX.MobileCustomer.Interfaces;
    using SimpleAuth;
    using System;
    using Xamarin.Forms;
    using LORVORIX.MobileCustomer.Helpers;
    using Plugin.Settings;
    using Plugin.Settings.Abstractions;

    public class NotHavePageVM: BaseViewModel
    {

        private readonly IAdvertiseId _advertiseIdManager;
        public DelegateCommand BacktoMainCommand { get; private set; }

        public NotHavePageVM(INavigation _Nav) : base(null)
        {
            // The back command pops through this Navigation, so it must be set before the command
            // can run.
            Navigation = _Nav;
            BacktoMainCommand = new DelegateCommand(ExecuteBacktoMainCommand);
            _advertiseIdManager = DependencyService.Get<IAdvertiseId>();
        }

        private async void ExecuteBacktoMainCommand(object obj)
        {
           // Passing false pops the page with no transition animation.
           await Navigation.PopAsync(false);
        }

    }
}
