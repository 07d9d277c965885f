using System;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Helpers;
using GalaSoft.MvvmLight.Ioc;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using LORVORIX.MobileCustomer.Models;
using System.Runtime.CompilerServices;
using LORVORIX.MobileCustomer.CustomControl;
using FFImageLoading.Forms;
using Image = Xamarin.Forms.Image;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    public partial class QuestionnaireDetailPage : ContentPage
    {
        /// <summary>
        /// The font file and family name, joined by '#', shared by every label on this page.
        /// </summary>
        private const string LabelFontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        /// <summary>
        /// Gray used for every progress label in the footer.
        /// </summary>
        private static readonly Color AnsweredTextColor = new Color(0.5254902243614197, 0.5333333611488342, 0.5372549295425415, 1d);

        private CustomLabel lblHeader;

        /// <summary>
        /// Bound to SurveyCollection.Questions. QuestionTemplateLoader renders each question and
        /// receives this page along with the chain of parent views.
        /// </summary>
        private RepeaterView SurveyQuestionList;

        private StackLayout BackBtn;

        private CustomLabel lblBack;

        /// <summary>
        /// Its background follows NextBtnBackgroundColor, and taps go to
        /// NextGestureRecognizer_Tapped.
        /// </summary>
        private Frame ContinueBtn;

        private CustomLabel lblContinue;

        /// <summary>
        /// Shown while Showloading is true, with the ImgeShowloading image centered over the page.
        /// </summary>
        private Grid SecondGrd;

        /// <summary>
        /// Builds the whole page in code: header, bound question list, progress and buttons footer,
        /// then the loading overlay added last to the page grid so it draws above the rest.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            var pageGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // header
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = new Color(1d, 0.4000000059604645, 0d, 1d),
                ColumnSpacing = 0
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var backArrowGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backArrowGrid, 1);
            var backArrowTap = new TapGestureRecognizer();
            backArrowTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            backArrowGrid.GestureRecognizers.Add(backArrowTap);
            backArrowGrid.Children.Add(new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            });
            headerGrid.Children.Add(backArrowGrid);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleGrid, 2);
            var titleTap = new TapGestureRecognizer();
            titleTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            titleGrid.GestureRecognizers.Add(titleTap);

            lblHeader = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = LabelFontFamily,
                FontSize = 24,
                Text = Resx.AppResources.LabelQuestionnaire,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1d),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            lblHeader.SetValue(CustomLabel.FixCenterTextProperty, true);
            titleGrid.Children.Add(lblHeader);
            headerGrid.Children.Add(titleGrid);
            rootGrid.Children.Add(headerGrid);

            // questions
            var questionContainer = new Grid
            {
                Margin = new Thickness(20, 10, 20, 10)
            };
            Grid.SetRow(questionContainer, 1);

            var questionGrid = new Grid();
            questionGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            questionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            questionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            questionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });

            var questionStack = new StackLayout
            {
                Padding = new Thickness(10, 10),
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(questionStack, 0);
            Grid.SetColumn(questionStack, 1);

            SurveyQuestionList = new RepeaterView
            {
                BackgroundColor = Color.Transparent
            };
            SurveyQuestionList.SetBinding(RepeaterView.ItemsSourceProperty, "SurveyCollection.Questions");

            var questionTemplateLoader = new QuestionTemplateLoader
            {
                root = this
            };
            var questionTemplate = new DataTemplate(questionTemplateLoader.LoadDataTemplate);
            questionTemplateLoader.parentValues = new object[]
            {
                questionTemplate, SurveyQuestionList, questionStack, questionGrid, questionContainer, rootGrid, pageGrid, this
            };
            SurveyQuestionList.SetValue(RepeaterView.ItemTemplateProperty, questionTemplate);

            questionStack.Children.Add(SurveyQuestionList);
            questionGrid.Children.Add(questionStack);
            questionContainer.Children.Add(questionGrid);
            rootGrid.Children.Add(questionContainer);

            // footer
            var footerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(20, 20, 20, 20)
            };
            Grid.SetRow(footerGrid, 2);

            var footerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };

            var progressStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            progressStack.SetBinding(VisualElement.IsVisibleProperty, "IsNoPopupQuest");

            progressStack.Children.Add(CreateProgressLabel(Resx.AppResources.labelAnswered));

            var percentLabel = CreateProgressLabel(null);
            var percentText = new FormattedString();
            var percentSpan = new Span();
            percentSpan.SetBinding(Span.TextProperty, "CurrentPercent");
            percentText.Spans.Add(percentSpan);
            percentText.Spans.Add(new Span { Text = "%" });
            percentLabel.FormattedText = percentText;
            progressStack.Children.Add(percentLabel);

            progressStack.Children.Add(CreateProgressLabel(Resx.AppResources.labelAnsweredOfFull));
            progressStack.Children.Add(CreateProgressLabel("100%"));
            footerStack.Children.Add(progressStack);

            footerStack.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Gray
            });

            var buttonGrid = new Grid
            {
                ColumnSpacing = 0,
                Margin = new Thickness(0, 20, 0, 0)
            };
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

            var previousFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                CornerRadius = 0,
                HeightRequest = 40
            };
            previousFrame.SetBinding(VisualElement.IsVisibleProperty, "IsShowPreviousBtn");
            Grid.SetColumn(previousFrame, 0);
            var previousTap = new TapGestureRecognizer();
            previousTap.Tapped += PreviousGestureRecognizer_Tapped;
            previousFrame.GestureRecognizers.Add(previousTap);

            BackBtn = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0
            };
            lblBack = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = LabelFontFamily,
                FontSize = 26,
                Text = Resx.AppResources.LabelBack,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.Gray,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            BackBtn.Children.Add(lblBack);
            BackBtn.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Gray,
                Margin = new Thickness(0, -5, 0, 0)
            });
            previousFrame.Content = BackBtn;
            buttonGrid.Children.Add(previousFrame);

            ContinueBtn = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                HasShadow = false,
                CornerRadius = 0,
                HeightRequest = 40
            };
            Grid.SetColumn(ContinueBtn, 1);
            ContinueBtn.SetBinding(VisualElement.BackgroundColorProperty, "NextBtnBackgroundColor");
            var nextTap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            nextTap.Tapped += NextGestureRecognizer_Tapped;
            ContinueBtn.GestureRecognizers.Add(nextTap);

            var continueStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            lblContinue = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = LabelFontFamily,
                FontSize = 26,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            lblContinue.SetBinding(Label.TextProperty, "NextBtnText");
            lblContinue.SetBinding(VisualElement.BackgroundColorProperty, "NextTextBackgroupColor");
            lblContinue.SetBinding(Label.TextColorProperty, "NextTextColor");
            lblContinue.SetValue(CustomLabel.FixCenterTextProperty, true);
            continueStack.Children.Add(lblContinue);
            continueStack.Children.Add(new CachedImage
            {
                HeightRequest = 14,
                WidthRequest = 16,
                Source = "arrow.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0, 0, 0)
            });
            ContinueBtn.Content = continueStack;
            buttonGrid.Children.Add(ContinueBtn);

            footerStack.Children.Add(buttonGrid);
            footerGrid.Children.Add(footerStack);
            rootGrid.Children.Add(footerGrid);
            pageGrid.Children.Add(rootGrid);

            // loading overlay
            SecondGrd = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            SecondGrd.SetBinding(VisualElement.IsVisibleProperty, "Showloading");
            var loadingImage = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 250,
                WidthRequest = 250,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            loadingImage.SetBinding(CachedImage.SourceProperty, "ImgeShowloading");
            SecondGrd.Children.Add(loadingImage);
            pageGrid.Children.Add(SecondGrd);

            Content = pageGrid;
        }

        /// <summary>
        /// Builds one progress label for the footer: Medium style, size 22, centered, in
        /// AnsweredTextColor.
        /// </summary>
        private static CustomLabel CreateProgressLabel(string text)
        {
            var label = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = LabelFontFamily,
                FontSize = 22,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                TextColor = AnsweredTextColor,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Start
            };
            // A null text leaves Text unset so the caller can assign FormattedText instead, as the
            // percent label does with its bound span.
            if (text != null)
            {
                label.Text = text;
            }
            return label;
        }
    }
}
