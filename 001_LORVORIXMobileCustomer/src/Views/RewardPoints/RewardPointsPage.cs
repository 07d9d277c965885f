/*
 * Builds the reward points page entirely in code and binds it by property name to whatever
 * BindingContext the page receives: balance, per-type balances, earned and used point lists, and a
 * loading overlay. The earned and used lists share body row 3, and their view-all buttons share
 * row 4. The earned pair starts visible and the used pair hidden. The two tab grids route taps to
 * the Accept…_Tapped handlers.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    public partial class RewardPointsPage : ContentPage
    {
        private const string BoldFontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
        private static readonly Color OrangeColor = Color.FromHex("#FF6600");
        private static readonly Color NavyColor = Color.FromHex("#150F96");
        private static readonly Color LightGrayColor = Color.FromHex("#F4F4F4");
        private static readonly Color InactiveTabColor = Color.FromHex("#AFAFAF");

        private CustomLabel lblHeader, lblGetPoint, lblUsagePoint, lblContinue1, lblContinue2;
        private StackLayout ExchangePoint;
        private Grid BTNGetPoint, BTNUsePoint, GetPoint, UsePoint, GetPointAll, UsePointAll, SecondGrd;
        private ListView GetPointList, UsePointList;
        private Frame ContinueBtn1, ContinueBtn2;

        private static string Translate(string key)
        {
            // Calls ProvideValue with a null service provider, so the text is read once at build
            // time rather than bound.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Both text alignments default to centre; callers override them afterwards when needed.
        /// </summary>
        private static CustomLabel CreateBoldLabel(double fontSize, Color textColor)
        {
            return new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = BoldFontFamily,
                FontSize = fontSize,
                TextColor = textColor,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
        }

        private static TapGestureRecognizer CreateCommandTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            // The command path resolves against the BindingContext inherited by the element the
            // tap is attached to.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        /// <summary>
        /// SecondGrd is added to rootGrid after contentGrid, so the loading image draws on top of
        /// the page content.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = Color.White;

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var contentGrid = new Grid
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

            // Header
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = OrangeColor,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 20 },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(headerGrid, 0);

            var backButton = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backButton, 1);
            backButton.GestureRecognizers.Add(CreateCommandTap("BackCommand"));
            backButton.Children.Add(new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            });
            headerGrid.Children.Add(backButton);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleGrid, 2);
            titleGrid.GestureRecognizers.Add(CreateCommandTap("BackCommand"));

            lblHeader = CreateBoldLabel(24, NavyColor);
            lblHeader.Text = Translate("LabelRewardPoints");
            lblHeader.HorizontalOptions = LayoutOptions.StartAndExpand;
            lblHeader.VerticalOptions = LayoutOptions.Center;
            lblHeader.HorizontalTextAlignment = TextAlignment.Start;
            lblHeader.SetValue(CustomLabel.FixCenterTextProperty, true);
            titleGrid.Children.Add(lblHeader);
            headerGrid.Children.Add(titleGrid);
            contentGrid.Children.Add(headerGrid);

            // Body
            var bodyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = LightGrayColor,
                RowDefinitions =
                {
                    new RowDefinition { Height = 150 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = 70 }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(bodyGrid, 1);

            // Balance banner
            var bannerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bannerGrid, 0);
            Grid.SetColumn(bannerGrid, 0);
            Grid.SetColumnSpan(bannerGrid, 2);
            bannerGrid.Children.Add(new Image { Source = "Group53.png", Aspect = Aspect.AspectFill });

            Thickness bannerMargin = default(Thickness);
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
            {
                if (Device.Idiom == TargetIdiom.Phone)
                    bannerMargin = new Thickness(20, 0, 0, 0);
                else if (Device.Idiom == TargetIdiom.Tablet)
                    bannerMargin = new Thickness(40, 0, 0, 0);
            }

            ExchangePoint = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Margin = bannerMargin
            };
            ExchangePoint.Children.Add(new Image
            {
                Source = "heart.png",
                Aspect = Aspect.Fill,
                HeightRequest = 25,
                WidthRequest = 30,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(0, 0, 0, 0)
            });

            var balanceStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Margin = new Thickness(0, 5, 10, 0)
            };
            var balanceLabel = CreateBoldLabel(35, OrangeColor);
            balanceLabel.SetBinding(Label.TextProperty, "BalancePoint");
            balanceLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            balanceLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            balanceStack.Children.Add(balanceLabel);

            var pointsLabel = CreateBoldLabel(26, OrangeColor);
            pointsLabel.Text = Translate("LabelPoints");
            pointsLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            pointsLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            pointsLabel.Margin = new Thickness(5, 8, 0, 0);
            balanceStack.Children.Add(pointsLabel);
            ExchangePoint.Children.Add(balanceStack);

            var exchangeContent = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            exchangeContent.GestureRecognizers.Add(CreateCommandTap("GiftBoxCommand"));
            var exchangeLabel = CreateBoldLabel(26, Color.White);
            exchangeLabel.Text = Translate("LabelExchangePoint");
            exchangeLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            exchangeLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            exchangeLabel.Margin = new Thickness(20, 2);
            exchangeContent.Children.Add(exchangeLabel);

            var exchangeFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = 0,
                BackgroundColor = NavyColor,
                VerticalOptions = LayoutOptions.Start,
                HasShadow = false,
                CornerRadius = 0,
                Margin = new Thickness(0, 3, 20, 0),
                HeightRequest = 35,
                Content = exchangeContent
            };
            ExchangePoint.Children.Add(exchangeFrame);
            bannerGrid.Children.Add(ExchangePoint);
            bodyGrid.Children.Add(bannerGrid);

            // Point balances by type
            var pointBalanceGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = 0
            };
            Grid.SetRow(pointBalanceGrid, 1);
            Grid.SetColumn(pointBalanceGrid, 0);
            Grid.SetColumnSpan(pointBalanceGrid, 2);

            var pointBalanceList = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(10, 10)
            };
            pointBalanceList.SetBinding(BindableLayout.ItemsSourceProperty, "PointBalanceList");
            var pointBalanceTemplate = new DataTemplate();
            var pointBalanceLoader = new PointBalanceItemTemplate
            {
                parentValues = new object[] { pointBalanceTemplate, pointBalanceList, pointBalanceGrid, bodyGrid, contentGrid, rootGrid, this },
                root = this
            };
            ((IDataTemplate)pointBalanceTemplate).LoadTemplate = pointBalanceLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(pointBalanceList, pointBalanceTemplate);
            pointBalanceGrid.Children.Add(pointBalanceList);
            bodyGrid.Children.Add(pointBalanceGrid);

            // History tabs
            var historyTabsGrid = new Grid { ColumnSpacing = 0 };
            Grid.SetRow(historyTabsGrid, 2);
            Grid.SetColumn(historyTabsGrid, 0);
            Grid.SetColumnSpan(historyTabsGrid, 2);

            BTNGetPoint = new Grid { BackgroundColor = NavyColor };
            Grid.SetColumn(BTNGetPoint, 0);
            var getPointTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            getPointTap.Tapped += AcceptGetPointsHistory_Tapped;
            BTNGetPoint.GestureRecognizers.Add(getPointTap);
            lblGetPoint = CreateBoldLabel(24, Color.White);
            lblGetPoint.Text = Translate("LabelGetPointsHistory");
            lblGetPoint.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblGetPoint.VerticalOptions = LayoutOptions.Center;
            lblGetPoint.HorizontalTextAlignment = TextAlignment.Start;
            BTNGetPoint.Children.Add(lblGetPoint);
            historyTabsGrid.Children.Add(BTNGetPoint);

            BTNUsePoint = new Grid { BackgroundColor = InactiveTabColor };
            Grid.SetColumn(BTNUsePoint, 1);
            var usePointTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            usePointTap.Tapped += AcceptUsePointsHistory_Tapped;
            BTNUsePoint.GestureRecognizers.Add(usePointTap);
            lblUsagePoint = CreateBoldLabel(24, Color.White);
            lblUsagePoint.Text = Translate("LabelUsePointsHistory");
            lblUsagePoint.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblUsagePoint.VerticalOptions = LayoutOptions.Center;
            lblUsagePoint.HorizontalTextAlignment = TextAlignment.Start;
            BTNUsePoint.Children.Add(lblUsagePoint);
            historyTabsGrid.Children.Add(BTNUsePoint);
            bodyGrid.Children.Add(historyTabsGrid);

            // Earned points list
            GetPoint = new Grid
            {
                IsVisible = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 20, 20, 10)
            };
            Grid.SetRow(GetPoint, 3);
            Grid.SetColumn(GetPoint, 0);
            Grid.SetColumnSpan(GetPoint, 2);

            GetPointList = new ListView
            {
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            GetPointList.ItemSelected += GetPointList_ItemSelected;
            GetPointList.SetBinding(ListView.ItemsSourceProperty, "EarnPointData");
            var earnPointTemplate = new DataTemplate();
            var earnPointLoader = new EarnPointItemTemplate
            {
                parentValues = new object[] { earnPointTemplate, GetPointList, GetPoint, bodyGrid, contentGrid, rootGrid, this },
                root = this
            };
            ((IDataTemplate)earnPointTemplate).LoadTemplate = earnPointLoader.LoadDataTemplate;
            GetPointList.ItemTemplate = earnPointTemplate;
            GetPoint.Children.Add(GetPointList);
            bodyGrid.Children.Add(GetPoint);

            // Used points list
            UsePoint = new Grid
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 20, 20, 10)
            };
            Grid.SetRow(UsePoint, 3);
            Grid.SetColumn(UsePoint, 0);
            Grid.SetColumnSpan(UsePoint, 2);

            UsePointList = new ListView
            {
                IsTabStop = true,
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            UsePointList.ItemSelected += UsePointList_ItemSelected;
            UsePointList.SetBinding(ListView.ItemsSourceProperty, "BurnPointData");
            var burnPointTemplate = new DataTemplate();
            var burnPointLoader = new BurnPointItemTemplate
            {
                parentValues = new object[] { burnPointTemplate, UsePointList, UsePoint, bodyGrid, contentGrid, rootGrid, this },
                root = this
            };
            ((IDataTemplate)burnPointTemplate).LoadTemplate = burnPointLoader.LoadDataTemplate;
            UsePointList.ItemTemplate = burnPointTemplate;
            UsePoint.Children.Add(UsePointList);
            bodyGrid.Children.Add(UsePoint);

            // View all earned points
            GetPointAll = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 70,
                Margin = new Thickness(60, 0, 60, 5),
                IsVisible = true
            };
            Grid.SetRow(GetPointAll, 4);
            Grid.SetColumn(GetPointAll, 0);
            Grid.SetColumnSpan(GetPointAll, 2);
            var getPointAllTap = CreateCommandTap("GetPointAllCommand");
            getPointAllTap.NumberOfTapsRequired = 1;
            GetPointAll.GestureRecognizers.Add(getPointAllTap);

            var continueContent1 = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            lblContinue1 = CreateBoldLabel(26, Color.White);
            lblContinue1.Text = Translate("LabelViewAll");
            lblContinue1.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblContinue1.VerticalOptions = LayoutOptions.CenterAndExpand;
            continueContent1.Children.Add(lblContinue1);

            ContinueBtn1 = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 0,
                BackgroundColor = NavyColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0,
                Content = continueContent1
            };
            GetPointAll.Children.Add(ContinueBtn1);
            bodyGrid.Children.Add(GetPointAll);

            // View all used points
            UsePointAll = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 70,
                Margin = new Thickness(60, 0, 60, 5),
                IsVisible = false
            };
            Grid.SetRow(UsePointAll, 4);
            Grid.SetColumn(UsePointAll, 0);
            Grid.SetColumnSpan(UsePointAll, 2);
            var usePointAllTap = CreateCommandTap("UsePointAllCommand");
            usePointAllTap.NumberOfTapsRequired = 1;
            UsePointAll.GestureRecognizers.Add(usePointAllTap);

            var continueContent2 = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            lblContinue2 = CreateBoldLabel(26, Color.White);
            lblContinue2.Text = Translate("LabelViewAll");
            lblContinue2.HorizontalOptions = LayoutOptions.CenterAndExpand;
            lblContinue2.VerticalOptions = LayoutOptions.CenterAndExpand;
            continueContent2.Children.Add(lblContinue2);

            ContinueBtn2 = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = 0,
                BackgroundColor = NavyColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0,
                Content = continueContent2
            };
            UsePointAll.Children.Add(ContinueBtn2);
            bodyGrid.Children.Add(UsePointAll);

            contentGrid.Children.Add(bodyGrid);
            rootGrid.Children.Add(contentGrid);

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
            rootGrid.Children.Add(SecondGrd);

            Content = rootGrid;
        }
    }
}
