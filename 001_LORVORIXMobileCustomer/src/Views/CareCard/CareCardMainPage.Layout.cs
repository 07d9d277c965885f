/*
 * Builds the care card page in code. An orange header holds back and title, and below it a
 * scrolling area holds a card carousel, three section tabs with coloured bars under them, and a
 * content area whose control template comes from the view model. A template selector given nine
 * templates picks each card's face, and the same templates are placed in the page's resources by
 * key. Everything binds to view-model properties by name, and a loading image shown by Showloading
 * sits over the page in the root grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareCardMainPage : ContentPage
    {
        /// <summary>
        /// This uses the "file#family" form, so the font file name and the family name inside it
        /// must both match the bundled asset.
        /// </summary>
        private const string BoldFontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        /// <summary>
        /// Created in InitializeComponent, with CardView_ItemAppeared hooked to its ItemAppeared
        /// event.
        /// </summary>
        private PanCardView.CarouselView LvMainCarouselView;
        /// <summary>
        /// The tab strip; it and the bar grid under it are both hidden when IsTappedVisible is
        /// false.
        /// </summary>
        private Grid TappedSection;
        /// <summary>
        /// Loading overlay; it is added to the root grid after the page grid, so it draws over it.
        /// </summary>
        private Grid SecondGrd;

        /// <summary>
        /// Builds the whole page in code. Every binding path here names a view-model property, so
        /// renaming one means changing the string too.
        /// </summary>
        private void InitializeComponent()
        {
            var standardTemplate = new DataTemplate(LoadStandardTemplate);
            var allInOneTemplate = new DataTemplate(LoadAllInOneTemplate);
            var payerTemplate = new DataTemplate(LoadPayerTemplate);
            var bauDefaultTemplate = new DataTemplate(LoadBauDefaultTemplate);
            var bauNoneTemplate = new DataTemplate(LoadBauNoneTemplate);
            var bauTpaTemplate = new DataTemplate(LoadBauTpaTemplate);
            var bauSolrarioTemplate = new DataTemplate(LoadBauSolrarioTemplate);
            var bauSolrarioDetailTemplate = new DataTemplate(LoadBauSolrarioDetailTemplate);
            var cyraNixTemplate = new DataTemplate(LoadCyraNixTemplate);

            var templateSelector = new CareCardDataTemplateSelector
            {
                StandardCardTemplate = standardTemplate,
                AllInOneCardTemplate = allInOneTemplate,
                PayerCardTemplate = payerTemplate,
                BauDefaultCardTemplate = bauDefaultTemplate,
                BauNoneCardTemplate = bauNoneTemplate,
                BauTpaCardTemplate = bauTpaTemplate,
                BauSolrarioCardTemplate = bauSolrarioTemplate,
                BauSolrarioDetailCardTemplate = bauSolrarioDetailTemplate,
                CyraNixCardTemplate = cyraNixTemplate
            };

            var resources = new ResourceDictionary
            {
                { "StandardTemplate", standardTemplate },
                { "AllInOneTemplate", allInOneTemplate },
                { "PayerTemplate", payerTemplate },
                { "BauDefaultTemplate", bauDefaultTemplate },
                { "BauNoneTemplate", bauNoneTemplate },
                { "BauTpaTemplate", bauTpaTemplate },
                { "BauSolrarioTemplate", bauSolrarioTemplate },
                { "BauSolrarioDetailemplate", bauSolrarioDetailTemplate },
                { "CyraNixTemplate", cyraNixTemplate },
                { "CareCardTemplateSelector", templateSelector }
            };

            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = Color.White;
            Resources = resources;

            // Header bar
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");

            var backButton = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backButton, 1);
            backButton.GestureRecognizers.Add(backTap);
            backButton.Children.Add(new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });

            var titleLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = BoldFontFamily,
                FontSize = 24,
                Text = Translate("LabelCareCard"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#150F96"),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetValue(CustomLabel.FixCenterTextProperty, true);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleGrid, 2);
            titleGrid.Children.Add(titleLabel);

            var header = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#FF6600"),
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 20 },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(header, 0);
            header.Children.Add(backButton);
            header.Children.Add(titleGrid);

            // Card carousel
            LvMainCarouselView = new PanCardView.CarouselView
            {
                StyleId = "LvMainCarouselView",
                BackgroundColor = Color.Transparent,
                ItemTemplate = templateSelector,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            LvMainCarouselView.SetValue(PanCardView.CardsView.IsCyclicalProperty, false);
            LvMainCarouselView.ItemAppeared += CardView_ItemAppeared;
            LvMainCarouselView.SetBinding(PanCardView.CardsView.ItemsSourceProperty, "CareCardList");
            LvMainCarouselView.SetValue(PanCardView.CardsView.DesiredMaxChildrenCountProperty, 100);
            LvMainCarouselView.SetValue(PanCardView.CardsView.MaxChildrenCountProperty, 100);

            var carouselGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };
            Grid.SetRow(carouselGrid, 0);
            carouselGrid.Children.Add(LvMainCarouselView);

            // Section tabs
            TappedSection = new Grid
            {
                StyleId = "TappedSection",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 10, 0, 0),
                Margin = new Thickness(0),
                BackgroundColor = Color.White,
                ColumnDefinitions =
                {
                    new ColumnDefinition(),
                    new ColumnDefinition(),
                    new ColumnDefinition()
                }
            };
            TappedSection.SetBinding(IsVisibleProperty, "IsTappedVisible");
            Grid.SetRow(TappedSection, 1);
            TappedSection.Children.Add(CreateSectionTab(0, "PolicyInforCommand", "PolicyInfoImg", "LabelPolicyInfo", "PolicyInforTxtColor", true));
            TappedSection.Children.Add(CreateSectionTab(1, "CoverageCommand", "CoverageImg", "LabelCoverage", "CoverageTxtColor", false));
            TappedSection.Children.Add(CreateSectionTab(2, "EServiceCommand", "EserviceImg", "LabelEService", "EserviceTxtColor", false));

            var indicatorGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                ColumnDefinitions =
                {
                    new ColumnDefinition(),
                    new ColumnDefinition(),
                    new ColumnDefinition()
                }
            };
            Grid.SetRow(indicatorGrid, 2);
            indicatorGrid.SetBinding(IsVisibleProperty, "IsTappedVisible");
            indicatorGrid.Children.Add(CreateTabIndicator(0, "BkColorColumn1"));
            indicatorGrid.Children.Add(CreateTabIndicator(1, "BkColorColumn2"));
            indicatorGrid.Children.Add(CreateTabIndicator(2, "BkColorColumn3"));

            var sectionContent = new ContentView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            Grid.SetRow(sectionContent, 3);
            sectionContent.SetBinding(TemplatedView.ControlTemplateProperty, "ContentTemplate");

            var scrollContent = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                RowDefinitions = new OnIdiom<RowDefinitionCollection>
                {
                    Phone = new RowDefinitionCollection
                    {
                        new RowDefinition { Height = 250 },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = 1 },
                        new RowDefinition { Height = GridLength.Star }
                    },
                    Tablet = new RowDefinitionCollection
                    {
                        new RowDefinition { Height = 500 },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = 10 },
                        new RowDefinition { Height = GridLength.Star }
                    }
                }
            };
            scrollContent.Children.Add(carouselGrid);
            scrollContent.Children.Add(TappedSection);
            scrollContent.Children.Add(indicatorGrid);
            scrollContent.Children.Add(sectionContent);

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = scrollContent
            };

            var scrollHolder = new StackLayout
            {
                IsClippedToBounds = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            scrollHolder.Children.Add(scrollView);

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#F7F8F9")
            };
            mainGrid.SetBinding(IsVisibleProperty, "IsVisibleMain");
            Grid.SetRow(mainGrid, 1);
            mainGrid.Children.Add(scrollHolder);

            var pageGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            pageGrid.Children.Add(header);
            pageGrid.Children.Add(mainGrid);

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
                StyleId = "SecondGrd",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            SecondGrd.SetBinding(IsVisibleProperty, "Showloading");
            SecondGrd.Children.Add(loadingImage);

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            rootGrid.Children.Add(pageGrid);
            rootGrid.Children.Add(SecondGrd);

            Content = rootGrid;
        }

        /// <summary>
        /// Builds one tab cell. The column must be 0 to 2 to match the three equal columns of the
        /// section grid.
        /// </summary>
        private static Grid CreateSectionTab(int column, string commandPath, string imagePath, string labelKey, string textColorPath, bool truncateText)
        {
            // The command is bound by path, so the tab does nothing until the BindingContext
            // offers that command.
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);

            // The width is only a request, so FillAndExpand lets the icon stretch within the
            // stack.
            var icon = new Image
            {
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The icon source is also bound, so the view model swaps the selected and unselected
            // images.
            icon.SetBinding(Image.SourceProperty, imagePath);

            var label = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = BoldFontFamily,
                FontSize = 20,
                Text = Translate(labelKey),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 10, 0, 10)
            };
            // Only the first tab is built with truncation; the other labels keep the default line
            // breaking.
            if (truncateText)
            {
                label.LineBreakMode = LineBreakMode.TailTruncation;
            }
            // The text is fixed when the page is built, but its colour follows the view model, for
            // example to mark the selected tab.
            label.SetBinding(Label.TextColorProperty, textColorPath);

            var stack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The tap is attached to the stack rather than the icon or label, so a tap anywhere in
            // the icon-and-label area runs the bound command.
            stack.GestureRecognizers.Add(tap);
            stack.Children.Add(icon);
            stack.Children.Add(label);

            var tab = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(tab, column);
            tab.Children.Add(stack);
            // Callers add this to TappedSection, whose three equal star columns give each tab a
            // third of the width.
            return tab;
        }

        /// <summary>
        /// Builds the coloured bar under one tab. The same column index as its tab lines the bar up
        /// with that tab.
        /// </summary>
        private static Grid CreateTabIndicator(int column, string colorPath)
        {
            // Five units high and pushed to the bottom of its cell, so it sits right under the tab
            // above.
            var bar = new BoxView
            {
                HeightRequest = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            // The bar colour comes from the view model, which marks the selected tab this way.
            bar.SetBinding(VisualElement.BackgroundColorProperty, colorPath);

            var holder = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(holder, column);
            holder.Children.Add(bar);
            // Added to indicatorGrid, which has the same three equal columns as the tab strip.
            return holder;
        }

        // The card faces the template selector picks from: each card shows its picture under the
        // policy number with the arrows and taps of this page (LoadCareCardTemplate); a payer,
        // who holds no card, gets the notice instead (LoadDataTemplate).
        private object LoadStandardTemplate() => LoadCareCardTemplate();
        /// <summary>
        /// Each of these builds a fresh view whenever the carousel realises a card with that
        /// template.
        /// </summary>
        private object LoadAllInOneTemplate() => LoadCareCardTemplate();
        private object LoadPayerTemplate() => LoadDataTemplate();
        private object LoadBauDefaultTemplate() => LoadCareCardTemplate();
        private object LoadBauNoneTemplate() => LoadCareCardTemplate();
        private object LoadBauTpaTemplate() => LoadCareCardTemplate();
        private object LoadBauSolrarioTemplate() => LoadCareCardTemplate();
        private object LoadBauSolrarioDetailTemplate() => LoadCareCardTemplate();
        private object LoadCyraNixTemplate() => LoadCareCardTemplate();

        private static string Translate(string key)
        {
            // The extension is called with a null service provider, so the text is resolved once
            // when the page is built and does not follow a later language change.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
