/*
 * Builds a coverage card row in code: a three-row grid whose background binds to FillColor, with a
 * title label on top and two rows that each pair a caption label with a repeated list of values.
 * CreateCoverageCell assembles the rows, CreateClaimGrid builds the two caption-and-list rows, and
 * CreateCoverageLabel gives every label the same font, size, red colour and wrapping. All text and
 * lists are bound by property path, so their values come from the item that becomes the cell's
 * binding context.
 */
using LORVORIX.MobileCustomer.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LhbTemplate : ContentView
    {
        /// <summary>
        /// Font reference in "file#family" form, shared by every label that CreateCoverageLabel
        /// makes.
        /// </summary>
        private const string CoverageFontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        public LhbTemplate()
        {
            // Loads the XAML-compiled layout of this view.
            InitializeComponent();
            
        }

        /// <summary>
        /// Each binding path here resolves against the item bound to the returned cell, so the
        /// colour, title, captions and value lists change per item.
        /// </summary>
        private ViewCell CreateCoverageCell()
        {
            var cellGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0)
            };
            cellGrid.SetBinding(VisualElement.BackgroundColorProperty, "FillColor");
            // Three auto-height rows hold the title, the limit row and the remaining row, each
            // sized to its content.
            cellGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cellGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cellGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, 0, 0, 0)
            };
            Grid.SetRow(titleGrid, 0);
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var titleLabel = CreateCoverageLabel("BenifitTypeCombineText");
            Grid.SetColumn(titleLabel, 0);
            titleGrid.Children.Add(titleLabel);
            cellGrid.Children.Add(titleGrid);

            // The limit and remaining rows are built the same way and differ only in row index,
            // binding paths and item template.
            var limitGrid = CreateClaimGrid(1, "BenifitTypeClaimCombineLimitText", "BenifitTypeClaimValueLimitList", new DataTemplate(CreateClaimLimitValueItem));
            cellGrid.Children.Add(limitGrid);

            var remainingGrid = CreateClaimGrid(2, "BenifitTypeClaimCombineRemainingText", "BenifitTypeClaimValueRemainingList", new DataTemplate(CreateClaimRemainingValueItem));
            cellGrid.Children.Add(remainingGrid);

            return new ViewCell { View = cellGrid };
        }

        /// <summary>
        /// Two equal star columns split the width, after 20 units of padding on each side, between
        /// the caption and the value list.
        /// </summary>
        private static Grid CreateClaimGrid(int row, string textPath, string listPath, DataTemplate itemTemplate)
        {
            var claimGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(20, 0, 20, 0)
            };
            Grid.SetRow(claimGrid, row);
            claimGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            claimGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // The caption gets no column, so it stays in column 0.
            claimGrid.Children.Add(CreateCoverageLabel(textPath));

            var valueList = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(valueList, 1);
            valueList.SetBinding(RepeaterView.ItemsSourceProperty, listPath);
            // The template is set directly rather than bound, so every item in the list uses the
            // same template.
            valueList.SetValue(RepeaterView.ItemTemplateProperty, itemTemplate);
            claimGrid.Children.Add(valueList);

            return claimGrid;
        }

        private static CustomLabel CreateCoverageLabel(string textPath)
        {
            var label = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = CoverageFontFamily,
                FontSize = 22,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("#D21404"),
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.SetBinding(Label.TextProperty, textPath);
            // Turns on the copy-to-clipboard setting that CustomLabel defines for this label.
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
            return label;
        }
    }
}
