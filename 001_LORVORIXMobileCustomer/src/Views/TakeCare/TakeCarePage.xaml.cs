/*
 * Builds a page whose view model holds the page's Navigation and exposes a command that pushes
 * LandingPage. The constructor must create the view model after InitializeComponent and set it as
 * BindingContext so that XAML bindings to TakeCareCommand can resolve.
 */
using LORVORIX.MobileCustomer.Views.Landing;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
namespace LORVORIX.MobileCustomer.Views.TakeCare
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TakeCarePage : ContentPage
    {
        protected TakeCarePageVM takeCarePageVM;
        public TakeCarePage()
        {

            InitializeComponent();

            // The page's own Navigation is passed in so the view model can push pages onto this
            // page's stack.
            takeCarePageVM = new TakeCarePageVM(Navigation);
            this.BindingContext = takeCarePageVM;
            On<iOS>().SetUseSafeArea(true);
        }

    }
    public class TakeCarePageVM : BaseViewModel
    {
        public TakeCarePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            TakeCareCommand = new Common.DelegateCommand(ExecuteTakeCareCommand);


        }
        public Common.DelegateCommand TakeCareCommand { get; }
        /// <summary>
        /// Ignores the command parameter and pushes a new LandingPage on each execution.
        /// </summary>
        private async void ExecuteTakeCareCommand(object obj)
        {
            await Navigation.PushAsync(new LandingPage());

        }
    }}
