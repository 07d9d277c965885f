/*
 * Builds the visual row for one multiple-choice answer and wraps it in a ViewCell. A tap anywhere
 * on the row goes to root.MultipleChoiceSelected_Tapped. Each view takes its data by binding to
 * the row's item: SelectedImage for the selection marker, HeightImg and Files.Link for the answer
 * picture, and TextShow for the answer text. The views are nested as outer layout, then item grid,
 * then content grid, then text layout.
 */
using FFImageLoading.Forms;
using LORVORIX.MobileCustomer.CustomControl;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Popup
{
    public partial class QuestionnairePopup : PopupPage
    {
        private sealed partial class MultipleChoiceTemplate
        {
            /// <summary>
            /// Each call creates a new tree of views and a new gesture recognizer, so no view is
            /// shared between rows.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var tapGesture = new TapGestureRecognizer();
                // The sender of Tapped is itemLayout, and its BindingContext is the tapped row's
                // item.
                tapGesture.Tapped += root.MultipleChoiceSelected_Tapped;

                var itemLayout = new StackLayout
                {
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 5, 0, 0)
                };
                // The recognizer sits on the outermost layout, so taps on the padding, marker,
                // picture or text all count as selecting the answer.
                itemLayout.GestureRecognizers.Add(tapGesture);

                var itemGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(itemGrid, 1);
                // There are four columns: a fixed gutter of 10 on each side, an Auto column sized
                // to the 25x25 marker, and a Star column that takes the remaining width for the
                // answer content.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });

                var selectedImage = new CachedImage
                {
                    HeightRequest = 25d,
                    WidthRequest = 25d,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                Grid.SetColumn(selectedImage, 1);
                // The marker's image source comes from each item, so each row shows its own
                // selection state.
                selectedImage.SetBinding(CachedImage.SourceProperty, "SelectedImage");
                itemGrid.Children.Add(selectedImage);

                var contentGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    RowSpacing = 0d
                };
                Grid.SetColumn(contentGrid, 2);
                // There are two Auto rows: the picture sits above the text, and with RowSpacing 0
                // there is no gap between them.
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var answerImage = new CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                Grid.SetRow(answerImage, 0);
                // The picture's height comes from the item's HeightImg, so each answer sets how
                // tall its picture is.
                answerImage.SetBinding(VisualElement.HeightRequestProperty, "HeightImg");
                answerImage.SetBinding(CachedImage.SourceProperty, "Files.Link");
                contentGrid.Children.Add(answerImage);

                var textLayout = new StackLayout();
                Grid.SetRow(textLayout, 1);

                var answerLabel = new CustomLabel
                {
                    StyleId = "Medium",
                    FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                    FontSize = 26d,
                    Margin = new Thickness(10, 0, 0, 10),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = Color.FromHex("#868889"),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Start
                };
                answerLabel.SetBinding(Label.TextProperty, "TextShow");
                textLayout.Children.Add(answerLabel);

                contentGrid.Children.Add(textLayout);
                itemGrid.Children.Add(contentGrid);
                itemLayout.Children.Add(itemGrid);

                // The finished layout is wrapped in a ViewCell, the cell type a templated list row
                // returns.
                return new ViewCell { View = itemLayout };
            }
        }
    }
}
