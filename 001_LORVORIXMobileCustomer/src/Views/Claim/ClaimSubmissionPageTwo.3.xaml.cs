/*
 * Builds the list cell for an attached ID card picture: a single 50-unit row whose name label
 * shows the item's AttachImageName, beside a delete icon that raises IDCardDelete_Tapped when
 * tapped.
 */
using System.Runtime.CompilerServices;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.CustomControl.PanCardView.EventArgs;
using LORVORIX.MobileCustomer.CustomControl.Popup;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Services;
using LORVORIX.MobileCustomer.ViewModels.Claim;
using LORVORIX.MobileCustomer.Views.Iconic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LineBreakMode = Xamarin.Forms.LineBreakMode;
namespace LORVORIX.MobileCustomer.Views.Claim
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ClaimSubmissionPageTwo : ContentPage
	{
		private object CreateIDCardPictureCell()
		{
			var nameLabel = new CustomLabel
			{
				StyleId = "Regular",
				FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
				FontSize = 26,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				LineBreakMode = LineBreakMode.TailTruncation,
				TextColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1.0),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			Grid.SetColumn(nameLabel, 0);
			// The path resolves against each cell's BindingContext, so every row shows its own
			// item's name; tail truncation ends an over-long name with an ellipsis instead of
			// wrapping it.
			nameLabel.SetBinding(Label.TextProperty, "AttachImageName");

			var nameGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn(nameGrid, 0);
			nameGrid.Children.Add(nameLabel);

			// Each cell gets its own recognizer, so a tap reaches IDCardDelete_Tapped with that
			// row's delete Image as the sender.
			var deleteTap = new TapGestureRecognizer();
			deleteTap.Tapped += IDCardDelete_Tapped;

			var deleteImage = new Image
			{
				Source = "delete.png",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HeightRequest = 22,
				WidthRequest = 16
			};
			deleteImage.GestureRecognizers.Add(deleteTap);

			var deleteGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn(deleteGrid, 1);
			deleteGrid.Children.Add(deleteImage);

			var itemGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(itemGrid, 0);
			// The star column takes whatever width the fixed 26-unit icon column leaves. For
			// example, a 360-wide cell gives 26 to the icon and the rest, less the grid's column
			// spacing, to the name.
			itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26) });
			itemGrid.Children.Add(nameGrid);
			itemGrid.Children.Add(deleteGrid);

			var rootGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// A fixed 50-unit height with zero row spacing keeps every attachment row the same
			// height.
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
			rootGrid.Children.Add(itemGrid);

			return new ViewCell { View = rootGrid };
		}
	}
}
