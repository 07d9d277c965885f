/*
 * Builds a view from its XAML layout and supplies list-cell templates that show a claim value or a
 * remaining value. Both template factories share one cell builder that differs only in the binding
 * path, so each row shows a right-aligned, word-wrapping label bound to that property of the row's
 * item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlFilePath("CustomControl/CareCardTemplateControl/CoverageTemplates/BauMultiInsuredTemplate.xaml")]
    public partial class BauMultiInsuredTemplate : ContentView
    {
        private static readonly Color ValueTextColor = Color.FromRgb(21, 15, 150);

        public BauMultiInsuredTemplate()
        {
            // Loads the XAML layout; elements named in the markup are set only after this call.
            this.InitializeComponent();
        }

        private static DataTemplate CreateClaimValueTemplate()
        {
            // The lambda runs for each cell created, so every row gets its own label instead of
            // sharing one.
            return new DataTemplate(() => CreateValueCell("ClaimValue"));
        }

        private static DataTemplate CreateRemainingValueTemplate()
        {
            return new DataTemplate(() => CreateValueCell("RemainingValue"));
        }

        private static ViewCell CreateValueCell(string bindingPath)
        {
            var label = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = ValueTextColor,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // The path is resolved against the cell's binding context, which is the row's item.
            label.SetBinding(Label.TextProperty, bindingPath);
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);

            return new ViewCell { View = label };
        }
    }
}
