using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    /// <summary>
    /// The page shown when a phone number or e-mail cannot be changed until the other contact is
    /// on the profile: the page sets the texts, and the link opens the page that adds the missing
    /// contact.
    /// </summary>
    public class ChangePhonePageVM : BaseViewModel
    {
        string _Title;
        string _Message;
        string _Link;

        public ChangePhonePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            EmailLableCommand = new DelegateCommand(EmailLableCommandAsync);
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand EmailLableCommand { get; }

        public string Title
        {
            get { return _Title; }
            set { if (_Title != value) { _Title = value; OnPropertyChanged(nameof(Title)); } }
        }

        public string Message
        {
            get { return _Message; }
            set { if (_Message != value) { _Message = value; OnPropertyChanged(nameof(Message)); } }
        }

        public string Link
        {
            get { return _Link; }
            set { if (_Link != value) { _Link = value; OnPropertyChanged(nameof(Link)); } }
        }

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Same order as the page: the e-mail flag wins, so the link adds an e-mail; otherwise it
        /// adds a phone number.
        /// </summary>
        private async void EmailLableCommandAsync(object obj)
        {
            if (Constants.IsAddedEmail)
                await Navigation.PushAsync(new ChangeEmailPage());
            else if (Constants.IsAddedPhoneNum)
                await Navigation.PushAsync(new ChangePhoneNumberPage());
        }
    }
}
