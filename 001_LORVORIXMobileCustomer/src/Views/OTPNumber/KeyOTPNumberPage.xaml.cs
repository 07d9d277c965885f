/*
 * Builds the OTP entry screen entirely in code. It lays out a header with four stacked title
 * labels, an info panel, the bound code display over six underlines, a 3x4 keypad with resend and
 * delete tiles, a Continue button and a loading overlay. Every tap is a gesture whose command is
 * bound by path to the view model that the constructor sets after the tree is built. The code
 * text, reference number, button colours, arrow and overlay visibility are all bindings. The
 * constructor chooses which title label is visible.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.OTPNumber
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeyOTPNumberPage : ContentPage
    {
        private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
        private const string RegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";

        private static readonly Color PrimaryColor = Color.FromHex("#150F96");
        private static readonly Color PanelColor = Color.FromHex("#F4F4F4");
        private static readonly Color GreyTextColor = Color.FromHex("#4B4E53");
        private static readonly Color AccentColor = Color.FromHex("#FF6600");

        private CustomLabel lblotp;
        private CustomLabel lblregister;
        private CustomLabel lblChangenamesurename;
        private CustomLabel lblChangeEmail;
        private Grid GridNum1;
        private Image CircleNum1;
        private Grid GridNum2;
        private Image CircleNum2;
        private Grid GridNum3;
        private Image CircleNum3;
        private Grid GridNum4;
        private Image CircleNum4;
        private Grid GridNum5;
        private Image CircleNum5;
        private Grid GridNum6;
        private Image CircleNum6;
        private Grid GridNum7;
        private Image CircleNum7;
        private Grid GridNum8;
        private Image CircleNum8;
        private Grid GridNum9;
        private Image CircleNum9;
        private Frame FramSendOtpAgain;
        private Grid GridNum0;
        private Image CircleNum0;
        private Image CrossImg;
        private Frame ContinueBtn;
        private CustomLabel lblContinue;
        private Grid SecondGrd;

        /// <summary>
        /// Chains with a null PageType, so the page takes the registration or forgotten-passcode
        /// path.
        /// </summary>
        public KeyOTPNumberPage() : this(null)
        {
        }

        /// <summary>
        /// PageType names the change the code is for ("ChangePhoneNumber", "ChangeEmail",
        /// "ChangeNameSurnamePage", "ClaimSubmissionPageThree" for a claim), or null for registration and a forgotten passcode; it picks
        /// the title and where Continue leads.
        /// </summary>
        public KeyOTPNumberPage(string PageType)
        {
            InitializeComponent();
            // The bindings created in InitializeComponent are path-only and resolve once this
            // context is assigned.
            BindingContext = new KeyOTPNumberPageVM(Navigation, PageType);
            lblChangenamesurename.IsVisible = PageType == "ChangeNameSurnamePage";
            lblChangeEmail.IsVisible = PageType == "ChangeEmail";
            // The registration title needs both a null PageType and Constants.RegisFlag; a null
            // PageType without the flag falls through to lblotp.
            lblregister.IsVisible = PageType == null && Constants.RegisFlag;
            // lblotp is shown exactly when none of the other three titles is; for example,
            // "ChangePhoneNumber" or "ClaimSubmissionPageThree" both show lblotp.
            lblotp.IsVisible = !(lblChangenamesurename.IsVisible || lblChangeEmail.IsVisible || lblregister.IsVisible);
        }

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            // Header
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = PanelColor,
                ColumnSpacing = 0
            };
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetRow(headerGrid, 0);

            var backGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backGrid, 1);
            backGrid.GestureRecognizers.Add(CreateTap("BackCommand"));
            backGrid.Children.Add(new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            });
            headerGrid.Children.Add(backGrid);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleGrid, 2);
            titleGrid.GestureRecognizers.Add(CreateTap("BackCommand"));

            lblotp = CreateTitleLabel("LabelOTPPage", true);
            lblregister = CreateTitleLabel("LabelRegister", false);
            lblChangenamesurename = CreateTitleLabel("txtNameSur", false);
            lblChangeEmail = CreateTitleLabel("LabelChangeEmail", false);
            titleGrid.Children.Add(lblotp);
            titleGrid.Children.Add(lblregister);
            titleGrid.Children.Add(lblChangenamesurename);
            titleGrid.Children.Add(lblChangeEmail);
            headerGrid.Children.Add(titleGrid);

            // Information about the sent code
            var infoGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = PanelColor,
                RowSpacing = 0
            };
            infoGrid.RowDefinitions.Add(new RowDefinition());
            infoGrid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(infoGrid, 0);

            var iconGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 0, 0, 10)
            };
            Grid.SetRow(iconGrid, 0);
            iconGrid.Children.Add(new Image
            {
                Source = "otp.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            infoGrid.Children.Add(iconGrid);

            var sentToGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                Margin = new Thickness(20, 0, 0, 0)
            };
            sentToGrid.RowDefinitions.Add(new RowDefinition());
            sentToGrid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(sentToGrid, 1);

            var receivedLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = MediumFont,
                FontSize = 26,
                MaxLines = 1,
                Text = Translate("LabelOTPReceived"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = AccentColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(receivedLabel, 0);
            sentToGrid.Children.Add(receivedLabel);

            var sentToLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = MediumFont,
                FontSize = 22,
                MaxLines = 1,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = GreyTextColor
            };
            sentToLabel.SetBinding(Label.TextProperty, "OtpSendTo");
            Grid.SetRow(sentToLabel, 1);
            sentToGrid.Children.Add(sentToLabel);
            infoGrid.Children.Add(sentToGrid);

            // Entered code and reference number
            var otpGrid = new Grid
            {
                ColumnSpacing = 2,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(20, 0, 20, 0),
                BackgroundColor = PanelColor
            };
            otpGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            Grid.SetRow(otpGrid, 1);

            var codeGrid = new Grid
            {
                RowSpacing = 3,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, -10, 0, 0)
            };
            codeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            codeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetColumn(codeGrid, 0);

            var codeTextGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(codeTextGrid, 0);

            var codeLabel = new LetterSpacingLabel
            {
                FontAttributes = FontAttributes.Bold,
                StyleId = "Regular",
                FontFamily = RegularFont,
                FontSize = 36,
                TextColor = PrimaryColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(10, 0, 0, 0) : new Thickness(0)
            };
            codeLabel.SetBinding(Label.TextProperty, "OTP");
            codeLabel.LetterSpacing = 0.5f;
            codeTextGrid.Children.Add(codeLabel);
            codeGrid.Children.Add(codeTextGrid);

            var underlineStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(3, 0)
            };
            Grid.SetRow(underlineStack, 0);
            for (int i = 0; i < 6; i++)
            {
                underlineStack.Children.Add(new BoxView
                {
                    HeightRequest = 1,
                    WidthRequest = 22,
                    BackgroundColor = GreyTextColor,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                });
            }
            codeGrid.Children.Add(underlineStack);

            var referenceGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            referenceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            referenceGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetRow(referenceGrid, 1);

            var referenceCaption = new CustomLabel
            {
                Text = Translate("LbEOAAAPI"),
                StyleId = "Regular",
                FontFamily = RegularFont,
                FontSize = 22,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = GreyTextColor
            };
            Grid.SetColumn(referenceCaption, 0);
            referenceGrid.Children.Add(referenceCaption);

            var referenceLabel = new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = RegularFont,
                FontSize = 22,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = GreyTextColor
            };
            referenceLabel.SetBinding(Label.TextProperty, "RefNo");
            Grid.SetColumn(referenceLabel, 1);
            referenceGrid.Children.Add(referenceLabel);
            codeGrid.Children.Add(referenceGrid);
            otpGrid.Children.Add(codeGrid);

            // Keypad and continue button
            var keypadArea = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Padding = new Thickness(0, 0, 0, 20)
            };
            keypadArea.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            keypadArea.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            Grid.SetRow(keypadArea, 2);

            var keypadGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(40, 30)
            };
            for (int i = 0; i < 4; i++)
            {
                keypadGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            }
            for (int i = 0; i < 3; i++)
            {
                keypadGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            Grid.SetRow(keypadGrid, 0);

            GridNum1 = CreateKey(0, 0, "1", out CircleNum1);
            keypadGrid.Children.Add(GridNum1);
            GridNum2 = CreateKey(0, 1, "2", out CircleNum2);
            keypadGrid.Children.Add(GridNum2);
            GridNum3 = CreateKey(0, 2, "3", out CircleNum3);
            keypadGrid.Children.Add(GridNum3);
            GridNum4 = CreateKey(1, 0, "4", out CircleNum4);
            keypadGrid.Children.Add(GridNum4);
            GridNum5 = CreateKey(1, 1, "5", out CircleNum5);
            keypadGrid.Children.Add(GridNum5);
            GridNum6 = CreateKey(1, 2, "6", out CircleNum6);
            keypadGrid.Children.Add(GridNum6);
            GridNum7 = CreateKey(2, 0, "7", out CircleNum7);
            keypadGrid.Children.Add(GridNum7);
            GridNum8 = CreateKey(2, 1, "8", out CircleNum8);
            keypadGrid.Children.Add(GridNum8);
            GridNum9 = CreateKey(2, 2, "9", out CircleNum9);
            keypadGrid.Children.Add(GridNum9);

            var resendGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(resendGrid, 3);
            Grid.SetColumn(resendGrid, 0);
            resendGrid.GestureRecognizers.Add(CreateTap("ReSendOTPCommand"));

            FramSendOtpAgain = new Frame
            {
                Padding = new Thickness(0),
                CornerRadius = 0,
                BackgroundColor = PrimaryColor,
                HasShadow = false,
                HeightRequest = 70,
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            var resendStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(4, 0, 0, 0)
            };
            resendStack.Children.Add(CreateResendLabel("txtSendOtpAgain1"));
            resendStack.Children.Add(CreateResendLabel("txtSendOtpAgain2"));
            FramSendOtpAgain.Content = resendStack;
            resendGrid.Children.Add(FramSendOtpAgain);
            keypadGrid.Children.Add(resendGrid);

            GridNum0 = CreateKey(3, 1, "0", out CircleNum0);
            keypadGrid.Children.Add(GridNum0);

            var deleteGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(deleteGrid, 3);
            Grid.SetColumn(deleteGrid, 2);
            deleteGrid.GestureRecognizers.Add(CreateTap("DeletePINCommand"));
            CrossImg = new Image
            {
                Source = "cross.png",
                HeightRequest = 70,
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent
            };
            deleteGrid.Children.Add(CrossImg);
            keypadGrid.Children.Add(deleteGrid);
            keypadArea.Children.Add(keypadGrid);

            var continueGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 50,
                Margin = new Thickness(40, 0, 40, 0)
            };
            Grid.SetRow(continueGrid, 1);

            ContinueBtn = new Frame
            {
                IsEnabled = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0,
                HeightRequest = 56
            };
            ContinueBtn.SetBinding(VisualElement.BackgroundColorProperty, "ContinueBtnColor");
            ContinueBtn.GestureRecognizers.Add(CreateTap("ContinueCommand"));

            var continueContent = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var continueStack = new StackLayout
            {
                Spacing = 8,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };

            lblContinue = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = MediumFont,
                FontSize = 26,
                Text = Translate("LabelContinue")
            };
            lblContinue.SetBinding(Label.TextColorProperty, "ContinueBtnColorText");
            lblContinue.SetValue(CustomLabel.FixCenterTextProperty, true);
            continueStack.Children.Add(lblContinue);

            var continueArrow = new Image
            {
                HeightRequest = 14,
                WidthRequest = 16
            };
            continueArrow.SetBinding(Image.SourceProperty, "ContinueBtnArrow");
            continueStack.Children.Add(continueArrow);

            continueContent.Children.Add(continueStack);
            ContinueBtn.Content = continueContent;
            continueGrid.Children.Add(ContinueBtn);
            keypadArea.Children.Add(continueGrid);

            // Scrollable body
            var scrollGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            scrollGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            scrollGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            scrollGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            scrollGrid.Children.Add(infoGrid);
            scrollGrid.Children.Add(otpGrid);
            scrollGrid.Children.Add(keypadArea);

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = scrollGrid
            };

            var bodyStack = new StackLayout
            {
                IsClippedToBounds = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bodyStack, 1);
            bodyStack.Children.Add(scrollView);

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.Children.Add(headerGrid);
            mainGrid.Children.Add(bodyStack);

            // Loading overlay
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

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rootGrid.Children.Add(mainGrid);
            rootGrid.Children.Add(SecondGrd);

            Content = rootGrid;
        }

        private static string Translate(string key)
        {
            // Runs the translation markup extension directly with no service provider and casts
            // the returned value to string.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        private static TapGestureRecognizer CreateTap(string commandPath, string parameter = null)
        {
            var tap = new TapGestureRecognizer();
            // The command is looked up by name on the binding context that the gesture picks up
            // from its element, so a misspelled path fails silently.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            // Only digit keys pass a parameter, so the back, resend, delete and continue commands
            // receive null.
            if (parameter != null)
            {
                tap.CommandParameter = parameter;
            }
            return tap;
        }

        private static CustomLabel CreateTitleLabel(string textKey, bool isVisible)
        {
            var label = new CustomLabel
            {
                IsVisible = isVisible,
                StyleId = "Bold",
                FontFamily = MediumFont,
                FontSize = 24,
                Text = Translate(textKey),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = PrimaryColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetValue(CustomLabel.FixCenterTextProperty, true);
            return label;
        }

        private static CustomLabel CreateResendLabel(string textKey)
        {
            return new CustomLabel
            {
                Text = Translate(textKey),
                TextColor = Color.White,
                BackgroundColor = Color.Transparent,
                StyleId = "Medium",
                FontFamily = MediumFont,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
        }

        /// <summary>
        /// Builds one keypad cell at the given row and column. The digit becomes both the
        /// KeyBoardCommand parameter and the image name, so "7" gives "box7.png". The image is
        /// returned through the out parameter so the caller can keep it in the matching CircleNum
        /// field.
        /// </summary>
        private static Grid CreateKey(int row, int column, string digit, out Image circle)
        {
            var key = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(key, row);
            Grid.SetColumn(key, column);
            key.GestureRecognizers.Add(CreateTap("KeyBoardCommand", digit));

            circle = new Image
            {
                HeightRequest = 70,
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "box" + digit + ".png"
            };
            key.Children.Add(circle);
            return key;
        }
    }
}
