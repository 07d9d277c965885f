/*
 * Builds the payment-success page from its compiled XAML and binds it to a view model that gets
 * the page's Navigation object.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CertificateOfPaymentSuccessPage : ContentPage
    {
        protected CertificateOfPaymentSuccessPageVM certificateOfPaymentSuccessPageVM;

        public CertificateOfPaymentSuccessPage()
        {
            InitializeComponent();
            certificateOfPaymentSuccessPageVM = new CertificateOfPaymentSuccessPageVM(Navigation);
            // Set after InitializeComponent, so the XAML-declared bindings resolve against this
            // view model.
            BindingContext = certificateOfPaymentSuccessPageVM;
        }
    }
}
