/*
 * Code-behind for a XAML-defined ContentView whose constructor only loads its markup.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
	public partial class BauPayerTemplate : ContentView
	{
		public BauPayerTemplate()
		{
			InitializeComponent();
		}
	}
}
