/*
 * Shows the terms and conditions page, binds it to a view model carrying the page's navigation and
 * origin, and has that view model load consent whenever the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.TermsCondition {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndConditionsViewPage : ContentPage {
        protected TermsAndConditionsViewPageVM termsAndConditionsViewPageVM;

        public TermsAndConditionsViewPage() {
            InitializeComponent();
        }

        /// <summary>
        /// IsPage tells the page where it was opened from.
        /// </summary>
        public TermsAndConditionsViewPage(string IsPage) : this() {
            // Passing Navigation lets the view model move between pages from here.
            termsAndConditionsViewPageVM = new TermsAndConditionsViewPageVM(Navigation) { IsPage = IsPage };
            BindingContext = termsAndConditionsViewPageVM;
        }

        protected override async void OnAppearing() {
            base.OnAppearing();
            // OnAppearing runs on every appearance, so consent is fetched again each time.
            await termsAndConditionsViewPageVM.GetConsentAsync();
        }
    }
}
