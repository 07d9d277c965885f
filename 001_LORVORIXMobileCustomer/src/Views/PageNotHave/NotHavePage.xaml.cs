/*
 * Builds a page whose two constructors each create a NotHavePageVM from this page's Navigation,
 * bind it as the data context and keep iOS content inside the safe area. The parameterised
 * constructor also sets the logo, header and recommendation text, and shows the label in place of
 * the fail button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using LORVORIX.MobileCustomer.Helpers;
using Rg.Plugins.Popup.Extensions;

namespace LORVORIX.MobileCustomer.Views.PageNotHave
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotHavePage : ContentPage
	{
		protected NotHavePageVM PageNotHavePagePageVM;
		protected bool flagCheck;

		public NotHavePage() : base()
		{
			InitializeComponent();

			PageNotHavePagePageVM = new NotHavePageVM(Navigation);

			this.BindingContext = PageNotHavePagePageVM;

			// Keeps the layout clear of the iOS notch and home indicator.
			this.On<iOS>().SetUseSafeArea(true);
		}


		public NotHavePage(bool _flag) : base()
		{

			InitializeComponent();

			PageNotHavePagePageVM = new NotHavePageVM(Navigation);

			this.BindingContext = PageNotHavePagePageVM;

			this.On<iOS>().SetUseSafeArea(true);

			imgStatus.Source = "Teltavio_Logo.png";
				lbNotHave.IsVisible = true;
				btnFail.IsVisible = false;
			// Thai joins the two resource strings directly, while other languages get a space
			// between them.
			if(Settings.GeneralSelectedLanguage == "Thai")
			{
				lblHeader.Text = AppResource.LabelBuyInsuranceInApp + AppResource.LabelBuyInsurance;
			}
			else
			{
				lblHeader.Text = AppResource.LabelBuyInsuranceInApp + " " + AppResource.LabelBuyInsurance;
			}


			lbNotHave.Text = AppResource.LabelOurRecommended;

		}



		protected override async void OnAppearing()
		{
			base.OnAppearing();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
		}


	}



}
