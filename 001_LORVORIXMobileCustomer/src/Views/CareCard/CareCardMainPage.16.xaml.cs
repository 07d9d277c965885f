/*
 * Builds a list-cell template that shows each item's remark as black, top-left aligned light text
 * inside a ViewCell.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareCardMainPage : ContentPage
    {
        private DataTemplate CreateRemarkTemplate()
        {
            // The factory runs for every cell the list creates, so each cell gets its own label
            // instance.
            return new DataTemplate(() =>
            {
                var remarkLabel = new CustomLabel
                {
                    StyleId = "Light",
                    FontFamily = "Prompt-Light.ttf#Prompt-Light",
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Start,
                    FontSize = (double)new OnIdiom<double> { Phone = 6d, Tablet = 13d }
                };
                remarkLabel.SetValue(CustomLabel.CardFontProperty, true);
                // The path "remark" is resolved against each cell's binding context, so the bound
                // items need a property with that name.
                remarkLabel.SetBinding(Label.TextProperty, "remark");

                return new ViewCell { View = remarkLabel };
            });
        }
    }
}
