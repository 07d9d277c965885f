/*
 * A content view whose layout is declared in its paired XAML, compiled ahead of time.
 */
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LipmiTemplate : ContentView
    {
        public LipmiTemplate()
        {
            // Builds the XAML-declared elements, so named children exist only after this call.
            InitializeComponent();
        }
    }
}
