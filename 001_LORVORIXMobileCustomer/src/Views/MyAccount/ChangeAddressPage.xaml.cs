/*
 * Code-behind for an address form that binds the page to a new ChangeAddressPageVM and keeps
 * safe-area insets on iOS. Tapping a province, district or sub-district row focuses its picker.
 * Each real selection writes the chosen item text into the view model and swaps the Continue
 * button for the blue one.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeAddressPage : ContentPage
    {
        /// <summary>
        /// Shared view model: the constructor binds it, and the selection handlers write the chosen
        /// values into it.
        /// </summary>
        protected ChangeAddressPageVM changeAddressPageVM;


        public ChangeAddressPage()
        {
            InitializeComponent();

            changeAddressPageVM = new ChangeAddressPageVM(Navigation);
            BindingContext = changeAddressPageVM;

            // Keeps page content inside the iOS safe area so it stays clear of the notch and home
            // indicator.
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }

        void PickerProvince_Tapped(System.Object sender, System.EventArgs e)
        {
            // Focusing a Picker opens its selection list, so a tap anywhere on the row opens it.
            pckProvince.Focus();


        }

        void PckProvince_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {

            // An index of -1 means nothing is selected, and reading Items[-1] would throw.
            if(pckProvince.SelectedIndex != -1)
            {
                // Clearing a selection later does not hide the blue button again.
                BtnContinue.IsVisible = false;
                BtnContinueBlue.IsVisible = true;

                // Stores the displayed text rather than the index: choosing index 2 stores
                // Items[2].
                changeAddressPageVM.Province = pckProvince.Items[pckProvince.SelectedIndex];
            }



        }

        void PickerDistrict_Tapped(System.Object sender, System.EventArgs e)
        {
            pckDistrict.Focus();
        }
        void PckDistrict_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {

            // Same -1 guard and button swap as the province picker.
            if (pckDistrict.SelectedIndex != -1)
            {
                BtnContinue.IsVisible = false;
                BtnContinueBlue.IsVisible = true;

                changeAddressPageVM.District = pckDistrict.Items[pckDistrict.SelectedIndex];
            }
        }

        void PickerSubDistrict_Tapped(System.Object sender, System.EventArgs e)
        {
            pckSubDistrict.Focus();
        }


        void pckSubDistrict_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            
            // Same -1 guard and button swap as the province picker.
            if (pckSubDistrict.SelectedIndex != -1)
            {
                BtnContinue.IsVisible = false;
                BtnContinueBlue.IsVisible = true;
                changeAddressPageVM.SubDistrict = pckSubDistrict.Items[pckSubDistrict.SelectedIndex];
            }
        }

        void TxtZipCode_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
        }

        void TxtAddress_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
        }
    }
}
