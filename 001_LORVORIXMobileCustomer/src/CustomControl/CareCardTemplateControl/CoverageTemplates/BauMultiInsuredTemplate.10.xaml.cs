/*
 * Builds, in code, the views for the claim section of a multi-insured coverage card.
 * CreateBenefitsClaimLayout puts a repeater bound to BenifitsClaimList inside two stack layouts.
 * The value-cell factories make right-aligned, copyable labels bound to ClaimValue or
 * RemainingValue on the item that becomes each cell's binding context.
 */
namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    using Xamarin.Forms;

    public partial class BauMultiInsuredTemplate : ContentView
    {
        private const string MediumFontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        /// <summary>
        /// Returns object so it matches the Func&lt;object&gt; factory a DataTemplate takes, and
        /// each call builds a new cell.
        /// </summary>
        private static object CreateClaimValueCell()
        {
            return CreateValueCell("ClaimValue");
        }

        private static object CreateRemainingValueCell()
        {
            return CreateValueCell("RemainingValue");
        }

        /// <summary>
        /// Claim and remaining cells differ only in the binding path, so both share this one
        /// styling.
        /// </summary>
        private static ViewCell CreateValueCell(string bindingPath)
        {
            // The colour's red, green and blue are fractions from 0 to 1, and the alpha of 1 makes
            // the text opaque.
            var label = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = MediumFontFamily,
                FontSize = 22d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            // The path is resolved against the cell's inherited binding context, so a missing
            // property leaves the text empty instead of throwing.
            label.SetBinding(Label.TextProperty, new Binding(bindingPath));
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);

            return new ViewCell { View = label };
        }

        private object CreateBenefitsClaimLayout()
        {
            var repeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(repeater, 0);
            // The list comes from the binding context the container inherits, and the repeater
            // hands each item to the view its template creates.
            repeater.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("BenifitsClaimList"));
            // CreateBenefitsClaimItem builds a new view for each item.
            repeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateBenefitsClaimItem));

            var claimsStack = new StackLayout
            {
                IsVisible = true,
                Spacing = 10d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(claimsStack, 0);
            claimsStack.Children.Add(repeater);

            var container = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0d, 0d, 0d, 0d)
            };
            container.Children.Add(claimsStack);

            return container;
        }
    }
}
