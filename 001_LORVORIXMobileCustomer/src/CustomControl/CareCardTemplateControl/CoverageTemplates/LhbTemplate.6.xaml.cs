/*
 * Builds row templates for two value columns, claim and remaining. Each template makes a ViewCell
 * holding a right-aligned, word-wrapping label whose text and colour bind to paired properties of
 * the row's item. Both factories share one cell builder and differ only in the binding paths.
 */
using LORVORIX.MobileCustomer.CustomControl.Helper;
using LORVORIX.MobileCustomer.Models.CareCardModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	[DesignTimeVisible(false)]
	public partial class LhbTemplate : ContentView
    {
        private DataTemplate CreateClaimValueTemplate()
        {
            // DataTemplate runs this lambda once per cell it creates, so each row gets its own
            // label instead of sharing one view.
            return new DataTemplate(() => CreateValueCell("ClaimValue", "ClaimValueTextColor"));
        }

        private DataTemplate CreateRemainingValueTemplate()
        {
            return new DataTemplate(() => CreateValueCell("RemainingValue", "RemainingValueTextColor"));
        }

        private static ViewCell CreateValueCell(string valuePath, string textColorPath)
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
                LineBreakMode = LineBreakMode.WordWrap
            };
            // Both paths resolve against the row's BindingContext at runtime, so a misspelled path
            // fails silently and leaves the default text or colour.
            label.SetBinding(Label.TextProperty, valuePath);
            label.SetBinding(Label.TextColorProperty, textColorPath);
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);

            return new ViewCell { View = label };
        }
    }
}
