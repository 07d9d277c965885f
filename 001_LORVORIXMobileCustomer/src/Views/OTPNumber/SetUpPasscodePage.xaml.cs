/*
 * Sets up the passcode-entry page: it loads the XAML, binds a new SetUpPasscodePageVM that
 * receives this page's navigation, and turns on the iOS safe area. On Android tablets only, it
 * then enlarges the keypad and pulls it toward the centre by changing sizes and margins in code.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.ViewModels;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.CustomControl;

namespace LORVORIX.MobileCustomer.Views.OTPNumber
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetUpPasscodePage : ContentPage
    {
        /// <summary>
        /// The view model, created in the constructor and used as the page's binding context.
        /// </summary>
        protected SetUpPasscodePageVM setUpPasscodePageVM;
        public SetUpPasscodePage()
        {
            // Must run first: the named XAML elements used below are assigned here.
            this.InitializeComponent();
            this.setUpPasscodePageVM = new SetUpPasscodePageVM(this.Navigation);
            this.BindingContext = setUpPasscodePageVM;
            // Keeps the page's content inside the iOS safe area.
            On<iOS>().SetUseSafeArea(true);

            // Phones and iOS devices keep the sizes set in XAML.
            if (Device.RuntimePlatform == Device.Android && Device.Idiom == TargetIdiom.Tablet)
            {

                // The left column (1, 4, 7) gets 120 of left margin and the right column (3, 6, 9)
                // gets 120 of right margin, which narrows the keypad.
                this.GridNum1.Margin = new Thickness(120, 0, 0, 0);
                this.GridNum3.Margin = new Thickness(0, 0, 120, 0);
                this.GridNum4.Margin = new Thickness(120, 0, 0, 0);
                this.GridNum6.Margin = new Thickness(0, 0, 120, 0);
                this.GridNum7.Margin = new Thickness(120, 0, 0, 0);
                this.GridNum9.Margin = new Thickness(0, 0, 120, 0);

                // Each digit circle is set to 90 by 90.
                this.CircleNum1.WidthRequest = 90;
                this.CircleNum2.WidthRequest = 90;
                this.CircleNum3.WidthRequest = 90;
                this.CircleNum4.WidthRequest = 90;
                this.CircleNum5.WidthRequest = 90;
                this.CircleNum6.WidthRequest = 90;
                this.CircleNum7.WidthRequest = 90;
                this.CircleNum8.WidthRequest = 90;
                this.CircleNum9.WidthRequest = 90;
                this.CircleNum0.WidthRequest = 90;

                this.CircleNum1.HeightRequest = 90;
                this.CircleNum2.HeightRequest = 90;
                this.CircleNum3.HeightRequest = 90;
                this.CircleNum4.HeightRequest = 90;
                this.CircleNum5.HeightRequest = 90;
                this.CircleNum6.HeightRequest = 90;
                this.CircleNum7.HeightRequest = 90;
                this.CircleNum8.HeightRequest = 90;
                this.CircleNum9.HeightRequest = 90;
                this.CircleNum0.HeightRequest = 90;

                // The cross image becomes 40 by 40, with a right margin of 100.
                this.CrossImg.WidthRequest = 40;
                this.CrossImg.HeightRequest = 40;
                this.CrossImg.Margin = new Thickness(0, 0, 100, 0);
            }
        }
    }
}
