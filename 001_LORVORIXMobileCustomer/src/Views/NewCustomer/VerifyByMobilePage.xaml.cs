/*
 * Builds the new-customer phone-number entry page entirely in code. The layout has an orange
 * header with a back tap, a grey introduction, a card showing the bound OTP text after a fixed
 * "+66 (0)" prefix, a 0–9 keypad with a delete key, a continue button and a loading overlay. Every
 * tap and dynamic value is bound by property name, so each one resolves against the page's
 * BindingContext.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyByMobilePage : ContentPage
    {
        private const string RegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
        private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        private static readonly Color OrangeColor = Color.FromRgb(255, 102, 0);
        private static readonly Color NavyColor = Color.FromRgb(21, 15, 150);
        private static readonly Color GreyTextColor = Color.FromRgb(75, 78, 83);
        private static readonly Color LightBackgroundColor = Color.FromRgb(244, 244, 244);

        public VerifyByMobilePage()
        {
            InitializeComponent();
            // The bindings made in InitializeComponent already exist at this point and pick up
            // this view model when it is assigned.
            BindingContext = new VerifyByMobilePageVM(Navigation);

            this.SetValue(NavigationPage.HasNavigationBarProperty, false);
        }

        public VerifyByMobilePage(int type, Models.RegisterResponseModel _registerResponse, string _countrycode, Models.RegisterRequestModel registerAccountRequest)
        {
            InitializeComponent();
            this.SetValue(NavigationPage.HasNavigationBarProperty, false);
        }

        /// <summary>
        /// The number card's top margin of -65 pulls it up over the 65-high spacer row, so the card
        /// overlaps the grey background above it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetValue(NavigationPage.HasNavigationBarProperty, false);

            // Header bar
            var backArrow = new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 21,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };

            var backGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backGrid, 1);
            backGrid.GestureRecognizers.Add(CreateTap("BackCommand"));
            backGrid.Children.Add(backArrow);

            LblHeader = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = RegularFont,
                FontSize = 24,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = NavyColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            LblHeader.SetValue(CustomLabel.FixCenterTextProperty, true);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleGrid, 2);
            titleGrid.GestureRecognizers.Add(CreateTap("BackCommand"));
            titleGrid.Children.Add(LblHeader);

            var headerBar = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = OrangeColor,
                ColumnSpacing = 0
            };
            Grid.SetRow(headerBar, 0);
            headerBar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            headerBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerBar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerBar.Children.Add(backGrid);
            headerBar.Children.Add(titleGrid);

            // Introduction
            var phoneIcon = new Image
            {
                Source = "phoneicon.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 38,
                WidthRequest = 26
            };
            var phoneIconGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 10)
            };
            Grid.SetRow(phoneIconGrid, 0);
            phoneIconGrid.Children.Add(phoneIcon);

            var enterNumberLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = RegularFont,
                FontSize = 29,
                Text = Translate("LabelEnterPNumber"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = OrangeColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            var enterNumberGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(enterNumberGrid, 1);
            enterNumberGrid.Children.Add(enterNumberLabel);

            var otpCodeLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = RegularFont,
                FontSize = 24,
                Text = Translate("LabelOTPCode"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = GreyTextColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            var otpCodeGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(otpCodeGrid, 2);
            otpCodeGrid.Children.Add(otpCodeLabel);

            var introGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(20),
                BackgroundColor = LightBackgroundColor
            };
            Grid.SetRow(introGrid, 0);
            introGrid.RowDefinitions.Add(new RowDefinition());
            introGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            introGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            introGrid.Children.Add(phoneIconGrid);
            introGrid.Children.Add(enterNumberGrid);
            introGrid.Children.Add(otpCodeGrid);

            var spacerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = LightBackgroundColor
            };
            Grid.SetRow(spacerGrid, 1);

            // Telephone number card
            var telephoneLabel = new CustomLabel
            {
                FontSize = 20,
                Text = Translate("LabelTelephoneNo"),
                TextColor = GreyTextColor,
                StyleId = "Regular",
                FontFamily = RegularFont,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(telephoneLabel, 0);
            Grid.SetColumn(telephoneLabel, 0);
            Grid.SetColumnSpan(telephoneLabel, 3);

            var errorImage = new Image
            {
                Source = "error.png",
                HeightRequest = 20,
                IsVisible = false,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(errorImage, 1);
            Grid.SetColumn(errorImage, 0);

            var countryCodeLabel = new CustomLabel
            {
                Text = " +66 (0) ",
                TextColor = GreyTextColor,
                StyleId = "Regular",
                FontFamily = RegularFont,
                FontSize = 26,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(countryCodeLabel, 1);
            Grid.SetColumn(countryCodeLabel, 1);

            TxtOtp = new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = RegularFont,
                FontSize = 26,
                TextColor = NavyColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(TxtOtp, 1);
            Grid.SetColumn(TxtOtp, 2);
            TxtOtp.SetBinding(Label.TextProperty, "OTP");

            var underline = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.FromRgb(230, 230, 230)
            };
            Grid.SetRow(underline, 1);
            Grid.SetColumn(underline, 0);
            Grid.SetColumnSpan(underline, 3);

            var numberGrid = new Grid
            {
                ColumnSpacing = 2,
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            numberGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            numberGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            numberGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            numberGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            numberGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            numberGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            numberGrid.Children.Add(telephoneLabel);
            numberGrid.Children.Add(errorImage);
            numberGrid.Children.Add(countryCodeLabel);
            numberGrid.Children.Add(TxtOtp);
            numberGrid.Children.Add(underline);

            var numberFrame = new Frame
            {
                CornerRadius = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                Padding = new Thickness(20),
                BorderColor = Color.FromRgb(229, 229, 229),
                Content = numberGrid
            };

            var numberCardGrid = new Grid
            {
                ColumnSpacing = 2,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, -65, 20, 0)
            };
            Grid.SetRow(numberCardGrid, 2);
            numberCardGrid.Children.Add(numberFrame);

            // Number pad
            var keypadGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(40, 30)
            };
            Grid.SetRow(keypadGrid, 0);
            for (int i = 0; i < 4; i++)
            {
                keypadGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            }
            for (int i = 0; i < 3; i++)
            {
                keypadGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            GridNum1 = CreateKeyCell(0, 0, "1", out CircleNum1);
            keypadGrid.Children.Add(GridNum1);
            GridNum2 = CreateKeyCell(0, 1, "2", out CircleNum2);
            keypadGrid.Children.Add(GridNum2);
            GridNum3 = CreateKeyCell(0, 2, "3", out CircleNum3);
            keypadGrid.Children.Add(GridNum3);
            GridNum4 = CreateKeyCell(1, 0, "4", out CircleNum4);
            keypadGrid.Children.Add(GridNum4);
            GridNum5 = CreateKeyCell(1, 1, "5", out CircleNum5);
            keypadGrid.Children.Add(GridNum5);
            GridNum6 = CreateKeyCell(1, 2, "6", out CircleNum6);
            keypadGrid.Children.Add(GridNum6);
            GridNum7 = CreateKeyCell(2, 0, "7", out CircleNum7);
            keypadGrid.Children.Add(GridNum7);
            GridNum8 = CreateKeyCell(2, 1, "8", out CircleNum8);
            keypadGrid.Children.Add(GridNum8);
            GridNum9 = CreateKeyCell(2, 2, "9", out CircleNum9);
            keypadGrid.Children.Add(GridNum9);

            var blankKeyLabel = new CustomLabel
            {
                Text = "",
                TextColor = NavyColor,
                FontSize = 25,
                BackgroundColor = Color.Transparent,
                FontFamily = "Segoe-UI-Bold.ttf#Segoe-UI-Bold",
                StyleId = "Bold",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            var blankKeyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(blankKeyGrid, 3);
            Grid.SetColumn(blankKeyGrid, 0);
            blankKeyGrid.Children.Add(blankKeyLabel);
            keypadGrid.Children.Add(blankKeyGrid);

            GridNum0 = CreateKeyCell(3, 1, "0", out CircleNum0);
            keypadGrid.Children.Add(GridNum0);

            CrossImg = new Image
            {
                Source = "cross.png",
                Aspect = Aspect.AspectFit,
                HeightRequest = 70,
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent
            };
            var deleteKeyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(deleteKeyGrid, 3);
            Grid.SetColumn(deleteKeyGrid, 2);
            deleteKeyGrid.GestureRecognizers.Add(CreateTap("DeletePINCommand"));
            deleteKeyGrid.Children.Add(CrossImg);
            keypadGrid.Children.Add(deleteKeyGrid);

            // Continue button
            lblContinue = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = MediumFont,
                FontSize = 26,
                Text = Translate("LabelContinue")
            };
            lblContinue.SetBinding(Label.TextColorProperty, "ContinueBtnColorText");
            lblContinue.SetValue(CustomLabel.FixCenterTextProperty, true);

            var continueArrow = new Image
            {
                HeightRequest = 14,
                WidthRequest = 16
            };
            continueArrow.SetBinding(Image.SourceProperty, "ContinueBtnArrow");

            var continueStack = new StackLayout
            {
                Spacing = 8,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            continueStack.Children.Add(lblContinue);
            continueStack.Children.Add(continueArrow);

            var continueContent = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            continueContent.Children.Add(continueStack);

            ContinueBtn = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0,
                HeightRequest = 56,
                Content = continueContent
            };
            ContinueBtn.SetBinding(VisualElement.BackgroundColorProperty, "ContinueBtnColor");
            ContinueBtn.GestureRecognizers.Add(CreateTap("ContinueCommand"));

            var continueGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(40, 0, 40, 0)
            };
            Grid.SetRow(continueGrid, 1);
            continueGrid.Children.Add(ContinueBtn);

            var keypadSection = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 20)
            };
            Grid.SetRow(keypadSection, 3);
            keypadSection.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            keypadSection.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            keypadSection.Children.Add(keypadGrid);
            keypadSection.Children.Add(continueGrid);

            // Scrolling body
            var bodyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(65) });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            bodyGrid.Children.Add(introGrid);
            bodyGrid.Children.Add(spacerGrid);
            bodyGrid.Children.Add(numberCardGrid);
            bodyGrid.Children.Add(keypadSection);

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = bodyGrid
            };

            var bodyContainer = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(bodyContainer, 1);
            bodyContainer.Children.Add(scrollView);

            var pageGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            pageGrid.Children.Add(headerBar);
            pageGrid.Children.Add(bodyContainer);

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            mainGrid.Children.Add(pageGrid);

            // Loading overlay
            var loadingImage = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 250,
                WidthRequest = 250,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            loadingImage.SetBinding(CachedImage.SourceProperty, "ImgeShowloading");

            SecondGrd = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            SecondGrd.SetBinding(VisualElement.IsVisibleProperty, "Showloading");
            SecondGrd.Children.Add(loadingImage);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            rootGrid.Children.Add(mainGrid);
            rootGrid.Children.Add(SecondGrd);

            Content = rootGrid;
        }

        private Grid CreateKeyCell(int row, int column, string digit, out Image circle)
        {
            var cell = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);

            // The tap passes the digit string as the command parameter, so tapping "7" runs
            // KeyBoardCommand("7"), and the cell shows "box7.png".
            var tap = CreateTap("KeyBoardCommand");
            tap.CommandParameter = digit;
            cell.GestureRecognizers.Add(tap);

            circle = new Image
            {
                HeightRequest = 70,
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "box" + digit + ".png"
            };
            cell.Children.Add(circle);
            return cell;
        }

        private static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        private static string Translate(string key)
        {
            var extension = new TranslateExtension { Text = key };
            // The markup extension is called with no service provider, and the `as` cast yields
            // null for any result that is not a string.
            return ((IMarkupExtension)extension).ProvideValue(null) as string;
        }
    }
}
