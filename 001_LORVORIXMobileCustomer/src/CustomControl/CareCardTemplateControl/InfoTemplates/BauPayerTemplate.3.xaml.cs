/*
 * Code-behind for a Xamarin.Forms view whose content is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauPayerTemplate : ContentView
    {
        public BauPayerTemplate()
        {
            // Builds the children declared in XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
