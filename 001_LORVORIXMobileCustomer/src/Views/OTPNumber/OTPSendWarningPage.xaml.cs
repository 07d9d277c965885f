using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.OTPNumber
{
    /// <summary>
    /// Tells the user that a one-time code is being sent before their phone number or e-mail
    /// changes, and sends it; the code goes to the contact that is not being changed.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OTPSendWarningPage : ContentPage
    {
        protected OTPSendWarningPageVM otpSendWarningPageVM;

        public OTPSendWarningPage(string PageType)
        {
            InitializeComponent();
            otpSendWarningPageVM = new OTPSendWarningPageVM(Navigation) { PageType = PageType };
            BindingContext = otpSendWarningPageVM;
            var phone = PageType == "ChangePhoneNumber";
            otpSendWarningPageVM.Title = phone ? AppResource.LabelChangePhoneNo : AppResource.LabelChangeEmail;
            otpSendWarningPageVM.Message = AppResource.LabelOTPPage + ": " + (phone ? Settings.GeneralEmailAddress : Settings.GeneralPhoneNumber);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            UserDialogs.Instance.ShowLoading();
            await otpSendWarningPageVM.GetOtpCode();
        }
    }
}
