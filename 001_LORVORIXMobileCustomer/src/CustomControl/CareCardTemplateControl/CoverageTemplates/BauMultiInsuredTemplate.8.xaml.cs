/*
 * Builds the view for one insured member's benefits: a repeater lists the items of
 * BenifitsClaimList, each rendered by CreateBenefitClaimView, inside stacks whose outer background
 * binds to FillColor.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlFilePath("CustomControl/CareCardTemplateControl/CoverageTemplates/BauMultiInsuredTemplate.xaml")]
    public partial class BauMultiInsuredTemplate : ContentView
    {
        private View CreateInsuredBenefitsView()
        {
            // The transparent background lets the color bound on the outer layout show through the
            // rows.
            var benefitsRepeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            // No binding source is set, so the path resolves against the BindingContext inherited
            // from the parent.
            benefitsRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitsClaimList");
            // The DataTemplate calls CreateBenefitClaimView to build a fresh view for each list
            // item.
            benefitsRepeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateBenefitClaimView));

            var benefitsLayout = new StackLayout
            {
                IsVisible = true,
                Spacing = 5d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            benefitsLayout.Children.Add(benefitsRepeater);

            var insuredLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0d, 0d, 0d, 0d)
            };
            // FillColor comes from that same inherited BindingContext and colors the whole block.
            insuredLayout.SetBinding(VisualElement.BackgroundColorProperty, "FillColor");
            insuredLayout.Children.Add(benefitsLayout);

            return insuredLayout;
        }
    }
}
