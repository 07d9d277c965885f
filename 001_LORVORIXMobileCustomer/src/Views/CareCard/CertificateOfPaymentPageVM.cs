/*
 * View model for a payment-certificate page: it holds an editable email and two commands that move
 * back or forward on the navigation stack passed to the constructor.
 */
using LORVORIX.MobileCustomer.Common;
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public class CertificateOfPaymentPageVM : BaseViewModel
    {
        string _Email = "sample.user@mail.example";

        /// <summary>
        /// The navigation is stored before the commands are created, because both command handlers
        /// use it.
        /// </summary>
        public CertificateOfPaymentPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ConfirmCommand = new DelegateCommand(ConfirmCommandAsync);
        }

        #region --- PROPERTIES ---
        public string Email
        {
            get { return _Email; }
            set
            {
                // Setting an equal value does not raise PropertyChanged, so bound views are not
                // refreshed for no change.
                if (_Email != value)
                {
                    _Email = value;
                    OnPropertyChanged("Email");
                }
            }
        }
        #endregion

        #region --- COMMANDS ---
        public DelegateCommand BackCommand { get; }
        public DelegateCommand ConfirmCommand { get; }
        #endregion

        #region --- METHODS ---
        /// <summary>
        /// Removes this page from the stack to return to the page that pushed it.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        async void ConfirmCommandAsync(object obj)
        {
            // The success page is pushed on top of this one, so going back from it returns here.
            await Navigation.PushAsync(new CertificateOfPaymentSuccessPage());
        }
        #endregion
    }
}
