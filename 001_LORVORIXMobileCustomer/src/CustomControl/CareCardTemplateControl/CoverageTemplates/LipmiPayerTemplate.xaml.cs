/*
 * Code-behind for a content view defined in XAML, whose only behavior is loading its compiled
 * markup when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LipmiPayerTemplate : ContentView
    {
        public LipmiPayerTemplate()
        {
            // Builds the elements declared in the XAML, so any named elements are unset until this
            // call has run.
            InitializeComponent();
        }
    }
}
