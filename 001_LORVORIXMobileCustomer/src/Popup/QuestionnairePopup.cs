/*
 * Builds the popup's view tree in code. It makes five question grids that start hidden and
 * disabled, and a trigger shows and enables each one only when the bound question's Flag equals
 * its code and ShowQuest is "true". Option lists build their rows through loader objects, and
 * tapping the footer runs the bound ContinueCommand.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Popup
{
	public partial class QuestionnairePopup : PopupPage
	{
		private Grid GridFramePopup;
		private Frame FramePopup, ContinueBtn;
		private Image ClosePopup;
		private CustomLabel slideScoreLb, lblContinue;
		private RatingSlider positionSlider;
		private RepeaterView SingleChoiceList, RankingList, MultipleChoiceList;

		/// <summary>
		/// The free-text list's loader: an answer box from CreateTextAnswerTemplate.
		/// </summary>
		private sealed class OptionListTemplate
		{
			/// <summary>
			/// Slot 0 holds the list's own template, which is filled in after that template is
			/// created from the loader; the later slots hold the enclosing views from innermost out
			/// to the page.
			/// </summary>
			internal object[] parentValues;
			internal QuestionnairePopup root;

			internal object LoadDataTemplate() => root.CreateTextAnswerTemplate().CreateContent();
		}

		// What the ranking and multiple-choice loaders are given.
		private sealed partial class RankingTemplate
		{
			internal object[] parentValues;
			internal QuestionnairePopup root;
		}

		private sealed partial class MultipleChoiceTemplate
		{
			internal object[] parentValues;
			internal QuestionnairePopup root;
		}

		private void InitializeComponent()
		{
			var accentColor = Color.FromHex("#F87217");

			Grid QuestionGrid(string flag)
			{
				var grid = new Grid { IsVisible = false, IsEnabled = false };
				var trigger = new MultiTrigger(typeof(Grid));
				trigger.Conditions.Add(new BindingCondition { Binding = new Binding("SurveyQuestionData.Flag"), Value = flag });
				trigger.Conditions.Add(new BindingCondition { Binding = new Binding("SurveyQuestionData.ShowQuest"), Value = "true" });
				trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
				trigger.Setters.Add(new Setter { Property = VisualElement.IsEnabledProperty, Value = true });
				grid.Triggers.Add(trigger);
				return grid;
			}

			CustomLabel QuestionLabel()
			{
				var label = new CustomLabel
				{
					TextColor = accentColor,
					StyleId = "Regular",
					FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
					FontSize = 26,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.StartAndExpand
				};
				label.SetBinding(Label.TextProperty, new Binding("SurveyQuestionData.QuestionComponent.TextShow"));
				return label;
			}

			CachedImage QuestionImage()
			{
				var image = new CachedImage
				{
					Aspect = Aspect.AspectFit,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(0, 0, 0, 0)
				};
				image.SetBinding(VisualElement.HeightRequestProperty, new Binding("SurveyQuestionData.QuestionComponent.HeightImg"));
				image.SetBinding(CachedImage.SourceProperty, new Binding("SurveyQuestionData.QuestionComponent.Files.Link"));
				return image;
			}

			StackLayout OptionStack()
			{
				var stack = new StackLayout
				{
					BackgroundColor = Color.Transparent,
					Padding = new Thickness(0),
					Spacing = 0,
					IsClippedToBounds = true
				};
				Grid.SetRow(stack, 1);
				return stack;
			}

			ScrollView OptionScroll()
			{
				return new ScrollView
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					VerticalScrollBarVisibility = ScrollBarVisibility.Never,
					HorizontalScrollBarVisibility = ScrollBarVisibility.Never
				};
			}

			var rootGrid = new Grid();
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) });
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(9, GridUnitType.Star) });
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) });
			rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
			rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(9, GridUnitType.Star) });
			rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

			GridFramePopup = new Grid { StyleId = "GridFramePopup" };
			Grid.SetRow(GridFramePopup, 1);
			Grid.SetColumn(GridFramePopup, 1);

			FramePopup = new Frame
			{
				StyleId = "FramePopup",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HasShadow = false,
				CornerRadius = 0,
				BackgroundColor = Color.White
			};

			var contentGrid = new Grid();
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70) });
			contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			var headerGrid = new Grid();
			Grid.SetRow(headerGrid, 0);
			ClosePopup = new Image
			{
				StyleId = "ClosePopup",
				Source = ImageSource.FromFile("termsClose"),
				HeightRequest = 35,
				WidthRequest = 35,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness(0, 10, 10, 0)
			};
			var closeTap = new TapGestureRecognizer();
			closeTap.Tapped += ImgCross_Tapped;
			ClosePopup.GestureRecognizers.Add(closeTap);
			headerGrid.Children.Add(ClosePopup);
			contentGrid.Children.Add(headerGrid);

			var bodyContainer = new Grid
			{
				Margin = new Thickness(20, 0, 20, 0),
				IsClippedToBounds = true
			};
			Grid.SetRow(bodyContainer, 1);

			var bodyGrid = new Grid();
			bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			bodyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
			bodyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			bodyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });

			var bodyScroll = new ScrollView
			{
				Padding = new Thickness(10, 10),
				BackgroundColor = Color.Transparent
			};
			Grid.SetRow(bodyScroll, 0);
			Grid.SetColumn(bodyScroll, 1);

			var questionStack = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0, 0, 0, 0),
				Spacing = 0
			};

			// Option list question
			var optionListGrid = QuestionGrid("144145001");
			optionListGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			optionListGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var optionListHeader = new StackLayout
			{
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(optionListHeader, 0);
			optionListHeader.Children.Add(QuestionLabel());
			optionListHeader.Children.Add(QuestionImage());
			optionListGrid.Children.Add(optionListHeader);

			var optionListStack = OptionStack();
			var optionList = new RepeaterView
			{
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			optionList.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("SurveyQuestionData.OptionComponents"));
			var optionListTemplate = new DataTemplate();
			var optionListLoader = new OptionListTemplate
			{
				parentValues = new object[]
				{
					optionListTemplate, optionList, optionListStack, optionListGrid, questionStack, bodyScroll,
					bodyGrid, bodyContainer, contentGrid, FramePopup, GridFramePopup, rootGrid, this
				},
				root = this
			};
			optionListTemplate = new DataTemplate(optionListLoader.LoadDataTemplate);
			optionListLoader.parentValues[0] = optionListTemplate;
			optionList.SetValue(RepeaterView.ItemTemplateProperty, optionListTemplate);
			optionListStack.Children.Add(optionList);
			optionListGrid.Children.Add(optionListStack);
			questionStack.Children.Add(optionListGrid);

			// Score slider question
			var sliderGrid = QuestionGrid("144145002");
			sliderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			sliderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			sliderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			sliderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			sliderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			sliderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			var sliderHeader = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(sliderHeader, 0);
			Grid.SetColumn(sliderHeader, 0);
			Grid.SetColumnSpan(sliderHeader, 3);
			var sliderQuestionLabel = QuestionLabel();
			sliderQuestionLabel.Margin = new Thickness(0, 0, 0, 0);
			sliderHeader.Children.Add(sliderQuestionLabel);
			sliderHeader.Children.Add(QuestionImage());
			sliderGrid.Children.Add(sliderHeader);

			var scoreStack = new StackLayout { Padding = new Thickness(0, 20, 0, 0) };
			Grid.SetRow(scoreStack, 1);
			Grid.SetColumn(scoreStack, 0);
			Grid.SetColumnSpan(scoreStack, 3);
			slideScoreLb = new CustomLabel
			{
				TextColor = accentColor,
				StyleId = "Bold",
				FontFamily = "DBHelvethaicaXBdv3.2.ttf#DBHelvethaicaXBdv3.2",
				FontSize = 30,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			};
			slideScoreLb.SetBinding(Label.TextProperty, new Binding("SurveyQuestionData.CurrentSlideScore"));
			scoreStack.Children.Add(slideScoreLb);
			sliderGrid.Children.Add(scoreStack);

			var sliderStack = new StackLayout();
			Grid.SetRow(sliderStack, 2);
			Grid.SetColumn(sliderStack, 0);
			Grid.SetColumnSpan(sliderStack, 3);
			positionSlider = new RatingSlider
			{
				StyleId = "positionSlider",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			positionSlider.SetValue(RatingSlider.ItemSpacingProperty, 0d);
			positionSlider.SetBinding(RatingSlider.NumberOfItemsProperty, new Binding("SurveyQuestionData.SlideScoreNumberOfItems"));
			positionSlider.SetBinding(RatingSlider.SelectedPositionProperty, new Binding("SurveyQuestionData.CurrentSlidePosition"));
			positionSlider.SetValue(Grid.ColumnSpacingProperty, 0d);
			positionSlider.SetValue(RatingSlider.ItemUnselectedColorProperty, Color.LightGray);
			positionSlider.SetValue(RatingSlider.ItemSelectedColorProperty, accentColor);
			positionSlider.OnSelectedPositionChanged += ScoreSlider_OnSelectedPositionChanged;
			sliderStack.Children.Add(positionSlider);
			sliderGrid.Children.Add(sliderStack);

			var minStack = new StackLayout { Margin = new Thickness(0, 30, 0, 0) };
			Grid.SetRow(minStack, 2);
			Grid.SetColumn(minStack, 0);
			var minLabel = new CustomLabel
			{
				StyleId = "Medium",
				FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				FontSize = 26,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				TextColor = Color.Gray,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			minLabel.SetBinding(Label.TextProperty, new Binding("SurveyQuestionData.Min"));
			minStack.Children.Add(minLabel);
			sliderGrid.Children.Add(minStack);

			var maxStack = new StackLayout { Margin = new Thickness(0, 30, 0, 0) };
			Grid.SetRow(maxStack, 2);
			Grid.SetColumn(maxStack, 2);
			var maxLabel = new CustomLabel
			{
				StyleId = "Medium",
				FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				FontSize = 26,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				TextColor = Color.Gray,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			maxLabel.SetBinding(Label.TextProperty, new Binding("SurveyQuestionData.Max"));
			maxStack.Children.Add(maxLabel);
			sliderGrid.Children.Add(maxStack);
			questionStack.Children.Add(sliderGrid);

			// Single choice question
			var singleChoiceGrid = QuestionGrid("144145003");
			singleChoiceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			singleChoiceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var singleChoiceHeader = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(singleChoiceHeader, 0);
			singleChoiceHeader.Children.Add(QuestionLabel());
			singleChoiceHeader.Children.Add(QuestionImage());
			singleChoiceGrid.Children.Add(singleChoiceHeader);

			var singleChoiceStack = OptionStack();
			var singleChoiceScroll = OptionScroll();
			SingleChoiceList = new RepeaterView { StyleId = "SingleChoiceList", BackgroundColor = Color.Transparent };
			SingleChoiceList.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("SurveyQuestionData.OptionComponents"));
			var singleChoiceLoader = new SingleChoiceTemplate
			{
				parentValues = new object[]
				{
					null, SingleChoiceList, singleChoiceScroll, singleChoiceStack, singleChoiceGrid, questionStack, bodyScroll,
					bodyGrid, bodyContainer, contentGrid, FramePopup, GridFramePopup, rootGrid, this
				},
				root = this
			};
			var singleChoiceTemplate = new DataTemplate(singleChoiceLoader.LoadDataTemplate);
			singleChoiceLoader.parentValues[0] = singleChoiceTemplate;
			SingleChoiceList.SetValue(RepeaterView.ItemTemplateProperty, singleChoiceTemplate);
			singleChoiceScroll.Content = SingleChoiceList;
			singleChoiceStack.Children.Add(singleChoiceScroll);
			singleChoiceGrid.Children.Add(singleChoiceStack);
			questionStack.Children.Add(singleChoiceGrid);

			// Ranking question
			var rankingGrid = QuestionGrid("144145004");
			rankingGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			rankingGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var rankingHeader = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(rankingHeader, 0);
			rankingHeader.Children.Add(QuestionLabel());
			rankingHeader.Children.Add(QuestionImage());
			rankingGrid.Children.Add(rankingHeader);

			var rankingStack = OptionStack();
			var rankingScroll = OptionScroll();
			RankingList = new RepeaterView { StyleId = "RankingList", BackgroundColor = Color.Transparent };
			RankingList.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("SurveyQuestionData.OptionComponents"));
			var rankingLoader = new RankingTemplate
			{
				parentValues = new object[]
				{
					null, RankingList, rankingScroll, rankingStack, rankingGrid, questionStack, bodyScroll,
					bodyGrid, bodyContainer, contentGrid, FramePopup, GridFramePopup, rootGrid, this
				},
				root = this
			};
			var rankingTemplate = new DataTemplate(rankingLoader.LoadDataTemplate);
			rankingLoader.parentValues[0] = rankingTemplate;
			RankingList.SetValue(RepeaterView.ItemTemplateProperty, rankingTemplate);
			rankingScroll.Content = RankingList;
			rankingStack.Children.Add(rankingScroll);
			rankingGrid.Children.Add(rankingStack);
			questionStack.Children.Add(rankingGrid);

			// Multiple choice question
			var multipleChoiceGrid = QuestionGrid("144145005");
			multipleChoiceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			multipleChoiceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var multipleChoiceHeader = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(multipleChoiceHeader, 0);
			multipleChoiceHeader.Children.Add(QuestionLabel());
			multipleChoiceHeader.Children.Add(QuestionImage());
			multipleChoiceGrid.Children.Add(multipleChoiceHeader);

			var multipleChoiceStack = OptionStack();
			var multipleChoiceScroll = OptionScroll();
			MultipleChoiceList = new RepeaterView { StyleId = "MultipleChoiceList", BackgroundColor = Color.Transparent };
			MultipleChoiceList.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("SurveyQuestionData.OptionComponents"));
			var multipleChoiceLoader = new MultipleChoiceTemplate
			{
				parentValues = new object[]
				{
					null, MultipleChoiceList, multipleChoiceScroll, multipleChoiceStack, multipleChoiceGrid, questionStack, bodyScroll,
					bodyGrid, bodyContainer, contentGrid, FramePopup, GridFramePopup, rootGrid, this
				},
				root = this
			};
			var multipleChoiceTemplate = new DataTemplate(multipleChoiceLoader.LoadDataTemplate);
			multipleChoiceLoader.parentValues[0] = multipleChoiceTemplate;
			MultipleChoiceList.SetValue(RepeaterView.ItemTemplateProperty, multipleChoiceTemplate);
			multipleChoiceScroll.Content = MultipleChoiceList;
			multipleChoiceStack.Children.Add(multipleChoiceScroll);
			multipleChoiceGrid.Children.Add(multipleChoiceStack);
			questionStack.Children.Add(multipleChoiceGrid);

			bodyScroll.Content = questionStack;
			bodyGrid.Children.Add(bodyScroll);
			bodyContainer.Children.Add(bodyGrid);
			contentGrid.Children.Add(bodyContainer);

			var separator = new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = Color.FromHex("#CDD0CF"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(separator, 2);
			contentGrid.Children.Add(separator);

			var footerGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HeightRequest = 91,
				Margin = new Thickness(30, 15, 30, 20)
			};
			Grid.SetRow(footerGrid, 3);
			var continueTap = new TapGestureRecognizer();
			continueTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ContinueCommand"));
			footerGrid.GestureRecognizers.Add(continueTap);

			ContinueBtn = new Frame
			{
				StyleId = "ContinueBtn",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HasShadow = false,
				CornerRadius = 0
			};
			ContinueBtn.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ContinueBtnColor"));

			var continueStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			lblContinue = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				FontSize = 26,
				Text = (string)new TranslateExtension { Text = "LabelConfirm" }.ProvideValue(null),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.White,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			continueStack.Children.Add(lblContinue);
			ContinueBtn.Content = continueStack;
			footerGrid.Children.Add(ContinueBtn);
			contentGrid.Children.Add(footerGrid);

			FramePopup.Content = contentGrid;
			GridFramePopup.Children.Add(FramePopup);
			rootGrid.Children.Add(GridFramePopup);
			Content = rootGrid;
		}
	}
}
