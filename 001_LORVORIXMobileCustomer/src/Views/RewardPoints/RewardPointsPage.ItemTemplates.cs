/*
 * Builds the row layouts for the reward points page's lists in code. A point balance row comes
 * from a DataTemplate whose factory runs once per row. Earned and used point rows share one
 * history cell builder. Labels bind to properties of each row's item and read their fixed words
 * through Translate.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.RewardPoints {
	public partial class RewardPointsPage : ContentPage {

		/// <summary>
		/// Shared by the history cell's name and points labels and by every label from
		/// CreateTemplateLabel; the history cell's date label does not set it.
		/// </summary>
		private const string TemplateFontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

		/// <summary>
		/// Makes the point balance list's rows from CreatePointsItemTemplate.
		/// </summary>
		private class PointBalanceItemTemplate {
			public object[] parentValues;
			public RewardPointsPage root;

			/// <summary>
			/// root must be set before this runs. Each call builds a new template and takes one
			/// fresh grid from it.
			/// </summary>
			public object LoadDataTemplate() => root.CreatePointsItemTemplate().CreateContent();
		}

		/// <summary>
		/// Make the earned and used point lists' rows: what the points were for, when, and how
		/// many.
		/// </summary>
		private class EarnPointItemTemplate {
			public object[] parentValues;
			public RewardPointsPage root;

			public object LoadDataTemplate() => CreatePointHistoryCell();
		}

		/// <summary>
		/// Gives used point rows the same cell as earned point rows, so both lists look alike.
		/// </summary>
		private class BurnPointItemTemplate {
			public object[] parentValues;
			public RewardPointsPage root;

			public object LoadDataTemplate() => CreatePointHistoryCell();
		}

		/// <summary>
		/// Returns a new cell on each call, so rows never share views. The star column takes the
		/// leftover width left by the auto-sized points column.
		/// </summary>
		private static ViewCell CreatePointHistoryCell() {
			var row = new Grid { Padding = new Thickness(15, 10), ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition { Width = GridLength.Auto } } };
			var name = new CustomLabel { StyleId = "Medium", FontFamily = TemplateFontFamily, FontSize = 22 };
			name.SetBinding(Label.TextProperty, "NameShow");
			var date = new CustomLabel { StyleId = "Regular", FontSize = 18, TextColor = Color.Gray };
			date.SetBinding(Label.TextProperty, "DateString");
			var points = new CustomLabel { StyleId = "Medium", FontFamily = TemplateFontFamily, FontSize = 22, VerticalOptions = LayoutOptions.Center };
			points.SetBinding(Label.TextProperty, "AbsoluteBalance");
			// Name and date stack vertically in column 0, and the points value sits in column 1.
			row.Children.Add(new StackLayout { Spacing = 0, Children = { name, date } }, 0, 0);
			row.Children.Add(points, 1, 0);
			return new ViewCell { View = row };
		}

		/// <summary>
		/// The lambda runs for each row, so Translate is called again for every row built.
		/// </summary>
		private DataTemplate CreatePointsItemTemplate() {
			return new DataTemplate(() => {
				var grid = new Grid {
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(0),
					ColumnSpacing = 0,
					RowSpacing = 0
				};
				// Star weights 0.6 and 0.4 split the width 60/40; on a 300 unit row that is 180
				// and 120.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) });

				var validStack = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(0),
					Spacing = 0
				};
				Grid.SetColumn(validStack, 0);

				var validLabel = CreateTemplateLabel(LayoutOptions.Start, TextAlignment.Start, Color.Black);
				validLabel.Text = Translate("txtPointValid");
				validStack.Children.Add(validLabel);

				var yearLabel = CreateTemplateLabel(LayoutOptions.Start, TextAlignment.Start, Color.Black);
				yearLabel.SetBinding(Label.TextProperty, new Binding("Year"));
				validStack.Children.Add(yearLabel);

				grid.Children.Add(validStack);

				var balanceStack = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Padding = new Thickness(0),
					Spacing = 0
				};
				Grid.SetColumn(balanceStack, 1);

				var balanceLabel = CreateTemplateLabel(LayoutOptions.EndAndExpand, TextAlignment.End, Color.Black);
				balanceLabel.SetBinding(Label.TextProperty, new Binding("Balance"));
				balanceStack.Children.Add(balanceLabel);

				// The stack has zero spacing, so this one-space label is the only gap between the
				// balance and the points word, as in "1200 points".
				var spaceLabel = CreateTemplateLabel(LayoutOptions.EndAndExpand, TextAlignment.End, Color.FromHex("#4B4E53"));
				spaceLabel.Text = " ";
				balanceStack.Children.Add(spaceLabel);

				var pointsLabel = CreateTemplateLabel(LayoutOptions.EndAndExpand, TextAlignment.End, Color.Black);
				pointsLabel.Text = Translate("LabelPoints");
				balanceStack.Children.Add(pointsLabel);

				grid.Children.Add(balanceStack);

				return grid;
			});
		}

		/// <summary>
		/// Every template label shares size 20, the template font and top alignment; callers choose
		/// only horizontal placement, text alignment and color.
		/// </summary>
		private static CustomLabel CreateTemplateLabel(LayoutOptions horizontalOptions, TextAlignment horizontalTextAlignment, Color textColor) {
			return new CustomLabel {
				StyleId = "Medium",
				FontFamily = TemplateFontFamily,
				FontSize = 20,
				HorizontalOptions = horizontalOptions,
				VerticalOptions = LayoutOptions.Start,
				TextColor = textColor,
				HorizontalTextAlignment = horizontalTextAlignment,
				VerticalTextAlignment = TextAlignment.Start
			};
		}

	}
}
