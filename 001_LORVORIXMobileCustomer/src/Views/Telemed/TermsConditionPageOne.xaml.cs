/*
 * Code-behind for the first Telemed terms page: it binds a new TelemedVM and tags it as "PageOne",
 * and each tap handler records part one's accept or reject choice on the view model and in a
 * static Constants field, then has the view model revalidate.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Models;
namespace LORVORIX.MobileCustomer.Views.Telemed
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsConditionPageOne : ContentPage
	{
        protected TelemedVM telemedVM;
		public TermsConditionPageOne()
		{

			InitializeComponent();
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            telemedVM = new TelemedVM(Navigation);
            this.BindingContext = telemedVM;
            telemedVM.PageType = "PageOne";
        }

        private void Part1Accept_Tapped(object sender, EventArgs e)
        {
            telemedVM.Part1Flag = ConsentState.Accept;
            // Being static, this copy of the choice outlives this page's view model.
            Constants.ConsentTelemedPart1 = ConsentState.Accept;
            // Runs after both stores, so validation sees the new Part1Flag.
            telemedVM.ValidatedFunc();
        }
        private void Part1Reject_Tapped(object sender, EventArgs e)
        {
            telemedVM.Part1Flag = ConsentState.Reject;
            Constants.ConsentTelemedPart1 = ConsentState.Reject;
            telemedVM.ValidatedFunc();
        }
    }
}
