/*
 * Builds a list-row template in code for benefit data, as a ViewCell whose grid stacks a claim
 * section, a remaining section and an include section. Each section is built by CreateSectionGrid
 * and holds a label from CreateBenefitLabel. The claim and remaining sections also hold a
 * RepeaterView from CreateValueList. All text, colour, list and visibility values are bindings, so
 * they are resolved against each item's binding context when the cell is used.
 * LoadBenefitClaimValueTemplate and LoadBenefitRemainingValueTemplate are passed in as the
 * item-template factories for the two value lists.
 */
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    public partial class BauMultiInsuredTemplate : ContentView
    {
        public BauMultiInsuredTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a fresh ViewCell on each call, with every element bound by path rather than to
        /// fixed values.
        /// </summary>
        private ViewCell LoadBenefitCellTemplate()
        {
            var benefitGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 5)
            };
            // The row background comes from the item's FillColor. It shows through because every
            // section grid is transparent.
            benefitGrid.SetBinding(VisualElement.BackgroundColorProperty, "FillColor");
            benefitGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            benefitGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Passing a null path gives the claim section no visibility binding, so it stays
            // visible. Only its value list hides, through HasBenefitClaim.
            var claimGrid = CreateSectionGrid(0, null);
            claimGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            claimGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var claimLabel = CreateBenefitLabel("BenifitClaimText");
            Grid.SetColumn(claimLabel, 0);
            claimGrid.Children.Add(claimLabel);
            claimGrid.Children.Add(CreateValueList("BenifitClaimValueList", "HasBenefitClaim", LoadBenefitClaimValueTemplate));
            benefitGrid.Children.Add(claimGrid);

            // The section and its value list are both bound to HasBenefitRemaining, so they hide
            // together.
            var remainingGrid = CreateSectionGrid(1, "HasBenefitRemaining");
            remainingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            remainingGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            remainingGrid.Children.Add(CreateBenefitLabel("BenifitRemainingText"));
            remainingGrid.Children.Add(CreateValueList("BenifitRemainingValueList", "HasBenefitRemaining", LoadBenefitRemainingValueTemplate));
            benefitGrid.Children.Add(remainingGrid);

            // No column definitions are added here, so the include label has the section's single
            // column to itself.
            var includeGrid = CreateSectionGrid(2, "HasInclude");
            includeGrid.Children.Add(CreateBenefitLabel("BenifitIncludeInText"));
            benefitGrid.Children.Add(includeGrid);

            return new ViewCell { View = benefitGrid };
        }

        /// <summary>
        /// Places the grid in the given row. The visibility binding is set only when a path is
        /// given, so a null path keeps the default IsVisible value.
        /// </summary>
        private static Grid CreateSectionGrid(int row, string visibilityPath)
        {
            var sectionGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(10, 0, 10, 0)
            };
            Grid.SetRow(sectionGrid, row);
            if (visibilityPath != null)
            {
                sectionGrid.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            }
            return sectionGrid;
        }

        private static CustomLabel CreateBenefitLabel(string textPath)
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
            label.SetBinding(Label.TextProperty, textPath);
            // Sets the copy-to-clipboard flag on every benefit label this helper creates.
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
            return label;
        }

        /// <summary>
        /// Puts the list in column 1, beside a label in column 0. Its DataTemplate wraps
        /// loadItemTemplate, which the template uses to create the view for each item.
        /// </summary>
        private static RepeaterView CreateValueList(string itemsPath, string visibilityPath, Func<object> loadItemTemplate)
        {
            var valueList = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(valueList, 1);
            valueList.SetBinding(RepeaterView.ItemsSourceProperty, itemsPath);
            valueList.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            valueList.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(loadItemTemplate));
            return valueList;
        }
    }
}
