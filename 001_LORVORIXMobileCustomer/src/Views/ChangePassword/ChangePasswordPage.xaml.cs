/*
 * Code-behind for a password change screen that builds its view model with the page's navigation,
 * binds to it and turns on the iOS safe area. Three label tap handlers each pick one of three
 * fields by setting one view model flag true, clearing the other two, and resetting currentPinPos
 * to 0.
 */
using System;
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.ChangePassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
        /// <summary>
        /// Kept as a field so the tap handlers can change the same instance that serves as the
        /// binding context.
        /// </summary>
        protected ChangePasswordPageVM changePasswordPageVM;
        public ChangePasswordPage()
        {
            InitializeComponent();

            // Created after InitializeComponent, so the named controls already exist when the
            // handlers first run.
            changePasswordPageVM = new ChangePasswordPageVM(this.Navigation);
            BindingContext = changePasswordPageVM;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<iOS>(), true);
        }
        void LblCurrentPW_Tapped(System.Object sender, System.EventArgs e)
        {
            // Only this handler shows TxtCurrentPW and KeyboardPassword; the other two leave
            // visibility unchanged.
            TxtCurrentPW.IsVisible = true;
            changePasswordPageVM.IsCurrentPW = true;
            changePasswordPageVM.IsNewPW = false;
            changePasswordPageVM.IsConfirmNewPW = false;
            // Resetting to 0 on every selection keeps the previous field's position from carrying
            // over.
            changePasswordPageVM.currentPinPos = 0;
            KeyboardPassword.IsVisible = true;
        }
        void LblNewPW_Tapped(System.Object sender, System.EventArgs e)
        {
            changePasswordPageVM.IsNewPW = true;
            changePasswordPageVM.IsCurrentPW = false;
            changePasswordPageVM.IsConfirmNewPW = false;
            changePasswordPageVM.currentPinPos = 0;
        }
        void LblConfirmPW_Tapped(System.Object sender, System.EventArgs e)
        {
            changePasswordPageVM.IsConfirmNewPW = true;
            changePasswordPageVM.IsCurrentPW = false;
            changePasswordPageVM.IsNewPW = false;
            changePasswordPageVM.currentPinPos = 0;
        }
        void CurrentPWEyeColse_Tapped(System.Object sender, System.EventArgs e)
        {
            
        }

        void NewPWEyeColse_Tapped(System.Object sender, System.EventArgs e)
        {
        }

        void ConfrimPWEyeColse_Tapped(System.Object sender, System.EventArgs e)
        {
        }
    }
}
