/*
 * Builds a list cell in code for one benefit-summary item, with every control bound to properties
 * of the cell's binding context. CreateBenefitSummaryCell stacks three section grids (claim,
 * remaining and include) made by CreateSectionGrid. The claim and remaining sections pair a label
 * from CreateBenefitLabel with a RepeaterView from CreateValueRepeater. LoadBenefitClaimValueCell
 * and LoadBenefitRemainingValueCell serve only as DataTemplate factories for the repeaters' items.
 */
using LORVORIX.MobileCustomer.ViewModels.CarecardTemplateControl.CoverageTemplates;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    /// <summary>
    /// Interaction logic for BauMultiInsuredTemplate.xaml
    /// </summary>
    public partial class BauMultiInsuredTemplate : ContentView
    {
        /// <summary>
        /// Shared by every label built here; the value names a font file, then a family after '#',
        /// the form Xamarin.Forms uses to locate a bundled font.
        /// </summary>
        private const string BenefitFontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        private ViewCell CreateBenefitSummaryCell()
        {
            var container = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 5)
            };
            // Each item supplies its own FillColor, so rows can be tinted individually.
            container.SetBinding(VisualElement.BackgroundColorProperty, "FillColor");
            container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The claim grid itself has no IsVisible binding, so its label stays shown while
            // HasBenefitClaim hides only the value list.
            var claimGrid = CreateSectionGrid(0, true);
            claimGrid.Children.Add(CreateBenefitLabel("BenifitClaimText"));
            claimGrid.Children.Add(CreateValueRepeater("BenifitClaimValueList", "HasBenefitClaim", new DataTemplate(LoadBenefitClaimValueCell)));
            container.Children.Add(claimGrid);

            var remainingGrid = CreateSectionGrid(1, true);
            // Binding the whole section here hides the label too; the repeater is bound to the
            // same flag.
            remainingGrid.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitRemaining");
            remainingGrid.Children.Add(CreateBenefitLabel("BenifitRemainingText"));
            remainingGrid.Children.Add(CreateValueRepeater("BenifitRemainingValueList", "HasBenefitRemaining", new DataTemplate(LoadBenefitRemainingValueCell)));
            container.Children.Add(remainingGrid);

            // Built without columns because it holds only the label, which sits in column 0.
            var includeGrid = CreateSectionGrid(2, false);
            includeGrid.SetBinding(VisualElement.IsVisibleProperty, "HasInclude");
            includeGrid.Children.Add(CreateBenefitLabel("BenifitIncludeInText"));
            container.Children.Add(includeGrid);

            // Wrapped in a ViewCell so the result can be returned from a DataTemplate for
            // list-style controls.
            return new ViewCell { View = container };
        }

        /// <summary>
        /// With withColumns the width splits equally: 400 units minus 10 padding per side leaves
        /// two 190-unit columns.
        /// </summary>
        private static Grid CreateSectionGrid(int row, bool withColumns)
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(10, 0, 10, 0)
            };
            Grid.SetRow(grid, row);
            if (withColumns)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            return grid;
        }

        private static CustomLabel CreateBenefitLabel(string textPath)
        {
            var label = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = BenefitFontFamily,
                FontSize = 22,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(label, 0);
            label.SetBinding(Label.TextProperty, textPath);
            // Sets the label's attached copy-to-clipboard flag as a fixed value, not a binding.
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
            return label;
        }

        private static RepeaterView CreateValueRepeater(string itemsPath, string visiblePath, DataTemplate itemTemplate)
        {
            var repeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Column 1 assumes the parent grid was created with withColumns true.
            Grid.SetColumn(repeater, 1);
            repeater.SetBinding(RepeaterView.ItemsSourceProperty, itemsPath);
            repeater.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            // Set as a fixed value, so each repeater keeps the template passed in.
            repeater.SetValue(RepeaterView.ItemTemplateProperty, itemTemplate);
            return repeater;
        }
    }

}
