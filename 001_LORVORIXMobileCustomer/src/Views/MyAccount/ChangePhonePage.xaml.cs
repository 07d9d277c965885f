/*
 * Builds the page, binds it to a view model created with the page's navigation, and fills that
 * view model's title, message and link text from two flags in Constants, checking the email flag
 * first.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePhonePage : ContentPage
    {
        protected ChangePhonePageVM _changePhonePageVM;

        public ChangePhonePage()
        {
            InitializeComponent();

            _changePhonePageVM = new ChangePhonePageVM(this.Navigation);

            BindingContext = _changePhonePageVM;

            // Keeps the page's content inside the iOS safe area.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            // If both flags are true, only this branch runs; if neither is, Title, Message and
            // Link stay unset here.
            if (Constants.IsAddedEmail == true)
            {
                _changePhonePageVM.Title = AppResource.LabelChangePhoneNo;
                _changePhonePageVM.Message = AppResource.LblSorryEmail;
                _changePhonePageVM.Link = AppResource.LblPleaseEmailFirst;

            }
            else if (Constants.IsAddedPhoneNum == true)
            {
                _changePhonePageVM.Title = AppResource.LabelChangeEmail;
                _changePhonePageVM.Message = AppResource.LblSorryPhoneNo;
                _changePhonePageVM.Link = AppResource.LblPhoneNoFirst;

            }
        }
    }
}
