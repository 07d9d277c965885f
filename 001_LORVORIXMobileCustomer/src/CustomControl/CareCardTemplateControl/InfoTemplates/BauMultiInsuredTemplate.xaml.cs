/*
 * Code-behind for a XAML content view compiled at build time, with no logic beyond loading its
 * markup.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauMultiInsuredTemplate : ContentView
    {
        public BauMultiInsuredTemplate()
        {
            // Builds the child elements declared in the XAML; without this call the view renders
            // empty.
            InitializeComponent();
        }
    }
}
