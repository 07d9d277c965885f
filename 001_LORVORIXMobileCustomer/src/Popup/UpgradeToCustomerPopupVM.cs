/*
 * Turns a popup into the entry point of an upgrade-to-customer flow: the bound Id and the two
 * commands drive it from the view. Continue writes the Id and fixed Thai nationality into shared
 * static Constants registration state and resets both consent parts. It then pushes the first
 * terms page on the injected navigation stack, closes the popup and records an analytics event.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views;
using LORVORIX.MobileCustomer.Views.TermsCondition;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Popup
{

    public class UpgradeToCustomerPopupVM : BaseViewModel
    {
        IEventTracker eventTracker;
        /// <summary>
        /// The navigation passed in is the page stack the terms page is pushed onto, separate from
        /// the popup stack.
        /// </summary>
        public UpgradeToCustomerPopupVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            CloseCommand = new DelegateCommand(CloseCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
            eventTracker = DependencyService.Get<IEventTracker>();

        }

        private string _Id;
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Change notification fires only when the value actually differs.
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }


        public DelegateCommand CloseCommand { get; }
        public DelegateCommand ContinueCommand { get; }
        private async void CloseCommandAsync(object obj)
        {
           await PopupNavigation.Instance.PopAsync(true);
        }

        private async void ContinueCommandAsync(object obj)
        {
            Constants.UpgradeFlag = true;
            Constants.Nationality = "Thai";
            Constants.NewUserRegitration.nationality = "Thai";
            if (Constants.UpgradeFlag == true)
            {
                Constants.Policy = "HavePolicy";
            }
            // The Id typed in the popup becomes the registration's ID card number.
            Constants.NewUserRegitration.idCardNo = Id;
            // Both consent parts go back to Idle so the terms pages start over.
            Constants.ConsentRegisterPart1 = ConsentState.Idle;
            Constants.ConsentRegisterPart2 = ConsentState.Idle;
            // The terms page is pushed before the popup is popped.
            await Navigation.PushAsync(new TermsAndConditionsPageOne("Thai"));
            await PopupNavigation.Instance.PopAsync(true);
            eventTracker.SendEvent("upgrade_2customer", (IDictionary<string, string>)null);
        }

    }
}
