/*
 * Builds the confirmation screen shown after a phone number change. It binds a
 * ChangePhoneNumSuccessVM, passes it the stored phone number, and shows either the with-policy or
 * without-policy panel depending on Constants.UserPolicyStatus. The constructor that takes a flag
 * can also swap the success panel for the failure panel. Each time the page appears, it sets the
 * batch label text when a policy is active.
 */
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.ViewModels;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using static LORVORIX.MobileCustomer.Helpers.Constants;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePhoneNumSuccessPage : ContentPage
    {
        /// <summary>
        /// Created in each constructor and read again in OnAppearing, so the bound view model stays
        /// the same for the page's whole life.
        /// </summary>
        protected ChangePhoneNumSuccessVM changePhoneNumSuccessVM;
        protected bool flagCheck;
        public ChangePhoneNumSuccessPage()
        {
            InitializeComponent();
            changePhoneNumSuccessVM = new ChangePhoneNumSuccessVM(Navigation);
            BindingContext = changePhoneNumSuccessVM;
            // A single leading "0" is dropped before display, so "0712" becomes "712"; any other
            // number is passed through unchanged.
            if (Settings.GeneralPhoneNumber[0].ToString() == "0")
            {
                string WithoutZero;
                WithoutZero = Settings.GeneralPhoneNumber.Remove(0, 1);
                changePhoneNumSuccessVM.PhoneNumber = WithoutZero;
            }
            else
            {
                changePhoneNumSuccessVM.PhoneNumber = Settings.GeneralPhoneNumber;
            }
            #region "iOS"
            On<iOS>().SetUseSafeArea(true);
            #endregion

            #region "With/Without policy"
            // Exactly one of the two policy panels is made visible, and that choice is fixed when
            // the page is built.
            if (Constants.UserPolicyStatus == false)
            {
                StkWithPolicy.IsVisible = false;
                StkWithoutPolicy.IsVisible = true;
            }
            else
            {
                StkWithPolicy.IsVisible = true;
                StkWithoutPolicy.IsVisible = false;
            }
            #endregion

        }
        public ChangePhoneNumSuccessPage(bool _flag)
        {
            InitializeComponent();
            changePhoneNumSuccessVM = new ChangePhoneNumSuccessVM(Navigation);
            BindingContext = changePhoneNumSuccessVM;

            // False marks a failed change, while true leaves the success and failure panels as the
            // markup sets them.
            flagCheck = _flag;
            if (Settings.GeneralPhoneNumber[0].ToString() == "0")
            {
                string WithoutZero;
                WithoutZero = Settings.GeneralPhoneNumber.Remove(0, 1);
                changePhoneNumSuccessVM.PhoneNumber = WithoutZero;
            }
            else
            {
                changePhoneNumSuccessVM.PhoneNumber = Settings.GeneralPhoneNumber;
            }
            #region "iOS"
            On<iOS>().SetUseSafeArea(true);
            #endregion

            #region "With/Without policy"
            if (Constants.UserPolicyStatus == false)
            {
                StkWithPolicy.IsVisible = false;
                StkWithoutPolicy.IsVisible = true;
                // Only the panels inside the visible policy panel are swapped, so stkSuccess1 and
                // stkUnsuccess1 apply to the no-policy case and the 0 pair to the policy case.
                if (flagCheck == false)
                {
                    stkSuccess1.IsVisible = false;
                    stkUnsuccess1.IsVisible = true;
                }
            }
            else
            {
                StkWithPolicy.IsVisible = true;
                StkWithoutPolicy.IsVisible = false;
                if (flagCheck == false)
                {
                    stkSuccess0.IsVisible = false;
                    stkUnsuccess0.IsVisible = true;
                }
            }
            #endregion

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, so the label picks up the current
            // Constants.BatchNumber each time. When no policy is active, BatchNo is left as it
            // was.
            if (Constants.UserPolicyStatus == true)
            {
                changePhoneNumSuccessVM.BatchNo = "Batch No. " + Constants.BatchNumber;
            }

        }
    }
}
