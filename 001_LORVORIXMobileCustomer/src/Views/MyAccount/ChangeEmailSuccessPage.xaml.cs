/*
 * Displays the outcome of an email change. Each constructor binds a fresh view model that holds
 * the page's Navigation and the email from Settings. Constants.UserPolicyStatus decides which of
 * two layout stacks is shown. A false flag switches that stack from its success panel to its
 * unsuccess panel. OnAppearing fills in the batch label only in the policy layout.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeEmailSuccessPage : ContentPage
    {
        protected ChangeEmailSuccessPageVM changeEmailSuccessPageVM;
        /// <summary>
        /// Only the flag constructor sets this, so it stays false after the parameterless
        /// constructor, which never reads it.
        /// </summary>
        protected bool flagCheck;
        public ChangeEmailSuccessPage()
        {
            InitializeComponent();

            changeEmailSuccessPageVM = new ChangeEmailSuccessPageVM(Navigation);
            BindingContext = changeEmailSuccessPageVM;
            // The email is copied once during construction, so a later change to Settings does not
            // update the page.
            changeEmailSuccessPageVM.Email = Settings.GeneralEmailAddress;
            On<iOS>().SetUseSafeArea(true);
            if(!Constants.UserPolicyStatus)
            {
                StkWithPolicy.IsVisible = false;
                StkWithoutPolicy.IsVisible = true;
            }
            else
            {
                StkWithPolicy.IsVisible = true;
                StkWithoutPolicy.IsVisible = false;
            }
        }

        /// <summary>
        /// Passing true gives the same layout as the parameterless constructor.
        /// </summary>
        public ChangeEmailSuccessPage(bool _flag)
        {
            InitializeComponent();

            changeEmailSuccessPageVM = new ChangeEmailSuccessPageVM(Navigation);
            BindingContext = changeEmailSuccessPageVM;
            flagCheck = _flag;
            changeEmailSuccessPageVM.Email = Settings.GeneralEmailAddress;
            On<iOS>().SetUseSafeArea(true);


            if (!Constants.UserPolicyStatus)
            {
                StkWithPolicy.IsVisible = false;
                StkWithoutPolicy.IsVisible = true;
                // The panels are switched only inside the stack that is currently visible.
                if (!flagCheck)
                {
                    stkSuccess1.IsVisible = false;
                    stkUnsuccess1.IsVisible = true;
                }
            }
            else
            {
                StkWithPolicy.IsVisible = true;
                StkWithoutPolicy.IsVisible = false;
                if (!flagCheck)
                {
                    stkSuccess0.IsVisible = false;
                    stkUnsuccess0.IsVisible = true;
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Constants.UserPolicyStatus)
            {
                // This runs each time the page appears, so it picks up the current
                // Constants.BatchNumber; without policy status, BatchNo is left unchanged.
                changeEmailSuccessPageVM.BatchNo = "Batch No. " + Constants.BatchNumber;
            }
        }
    }
}
