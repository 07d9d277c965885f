/*
 * Builds the hospital search page in code: a map under a header and search box, a view-all and
 * province bar, a nearest-hospitals panel, and a loading overlay bound to Showloading.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.SearchHospital
{
    public partial class SearchHospitalPage : ContentPage
    {
        private CustomMap MyMap;
        private CustomEntry txtSearch;
        private ListView AllHospitalList;
        /// <summary>
        /// The list grid and both empty-state grids share panel row 1, and only isAllHospitalList
        /// starts visible, so the others must be toggled to show.
        /// </summary>
        private Grid isAllHospitalList, isNoHospital, isNoHospitalInInsurance, SecondGrd;

        /// <summary>
        /// Builds the page in code; later children in each grid draw on top of earlier ones.
        /// </summary>
        private void InitializeComponent()
        {
            var fontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
            var primaryColor = Color.FromHex("#150F96");
            var orangeColor = Color.FromHex("#FF6600");
            var darkTextColor = Color.FromHex("#4B4E53");

            NavigationPage.SetHasNavigationBar(this, false);
            Title = "Search Hospital";

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var topGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            topGrid.RowDefinitions.Add(new RowDefinition());
            topGrid.RowDefinitions.Add(new RowDefinition { Height = 60 });

            // Map with the header and the search bar over it
            var mapGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(mapGrid, 0);

            MyMap = new CustomMap
            {
                IsShowingUser = false,
                HasZoomEnabled = true,
                HasScrollEnabled = true
            };
            mapGrid.Children.Add(MyMap);

            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
                BackgroundColor = Color.Transparent
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = 60 });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });

            var headerBackground = new ContentView
            {
                BackgroundColor = Color.White,
                Opacity = 0.94,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(headerBackground, 0);
            Grid.SetRowSpan(headerBackground, 1);
            headerGrid.Children.Add(headerBackground);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                Opacity = 0.7,
                ColumnSpacing = 0
            };
            Grid.SetRow(titleGrid, 0);
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 20 });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var backGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backGrid, 1);
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            backGrid.GestureRecognizers.Add(backTap);
            backGrid.Children.Add(new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            titleGrid.Children.Add(backGrid);

            var titleLabelGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleLabelGrid, 2);
            var titleTap = new TapGestureRecognizer();
            titleTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            titleLabelGrid.GestureRecognizers.Add(titleTap);

            var titleLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = fontFamily,
                FontSize = 26
            };
            titleLabel.Text = (string)new TranslateExtension { Text = "LabelHospital" }.ProvideValue(null);
            titleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            titleLabel.TextColor = primaryColor;
            titleLabel.HorizontalTextAlignment = TextAlignment.Start;
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
            titleLabelGrid.Children.Add(titleLabel);
            titleGrid.Children.Add(titleLabelGrid);
            headerGrid.Children.Add(titleGrid);

            var searchGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(searchGrid, 1);
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });

            var searchFrameGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(20, 0, 0, 0)
            };
            Grid.SetColumn(searchFrameGrid, 0);

            var searchFrame = new Frame
            {
                Padding = new Thickness(5, 0, 0, 0),
                CornerRadius = 0,
                OutlineColor = Color.LightGray,
                WidthRequest = 344,
                BackgroundColor = Color.White,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var searchBoxGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            searchBoxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchBoxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });

            txtSearch = new CustomEntry
            {
                StyleId = "Medium",
                FontFamily = fontFamily,
                FontSize = 19,
                TextColor = darkTextColor,
                PlaceholderColor = Color.FromHex("#C5C5C5")
            };
            Grid.SetRow(txtSearch, 0);
            Grid.SetColumn(txtSearch, 0);
            txtSearch.SetBinding(Entry.TextProperty, "LabelSearchName");
            txtSearch.Placeholder = (string)new TranslateExtension { Text = "LabelSearchName" }.ProvideValue(null);
            txtSearch.HorizontalOptions = LayoutOptions.FillAndExpand;
            txtSearch.VerticalOptions = LayoutOptions.CenterAndExpand;
            txtSearch.TextChanged += TxtSearch_TextChanged;
            txtSearch.Focused += TxtSearch_Focused;
            txtSearch.Margin = new Thickness(20, -5, 0, -5);
            searchBoxGrid.Children.Add(txtSearch);

            var searchIcon = new Image
            {
                Source = "search.png",
                HeightRequest = 14,
                WidthRequest = 14,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(searchIcon, 0);
            Grid.SetColumn(searchIcon, 1);
            searchBoxGrid.Children.Add(searchIcon);

            searchFrame.Content = searchBoxGrid;
            searchFrameGrid.Children.Add(searchFrame);
            searchGrid.Children.Add(searchFrameGrid);

            var locationGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(locationGrid, 1);
            var locationTap = new TapGestureRecognizer();
            locationTap.Tapped += Location_Tapped;
            locationGrid.GestureRecognizers.Add(locationTap);
            locationGrid.Children.Add(new Image
            {
                Source = "locations.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Aspect = Aspect.Fill,
                HeightRequest = 30,
                WidthRequest = 30
            });
            searchGrid.Children.Add(locationGrid);
            headerGrid.Children.Add(searchGrid);
            mapGrid.Children.Add(headerGrid);
            topGrid.Children.Add(mapGrid);

            // Bar with "view all" and "select province"
            var actionGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = primaryColor,
                Padding = new Thickness(0, 2, 0, 2)
            };
            Grid.SetRow(actionGrid, 1);
            actionGrid.ColumnDefinitions.Add(new ColumnDefinition());
            actionGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var viewAllGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(viewAllGrid, 0);
            var viewAllTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            viewAllTap.SetBinding(TapGestureRecognizer.CommandProperty, "ViewAllCommand");
            viewAllGrid.GestureRecognizers.Add(viewAllTap);

            var viewAllStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 5,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            viewAllStack.Children.Add(new Image
            {
                Source = "imgViewAll.png",
                HeightRequest = 20,
                WidthRequest = 20
            });
            var viewAllLabel = new CustomLabel();
            viewAllLabel.Text = (string)new TranslateExtension { Text = "LabelViewAll" }.ProvideValue(null);
            viewAllLabel.TextColor = Color.White;
            viewAllLabel.StyleId = "Bold";
            viewAllLabel.FontFamily = fontFamily;
            viewAllLabel.FontSize = 18;
            viewAllLabel.LineBreakMode = LineBreakMode.TailTruncation;
            viewAllStack.Children.Add(viewAllLabel);
            viewAllGrid.Children.Add(viewAllStack);
            actionGrid.Children.Add(viewAllGrid);

            var provinceGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(provinceGrid, 1);
            var provinceTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            provinceTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectProvinceCommand");
            provinceGrid.GestureRecognizers.Add(provinceTap);

            var provinceStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 5,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            provinceStack.Children.Add(new Image
            {
                Source = "whiteflag.png",
                HeightRequest = 20,
                WidthRequest = 20
            });
            var provinceLabel = new CustomLabel();
            provinceLabel.Text = (string)new TranslateExtension { Text = "LabelSelectProvince" }.ProvideValue(null);
            provinceLabel.TextColor = Color.White;
            provinceLabel.StyleId = "Bold";
            provinceLabel.FontFamily = fontFamily;
            provinceLabel.FontSize = 18;
            provinceLabel.LineBreakMode = LineBreakMode.TailTruncation;
            provinceStack.Children.Add(provinceLabel);
            provinceGrid.Children.Add(provinceStack);
            actionGrid.Children.Add(provinceGrid);
            topGrid.Children.Add(actionGrid);
            contentGrid.Children.Add(topGrid);

            // Panel with the nearest hospitals
            var bottomPanel = new CustomWhiteRoundCornerStack
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 250,
                Margin = new Thickness(10, 0, 10, 60)
            };

            var panelGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 10, 10, 10),
                RowSpacing = 0
            };
            panelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            panelGrid.RowDefinitions.Add(new RowDefinition());
            panelGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var nearestGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(nearestGrid, 0);

            var nearestStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10
            };
            Grid.SetRow(nearestStack, 0);

            var nearestLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = fontFamily,
                FontSize = 28
            };
            Grid.SetRow(nearestLabel, 0);
            nearestLabel.Text = (string)new TranslateExtension { Text = "LabelNearestLocation" }.ProvideValue(null);
            nearestLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            nearestLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            nearestLabel.TextColor = orangeColor;
            nearestLabel.HorizontalTextAlignment = TextAlignment.Start;
            nearestLabel.VerticalTextAlignment = TextAlignment.Center;
            nearestStack.Children.Add(nearestLabel);
            nearestGrid.Children.Add(nearestStack);

            var distanceGrid = new Grid();
            Grid.SetRow(distanceGrid, 1);

            var distanceStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10
            };
            Grid.SetRow(distanceStack, 0);
            distanceStack.Children.Add(new Image
            {
                Source = "locationPin.png",
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.FillAndExpand
            });

            var distanceLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = fontFamily,
                FontSize = 28
            };
            distanceLabel.Text = (string)new TranslateExtension { Text = "Label20KM" }.ProvideValue(null);
            distanceLabel.HorizontalOptions = LayoutOptions.Start;
            distanceLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            distanceLabel.TextColor = darkTextColor;
            distanceLabel.HorizontalTextAlignment = TextAlignment.Start;
            distanceLabel.VerticalTextAlignment = TextAlignment.Center;
            distanceStack.Children.Add(distanceLabel);
            distanceGrid.Children.Add(distanceStack);
            nearestGrid.Children.Add(distanceGrid);
            panelGrid.Children.Add(nearestGrid);

            isAllHospitalList = new Grid
            {
                IsVisible = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(isAllHospitalList, 1);

            AllHospitalList = new ListView();
            AllHospitalList.ItemSelected += AllHospitalList_ItemSelected;
            AllHospitalList.HasUnevenRows = true;
            AllHospitalList.SeparatorVisibility = SeparatorVisibility.None;
            var hospitalItemTemplate = new HospitalItemTemplate { root = this };
            AllHospitalList.ItemTemplate = new DataTemplate(hospitalItemTemplate.LoadDataTemplate);
            isAllHospitalList.Children.Add(AllHospitalList);
            panelGrid.Children.Add(isAllHospitalList);

            isNoHospital = new Grid
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(isNoHospital, 1);

            var noHospitalLabel = new CustomLabel();
            noHospitalLabel.Text = (string)new TranslateExtension { Text = "LabelNoHospitalFound" }.ProvideValue(null);
            noHospitalLabel.TextColor = orangeColor;
            noHospitalLabel.StyleId = "Medium";
            noHospitalLabel.FontFamily = fontFamily;
            noHospitalLabel.FontSize = 24;
            noHospitalLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            noHospitalLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            noHospitalLabel.VerticalTextAlignment = TextAlignment.Center;
            noHospitalLabel.HorizontalTextAlignment = TextAlignment.Center;
            isNoHospital.Children.Add(noHospitalLabel);
            panelGrid.Children.Add(isNoHospital);

            isNoHospitalInInsurance = new Grid
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(isNoHospitalInInsurance, 1);

            var noHospitalInInsuranceLabel = new CustomLabel();
            noHospitalInInsuranceLabel.Text = (string)new TranslateExtension { Text = "LabelNoHospitalFoundInInsurance" }.ProvideValue(null);
            noHospitalInInsuranceLabel.TextColor = orangeColor;
            noHospitalInInsuranceLabel.StyleId = "Medium";
            noHospitalInInsuranceLabel.FontFamily = fontFamily;
            noHospitalInInsuranceLabel.FontSize = 24;
            noHospitalInInsuranceLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            noHospitalInInsuranceLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            noHospitalInInsuranceLabel.VerticalTextAlignment = TextAlignment.Center;
            noHospitalInInsuranceLabel.HorizontalTextAlignment = TextAlignment.Center;
            isNoHospitalInInsurance.Children.Add(noHospitalInInsuranceLabel);
            panelGrid.Children.Add(isNoHospitalInInsurance);

            var noteGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(noteGrid, 2);

            var noteLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = fontFamily,
                FontSize = 20
            };
            noteLabel.Text = (string)new TranslateExtension { Text = "txtNoteHospital" }.ProvideValue(null);
            noteLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            noteLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            noteLabel.TextColor = Color.FromHex("#5C5C5C");
            noteLabel.HorizontalTextAlignment = TextAlignment.Start;
            noteLabel.VerticalTextAlignment = TextAlignment.Center;
            noteGrid.Children.Add(noteLabel);
            panelGrid.Children.Add(noteGrid);

            bottomPanel.Children.Add(panelGrid);
            contentGrid.Children.Add(bottomPanel);
            rootGrid.Children.Add(contentGrid);

            // Loading overlay
            SecondGrd = new Grid();
            SecondGrd.SetBinding(VisualElement.IsVisibleProperty, "Showloading");
            SecondGrd.HorizontalOptions = LayoutOptions.CenterAndExpand;
            SecondGrd.VerticalOptions = LayoutOptions.CenterAndExpand;

            var loadingImage = new CachedImage();
            loadingImage.SetBinding(CachedImage.SourceProperty, "ImgeShowloading");
            loadingImage.Aspect = Aspect.AspectFill;
            loadingImage.HeightRequest = 250;
            loadingImage.WidthRequest = 250;
            loadingImage.HorizontalOptions = LayoutOptions.CenterAndExpand;
            loadingImage.VerticalOptions = LayoutOptions.CenterAndExpand;
            SecondGrd.Children.Add(loadingImage);
            rootGrid.Children.Add(SecondGrd);

            Content = rootGrid;
        }
    }
}
