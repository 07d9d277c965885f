/*
 * Builds the FAQ detail page from compiled XAML, gives it a view model holding the page's
 * navigation, binds that model, and keeps iOS content within the safe area.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.FAQ
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQDetailPage : ContentPage
    {
        protected FAQDetailPageVM faqDetailPageVM;

        public FAQDetailPage()
        {
            InitializeComponent();
            faqDetailPageVM = new FAQDetailPageVM(this.Navigation);
            BindingContext = faqDetailPageVM;
            // This setting applies only on iOS.
            On<iOS>().SetUseSafeArea(true);
        }
    }
}
