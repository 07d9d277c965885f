/*
 * Builds a Xamarin.Forms page whose XAML binds to a NotHaveHospitalPageVM created with the page's
 * own Navigation, and which on iOS lays out inside the safe area. The second constructor repeats
 * that setup, then switches the status image and shows the failure label and button.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LORVORIX.MobileCustomer.Views.SearchHospital
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class NotHaveHospitalPage : ContentPage
    {
        protected NotHaveHospitalPageVM notHaveHospitalPagePageVM;
        protected bool flagCheck;

        public NotHaveHospitalPage()
        {
            InitializeComponent();
            // The view model must exist before being set as BindingContext, so bindings resolve
            // against it.
            notHaveHospitalPagePageVM = new NotHaveHospitalPageVM(this.Navigation);
            this.BindingContext = notHaveHospitalPagePageVM;
			On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);	// ใส่เพิ่ม กรณี Keyboard บัง เบื้องต้นละจีะใส่ทุกหน้า แต่ระวังเรื่อง dialogs
        }

        public NotHaveHospitalPage(bool _flag)
        {
            InitializeComponent();
            notHaveHospitalPagePageVM = new NotHaveHospitalPageVM(this.Navigation);
            this.BindingContext = notHaveHospitalPagePageVM;
			On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);  // ใส่เพิ่ม กรณี Keyboard บัง เบื้องต้นละจีะใส่ทุกหน้า แต่ระวังเรื่อง dialogs
            // imgStatus, lbFail and btnFail are created by InitializeComponent from the XAML, so
            // these assignments must come after it.
            imgStatus.Source = "Teltavio_Logo.png";
            lbFail.IsVisible = true;
            btnFail.IsVisible = true;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
