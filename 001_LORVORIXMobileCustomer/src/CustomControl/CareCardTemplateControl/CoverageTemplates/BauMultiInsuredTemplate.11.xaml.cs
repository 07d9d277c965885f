/*
 * Builds, in code, the cell layout for one insured person's benefits, as a counterpart to the
 * XAML-defined view. LoadInsuredBenefitCell stacks up to three section grids: claim, remaining and
 * include-in. It fills them using static helpers that make a two-column grid, a bound caption
 * label and a bound repeating value list. All paths resolve against the cell's binding context, so
 * each list item must expose the named properties.
 */
using LORVORIX.MobileCustomer.DisplayModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
	[XamlFilePath("CustomControl/CareCardTemplateControl/CoverageTemplates/BauMultiInsuredTemplate.xaml")]
	public partial class BauMultiInsuredTemplate : ContentView
	{
		public BauMultiInsuredTemplate ()
		{
			InitializeComponent ();


		}

		/// <summary>
		/// Each binding is relative to the cell's binding context, so one cell is made per item and
		/// shows that item's values.
		/// </summary>
		private ViewCell LoadInsuredBenefitCell ()
		{
			var container = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (0, 5, 0, 5)
			};
			// The container's background follows the item's FillColor. The section grids stay
			// transparent so that colour shows through.
			container.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("FillColor"));
			container.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			container.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });

			var claimGrid = CreateBenefitGrid (0);
			claimGrid.Children.Add (CreateBenefitLabel ("BenifitClaimText"));
			// The claim grid itself has no visibility binding. When HasBenefitClaim is false, only
			// the value list hides and the caption stays visible.
			claimGrid.Children.Add (CreateBenefitValueList ("BenifitClaimValueList", "HasBenefitClaim", new DataTemplate (LoadBenefitClaimValueTemplate)));
			container.Children.Add (claimGrid);

			var remainingGrid = CreateBenefitGrid (1);
			// Here the whole row hides on HasBenefitRemaining, caption included, unlike the claim
			// section.
			remainingGrid.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasBenefitRemaining"));
			remainingGrid.Children.Add (CreateBenefitLabel ("BenifitRemainingText"));
			remainingGrid.Children.Add (CreateBenefitValueList ("BenifitRemainingValueList", "HasBenefitRemaining", new DataTemplate (LoadBenefitRemainingValueTemplate)));
			container.Children.Add (remainingGrid);

			var includeGrid = CreateBenefitGrid (2);
			includeGrid.SetBinding (VisualElement.IsVisibleProperty, new Binding ("HasInclude"));
			// The include section gets only a caption, so its column 1 stays empty.
			includeGrid.Children.Add (CreateBenefitLabel ("BenifitIncludeInText"));
			container.Children.Add (includeGrid);

			var cell = new ViewCell ();
			cell.View = container;
			return cell;
		}

		/// <summary>
		/// Two equal star columns split the width evenly. For example, a 300-wide grid minus 10+10
		/// padding gives 140 to the label and 140 to the values.
		/// </summary>
		private static Grid CreateBenefitGrid (int row)
		{
			var grid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent,
				Padding = new Thickness (10, 0, 10, 0)
			};
			Grid.SetRow (grid, row);
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			return grid;
		}

		private static CustomLabel CreateBenefitLabel (string textPath)
		{
			var label = new CustomLabel
			{
				StyleId = "Medium",
				FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				FontSize = 22,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Start,
				TextColor = Color.Black,
				LineBreakMode = LineBreakMode.WordWrap
			};
			Grid.SetColumn (label, 0);
			label.SetBinding (Label.TextProperty, new Binding (textPath));
			// Set directly rather than bound, so every caption made here allows copying.
			label.SetValue (CustomLabel.IsCopyToClipBoardProperty, true);
			return label;
		}

		private static RepeaterView CreateBenefitValueList (string itemsPath, string visiblePath, DataTemplate itemTemplate)
		{
			var list = new RepeaterView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn (list, 1);
			list.SetBinding (RepeaterView.ItemsSourceProperty, new Binding (itemsPath));
			list.SetBinding (VisualElement.IsVisibleProperty, new Binding (visiblePath));
			// The template is assigned once as a fixed value, not bound, so every item in this
			// list uses the same template.
			list.SetValue (RepeaterView.ItemTemplateProperty, itemTemplate);
			return list;
		}
	}
}
