using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
	[XamlFilePath("Views/CareCard/CareCardMainPage.xaml")]
	public partial class CareCardMainPage : ContentPage
	{
	}
}
