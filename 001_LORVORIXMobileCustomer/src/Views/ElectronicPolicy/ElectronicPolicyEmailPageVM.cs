using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.ElectronicPolicy
{
    /// <summary>
    /// The address the electronic policy is sent to; it starts as the e-mail on the profile and
    /// the user may edit it on the page.
    /// </summary>
    public class ElectronicPolicyEmailPageVM : BaseViewModel
    {
        private string _Email = Settings.GeneralEmailAddress;

        public ElectronicPolicyEmailPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }

        public DelegateCommand BackCommand { get; }

        public string Email
        {
            get { return _Email; }
            set
            {
                if (_Email != value)
                {
                    _Email = value;
                    OnPropertyChanged(nameof(Email));
                }
            }
        }

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
    }
}
