/*
 * Builds the care card page's row template for remark lists, where each cell is one small, black,
 * top-left-aligned label showing the row item's remark.
 */
using LORVORIX.MobileCustomer.CustomControl;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareCardMainPage : ContentPage
    {
        private DataTemplate CreateRemarkTemplate()
        {
            // The factory runs for each cell the list creates, so every row gets its own label.
            return new DataTemplate(() =>
            {
                var remarkLabel = new CustomLabel
                {
                    StyleId = "Light",
                    FontFamily = "Prompt-Light.ttf#Prompt-Light",
                    FontSize = 7,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Start
                };
                // The path is resolved against each row's binding context, so items need a
                // property named exactly remark.
                remarkLabel.SetBinding(Label.TextProperty, "remark");
                remarkLabel.SetValue(CustomLabel.CardFontProperty, true);
                // Replaces the 7 from the initializer with an idiom-specific size: 6 on phones, 13
                // on tablets.
                remarkLabel.FontSize = (double)new OnIdiom<double> { Phone = 6, Tablet = 13 };

                return new ViewCell { View = remarkLabel };
            });
        }
    }
}
