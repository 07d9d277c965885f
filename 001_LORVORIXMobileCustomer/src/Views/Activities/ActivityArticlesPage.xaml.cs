/*
 * Loads the compiled XAML layout, binds the page to a new view model that receives its navigation
 * service, and keeps content inside the iOS safe area.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Activities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityArticlesPage : ContentPage
    {
        ActivityArticlesPageVM ctivityArticlesPageVM;
        public ActivityArticlesPage()
        {
            InitializeComponent();
            ctivityArticlesPageVM = new ActivityArticlesPageVM(Navigation);
            // Bindings declared in the XAML resolve against this view model once it is assigned
            // here.
            BindingContext = ctivityArticlesPageVM;
            On<iOS>().SetUseSafeArea(true);
        }
    }
}
