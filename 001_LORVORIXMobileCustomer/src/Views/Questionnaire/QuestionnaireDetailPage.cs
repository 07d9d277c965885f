/*
 * Builds, in code, the row template for the questionnaire's question list. Each row made by
 * CreateQuestionCell holds five question layouts at once: free options, a score slider, single
 * choice, ranking and multiple choice. Each layout is a grid from CreateQuestionGrid that stays
 * hidden and disabled until the row's bound Flag equals that grid's code and ShowQuest matches
 * "true". The choice lists bind to the item's OptionComponents and build their rows through the
 * factory delegates, while every header binds to QuestionComponent. Slider changes go to
 * ScoreSlider_OnSelectedPositionChanged, and the slider and three lists are registered by name in
 * a scope of their own per row.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using Newtonsoft.Json;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Resources;
using LORVORIX.MobileCustomer.CustomControl;
using Autofac;
using Plugin.Connectivity;
using Plugin.Multilingual;
using Microsoft.AppCenter.Analytics;
using LORVORIX.MobileCustomer.Helpers;
using Plugin.Connectivity.Abstractions;
using FFImageLoading.Forms;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    public partial class QuestionnaireDetailPage : ContentPage
    {
        /// <summary>
        /// Accent shared by the question text, the score number and the slider's selected items.
        /// </summary>
        private static readonly Color QuestionAccentColor = Color.FromHex("#F87217");

        /// <summary>
        /// Font paths take the "file#family" form, naming the bundled font file and the family
        /// inside it; CreateDetailLabel passes them to each label as FontFamily.
        /// </summary>
        private const string RegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
        private const string BoldFont = "DBHelvethaicaXBdv3.2.ttf#DBHelvethaicaXBdv3.2";
        private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        /// <summary>
        /// Makes the question list's rows from CreateQuestionCell.
        /// </summary>
        private class QuestionTemplateLoader
        {
            /// <summary>
            /// Page whose CreateQuestionCell builds every row; it must be set before
            /// LoadDataTemplate is called, or that call fails with a null reference.
            /// </summary>
            public QuestionnaireDetailPage root;
            public object[] parentValues;

            /// <summary>
            /// Each call returns a brand-new ViewCell, so rows never share controls.
            /// </summary>
            public object LoadDataTemplate() => root.CreateQuestionCell();
        }

        // A free-text question's answer box, and the options of a single-choice, ranking or
        // multiple-choice question.
        private object CreateOptionCell() => CreateTextAnswerCell();
        /// <summary>
        /// Each call builds a new row from the template that LoadDataTemplate returns; the ranking
        /// and multiple-choice versions pass their tap handlers, the single-choice version passes
        /// none.
        /// </summary>
        private object CreateSingleChoiceCell() => LoadDataTemplate().CreateContent();
        private object CreateRankingCell() => LoadDataTemplate(RankingSelected_Tapped).CreateContent();
        private object CreateMultipleChoiceCell() => LoadDataTemplate(MultipleChoiceSelected_Tapped).CreateContent();

        private ViewCell CreateQuestionCell()
        {
            var cell = new ViewCell();
            // A fresh name scope per cell lets every row register positionSlider,
            // SingleChoiceList, RankingList and MultipleChoiceList under the same names without
            // clashing with other rows.
            var nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);

            var content = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0
            };

            // Question with free options
            var optionGrid = CreateQuestionGrid("144145001");
            // Row 0 sizes to the header and the star row gives the list the rest; CreateChoiceArea
            // already places its area in row 1.
            optionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            optionGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var optionHeader = CreateQuestionHeader();
            Grid.SetRow(optionHeader, 0);
            optionHeader.BackgroundColor = Color.Transparent;
            optionGrid.Children.Add(optionHeader);

            // Unlike the other three lists, this one goes straight into the area with no
            // ScrollView around it and is not registered by name.
            var optionList = CreateChoiceList(CreateOptionCell);
            optionList.HorizontalOptions = LayoutOptions.FillAndExpand;
            optionList.VerticalOptions = LayoutOptions.FillAndExpand;

            var optionArea = CreateChoiceArea();
            optionArea.Children.Add(optionList);
            optionGrid.Children.Add(optionArea);
            content.Children.Add(optionGrid);

            // Score slider question
            var scoreGrid = CreateQuestionGrid("144145002");
            scoreGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            scoreGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            scoreGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Three equal columns let the min and max labels sit in the left and right thirds,
            // while the header, value and slider span all three.
            scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var scoreHeader = CreateQuestionHeader();
            Grid.SetRow(scoreHeader, 0);
            Grid.SetColumn(scoreHeader, 0);
            Grid.SetColumnSpan(scoreHeader, 3);
            scoreGrid.Children.Add(scoreHeader);

            var scoreValueArea = new StackLayout { Padding = new Thickness(0, 20, 0, 0) };
            Grid.SetRow(scoreValueArea, 1);
            Grid.SetColumn(scoreValueArea, 0);
            Grid.SetColumnSpan(scoreValueArea, 3);
            // Shows the score picked on the slider; its X and Y translation are bound as well, so
            // the item can move the number along with the selected position.
            var scoreValueLabel = CreateDetailLabel("Bold", BoldFont, 30);
            scoreValueLabel.SetBinding(Label.TextProperty, "CurrentSlideScore");
            scoreValueLabel.SetBinding(VisualElement.TranslationXProperty, "CurrentSlideTranslateXValue");
            scoreValueLabel.SetBinding(VisualElement.TranslationYProperty, "CurrentSlideTranslateYValue");
            scoreValueLabel.TextColor = QuestionAccentColor;
            scoreValueLabel.HorizontalOptions = LayoutOptions.Start;
            scoreValueLabel.VerticalOptions = LayoutOptions.Center;
            scoreValueArea.Children.Add(scoreValueLabel);
            scoreGrid.Children.Add(scoreValueArea);

            var sliderArea = new StackLayout();
            Grid.SetRow(sliderArea, 2);
            Grid.SetColumn(sliderArea, 0);
            Grid.SetColumnSpan(sliderArea, 3);
            var positionSlider = new RatingSlider
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                StyleId = "positionSlider"
            };
            ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("positionSlider", positionSlider);
            // Zero item spacing and column spacing leave no gap between the slider's items.
            positionSlider.SetValue(RatingSlider.ItemSpacingProperty, 0d);
            // Item count and selected position come from the row's item; position changes are also
            // reported to ScoreSlider_OnSelectedPositionChanged.
            positionSlider.SetBinding(RatingSlider.NumberOfItemsProperty, "SlideScoreNumberOfItems");
            positionSlider.SetBinding(RatingSlider.SelectedPositionProperty, "CurrentSlidePosition");
            positionSlider.SetValue(Grid.ColumnSpacingProperty, 0d);
            positionSlider.SetValue(RatingSlider.ItemUnselectedColorProperty, Color.LightGray);
            positionSlider.SetValue(RatingSlider.ItemSelectedColorProperty, QuestionAccentColor);
            positionSlider.OnSelectedPositionChanged += ScoreSlider_OnSelectedPositionChanged;
            sliderArea.Children.Add(positionSlider);
            scoreGrid.Children.Add(sliderArea);

            // The min and max labels share row 2 with the slider; the 30-unit top margin pushes
            // them below its top edge, and since they are added after it they are drawn over it.
            var minArea = new StackLayout { Margin = new Thickness(0, 30, 0, 0) };
            Grid.SetRow(minArea, 2);
            Grid.SetColumn(minArea, 0);
            var minLabel = CreateDetailLabel("Medium", MediumFont, 26);
            minLabel.SetBinding(Label.TextProperty, "Min");
            minLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            minLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            minLabel.TextColor = Color.Gray;
            minLabel.HorizontalTextAlignment = TextAlignment.Center;
            minLabel.VerticalTextAlignment = TextAlignment.Center;
            minArea.Children.Add(minLabel);
            scoreGrid.Children.Add(minArea);

            var maxArea = new StackLayout { Margin = new Thickness(0, 30, 0, 0) };
            Grid.SetRow(maxArea, 2);
            Grid.SetColumn(maxArea, 2);
            var maxLabel = CreateDetailLabel("Medium", MediumFont, 26);
            maxLabel.SetBinding(Label.TextProperty, "Max");
            maxLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            maxLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            maxLabel.TextColor = Color.Gray;
            maxLabel.HorizontalTextAlignment = TextAlignment.Center;
            maxLabel.VerticalTextAlignment = TextAlignment.Center;
            maxArea.Children.Add(maxLabel);
            scoreGrid.Children.Add(maxArea);

            content.Children.Add(scoreGrid);

            // Single choice question
            var singleChoiceList = CreateChoiceList(CreateSingleChoiceCell);
            // StyleId and the registered name are the same string, so the list can be found by
            // either.
            singleChoiceList.StyleId = "SingleChoiceList";
            ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("SingleChoiceList", singleChoiceList);
            content.Children.Add(CreateChoiceGrid("144145003", singleChoiceList));

            // Ranking question
            var rankingList = CreateChoiceList(CreateRankingCell);
            rankingList.StyleId = "RankingList";
            ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("RankingList", rankingList);
            content.Children.Add(CreateChoiceGrid("144145004", rankingList));

            // Multiple choice question
            var multipleChoiceList = CreateChoiceList(CreateMultipleChoiceCell);
            multipleChoiceList.StyleId = "MultipleChoiceList";
            ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("MultipleChoiceList", multipleChoiceList);
            content.Children.Add(CreateChoiceGrid("144145005", multipleChoiceList));

            cell.View = content;
            return cell;
        }

        private Grid CreateQuestionGrid(string flag)
        {
            // Starts hidden and disabled, so a grid whose trigger doesn't match neither shows,
            // takes space in the row's StackLayout, nor takes input.
            var grid = new Grid
            {
                IsVisible = false,
                IsEnabled = false
            };

            // Both conditions must hold, and with five distinct flags at most one grid per row is
            // shown. When either stops holding, the trigger reverts its setters and the grid goes
            // back to hidden and disabled. Example: Flag "144145002" with ShowQuest matching
            // "true" shows only the score grid; the same Flag with any other ShowQuest shows none.
            var trigger = new MultiTrigger(typeof(Grid));
            trigger.Conditions.Add(new BindingCondition { Binding = new Binding("Flag"), Value = flag });
            trigger.Conditions.Add(new BindingCondition { Binding = new Binding("ShowQuest"), Value = "true" });
            trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            trigger.Setters.Add(new Setter { Property = VisualElement.IsEnabledProperty, Value = true });
            grid.Triggers.Add(trigger);

            return grid;
        }

        private Grid CreateChoiceGrid(string flag, RepeaterView choiceList)
        {
            var grid = CreateQuestionGrid(flag);
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var header = CreateQuestionHeader();
            Grid.SetRow(header, 0);
            grid.Children.Add(header);

            // The scroll view lets a long choice list scroll inside the star row instead of
            // growing the grid; both scroll bars are hidden.
            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = choiceList
            };

            var area = CreateChoiceArea();
            area.Children.Add(scrollView);
            grid.Children.Add(area);

            return grid;
        }

        private StackLayout CreateQuestionHeader()
        {
            var header = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var questionLabel = CreateDetailLabel("Regular", RegularFont, 26);
            // Binds through QuestionComponent, so each grid's header shows the same question text
            // and image of the row's item.
            questionLabel.SetBinding(Label.TextProperty, "QuestionComponent.TextShow");
            questionLabel.TextColor = QuestionAccentColor;
            questionLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            questionLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            questionLabel.Margin = new Thickness(0, 0, 0, 0);
            header.Children.Add(questionLabel);

            var questionImage = new CachedImage
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0)
            };
            // Image height comes from the item's HeightImg rather than from the picture, and
            // AspectFit scales the picture to fit that height without cropping.
            questionImage.SetBinding(VisualElement.HeightRequestProperty, "QuestionComponent.HeightImg");
            questionImage.SetBinding(CachedImage.SourceProperty, "QuestionComponent.Files.Link");
            header.Children.Add(questionImage);

            return header;
        }

        private StackLayout CreateChoiceArea()
        {
            // Clipping keeps list rows from drawing outside the area.
            var area = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0),
                Spacing = 0,
                IsClippedToBounds = true
            };
            // Setting the row here means callers only add the area to a two-row grid; both
            // callers' grids use row 1 as their star row.
            Grid.SetRow(area, 1);
            return area;
        }

        private RepeaterView CreateChoiceList(Func<object> loadItem)
        {
            var list = new RepeaterView { BackgroundColor = Color.Transparent };
            // Every list in a row binds the same OptionComponents collection, and the DataTemplate
            // calls loadItem once per item to build that item's row.
            list.SetBinding(RepeaterView.ItemsSourceProperty, "OptionComponents");
            list.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(loadItem));
            return list;
        }

        private CustomLabel CreateDetailLabel(string styleId, string fontFamily, double fontSize)
        {
            // StyleId only tags the label with its weight name; its look comes from FontFamily and
            // FontSize.
            return new CustomLabel
            {
                StyleId = styleId,
                FontFamily = fontFamily,
                FontSize = fontSize
            };
        }
    }
}
