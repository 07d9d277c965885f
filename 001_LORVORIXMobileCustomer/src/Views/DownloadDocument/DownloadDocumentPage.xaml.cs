/*
 * Code-behind for a page that shows downloadable documents in two grids, switched by two tabs. The
 * constructor creates the view model with this page's Navigation and makes it the BindingContext.
 * The view model loads the documents each time the page appears. Selecting a document opens a
 * popup for it and then sends an analytics event with the document's id and Thai and English
 * titles.
 */
using System;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.DownloadDocument {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class DownloadDocumentPage : ContentPage {
		protected DownloadDocumentPageVM downloadDocumentVM;
		DownloadDocumentPopupPage DownloadDocumentPopup;

		public DownloadDocumentPage ()
		{
			InitializeComponent ();
			downloadDocumentVM = new DownloadDocumentPageVM (Navigation);
			BindingContext = downloadDocumentVM;
			// On iOS, keeps the page content inside the safe area.
			On<iOS> ().SetUseSafeArea (true);
		}

		protected async override void OnAppearing ()
		{
			// Runs on every appearance, so coming back to this page from another page loads the
			// documents again.
			await downloadDocumentVM.GetDocument ();
		}

		/// <summary>
		/// The two tab handlers always leave exactly one of GrdGroup and GrdIndividual visible.
		/// </summary>
		void TabGroupInsurance_Tapped (object sender, EventArgs e)
		{
			GrdIndividual.IsVisible = false;
			GrdGroup.IsVisible = true;
		}

		void TabIndividualInsurance_Tapped (object sender, EventArgs e)
		{
			GrdGroup.IsVisible = false;
			GrdIndividual.IsVisible = true;
		}

		/// <summary>
		/// Selection is cleared, so tapping the same row again raises ItemSelected and opens the
		/// popup. A null SelectedItem or a non-DocumentModel item is ignored.
		/// </summary>
		async void LvDownloadDocuments_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			var item = e.SelectedItem as DocumentModel;
			if (item == null)
				return;
			((Xamarin.Forms.ListView) sender).SelectedItem = null;
			// Each selection replaces the stored popup reference with a new popup.
			DownloadDocumentPopup = new DownloadDocumentPopupPage (item);
			await Navigation.PushPopupAsync (DownloadDocumentPopup);
			// The event is sent only after the popup push has completed.
			downloadDocumentVM.eventTracker.SendEvent ("download_document_list", new System.Collections.Generic.Dictionary<string, string> {
				{ "download_document_id", item.Id.ToString () },
				{ "download_document_name_th", item.TitleTH },
				{ "download_document_name_en", item.TitleEN }
			});
		}
	}
}
