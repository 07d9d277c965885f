/*
 * Shows a web page in a WebView under a header label. When the name is "insurances", the URL's
 * query string is rebuilt from app settings (language, policy status, nationality, top-up flag and
 * user id), and the header becomes a localized label. Any exception during setup leaves the
 * browser on a blank page. The back button pops the page without animation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Web;
namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebviewShowPage : ContentPage
    {
        private string PageName;
        public WebviewShowPage(string _url, string _name)
        {
            InitializeComponent();

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            try
            {
                if (_name.Equals("insurances"))
                {
                    // Parameters already in the URL are kept, and the assignments below overwrite
                    // any with the same key; for example, an incoming lan=en becomes lan=th for
                    // Thai.
                    var uriBuilder = new UriBuilder(_url);
                    var query = HttpUtility.ParseQueryString(uriBuilder.Query);

                    if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                    {
                        query["lan"] = "th";
                        // Thai joins the two labels with no space; other languages add one.
                        _name = AppResource.LabelBuyInsuranceInApp + AppResource.LabelBuyInsurance;
                    }
                    else
                    {
                        query["lan"] = "en";
                        _name = AppResource.LabelBuyInsuranceInApp +" "+ AppResource.LabelBuyInsurance;
                    }

                    // Any value other than the exact string "True" gives usr=p.
                    if (Helpers.Settings.GeneralPolicyStatus == "True")
					{
						query["usr"] = "m";
					}
					else
					{
						query["usr"] = "p";
					}                    

					// Five spellings count as Thai, compared after ToUpper; a null nationality
					// throws and falls to the catch.
					if (Helpers.Settings.GeneralNationality.ToUpper().Equals("THAI") || Helpers.Settings.GeneralNationality.ToUpper().Equals("TH") || Helpers.Settings.GeneralNationality.ToUpper().Equals("THA") || Helpers.Settings.GeneralNationality.ToUpper().Equals("NATION-00202") || Helpers.Settings.GeneralNationality.ToUpper().Equals("THAILAND"))
					{
						query["nat"] = "th";
					}
					else
					{
						query["nat"] = "fn";
					}                    
                    
					if (Helpers.Settings.GeneralIsTopUp == true)
					{
						query["topup"] = "y";
					}
					else
					{
						query["topup"] = "n";
					}
												
					query["id"] = Helpers.Settings.GeneralAccessUserId;

					uriBuilder.Query = query.ToString();
					_url = uriBuilder.ToString();
				}				

				lblHeader.Text = _name;
				PageName = _name;
				Browser.Source = _url;
				Browser.Navigated += Browser_Navigated;
				Browser.Navigating += Browser_Navigating;               

			}
			catch
			{
				// A null name or a malformed URL ends here, and the header text stays unset.
				Browser.Source = "about://blank";
			}
		}

		void Browser_Navigating(object sender, WebNavigatingEventArgs e)
		{
		}

		void Browser_Navigated(object sender, WebNavigatedEventArgs e)
		{
		}

		async void BackButton_Tapped(object sender, EventArgs e)
		{			
			await Navigation.PopAsync(false);			
		}

	}
}
