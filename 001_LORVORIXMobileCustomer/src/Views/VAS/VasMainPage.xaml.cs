/*
 * Shows the VAS list, loading it only while the collection is still null. Each appearance gets a
 * new cancellation source that disappearing cancels, so a load finishing after the user leaves
 * pushes no failure page. Taps open the tapped item's detail page.
 */
using System;
using System.Linq;
using System.Threading;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LORVORIX.MobileCustomer.Views.VAS
{
	public partial class VasMainPage : ContentPage
	{

		private VasMainPageVM vasMainPageVM;

		public VasMainPage()
		{
			InitializeComponent();

			vasMainPageVM = new VasMainPageVM(Navigation);

			BindingContext = vasMainPageVM;

			On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();
			try
			{
				// A fresh source is needed because the previous one was cancelled in
				// OnDisappearing and would stop every later failure push.
				vasMainPageVM.CancelTokenSource = new CancellationTokenSource();
			}
			catch { }
			if (vasMainPageVM.VasCollection == null)
			{
				await vasMainPageVM.GetVasAsync();
				// After a deep link the failure check is skipped once and the flag is cleared.
				if (!Constants.DeeplinkFlag)
				{
					if (vasMainPageVM.VasCollection == null)
					{
						if (!vasMainPageVM.CancelTokenSource.IsCancellationRequested)
							await Navigation.PushAsync(new VasFailedPage());
					}
					else if (!vasMainPageVM.VasCollection.Any() && !vasMainPageVM.CancelTokenSource.IsCancellationRequested)
					{
						await Navigation.PushAsync(new VasFailedPage());
					}
				}
				else
				{
					Constants.DeeplinkFlag = false;
				}
			}

		}

		async void Service_Tapped(System.Object sender, System.EventArgs e)
		{
			// Blocks repeat taps while the detail push is awaited, so one tap opens one page.
			if (vasMainPageVM.FlagClick == true)
			{
				vasMainPageVM.FlagClick = false;
				VasReponseModel model = (sender as StackLayout).BindingContext as VasReponseModel;
				await Navigation.PushAsync(new VasDetailPage(model));
				vasMainPageVM.FlagClick = true;
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			try
			{
				vasMainPageVM.CancelTokenSource.Cancel();
			}
			catch { }
		}
	}
}
