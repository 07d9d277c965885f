/*
 * Xamarin.Forms view whose content is loaded from its paired XAML markup by InitializeComponent.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates
{
    public partial class BauSelfInsuredTemplate : ContentView
    {
        public BauSelfInsuredTemplate()
        {
            InitializeComponent();
        }
    }
}
