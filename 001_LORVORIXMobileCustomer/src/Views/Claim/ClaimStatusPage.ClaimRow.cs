/*
 * Builds, in code, the template for one entry in the claim status list: an outer bordered frame
 * holding a white detail area with caption and value pairs, an amounts block that can be hidden,
 * and a status strip with a label and an arrow image. Caption text is translated once, when the
 * row is built, through TranslateText. Values, row height, background, status color and amount
 * visibility come from bindings, so they are resolved by property name against each row's
 * BindingContext. The two label helpers assign a grid row and column before the caller adds the
 * label to a grid. The static fonts and colors are shared by every row this page builds.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public partial class ClaimStatusPage : ContentPage
    {
        private const string ItemRegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
        private const string ItemMediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        /// <summary>
        /// The border color is used twice: for the outer frame's border and for the separator line
        /// above the amounts block.
        /// </summary>
        private static readonly Color ItemBorderColor = Color.FromHex("#E5E5E5");
        private static readonly Color ItemHeaderCaptionColor = Color.FromHex("#4B4E53");
        private static readonly Color ItemCaptionColor = Color.FromHex("#606060");
        private static readonly Color ItemValueColor = Color.FromHex("#150F96");
        private static readonly Color ItemPaidColor = Color.FromHex("#54B848");

        // Builds one row of the claim status list.
        private View CreateClaimStatusItem()
        {
            // Thickness(30, 15) puts 30 units of margin on the left and right and 15 on the top
            // and bottom of every row.
            var itemGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(30, 15)
            };
            // The recognizer sits on the outermost grid, so a single tap anywhere on the row's
            // content raises the page's SelectedItem_Tapped handler.
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tap.Tapped += SelectedItem_Tapped;
            itemGrid.GestureRecognizers.Add(tap);

            var outerFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                Padding = new Thickness(0),
                CornerRadius = 0,
                BorderColor = ItemBorderColor
            };
            // Height and background are bound per item through FrameSize and BackGrdColor, so rows
            // can differ in size and color.
            outerFrame.SetBinding(VisualElement.HeightRequestProperty, "FrameSize");
            outerFrame.SetBinding(VisualElement.BackgroundColorProperty, "BackGrdColor");

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The first row's height is bound to the item's RowHeight and holds the detail area.
            // The second row is fixed at 40 units for the status strip.
            var detailRow = new RowDefinition();
            detailRow.SetBinding(RowDefinition.HeightProperty, "RowHeight");
            contentGrid.RowDefinitions.Add(detailRow);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });

            var detailFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0,
                BackgroundColor = Color.White
            };
            Grid.SetRow(detailFrame, 0);

            var detailGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 0)
            };
            // The four fixed rows alternate caption (22) and value (28), which totals 22+28+22+28
            // = 100 units. The fifth row is Auto and sizes itself to the amounts block. The two
            // star columns share the width equally around a 10-unit gap.
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = 22 });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = 28 });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = 22 });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = 28 });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 10 });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Each caption goes in an even row and its value sits directly below it in the next
            // row. The left pair uses column 0 and the right pair column 2, so the spacer column 1
            // stays empty. Only the batch-number caption uses the darker header color.
            detailGrid.Children.Add(CreateCaptionLabel(0, 0, "LabelBatchNo", ItemHeaderCaptionColor));
            detailGrid.Children.Add(CreateValueLabel(1, 0, "batchNo", 23, "Regular", ItemValueColor));
            detailGrid.Children.Add(CreateCaptionLabel(0, 2, "LabelCaseNo", ItemCaptionColor));
            detailGrid.Children.Add(CreateValueLabel(1, 2, "caseNo", 23, "Regular", ItemValueColor));
            detailGrid.Children.Add(CreateCaptionLabel(2, 0, "LabelClaimDate", ItemCaptionColor));
            detailGrid.Children.Add(CreateValueLabel(3, 0, "receivedDate", 23, "Regular", ItemValueColor));
            detailGrid.Children.Add(CreateCaptionLabel(2, 2, "LabelMedicalCare", ItemCaptionColor));
            detailGrid.Children.Add(CreateValueLabel(3, 2, "MedicalCare", 23, "Regular", ItemValueColor));

            var amountGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The amounts block spans all three columns of the Auto row. When ShowBox is false the
            // block is invisible, and that row shrinks to leave only the 100 fixed units of
            // detail.
            Grid.SetRow(amountGrid, 4);
            Grid.SetColumnSpan(amountGrid, 3);
            Grid.SetColumn(amountGrid, 0);
            amountGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowBox");
            // The rows are 2 + 24 + 30 = 56 units in total: a thin strip for the separator, then a
            // caption row and a value row.
            amountGrid.RowDefinitions.Add(new RowDefinition { Height = 2 });
            amountGrid.RowDefinitions.Add(new RowDefinition { Height = 24 });
            amountGrid.RowDefinitions.Add(new RowDefinition { Height = 30 });
            amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 10 });
            amountGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // The separator is 1 unit high and aligned to End, so it draws along the bottom of its
            // 2-unit row.
            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = ItemBorderColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(separator, 0);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 3);
            amountGrid.Children.Add(separator);

            amountGrid.Children.Add(CreateCaptionLabel(1, 0, "LabelAmtTreatment", ItemCaptionColor));
            var treatmentAmountLabel = CreateValueLabel(2, 0, "netPresentAmt", 28, "Regular", ItemValueColor);
            // The -5 top margin pulls the size-28 amount up toward its caption inside the 30-unit
            // row.
            treatmentAmountLabel.Margin = new Thickness(0, -5, 0, 0);
            amountGrid.Children.Add(treatmentAmountLabel);
            amountGrid.Children.Add(CreateCaptionLabel(1, 2, "LabelApprovedAmt", ItemCaptionColor));
            // The paid amount differs from the treatment amount only in its "Medium" StyleId and
            // its own color. The font family is still the regular one.
            var paidAmountLabel = CreateValueLabel(2, 2, "paidAmt", 28, "Medium", ItemPaidColor);
            paidAmountLabel.Margin = new Thickness(0, -5, 0, 0);
            amountGrid.Children.Add(paidAmountLabel);

            // The nesting runs outward: amounts grid into detail grid, detail grid into the white
            // frame, and the frame into row 0 of the content grid.
            detailGrid.Children.Add(amountGrid);
            detailFrame.Content = detailGrid;
            contentGrid.Children.Add(detailFrame);

            // The strip sits in the fixed 40-unit second row, with 5 units of bottom padding that
            // lift its content slightly.
            var statusStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 0, 10, 5)
            };
            Grid.SetRow(statusStack, 1);
            Grid.SetColumn(statusStack, 0);

            // Both the status text and its color are bound. Tail truncation cuts long status text
            // so it does not push the arrow off the row.
            var statusLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = ItemMediumFont,
                FontSize = 24,
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            statusLabel.SetBinding(Label.TextProperty, "claimStatusShow");
            statusLabel.SetBinding(Label.TextColorProperty, "TextColorClaimStatusShow");
            statusStack.Children.Add(statusLabel);

            // EndAndExpand takes the leftover horizontal space in the stack, which pins the 16×16
            // arrow to the right edge.
            var arrowImage = new Image
            {
                HeightRequest = 16,
                WidthRequest = 16,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            arrowImage.SetBinding(Image.SourceProperty, "arrowClaimStatusShow");
            statusStack.Children.Add(arrowImage);

            contentGrid.Children.Add(statusStack);
            outerFrame.Content = contentGrid;
            itemGrid.Children.Add(outerFrame);
            return itemGrid;
        }

        /// <summary>
        /// The caption text is a fixed string translated once at creation, not a binding. It
        /// therefore keeps the translation that was current when the row was built.
        /// </summary>
        private static CustomLabel CreateCaptionLabel(int row, int column, string textKey, Color textColor)
        {
            var label = new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = ItemRegularFont,
                FontSize = 20,
                Text = TranslateText(textKey),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = textColor
            };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            return label;
        }

        /// <summary>
        /// The path is relative to the row's BindingContext. fontSize, styleId and textColor vary
        /// per value, while the font family is always the regular one.
        /// </summary>
        private static CustomLabel CreateValueLabel(int row, int column, string path, double fontSize, string styleId, Color textColor)
        {
            var label = new CustomLabel
            {
                StyleId = styleId,
                FontFamily = ItemRegularFont,
                FontSize = fontSize,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                TextColor = textColor
            };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            label.SetBinding(Label.TextProperty, path);
            label.SetValue(CustomLabel.FixSizeFontProperty, true);
            return label;
        }

        private static string TranslateText(string key)
        {
            // Calls the translation markup extension directly, with a null service provider,
            // instead of going through XAML. The explicit cast to string throws if ProvideValue
            // returns a non-string object.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
