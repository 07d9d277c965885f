/*
 * Builds the Others menu page: after loading the XAML it registers SecondGrd with the keyboard
 * show/hide helper, then binds an OtherPageVM given this page's Navigation.
 */
using LORVORIX.MobileCustomer.Interface;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherPage : ContentPage, INavigationActionBarConfig
    {
        public OtherPage()
        {
            
            InitializeComponent();

            IMXHelpers.Instance.KeyboardShowHide(this, SecondGrd);

            BindingContext = new OtherPageVM(Navigation);

        }
    }
}
