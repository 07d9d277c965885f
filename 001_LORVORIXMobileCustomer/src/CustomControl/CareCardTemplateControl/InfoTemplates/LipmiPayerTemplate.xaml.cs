/*
 * Defines a Xamarin.Forms content view whose constructor builds its layout from the paired
 * compiled XAML.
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
            // Creates the XAML-declared child elements, so named elements stay null until this
            // call returns.
            InitializeComponent();
        }
    }
}
