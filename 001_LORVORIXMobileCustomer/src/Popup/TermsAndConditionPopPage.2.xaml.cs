/*
 * Defines a popup page, shown through the Rg.Plugins.Popup library, whose only behavior is
 * building its layout from the partial class's XAML, which the XamlCompilation attribute has
 * compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.WebApi;
using LORVORIX.MobileCustomer.Services;
using LORVORIX.MobileCustomer.BusyHub;
using LORVORIX.MobileCustomer.CustomeDialog;
using LORVORIX.MobileCustomer.Resources;
using System.Net.Http;
using LORVORIX.MobileCustomer.Repositories;
using LORVORIX.MobileCustomer.ApplicationSettings;
using Plugin.Settings.Abstractions;
using Plugin.Settings;
using LORVORIX.MobileCustomer.Model.Request;
using LORVORIX.MobileCustomer.Language;
using AppCenter = Microsoft.AppCenter.AppCenter;
using Analytics = Microsoft.AppCenter.Analytics.Analytics;
using Crashes = Microsoft.AppCenter.Crashes.Crashes;
using LORVORIX.MobileCustomer.Model;
using System.Net.NetworkInformation;
using LORVORIX.MobileCustomer.GlobalConstants;
using LORVORIX.MobileCustomer.Model.Custom;
using Rg.Plugins.Popup.Extensions;
using static LORVORIX.MobileCustomer.GlobalConstants.EnumConstant;
using static LORVORIX.MobileCustomer.GlobalConstants.EENModelConstanst;
using LORVORIX.MobileCustomer.WebApi.Bags.BagModule;

namespace LORVORIX.MobileCustomer.Popup
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TermsAndConditionPopPage : Rg.Plugins.Popup.Pages.PopupPage
	{
		/// <summary>
		/// Takes no arguments, so the page's contents come entirely from its XAML markup.
		/// </summary>
		public TermsAndConditionPopPage()
		{
			// Creates the elements declared in the XAML and assigns any named ones to fields, so
			// any code touching those elements must run after this call.
			InitializeComponent();
		}


	}
}
