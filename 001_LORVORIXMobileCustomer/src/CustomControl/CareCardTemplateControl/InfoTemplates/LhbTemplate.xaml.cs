/*
 * Code-behind for a content view whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LhbTemplate : ContentView
    {
        public LhbTemplate()
        {
            // Loads the children declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
