/*
 * Builds a read-only policy and payment card entirely in code. Captions are translated once at
 * construction and sit beside values bound through TemplateBinding to the templated parent's
 * binding context. InitializeComponent lays out one grid of alternating content and separator
 * rows, and small static factories make each row, cell, stack, separator and label so that every
 * field shares the same fonts, sizes and colours. The row heights add up to 440 units (four 56s,
 * three 70s and six 1s); with 20 of padding on each side, the card is 480 units tall.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.InfoTemplates
{
    public partial class BauPayerTemplate : ContentView
    {
        /// <summary>
        /// Font references in file#family form; captions and values use the regular face, and only
        /// the policy status label uses the medium one.
        /// </summary>
        private const string RegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
        private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        private static readonly Color CaptionColor = Color.FromRgb(75, 78, 83);
        /// <summary>
        /// The values 21, 15, 150 are #150F96, the same blue the coverage rows use for their
        /// values.
        /// </summary>
        private static readonly Color ValueColor = Color.FromRgb(21, 15, 150);
        private static readonly Color SeparatorColor = Color.FromRgb(229, 229, 229);

        public BauPayerTemplate()
        {
            // This is the private method below, so the full layout exists as soon as the
            // constructor returns.
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole card in code: 13 fixed-height rows, where even rows hold content and
        /// odd rows of height 1 hold separators, so any new field needs a content row and a
        /// separator row added to the height list.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = Color.White;

            var layout = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                Padding = new Thickness(20)
            };
            foreach (var height in new double[] { 56, 1, 56, 1, 56, 1, 70, 1, 70, 1, 70, 1, 56 })
            {
                layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height) });
            }

            // Policy number
            var policyNumberRow = CreateRow(0, new Thickness(0, 0, 0, 5));
            AddToCell(policyNumberRow, 0, CreateCaption("LabelPolicyNo", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.Start, TextAlignment.Center));
            AddToCell(policyNumberRow, 1, CreateValue("BindingContext.PolicyNumber", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Center));
            layout.Children.Add(policyNumberRow);
            layout.Children.Add(CreateSeparator(1));

            // Insured name
            var insuredNameRow = CreateRow(2, new Thickness(0, 5));
            AddToCell(insuredNameRow, 0, CreateCaption("labelInsuredName", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.Start, TextAlignment.Center));
            AddToCell(insuredNameRow, 1, CreateValue("BindingContext.InsuredName", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Center));
            layout.Children.Add(insuredNameRow);
            layout.Children.Add(CreateSeparator(3));

            // Policy status
            var statusRow = CreateRow(4, new Thickness(0, 5));
            var statusCaptionStack = CreateStack();
            statusCaptionStack.Children.Add(CreateCaption("LabelPolicyStatus", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.Start, TextAlignment.Center));
            AddToCell(statusRow, 0, statusCaptionStack);

            var statusCell = new Grid
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 5
            };
            statusCell.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            statusCell.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetColumn(statusCell, 1);

            var statusImage = new Image { HeightRequest = 18, WidthRequest = 18 };
            statusImage.SetBinding(Image.SourceProperty, new TemplateBinding("BindingContext.ActiveImg"));
            Grid.SetColumn(statusImage, 0);
            statusCell.Children.Add(statusImage);

            var statusLabel = CreateLabel("Medium", MediumFont, LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Center);
            statusLabel.SetBinding(Label.TextProperty, new TemplateBinding("BindingContext.ActiveText"));
            statusLabel.SetBinding(Label.TextColorProperty, new TemplateBinding("BindingContext.ActiveTextColor"));
            Grid.SetColumn(statusLabel, 1);
            statusCell.Children.Add(statusLabel);

            statusRow.Children.Add(statusCell);
            layout.Children.Add(statusRow);
            layout.Children.Add(CreateSeparator(5));

            // Coverage start and payment due dates
            var datesRow = CreateRow(6, new Thickness(0, 5));
            var startDateStack = CreateStack();
            startDateStack.Children.Add(CreateCaption("LabelCoverageStartDate", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.Start, TextAlignment.Center));
            startDateStack.Children.Add(CreateValue("BindingContext.PolicyEffDate", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.Start, TextAlignment.Center));
            AddToCell(datesRow, 0, startDateStack);
            var dueDateStack = CreateStack();
            dueDateStack.Children.Add(CreateCaption("labelPaymentDueDate", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Center));
            dueDateStack.Children.Add(CreateValue("BindingContext.PolicyExpDate", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Center));
            AddToCell(datesRow, 1, dueDateStack);
            layout.Children.Add(datesRow);
            layout.Children.Add(CreateSeparator(7));

            // Installment and payment method
            var paymentRow = CreateRow(8, new Thickness(0, 5));
            var installmentStack = CreateStack();
            installmentStack.Children.Add(CreateCaption("labelPaymentInstallment", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.Start, TextAlignment.Center));
            installmentStack.Children.Add(CreateValue("BindingContext.PaymentInstallment", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.Start, TextAlignment.Center));
            AddToCell(paymentRow, 0, installmentStack);
            var methodStack = CreateStack();
            methodStack.Children.Add(CreateCaption("labelPaymentMethod", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Center));
            methodStack.Children.Add(CreateValue("BindingContext.PaymentMethod", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Center));
            AddToCell(paymentRow, 1, methodStack);
            layout.Children.Add(paymentRow);
            layout.Children.Add(CreateSeparator(9));

            // Premium
            var premiumRow = CreateRow(10, new Thickness(0, 5));
            AddToCell(premiumRow, 0, CreateCaption("labelPremiumBaht", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.Start, TextAlignment.Start));
            AddToCell(premiumRow, 1, CreateValue("BindingContext.PremiumAmount", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Start));
            layout.Children.Add(premiumRow);
            layout.Children.Add(CreateSeparator(11));

            // Payer name
            var payerRow = CreateRow(12, new Thickness(0, 5));
            AddToCell(payerRow, 0, CreateCaption("labelPayername", LayoutOptions.StartAndExpand, LayoutOptions.StartAndExpand, TextAlignment.Start, TextAlignment.Start));
            AddToCell(payerRow, 1, CreateValue("BindingContext.PayerName", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand, TextAlignment.End, TextAlignment.Start));
            layout.Children.Add(payerRow);

            Content = layout;
        }

        /// <summary>
        /// Each row is split into two equal star columns, with the caption going in column 0 and
        /// the value in column 1.
        /// </summary>
        private static Grid CreateRow(int row, Thickness padding)
        {
            // FillAndExpand lets the row stretch to the fixed height of the outer grid row it is
            // placed in.
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = padding
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            // Content rows must use the even indices 0 to 12; an odd index would put the row into
            // a 1-unit separator row.
            Grid.SetRow(grid, row);
            return grid;
        }

        /// <summary>
        /// Wraps the content in its own grid so that it sits in the requested column and keeps its
        /// own layout options.
        /// </summary>
        private static void AddToCell(Grid row, int column, View content)
        {
            var cell = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The wrapper, not the content, receives the column index.
            Grid.SetColumn(cell, column);
            cell.Children.Add(content);
            row.Children.Add(cell);
        }

        private static StackLayout CreateStack()
        {
            return new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// The separator stays 1 unit high because its grid row height is 1.
        /// </summary>
        private static BoxView CreateSeparator(int row)
        {
            var separator = new BoxView
            {
                BackgroundColor = SeparatorColor,
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Separators belong on the odd rows 1 to 11, which have height 1.
            Grid.SetRow(separator, row);
            return separator;
        }

        /// <summary>
        /// Every label uses font size 22, and the style id only tags the label as "Regular" or
        /// "Medium".
        /// </summary>
        private static CustomLabel CreateLabel(string styleId, string fontFamily, LayoutOptions horizontalOptions, LayoutOptions verticalOptions, TextAlignment horizontalAlignment, TextAlignment verticalAlignment)
        {
            return new CustomLabel
            {
                StyleId = styleId,
                FontFamily = fontFamily,
                FontSize = 22,
                HorizontalOptions = horizontalOptions,
                VerticalOptions = verticalOptions,
                HorizontalTextAlignment = horizontalAlignment,
                VerticalTextAlignment = verticalAlignment
            };
        }

        private static CustomLabel CreateCaption(string textKey, LayoutOptions horizontalOptions, LayoutOptions verticalOptions, TextAlignment horizontalAlignment, TextAlignment verticalAlignment)
        {
            // Captions and values share the regular style id and font; they differ only in colour
            // and in whether the text is fixed or bound.
            var label = CreateLabel("Regular", RegularFont, horizontalOptions, verticalOptions, horizontalAlignment, verticalAlignment);
            // Captions are translated once here, while values stay bound and refresh whenever the
            // bound data changes.
            label.Text = Translate(textKey);
            label.TextColor = CaptionColor;
            return label;
        }

        private static CustomLabel CreateValue(string bindingPath, LayoutOptions horizontalOptions, LayoutOptions verticalOptions, TextAlignment horizontalAlignment, TextAlignment verticalAlignment)
        {
            var label = CreateLabel("Regular", RegularFont, horizontalOptions, verticalOptions, horizontalAlignment, verticalAlignment);
            // TemplateBinding resolves against the templated parent, so "BindingContext.X" reads X
            // from the parent's binding context rather than from this label's own.
            label.SetBinding(Label.TextProperty, new TemplateBinding(bindingPath));
            // The value colour is fixed; only the status label binds its colour, through
            // ActiveTextColor.
            label.TextColor = ValueColor;
            return label;
        }

        /// <summary>
        /// Calls the translate markup extension directly with no service provider, so the caption
        /// text is fixed when the view is built and will not follow a later language change.
        /// </summary>
        private static string Translate(string textKey)
        {
            var extension = new TranslateExtension { Text = textKey };
            // The result is cast to string, so the extension must return a string for this key.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
