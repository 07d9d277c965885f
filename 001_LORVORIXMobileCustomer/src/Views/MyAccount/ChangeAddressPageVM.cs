/*
 * View model for an address-change page that holds five bindable address strings with preset
 * initial values and exposes two navigation commands. The back command pops the current page off
 * the navigation stack given to the constructor. The continue command pushes a new success page
 * and does not read the address fields.
 */
using LORVORIX.MobileCustomer.Common;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class ChangeAddressPageVM : BaseViewModel
    {
        string _ZipCode = "10110";
        string _Province = "Bangkok";
        string _District = "Bangkapi";
        string _SubDistrict = "Hua Mak";
        string _Address = "99 ตัวอย่างเรสซิเดนซ์ ห้อง 101";
        public ChangeAddressPageVM(Xamarin.Forms.INavigation _Nav):base(null)
        {
            // Both command handlers call through Navigation, so it must be set before either
            // command can run.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }
        #region Public
        /// <summary>
        /// Each setter raises a change notice only when the new string differs, so assigning an
        /// equal value does not refresh bindings.
        /// </summary>
        public string ZipCode { get { return _ZipCode; } set { if (_ZipCode != value) { _ZipCode = value; OnPropertyChanged("ZipCode"); } } }
        public string Province { get { return _Province; } set { if (_Province != value) { _Province = value; OnPropertyChanged("Province"); } } }
        public string District { get { return _District; } set { if (_District != value) { _District = value; OnPropertyChanged("District"); } } }
        public string SubDistrict { get { return _SubDistrict; } set { if (_SubDistrict != value) { _SubDistrict = value; OnPropertyChanged("SubDistrict"); } } }
        public string Address { get { return _Address; } set { if (_Address != value) { _Address = value; OnPropertyChanged("Address"); } } }

        public DelegateCommand BackCommand { get; }

        public DelegateCommand ContinueCommand { get; }
        #endregion
        #region Private
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        /// <summary>
        /// The command argument is ignored.
        /// </summary>
        private async void ContinueCommandAsync(object obj)
        {
            await Navigation.PushAsync(new ChangeAddressSuccessPage());
        }
        #endregion
    }
}
