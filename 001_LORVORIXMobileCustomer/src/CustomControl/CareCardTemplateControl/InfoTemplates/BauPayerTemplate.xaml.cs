/*
 * Code-behind for a Xamarin.Forms view whose content comes from its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates
{
	public partial class BauPayerTemplate : ContentView
	{
		public BauPayerTemplate()
		{
			// Builds the XAML-declared controls; they don't exist until this runs.
			InitializeComponent();
		}
	}
}
