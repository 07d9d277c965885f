/*
 * Builds the home page's whole control tree in code and binds each dynamic value by property name
 * to the page's BindingContext: greeting, steps, calories, points, promotion list, menu commands
 * and the loading overlay, which is added last so it covers the rest.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
    public partial class HomepageCustomerPage : ContentPage
	{
		private const string RegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
		private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

		/// <summary>
		/// These fields are assigned only inside InitializeComponent, so they stay null until it
		/// runs.
		/// </summary>
		private Image homeprofilebgnew, trackequipblue;
		private Grid gridstep, SecondGrd;
		private Frame RowStep;
		private RepeaterView ListHello;
		private CustomLabel UserName, LblSteps, LabelSteps, LblCalories, LabelCal;
		private StackLayout GroupPointText;
		private FlowListView HomeflowListView;

		private static string Translate(string key)
		{
			// Runs the markup extension in code; the null service provider works here because the
			// result is only read as a string.
			return (string)((Xamarin.Forms.Xaml.IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
		}

		/// <summary>
		/// The loading overlay is added to rootGrid after mainGrid, so it draws on top of the page.
		/// </summary>
		private void InitializeComponent()
		{
			NavigationPage.SetHasNavigationBar(this, false);
			BackgroundColor = Color.FromHex("#F7F8F9");
			Title = "Home";

			var rootGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromHex("#F4F4F4")
			};

			var mainGrid = new Grid
			{
				RowSpacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(200) },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = new GridLength(60) }
				}
			};

			// Header background
			var headerGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromHex("#F2F4F5"),
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(50) },
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = new GridLength(50) }
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(100) },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			Grid.SetRow(headerGrid, 0);

			homeprofilebgnew = new Image
			{
				Source = "homeprofilebgnew.png",
				Aspect = Aspect.AspectFill,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0, 0, 0, 0)
			};
			Grid.SetRow(homeprofilebgnew, 0);
			Grid.SetColumn(homeprofilebgnew, 0);
			Grid.SetRowSpan(homeprofilebgnew, 3);
			Grid.SetColumnSpan(homeprofilebgnew, 2);
			headerGrid.Children.Add(homeprofilebgnew);
			mainGrid.Children.Add(headerGrid);

			// Greeting, steps and calories
			gridstep = new Grid
			{
				HeightRequest = 120,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(0, 0, 20, 0),
				RowDefinitions =
				{
					new RowDefinition(),
					new RowDefinition()
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};
			Grid.SetRow(gridstep, 1);

			RowStep = new Frame
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HasShadow = false,
				OutlineColor = Color.FromHex("#F5F5F5"),
				BackgroundColor = Color.White,
				CornerRadius = 0,
				Padding = new Thickness(0)
			};
			Grid.SetRow(RowStep, 0);
			Grid.SetColumn(RowStep, 0);
			Grid.SetRowSpan(RowStep, 2);

			var stepGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(20) },
					new ColumnDefinition { Width = new GridLength(0.20, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1) },
					new ColumnDefinition { Width = new GridLength(0.40, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1) },
					new ColumnDefinition { Width = new GridLength(0.40, GridUnitType.Star) }
				},
				RowDefinitions =
				{
					new RowDefinition(),
					new RowDefinition { Height = new GridLength(56) },
					new RowDefinition { Height = new GridLength(56) },
					new RowDefinition()
				}
			};

			var helloStack = new StackLayout
			{
				Spacing = 0,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Padding = new Thickness(0)
			};
			Grid.SetRow(helloStack, 1);
			Grid.SetColumn(helloStack, 1);
			Grid.SetColumnSpan(helloStack, 5);

			ListHello = new RepeaterView
			{
				Spacing = 0,
				Padding = new Thickness(0)
			};
			ListHello.SetBinding(RepeaterView.ItemsSourceProperty, "SayHiData");
			var sayHiLoader = new SayHiTemplateLoader { root = this };
			ListHello.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(sayHiLoader.LoadDataTemplate));
			helloStack.Children.Add(ListHello);

			UserName = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 20,
				TextColor = Color.FromHex("#FF6600"),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(5, 0),
				MaxLines = 1
			};
			UserName.SetBinding(Label.TextProperty, "UserName");
			helloStack.Children.Add(UserName);
			stepGrid.Children.Add(helloStack);

			var equipGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(equipGrid, 2);
			Grid.SetColumn(equipGrid, 1);
			trackequipblue = new Image
			{
				Source = "trackequipblue.png",
				HeightRequest = 45,
				WidthRequest = 32,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			equipGrid.Children.Add(trackequipblue);
			stepGrid.Children.Add(equipGrid);

			var firstDivider = new BoxView
			{
				WidthRequest = 1,
				HeightRequest = 45,
				BackgroundColor = Color.FromHex("#CDD0CF"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow(firstDivider, 2);
			Grid.SetColumn(firstDivider, 2);
			stepGrid.Children.Add(firstDivider);

			var stepsStack = new StackLayout
			{
				Spacing = 0,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow(stepsStack, 2);
			Grid.SetColumn(stepsStack, 3);

			LblSteps = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 40,
				TextColor = Color.FromHex("#150F96"),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 25,
				VerticalTextAlignment = TextAlignment.Center
			};
			LblSteps.SetBinding(Label.TextProperty, "StepCount");
			LblSteps.SetValue(CustomLabel.FixSizeFontProperty, true);
			LblSteps.SetValue(CustomLabel.CustomTextProperty, "StepsCalNum");
			stepsStack.Children.Add(LblSteps);

			LabelSteps = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 20,
				Text = Translate("LabelSteps"),
				TextColor = Color.FromHex("#4B4E53"),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.End,
				HeightRequest = 20
			};
			LabelSteps.SetValue(CustomLabel.CustomTextProperty, "StepsCalText");
			stepsStack.Children.Add(LabelSteps);
			stepGrid.Children.Add(stepsStack);

			var secondDivider = new BoxView
			{
				WidthRequest = 1,
				HeightRequest = 45,
				BackgroundColor = Color.FromHex("#CDD0CF"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow(secondDivider, 2);
			Grid.SetColumn(secondDivider, 4);
			stepGrid.Children.Add(secondDivider);

			var caloriesStack = new StackLayout
			{
				Spacing = 0,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow(caloriesStack, 2);
			Grid.SetColumn(caloriesStack, 5);

			LblCalories = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 40,
				TextColor = Color.FromHex("#150F96"),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 25,
				VerticalTextAlignment = TextAlignment.Center
			};
			LblCalories.SetBinding(Label.TextProperty, "Calories");
			LblCalories.SetValue(CustomLabel.FixSizeFontProperty, true);
			LblCalories.SetValue(CustomLabel.CustomTextProperty, "StepsCalNum");
			caloriesStack.Children.Add(LblCalories);

			LabelCal = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 20,
				Text = Translate("LabelCal"),
				TextColor = Color.FromHex("#4B4E53"),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.End,
				HeightRequest = 20
			};
			LabelCal.SetValue(CustomLabel.CustomTextProperty, "StepsCalText");
			caloriesStack.Children.Add(LabelCal);
			stepGrid.Children.Add(caloriesStack);

			RowStep.Content = stepGrid;
			gridstep.Children.Add(RowStep);

			// Points balance
			var pointStack = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = Color.FromHex("#FF6600"),
				Margin = new Thickness(0, 10, 0, 0)
			};
			Grid.SetRow(pointStack, 0);
			Grid.SetRowSpan(pointStack, 2);
			Grid.SetColumn(pointStack, 1);
			var pointTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			pointTap.SetBinding(TapGestureRecognizer.CommandProperty, "PointCommand");
			pointStack.GestureRecognizers.Add(pointTap);

			GroupPointText = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(0, 0, 0, 0),
				HeightRequest = 120,
				WidthRequest = 100
			};
			Grid.SetRow(GroupPointText, 0);
			Grid.SetColumn(GroupPointText, 0);

			GroupPointText.Children.Add(new Image
			{
				Source = "heart.png",
				HeightRequest = 25,
				WidthRequest = 29,
				Margin = new Thickness(0, 10, 0, 10)
			});

			var balanceLabel = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 40,
				TextColor = Color.FromHex("#150F96"),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, 0, 0, 0),
				HeightRequest = 25,
				VerticalTextAlignment = TextAlignment.Center
			};
			balanceLabel.SetBinding(Label.TextProperty, "BalancePoint");
			balanceLabel.SetValue(CustomLabel.FixSizeFontProperty, true);
			balanceLabel.SetValue(CustomLabel.CustomTextProperty, "Point");
			GroupPointText.Children.Add(balanceLabel);

			GroupPointText.Children.Add(new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 20,
				Text = "Points",
				TextColor = Color.FromHex("#150F96"),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Start
			});

			pointStack.Children.Add(GroupPointText);
			gridstep.Children.Add(pointStack);
			mainGrid.Children.Add(gridstep);

			// Spacer
			var spacerGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(spacerGrid, 2);
			var spacer = new BoxView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			spacer.SetBinding(VisualElement.HeightRequestProperty, "RowHight");
			spacerGrid.Children.Add(spacer);
			mainGrid.Children.Add(spacerGrid);

			// Promotion list
			var listGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				IsClippedToBounds = true,
				Padding = new Thickness(0, 20, 0, 0)
			};
			Grid.SetRow(listGrid, 3);

			HomeflowListView = new FlowListView
			{
				RowHeight = 110,
				FlowColumnCount = 3,
				SeparatorVisibility = SeparatorVisibility.None,
				IsPullToRefreshEnabled = false,
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness(20, 0, 20, 0)
			};
			HomeflowListView.SetBinding(FlowListView.FlowItemsSourceProperty, "ImageFlexibleList");
			HomeflowListView.Refreshing += HomeflowListView_Refreshing;
			HomeflowListView.ItemSelected += HomeflowListView_ItemSelected;
			HomeflowListView.FlowItemTapped += HomeflowListView_FlowItemTapped;
			HomeflowListView.SetBinding(ListView.RefreshCommandProperty, "RefreshHomePage");
			HomeflowListView.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
			var flowColumnLoader = new FlowColumnTemplateLoader { root = this };
			HomeflowListView.FlowColumnTemplate = new DataTemplate(flowColumnLoader.LoadDataTemplate);
			listGrid.Children.Add(HomeflowListView);
			mainGrid.Children.Add(listGrid);

			// Bottom menu
			var menuGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0, 0, 0, 0),
				BackgroundColor = Color.White,
				ColumnDefinitions =
				{
					new ColumnDefinition(),
					new ColumnDefinition(),
					new ColumnDefinition(),
					new ColumnDefinition()
				}
			};
			Grid.SetRow(menuGrid, 5);

			// Home
			var homeMenu = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(10) },
					new RowDefinition(),
					new RowDefinition()
				}
			};
			Grid.SetColumn(homeMenu, 0);

			var homeIndicator = new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = Color.FromHex("#150F96"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			Grid.SetRow(homeIndicator, 0);
			homeMenu.Children.Add(homeIndicator);

			var homeIconGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(homeIconGrid, 1);
			homeIconGrid.Children.Add(new Image
			{
				Source = "home.png",
				HeightRequest = 20,
				WidthRequest = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			});
			homeMenu.Children.Add(homeIconGrid);

			var homeTextGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(homeTextGrid, 2);
			homeTextGrid.Children.Add(new CustomLabel
			{
				Text = Translate("LabelHome"),
				TextColor = Color.FromHex("#150F96"),
				StyleId = "Bold",
				FontFamily = MediumFont,
				FontSize = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			});
			homeMenu.Children.Add(homeTextGrid);
			menuGrid.Children.Add(homeMenu);

			// Contact
			var contactMenu = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(10) },
					new RowDefinition()
				}
			};
			Grid.SetColumn(contactMenu, 1);
			var contactTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			contactTap.SetBinding(TapGestureRecognizer.CommandProperty, "ContactCommand");
			contactMenu.GestureRecognizers.Add(contactTap);

			var contactIconGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(contactIconGrid, 1);
			var contactIcon = new Image
			{
				Source = "icon_contact.png",
				HeightRequest = 20,
				WidthRequest = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			var contactIconTrigger = new DataTrigger(typeof(Image))
			{
				Binding = new Binding("HasBauCate"),
				Value = "False"
			};
			contactIconTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("icon_contact.png") });
			contactIcon.Triggers.Add(contactIconTrigger);
			var serviceIconTrigger = new DataTrigger(typeof(Image))
			{
				Binding = new Binding("HasBauCate"),
				Value = "True"
			};
			serviceIconTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("adservice.png") });
			contactIcon.Triggers.Add(serviceIconTrigger);
			contactIconGrid.Children.Add(contactIcon);
			contactMenu.Children.Add(contactIconGrid);

			var contactTextGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(contactTextGrid, 2);
			var contactLabel = new CustomLabel
			{
				Text = Translate("LabelContactUs"),
				TextColor = Color.FromHex("#4B4E53"),
				StyleId = "Bold",
				FontFamily = MediumFont,
				FontSize = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			var contactTextTrigger = new DataTrigger(typeof(CustomLabel))
			{
				Binding = new Binding("HasBauCate"),
				Value = "False"
			};
			contactTextTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = Translate("LabelContactUs") });
			contactLabel.Triggers.Add(contactTextTrigger);
			var serviceTextTrigger = new DataTrigger(typeof(CustomLabel))
			{
				Binding = new Binding("HasBauCate"),
				Value = "True"
			};
			serviceTextTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = Translate("labelVasTap") });
			contactLabel.Triggers.Add(serviceTextTrigger);
			contactTextGrid.Children.Add(contactLabel);
			contactMenu.Children.Add(contactTextGrid);
			menuGrid.Children.Add(contactMenu);

			// Alerts
			var alertMenu = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(12) },
					new RowDefinition()
				}
			};
			Grid.SetColumn(alertMenu, 2);
			var alertTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			alertTap.SetBinding(TapGestureRecognizer.CommandProperty, "AlertCommand");
			alertMenu.GestureRecognizers.Add(alertTap);

			var alertIconGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(7, GridUnitType.Star) },
					new RowDefinition { Height = new GridLength(3, GridUnitType.Star) }
				},
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) }
				}
			};
			Grid.SetRow(alertIconGrid, 1);

			var bellIcon = new Image
			{
				Source = "bell.png",
				HeightRequest = 20,
				WidthRequest = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow(bellIcon, 0);
			Grid.SetColumn(bellIcon, 0);
			Grid.SetRowSpan(bellIcon, 2);
			Grid.SetColumnSpan(bellIcon, 2);
			alertIconGrid.Children.Add(bellIcon);

			var notificationBadge = new BadgeView
			{
				IsVisible = true,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(-15, -5, 0, 0)
			};
			Grid.SetRow(notificationBadge, 0);
			Grid.SetColumn(notificationBadge, 1);
			notificationBadge.SetBinding(BadgeView.TextProperty, "NotiCount");
			notificationBadge.SetValue(BadgeView.TextColorProperty, Color.White);
			notificationBadge.SetValue(BadgeView.BadgeColorProperty, Color.FromHex("#150F96"));
			notificationBadge.SetValue(BadgeView.FontFamilyProperty, RegularFont);
			notificationBadge.SetValue(BadgeView.StyleIdProperty, "Bold");
			alertIconGrid.Children.Add(notificationBadge);
			alertMenu.Children.Add(alertIconGrid);

			var alertTextGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(alertTextGrid, 2);
			alertTextGrid.Children.Add(new CustomLabel
			{
				Text = Translate("LabelAlert"),
				TextColor = Color.FromHex("#4B4E53"),
				StyleId = "Bold",
				FontFamily = MediumFont,
				FontSize = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			});
			alertMenu.Children.Add(alertTextGrid);
			menuGrid.Children.Add(alertMenu);

			// Other
			var otherMenu = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition { Height = new GridLength(10) },
					new RowDefinition()
				}
			};
			Grid.SetColumn(otherMenu, 3);
			var otherTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			otherTap.SetBinding(TapGestureRecognizer.CommandProperty, "OtherCommand");
			otherMenu.GestureRecognizers.Add(otherTap);

			var otherIconGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(otherIconGrid, 1);
			otherIconGrid.Children.Add(new Image
			{
				Source = "threedot.png",
				HeightRequest = 20,
				WidthRequest = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			});
			otherMenu.Children.Add(otherIconGrid);

			var otherTextGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(otherTextGrid, 2);
			otherTextGrid.Children.Add(new CustomLabel
			{
				Text = Translate("LabelOther"),
				TextColor = Color.FromHex("#4B4E53"),
				StyleId = "Bold",
				FontFamily = MediumFont,
				FontSize = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			});
			otherMenu.Children.Add(otherTextGrid);
			menuGrid.Children.Add(otherMenu);

			mainGrid.Children.Add(menuGrid);
			rootGrid.Children.Add(mainGrid);

			// Loading overlay
			SecondGrd = new Grid
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			SecondGrd.SetBinding(VisualElement.IsVisibleProperty, "Showloading");
			var loadingImage = new FFImageLoading.Forms.CachedImage
			{
				Aspect = Aspect.AspectFill,
				HeightRequest = 250,
				WidthRequest = 250,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			loadingImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "ImgeShowloading");
			SecondGrd.Children.Add(loadingImage);
			rootGrid.Children.Add(SecondGrd);

			Content = rootGrid;
		}
    }
}
