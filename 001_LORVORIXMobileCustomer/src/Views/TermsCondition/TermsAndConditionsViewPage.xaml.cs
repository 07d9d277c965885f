using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.TermsCondition {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndConditionsViewPage : ContentPage {
        public TermsAndConditionsViewPage() {
            // Builds the XAML-defined layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
