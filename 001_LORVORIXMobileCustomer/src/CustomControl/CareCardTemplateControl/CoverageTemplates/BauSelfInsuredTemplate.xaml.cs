/*
 * A Xamarin.Forms view whose whole layout comes from its XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauSelfInsuredTemplate : ContentView
    {
        public BauSelfInsuredTemplate()
        {
            // Builds the children declared in the XAML, so it must run before they are used.
            InitializeComponent();
        }
    }
}
