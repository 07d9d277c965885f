/*
 * Builds the row layout for a multi-insured coverage card. The row stacks three sections: claimed
 * benefits, remaining benefits and included benefits. Two helpers supply the shared pieces: a
 * transparent section grid with side padding, and a wrapping caption label in column 0, with a
 * repeated value list beside it in column 1. Boolean properties on the bound item decide which
 * parts show, and the row background follows the item's fill color.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    public partial class BauMultiInsuredTemplate : ContentView
    {
        private const string MediumFontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        public BauMultiInsuredTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds one row cell. Every binding path resolves against the cell's binding context, so
        /// the item must expose the caption texts, both value lists, the Has flags and FillColor.
        /// </summary>
        private ViewCell LoadInsuredCell()
        {
            var cell = new ViewCell();

            var container = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 5)
            };
            container.SetBinding(VisualElement.BackgroundColorProperty, "FillColor");
            container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Claimed benefits
            var claimGrid = CreateSectionGrid(0);
            claimGrid.Children.Add(CreateBenefitLabel("BenifitClaimText"));
            var claimValues = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(claimValues, 1);
            claimValues.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitClaimValueList");
            // Only the value list hides when there is no claim; the caption label in column 0
            // stays visible either way.
            claimValues.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitClaim");
            claimValues.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(LoadBenefitClaimValueCell));
            claimGrid.Children.Add(claimValues);
            container.Children.Add(claimGrid);

            // Remaining benefits
            var remainingGrid = CreateSectionGrid(1);
            // Here the whole section hides, caption and list together, when nothing remains; the
            // list is also bound to the same flag.
            remainingGrid.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitRemaining");
            // CreateSectionGrid adds columns only for row 0, so this section adds its own two
            // equal star columns. For example, a 300-unit row less 20 units of padding leaves 140
            // units per column.
            remainingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            remainingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            remainingGrid.Children.Add(CreateBenefitLabel("BenifitRemainingText"));
            var remainingValues = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(remainingValues, 1);
            remainingValues.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitRemainingValueList");
            remainingValues.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitRemaining");
            remainingValues.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(LoadBenefitRemainingValueCell));
            remainingGrid.Children.Add(remainingValues);
            container.Children.Add(remainingGrid);

            // Included benefits
            var includeGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(10, 0, 10, 0)
            };
            // The included section has only a caption and no value list, and it shows according to
            // HasInclude.
            Grid.SetRow(includeGrid, 2);
            includeGrid.SetBinding(VisualElement.IsVisibleProperty, "HasInclude");
            includeGrid.Children.Add(CreateBenefitLabel("BenifitIncludeInText"));
            container.Children.Add(includeGrid);

            cell.View = container;
            return cell;
        }

        /// <summary>
        /// Makes a transparent section grid with 10 units of side padding and places it in the
        /// given row of the parent grid.
        /// </summary>
        private static Grid CreateSectionGrid(int row)
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(10, 0, 10, 0)
            };
            Grid.SetRow(grid, row);
            // Only row 0 gets its label and value columns here; any other row comes back with no
            // column definitions, so the caller must add them.
            if (row == 0)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            return grid;
        }

        /// <summary>
        /// Makes a caption label that sits in column 0 and takes its text from the given binding
        /// path on the item. It uses the medium font at size 22 and wraps by word.
        /// </summary>
        private static CustomLabel CreateBenefitLabel(string textPath)
        {
            var label = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = MediumFontFamily,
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
            // Caption text is marked as copyable to the clipboard on every label this helper
            // makes.
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
            return label;
        }
    }
}
