/*
 * Builds the list cell for one ranking answer in the questionnaire popup: a tappable row with a
 * bordered square holding the bound order number, and beside it a bound image above a caption.
 * LoadDataTemplate creates a new ViewCell on each call and wires taps on the whole row to the
 * popup's RankingSelected_Tapped handler through root. All bindings resolve against each row's
 * binding context, so row items need OrderNumber, HeightImg, Files.Link and TextShow.
 */
namespace LORVORIX.MobileCustomer.Popup {
	using LORVORIX.MobileCustomer.CustomControl;
	using LORVORIX.MobileCustomer.Helpers;
	using Rg.Plugins.Popup.Services;
	using Xamarin.Forms;
	using Rg.Plugins.Popup.Pages;
	using Plugin.Media.Abstractions;
	using Newtonsoft.Json;
	using Plugin.Connectivity;
	using LORVORIX.MobileCustomer.Views;
	using FFImageLoading.Forms;

	public partial class QuestionnairePopup : PopupPage{		
		/// <summary>
		/// One grey is shared by the number's border, the number text and the caption, so changing
		/// it recolors all three together.
		/// </summary>
		private static readonly Color RankingTextColor = new Color(0.5254902243614197, 0.5333333611488342, 0.5372549295425415, 1d);

		private sealed partial class RankingTemplate {
			internal object LoadDataTemplate() {
				TapGestureRecognizer RankingSelected = new TapGestureRecognizer();
				// root must refer to the popup before this runs, because the handler is read from
				// it when the cell is built; each cell gets its own recognizer.
				RankingSelected.Tapped += root.RankingSelected_Tapped;

				StackLayout stackContent = new StackLayout {
					BackgroundColor = Color.Transparent,
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(0, 5, 0, 0)
				};
				// Attaching to the outer stack makes the whole row the tap target, not only the
				// number square.
				stackContent.GestureRecognizers.Add(RankingSelected);

				Grid gridRating = new Grid {
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.Start
				};
				Grid.SetColumn(gridRating, 1);
				// Four columns: a 10-unit gutter, an Auto column sized to the 30 by 30 frame, a
				// star column for the image and caption, and a closing 10-unit gutter.
				gridRating.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
				gridRating.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				gridRating.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				gridRating.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });

				Frame frmRating = new Frame {
					HeightRequest = 30d,
					WidthRequest = 30d,
					HorizontalOptions = LayoutOptions.Start,
					Padding = new Thickness(0),
					VerticalOptions = LayoutOptions.Start,
					HasShadow = false,
					CornerRadius = 0f,
					BackgroundColor = new Color(1d, 1d, 1d, 1d),
					BorderColor = RankingTextColor,
					Margin = new Thickness(0, 0, 0, 0)
				};
				Grid.SetColumn(frmRating, 1);

				CustomLabel TextRanking = new CustomLabel();
				// The path is resolved on the row's item, so each row shows its own position.
				TextRanking.SetBinding(Label.TextProperty, "OrderNumber");
				TextRanking.TextColor = RankingTextColor;
				TextRanking.StyleId = "Regular";
				TextRanking.FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
				TextRanking.FontSize = 22d;
				TextRanking.HorizontalOptions = LayoutOptions.Center;
				TextRanking.VerticalOptions = LayoutOptions.Center;
				TextRanking.HorizontalTextAlignment = TextAlignment.Center;
				TextRanking.VerticalTextAlignment = TextAlignment.Center;
				frmRating.Content = TextRanking;
				gridRating.Children.Add(frmRating);

				Grid gridData = new Grid {
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.Start,
					RowSpacing = 0d
				};
				Grid.SetColumn(gridData, 2);
				gridData.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				gridData.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				CachedImage imgRating = new CachedImage();
				Grid.SetRow(imgRating, 0);
				// The height comes from the item, so rows can differ; AspectFit then scales the
				// image inside that height without distorting it.
				imgRating.SetBinding(VisualElement.HeightRequestProperty, "HeightImg");
				imgRating.Aspect = Aspect.AspectFit;
				// A nested path: it reads Link from the item's Files object.
				imgRating.SetBinding(CachedImage.SourceProperty, "Files.Link");
				imgRating.HorizontalOptions = LayoutOptions.FillAndExpand;
				imgRating.VerticalOptions = LayoutOptions.FillAndExpand;
				imgRating.Margin = new Thickness(0, 0, 0, 0);
				gridData.Children.Add(imgRating);

				StackLayout stackCommentL = new StackLayout();
				Grid.SetRow(stackCommentL, 1);

				CustomLabel TextShow = new CustomLabel();
				TextShow.StyleId = "Medium";
				TextShow.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
				TextShow.FontSize = 26d;
				TextShow.SetBinding(Label.TextProperty, "TextShow");
				// The left margin of 10 keeps the caption off the image edge, and the bottom
				// margin of 10 spaces it from the next row.
				TextShow.Margin = new Thickness(10, 0, 0, 10);
				TextShow.HorizontalOptions = LayoutOptions.Start;
				TextShow.VerticalOptions = LayoutOptions.Start;
				TextShow.TextColor = RankingTextColor;
				TextShow.HorizontalTextAlignment = TextAlignment.Start;
				TextShow.VerticalTextAlignment = TextAlignment.Start;
				stackCommentL.Children.Add(TextShow);

				gridData.Children.Add(stackCommentL);
				// Nesting gridData in column 2 keeps the number and content side by side in one
				// row.
				gridRating.Children.Add(gridData);
				stackContent.Children.Add(gridRating);

				// Returns a ViewCell because the template factory expects a cell, not a bare view.
				ViewCell viewCell = new ViewCell();
				viewCell.View = stackContent;
				return viewCell;
			}
		}
		private sealed partial class AnswerTemplate {
			internal object[] parentValues;
			internal LORVORIX.MobileCustomer.Popup.QuestionnairePopup root;
			public AnswerTemplate() {
			}
		}
	}
}
