/*
 * Builds the visual cell for each row of the questionnaire's single-choice list. The nested loader
 * keeps a reference to the popup and hands each cell request to CreateSingleChoiceCell, which
 * assembles a fresh, unshared view tree for every row. Every value shown comes from bindings that
 * resolve against whatever item the list assigns to the cell's binding context. Taps on a row go
 * to the popup's SingleChoiceSelected_Tapped handler.
 */
using LORVORIX.MobileCustomer.CustomControl;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    public partial class QuestionnairePopup : PopupPage
    {
        /// <summary>
        /// The single-choice list's loader: the list calls it once per cell it realizes.
        /// </summary>
        private sealed class SingleChoiceTemplate
        {
            internal object[] parentValues;
            /// <summary>
            /// Must be assigned before the list asks for a cell, since LoadDataTemplate calls
            /// through it.
            /// </summary>
            internal QuestionnairePopup root;

            internal object LoadDataTemplate() => root.CreateSingleChoiceCell();
        }

        private ViewCell CreateSingleChoiceCell()
        {
            var cell = new ViewCell();

            var container = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 0)
            };
            // The recognizer sits on the outer padded container, so a tap anywhere in the row,
            // whether on the image, the label or empty space, raises SingleChoiceSelected_Tapped.
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += SingleChoiceSelected_Tapped;
            container.GestureRecognizers.Add(tapGesture);

            var rowGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(rowGrid, 1);
            // Columns are a 10-unit gutter, an Auto column sized by the 25-unit selection image, a
            // Star column for the answer content, and a closing 10-unit gutter, so the content
            // gets whatever width is left after 10 + 25 + 10 = 45 units.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });

            var selectedImage = new CachedImage
            {
                HeightRequest = 25,
                WidthRequest = 25,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0)
            };
            Grid.SetColumn(selectedImage, 1);
            // Binding paths here resolve against the row item, so the indicator changes whenever
            // that item reports a new SelectedImage.
            selectedImage.SetBinding(CachedImage.SourceProperty, "SelectedImage");
            rowGrid.Children.Add(selectedImage);

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                RowSpacing = 0
            };
            Grid.SetColumn(contentGrid, 2);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var answerImage = new CachedImage
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            Grid.SetRow(answerImage, 0);
            // The image height comes from the item, so an item whose HeightImg is 0 leaves the
            // first Auto row with no height and only the text shows.
            answerImage.SetBinding(VisualElement.HeightRequestProperty, "HeightImg");
            // This path is nested, so it reads Link from the item's Files object.
            answerImage.SetBinding(CachedImage.SourceProperty, "Files.Link");
            contentGrid.Children.Add(answerImage);

            var textLayout = new StackLayout();
            Grid.SetRow(textLayout, 1);

            var answerLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 26,
                Margin = new Thickness(10, 0, 0, 10),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                TextColor = Color.FromHex("#868889"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start
            };
            // The left and bottom margins of 10 indent the text and leave a gap before the next
            // row.
            answerLabel.SetBinding(Label.TextProperty, "TextShow");
            textLayout.Children.Add(answerLabel);

            contentGrid.Children.Add(textLayout);
            rowGrid.Children.Add(contentGrid);
            container.Children.Add(rowGrid);
            cell.View = container;
            return cell;
        }
    }
}
