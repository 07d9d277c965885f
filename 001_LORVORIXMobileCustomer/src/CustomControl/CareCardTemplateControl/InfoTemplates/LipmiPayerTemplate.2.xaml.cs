/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LipmiPayerTemplate : ContentView
    {
        public LipmiPayerTemplate()
        {
             // Builds the child elements declared in XAML, so they exist before anything uses
             // them.
             InitializeComponent();
        }
    }
}
