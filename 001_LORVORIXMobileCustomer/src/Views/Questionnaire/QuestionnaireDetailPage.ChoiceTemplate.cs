/*
 * Builds, for the questionnaire detail page, the list-cell template that shows one answer option
 * per row: a selection marker, an optional picture and the option text. Each row's controls bind
 * to fields of the item the list assigns to that row, so the template only lays out and binds. A
 * tap anywhere on a row goes to a handler the caller picks, or to the page's single-choice
 * handler.
 */
using System;
using LORVORIX.MobileCustomer.CustomControl;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    public partial class QuestionnaireDetailPage : ContentPage
    {
        /// <summary>
        /// Builds the row template for the answer list; each row wraps an option with its selection
        /// marker, optional picture and text, and the whole row is the tap target: the single
        /// choice handler, or the one given.
        /// </summary>
        DataTemplate LoadDataTemplate(EventHandler tapped = null)
        {
            // The factory lambda runs once for each cell the list creates, so every row gets its
            // own controls and its own tap recognizer rather than sharing one instance.
            return new DataTemplate(() =>
            {
                var SingleAnswerOptionGrid = new StackLayout()
                {
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 5, 0, 0)
                };
                var tapSingleAnswerOption = new TapGestureRecognizer();
                // A null argument falls back to SingleChoiceSelected_Tapped. The recognizer sits
                // on the outer StackLayout, so the tap area covers the marker, picture and text
                // together.
                tapSingleAnswerOption.Tapped += tapped ?? SingleChoiceSelected_Tapped;
                SingleAnswerOptionGrid.GestureRecognizers.Add(tapSingleAnswerOption);

                // The columns are a 10-unit left spacer, an auto-width column for the marker, a
                // star column that takes the remaining width for the picture and text, and a
                // 10-unit right spacer.
                var questionnaireGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition() {Width = new GridLength(10)},
                        new ColumnDefinition(){ Width = GridLength.Auto},
                        new ColumnDefinition(){ Width = new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition() {Width = new GridLength(10)},
                    },
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(questionnaireGrid, 1);

                var roundImage =
                            new CachedImage
                            {
                                HeightRequest = 25,
                                WidthRequest = 25,
                                HorizontalOptions = LayoutOptions.Start,
                                VerticalOptions = LayoutOptions.Start,
                                Margin = new Thickness(0, 0, 0, 0)
                            };
                // The marker image comes from the item's SelectedImage, so the item decides
                // whether the row looks selected. It has a fixed 25 by 25 size.
                roundImage.SetBinding(CachedImage.SourceProperty, "SelectedImage");

                Grid.SetColumn(roundImage, 1);
                questionnaireGrid.Children.Add(roundImage);

                // Row 0 holds the picture and row 1 holds the text. Both rows are Auto, so each is
                // only as tall as its content.
                var optionsGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    RowSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition{
                            Height = GridLength.Auto},
                        new RowDefinition{
                            Height = GridLength.Auto}
                    }
                };

                var questionnaireNameData =
                            new CachedImage
                            {
                                Aspect = Aspect.AspectFit,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Margin = new Thickness(0, 0, 0, 0)
                            };
                // The picture's height comes from the item's HeightImg value, and because row 0 is
                // Auto this sets how much room the picture takes.
                questionnaireNameData.SetBinding(VisualElement.HeightRequestProperty, "HeightImg");
                // The image source uses the nested path Files.Link, so it reads Link from the
                // item's Files object.
                questionnaireNameData.SetBinding(CachedImage.SourceProperty, "Files.Link");

                optionsGrid.Children.Add(questionnaireNameData, 0, 0);

                var questionTextLabel = new CustomLabel
                {
                    StyleId = "Medium",
                    FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                    FontSize = 26,
                    Margin = new Thickness(10, 0, 0, 10),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = new Color(134f / 255f, 136f / 255f, 137f / 255f),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Start
                };
                questionTextLabel.SetBinding(Label.TextProperty, "TextShow");

                var questionTexDetailGrid = new StackLayout
                {
                    Children =
                    {
                        questionTextLabel
                    },
                };
                optionsGrid.Children.Add(questionTexDetailGrid, 0, 1);

                // Added at column 2, row 0, the star column, so long text and wide pictures use
                // the width left after the marker.
                questionnaireGrid.Children.Add(optionsGrid, 2, 0);

                SingleAnswerOptionGrid.Children.Add(questionnaireGrid);


                // ViewCell is the cell type the list hosts, and the whole row layout becomes its
                // single view.
                var viewCell = new ViewCell { View = SingleAnswerOptionGrid };
                return viewCell;

            });

        }
    }
}
