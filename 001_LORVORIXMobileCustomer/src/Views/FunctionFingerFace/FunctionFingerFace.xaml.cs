/*
 * A Xamarin.Forms page whose constructor gives its view model the page's navigation, sets that
 * model as the binding context, and turns on iOS safe-area insets.
 */
namespace LORVORIX.MobileCustomer.Views.FunctionFingerFace
{
[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class FunctionFingerFace : global::Xamarin.Forms.ContentPage {
    protected global::LORVORIX.MobileCustomer.Views.FunctionFingerFace.FunctionFingerFaceVM functionFingerFaceVM;
    
public FunctionFingerFace()
	{
		InitializeComponent();
		functionFingerFaceVM = new Views.FunctionFingerFace.FunctionFingerFaceVM(this.Navigation);
		this.BindingContext = functionFingerFaceVM;
		// On iOS this pads the page's content clear of the notch and home indicator; other
		// platforms ignore the setting.
		Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
	}
}
}
