/*
 * Code-built layout for the revenue disclosure page. There is a header with a back tap, an
 * introduction, two option panels (wishing to disclose, and not wishing to) and a confirm button.
 * A loading overlay sits on top of the rest. Everything resolves through path bindings on the
 * later BindingContext: back and continue commands, tax number text and visibility, button colour,
 * loading flag and animation. Each panel shows an empty circle and hides a check mark and its
 * detail grid until its tap handler changes them.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.DisclosureInfoDepart
{
    public partial class DisclosureInfoPage : ContentPage
    {
        /// <summary>
        /// Font strings take the form "file#family name", so both parts must match the bundled font
        /// file.
        /// </summary>
        private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
        private const string RegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";

        private static readonly Color HeaderColor = Color.FromHex("#FF6600");
        private static readonly Color TitleColor = Color.FromHex("#150F96");
        private static readonly Color GreyTextColor = Color.FromHex("#4B4E53");
        private static readonly Color DarkTextColor = Color.FromHex("#333333");
        private static readonly Color OptionBorderColor = Color.FromHex("#F7F5F5");
        /// <summary>
        /// Used only as the tax entry's placeholder colour.
        /// </summary>
        private static readonly Color PlaceholderTextColor = Color.FromHex("#A9E0F5");

        /// <summary>
        /// The option panels and images below are kept as fields because the tap handlers toggle
        /// their visibility after construction; both detail grids start hidden.
        /// </summary>
        private Frame BtnWishes;
        private Image imgWishesCircle;
        private Image imgWishesCheck;
        private Grid GrdWishes;
        /// <summary>
        /// Holds the tax label and entry; its visibility is bound to IsTexIdVisible, separately
        /// from the surrounding GrdWishes.
        /// </summary>
        private StackLayout GrdTax;
        /// <summary>
        /// Bound to TaxNo, which an Entry binds both ways by default. It is limited to 13
        /// characters and has a TextChanged handler attached.
        /// </summary>
        private CustomEntry TxtTaxID;
        private Frame BtnNoDesire;
        private Image imgDesireCircle;
        private Image imgDesireCheck;
        private Grid GrdNoDesire;
        private Grid GrdConfirm;
        /// <summary>
        /// Its background is bound to ContinueBtnColor, and a single tap invokes the bound
        /// ContinueCommand.
        /// </summary>
        private Frame ContinueBtn;
        private CustomLabel lblContinue;
        /// <summary>
        /// Loading overlay, shown according to Showloading. It is added to the root grid after the
        /// main content, so it is drawn above it.
        /// </summary>
        private Grid SecondGrd;

        /// <summary>
        /// Builds the whole visual tree in code. Bindings are created by path name only, so they
        /// resolve against whatever BindingContext is assigned later, and a misspelt path fails
        /// silently.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            // Header
            var backIcon = new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var backButton = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backButton, 1);
            backButton.GestureRecognizers.Add(CreateBoundTap("BackCommand"));
            backButton.Children.Add(backIcon);

            var titleLabel = CreateLabel("Bold", MediumFont, 24, "LabelRevenueDisclosure");
            titleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            titleLabel.TextColor = TitleColor;
            titleLabel.HorizontalTextAlignment = TextAlignment.Start;
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.SetValue(CustomLabel.FixCenterTextProperty, true);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleGrid, 2);
            titleGrid.GestureRecognizers.Add(CreateBoundTap("BackCommand"));
            titleGrid.Children.Add(titleLabel);

            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = HeaderColor,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 20 },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.Children.Add(backButton);
            headerGrid.Children.Add(titleGrid);

            // Introduction
            var noteImage = new Image
            {
                Source = "usernotebrown.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var noteImageGrid = CreateFillGrid();
            Grid.SetRow(noteImageGrid, 0);
            noteImageGrid.Children.Add(noteImage);

            var premiumsLabel = CreateLabel("Bold", MediumFont, 29, "LabelInsPremiums");
            premiumsLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            premiumsLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            premiumsLabel.LineBreakMode = LineBreakMode.WordWrap;
            premiumsLabel.TextColor = HeaderColor;
            premiumsLabel.HorizontalTextAlignment = TextAlignment.Start;
            premiumsLabel.VerticalTextAlignment = TextAlignment.Center;
            var premiumsGrid = CreateFillGrid();
            Grid.SetRow(premiumsGrid, 1);
            premiumsGrid.Children.Add(premiumsLabel);

            var infoLabel = CreateLabel("Bold", MediumFont, 24, "LabelInfoDisclosure");
            infoLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            infoLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            infoLabel.LineBreakMode = LineBreakMode.WordWrap;
            infoLabel.TextColor = GreyTextColor;
            infoLabel.HorizontalTextAlignment = TextAlignment.Start;
            infoLabel.VerticalTextAlignment = TextAlignment.Center;
            var infoGrid = CreateFillGrid();
            Grid.SetRow(infoGrid, 2);
            infoGrid.Children.Add(infoLabel);

            var introGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(20),
                BackgroundColor = Color.White,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(introGrid, 0);
            introGrid.Children.Add(noteImageGrid);
            introGrid.Children.Add(premiumsGrid);
            introGrid.Children.Add(infoGrid);

            // Announcement
            var announcementLabel = CreateLabel("Regular", RegularFont, 18, "LabelAccAnnounc");
            announcementLabel.LineBreakMode = LineBreakMode.WordWrap;
            announcementLabel.TextColor = GreyTextColor;
            announcementLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            announcementLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            var announcementGrid = CreateFillGrid();
            Grid.SetRow(announcementGrid, 0);
            announcementGrid.Children.Add(announcementLabel);

            // Option: wishes to disclose
            imgWishesCircle = CreateOptionImage("notfilledcircle.png", true);
            imgWishesCheck = CreateOptionImage("blueright.png", false);

            var wishesLabel = CreateLabel("Regular", RegularFont, 26, "LabelWishes");
            wishesLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            wishesLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            wishesLabel.TextColor = GreyTextColor;
            wishesLabel.HorizontalTextAlignment = TextAlignment.Start;
            wishesLabel.VerticalTextAlignment = TextAlignment.Center;

            var wishesHeader = CreateOptionHeader();
            wishesHeader.Children.Add(imgWishesCircle);
            wishesHeader.Children.Add(imgWishesCheck);
            wishesHeader.Children.Add(wishesLabel);

            var wishesHeaderGrid = CreateFillGrid();
            Grid.SetRow(wishesHeaderGrid, 0);
            wishesHeaderGrid.Children.Add(wishesHeader);

            var wishExerciseLabel = CreateLabel("Regular", RegularFont, 24, "LabelWishExercise");
            wishExerciseLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            wishExerciseLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            wishExerciseLabel.LineBreakMode = LineBreakMode.WordWrap;
            wishExerciseLabel.TextColor = DarkTextColor;
            wishExerciseLabel.HorizontalTextAlignment = TextAlignment.Start;
            wishExerciseLabel.VerticalTextAlignment = TextAlignment.Center;

            var taxIdLabel = CreateLabel("Regular", RegularFont, 26, "txtTaxID");
            taxIdLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            taxIdLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            taxIdLabel.LineBreakMode = LineBreakMode.WordWrap;
            taxIdLabel.TextColor = DarkTextColor;
            taxIdLabel.HorizontalTextAlignment = TextAlignment.Start;
            taxIdLabel.VerticalTextAlignment = TextAlignment.Center;

            TxtTaxID = new CustomEntry
            {
                Placeholder = Translate("txtEX"),
                StyleId = "Regular",
                FontFamily = RegularFont,
                FontSize = 26,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                MaxLength = 13,
                TextColor = TitleColor,
                PlaceholderColor = PlaceholderTextColor,
                Keyboard = Keyboard.Text
            };
            TxtTaxID.SetBinding(Entry.TextProperty, "TaxNo");
            TxtTaxID.TextChanged += TxtTaxID_TextChanged;

            GrdTax = new StackLayout
            {
                Spacing = 2,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 10, 0, 10)
            };
            GrdTax.SetBinding(VisualElement.IsVisibleProperty, "IsTexIdVisible");
            GrdTax.Children.Add(taxIdLabel);
            GrdTax.Children.Add(TxtTaxID);

            var wishesDetail = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            wishesDetail.Children.Add(wishExerciseLabel);
            wishesDetail.Children.Add(GrdTax);

            GrdWishes = CreateFillGrid();
            Grid.SetRow(GrdWishes, 1);
            GrdWishes.IsVisible = false;
            GrdWishes.Children.Add(wishesDetail);

            var wishesContent = CreateOptionContentGrid();
            wishesContent.Children.Add(wishesHeaderGrid);
            wishesContent.Children.Add(GrdWishes);

            BtnWishes = CreateOptionFrame();
            BtnWishes.Content = wishesContent;

            var wishesGrid = CreateFillGrid();
            Grid.SetRow(wishesGrid, 2);
            var wishesTap = new TapGestureRecognizer();
            wishesTap.Tapped += BtnWishes_Tapped;
            wishesGrid.GestureRecognizers.Add(wishesTap);
            wishesGrid.Children.Add(BtnWishes);

            // Option: no desire to disclose
            imgDesireCircle = CreateOptionImage("notfilledcircle.png", true);
            imgDesireCheck = CreateOptionImage("blueright.png", false);

            var noDesireLabel = CreateLabel("Regular", RegularFont, 26, "LabelNoDesire");
            noDesireLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            noDesireLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            noDesireLabel.TextColor = GreyTextColor;
            noDesireLabel.HorizontalTextAlignment = TextAlignment.Start;
            noDesireLabel.VerticalTextAlignment = TextAlignment.Center;

            var noDesireHeader = CreateOptionHeader();
            noDesireHeader.Children.Add(imgDesireCircle);
            noDesireHeader.Children.Add(imgDesireCheck);
            noDesireHeader.Children.Add(noDesireLabel);

            var noDesireHeaderGrid = CreateFillGrid();
            Grid.SetRow(noDesireHeaderGrid, 0);
            noDesireHeaderGrid.Children.Add(noDesireHeader);

            var bringPremiumsLabel = CreateLabel("Regular", RegularFont, 24, "LabelWillBringPremiums");
            bringPremiumsLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            bringPremiumsLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            bringPremiumsLabel.LineBreakMode = LineBreakMode.WordWrap;
            bringPremiumsLabel.TextColor = DarkTextColor;
            bringPremiumsLabel.HorizontalTextAlignment = TextAlignment.Start;
            bringPremiumsLabel.VerticalTextAlignment = TextAlignment.Center;

            GrdNoDesire = CreateFillGrid();
            Grid.SetRow(GrdNoDesire, 1);
            GrdNoDesire.IsVisible = false;
            GrdNoDesire.Children.Add(bringPremiumsLabel);

            var noDesireContent = CreateOptionContentGrid();
            noDesireContent.Children.Add(noDesireHeaderGrid);
            noDesireContent.Children.Add(GrdNoDesire);

            BtnNoDesire = CreateOptionFrame();
            BtnNoDesire.Content = noDesireContent;

            var noDesireGrid = CreateFillGrid();
            Grid.SetRow(noDesireGrid, 4);
            var noDesireTap = new TapGestureRecognizer();
            noDesireTap.Tapped += BtnNoDesire_Tapped;
            noDesireGrid.GestureRecognizers.Add(noDesireTap);
            noDesireGrid.Children.Add(BtnNoDesire);

            // Confirm button
            lblContinue = CreateLabel("Bold", MediumFont, 25, "LabelConfirm");
            Grid.SetColumn(lblContinue, 0);
            lblContinue.HorizontalOptions = LayoutOptions.EndAndExpand;
            lblContinue.VerticalOptions = LayoutOptions.CenterAndExpand;
            lblContinue.TextColor = Color.White;
            lblContinue.SetValue(CustomLabel.FixCenterTextProperty, true);

            var continueArrow = new Image
            {
                Source = "arrow.png",
                HeightRequest = 14,
                WidthRequest = 16,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(continueArrow, 1);

            var continueContent = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            continueContent.Children.Add(lblContinue);
            continueContent.Children.Add(continueArrow);

            ContinueBtn = new Frame
            {
                HeightRequest = 56,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HasShadow = false,
                CornerRadius = 0,
                Content = continueContent
            };
            ContinueBtn.SetBinding(VisualElement.BackgroundColorProperty, "ContinueBtnColor");
            var continueTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            continueTap.SetBinding(TapGestureRecognizer.CommandProperty, "ContinueCommand");
            ContinueBtn.GestureRecognizers.Add(continueTap);

            GrdConfirm = CreateFillGrid();
            Grid.SetRow(GrdConfirm, 6);
            GrdConfirm.Margin = new Thickness(30, 0, 30, 0);
            GrdConfirm.Children.Add(ContinueBtn);

            // Options area
            var optionsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Padding = new Thickness(20, 0, 20, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 20 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 10 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 30 },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = 20 }
                }
            };
            Grid.SetRow(optionsGrid, 1);
            optionsGrid.Children.Add(announcementGrid);
            optionsGrid.Children.Add(wishesGrid);
            optionsGrid.Children.Add(noDesireGrid);
            optionsGrid.Children.Add(GrdConfirm);

            var scrollContent = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            scrollContent.Children.Add(introGrid);
            scrollContent.Children.Add(optionsGrid);

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = scrollContent
            };

            var bodyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            Grid.SetRow(bodyGrid, 1);
            bodyGrid.Children.Add(scrollView);

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            mainGrid.Children.Add(headerGrid);
            mainGrid.Children.Add(bodyGrid);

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
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rootGrid.Children.Add(mainGrid);
            rootGrid.Children.Add(SecondGrd);

            Content = rootGrid;
        }

        /// <summary>
        /// Every static text on the page, labels and the tax entry placeholder alike, is fetched by
        /// resource key through this method.
        /// </summary>
        private static string Translate(string key)
        {
            // The extension is invoked directly with a null service provider, so the text is
            // resolved once when the page is built and does not follow a later language change.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Sets only style, font, size and translated text; callers then set colour, alignment and
        /// layout options themselves.
        /// </summary>
        private static CustomLabel CreateLabel(string styleId, string fontFamily, double fontSize, string textKey)
        {
            return new CustomLabel
            {
                StyleId = styleId,
                FontFamily = fontFamily,
                FontSize = fontSize,
                Text = Translate(textKey)
            };
        }

        /// <summary>
        /// The command is bound by path rather than passed directly, so the tap works only once the
        /// binding context exposes that command.
        /// </summary>
        private static TapGestureRecognizer CreateBoundTap(string commandPath)
        {
            // Builds a new recognizer on each call, so the back button and the title each get
            // their own.
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        /// <summary>
        /// Shared by most wrappers; their row is set by the caller through Grid.SetRow.
        /// </summary>
        private static Grid CreateFillGrid()
        {
            return new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// Row 0 takes an option's header and row 1 its detail grid; both rows size to their
        /// content.
        /// </summary>
        private static Grid CreateOptionContentGrid()
        {
            return new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
        }

        private static StackLayout CreateOptionHeader()
        {
            // Places the circle, the check mark and the option label side by side, 10 apart, with
            // 10 padding on each side.
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 0, 10, 0),
                Spacing = 10
            };
        }

        /// <summary>
        /// The circle and check images share one slot; only one of each pair is visible at a time,
        /// with the empty circle shown first.
        /// </summary>
        private static Image CreateOptionImage(string source, bool isVisible)
        {
            // Both images of a pair are sized 30 by 30, so switching which one is visible keeps
            // the label in the same place.
            return new Image
            {
                Source = source,
                IsVisible = isVisible,
                HeightRequest = 30,
                WidthRequest = 30,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }

        private static Frame CreateOptionFrame()
        {
            // Flat white box with a light outline and no shadow or rounding; its content is
            // assigned afterwards by the caller.
            return new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                OutlineColor = OptionBorderColor,
                Padding = new Thickness(20),
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0
            };
        }
    }
}
