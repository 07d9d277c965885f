/*
 * Builds data templates for two right-aligned value columns, claim value and remaining value,
 * which differ only in the property path they bind to. Each time a template is applied, its
 * factory lambda runs CreateValueCell again, so every item gets its own new label instead of
 * sharing one.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    public partial class BauMultiInsuredTemplate : ContentView
    {
        private static DataTemplate CreateClaimValueTemplate()
        {
            return new DataTemplate(() => CreateValueCell("ClaimValue"));
        }

        private static DataTemplate CreateRemainingValueTemplate()
        {
            return new DataTemplate(() => CreateValueCell("RemainingValue"));
        }

        /// <summary>
        /// The path is resolved against each cell's binding context, so an item lacking that
        /// property shows empty text.
        /// </summary>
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
                TextColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            label.SetBinding(Label.TextProperty, bindingPath);
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);

            // Wrapping in ViewCell lets the template serve list views expecting cells.
            return new ViewCell { View = label };
        }
    }
}
