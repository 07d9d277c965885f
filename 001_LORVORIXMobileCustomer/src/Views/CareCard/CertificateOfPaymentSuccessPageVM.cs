/*
 * View model for a payment-success screen whose one command pushes a new Other page onto the
 * navigation stack passed to the constructor.
 */
using LORVORIX.MobileCustomer.Common;
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public class CertificateOfPaymentSuccessPageVM:BaseViewModel
    {
        public DelegateCommand BackToOtherCommand { get; }

        private async void BackToOtherCommandAsync(object obj)
        {
            await Navigation.PushAsync(new Other.OtherPage());
        }

        public CertificateOfPaymentSuccessPageVM(INavigation _Nav) : base(null)
        {
            // The command navigates through this stack, so it is set from the constructor
            // argument.
            Navigation = _Nav;
            BackToOtherCommand = new DelegateCommand(BackToOtherCommandAsync);
        }


    }
}
