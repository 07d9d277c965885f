/*
 * Builds the notification page in code. It has a 50-unit orange header with back, title and
 * delete, and below it the notification list above a 60-unit bottom tab bar. A loading image is
 * laid over everything in the same root grid. All data comes from bindings by name to
 * NotificationList, NotiCount, HasBauCate, Showloading, ImgeShowloading and the tab commands, so
 * the BindingContext must offer those. Small static helpers build the repeated taps, tab grids,
 * icons and labels. The row template is given this page as root so the tick tap reaches
 * SelectCheckBox_Tapped.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Alert
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPage : ContentPage,INavigationActionBarConfig
    {
        /// <summary>
        /// These use the file#family form, so both parts must match the bundled font asset.
        /// </summary>
        private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
        private const string LightFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";

        private static readonly Color HeaderColor = Color.FromRgb(255, 102, 0);
        private static readonly Color AccentColor = Color.FromRgb(21, 15, 150);
        private static readonly Color TabTextColor = Color.FromRgb(75, 78, 83);
        private static readonly Color LineColor = Color.FromRgb(205, 208, 207);

        private ListView AlertList;
        private Grid SecondGrd;

        /// <summary>
        /// The loading overlay is added to rootGrid after mainGrid, so it is drawn on top of the
        /// page.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = HeaderColor,
                ColumnSpacing = 0
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });

            var backGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 24
            };
            Grid.SetColumn(backGrid, 1);
            backGrid.GestureRecognizers.Add(CreateTap("BackCommand"));
            backGrid.Children.Add(new Image
            {
                Source = "downarrow.png",
                WidthRequest = 16,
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
            var titleLabel = new CustomLabel
            {
                Text = Translate("LabelAlert"),
                StyleId = "Bold",
                FontFamily = MediumFont,
                FontSize = 24,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = AccentColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
            titleGrid.Children.Add(titleLabel);
            headerGrid.Children.Add(titleGrid);

            var deleteGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(deleteGrid, 3);
            var deleteTap = new TapGestureRecognizer();
            deleteTap.Tapped += Delete_Tapped;
            deleteGrid.GestureRecognizers.Add(deleteTap);
            deleteGrid.Children.Add(new Image
            {
                Source = "delete.png",
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            headerGrid.Children.Add(deleteGrid);
            mainGrid.Children.Add(headerGrid);

            // Body
            var bodyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            Grid.SetRow(bodyGrid, 1);
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });

            var listGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(listGrid, 0);

            AlertList = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None
            };
            AlertList.SetBinding(ListView.ItemsSourceProperty, "NotificationList");
            AlertList.ItemSelected += AlertList_ItemSelected;
            var itemTemplate = new AlertItemTemplate();
            itemTemplate.root = this;
            AlertList.ItemTemplate = new DataTemplate(itemTemplate.LoadDataTemplate);
            listGrid.Children.Add(AlertList);
            bodyGrid.Children.Add(listGrid);

            // Footer tabs
            var tabBarGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 2),
                BackgroundColor = Color.White
            };
            Grid.SetRow(tabBarGrid, 1);
            tabBarGrid.ColumnDefinitions.Add(new ColumnDefinition());
            tabBarGrid.ColumnDefinitions.Add(new ColumnDefinition());
            tabBarGrid.ColumnDefinitions.Add(new ColumnDefinition());
            tabBarGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var homeTab = CreateTabGrid(0, "HomeCommand");
            homeTab.ColumnSpacing = 0;
            homeTab.Children.Add(CreateTabCell(1, CreateTabIcon("homeblack.png")));
            homeTab.Children.Add(CreateTabCell(2, CreateTabLabel("LabelHome", TabTextColor)));
            tabBarGrid.Children.Add(homeTab);

            var contactTab = CreateTabGrid(1, "ContactUsCommand");
            var contactIcon = CreateTabIcon("icon_contact.png");
            contactIcon.Triggers.Add(new DataTrigger(typeof(Image))
            {
                Binding = new Binding("HasBauCate"),
                Value = "False",
                Setters = { new Setter { Property = Image.SourceProperty, Value = (ImageSource)"icon_contact.png" } }
            });
            contactIcon.Triggers.Add(new DataTrigger(typeof(Image))
            {
                Binding = new Binding("HasBauCate"),
                Value = "True",
                Setters = { new Setter { Property = Image.SourceProperty, Value = (ImageSource)"adservice.png" } }
            });
            contactTab.Children.Add(CreateTabCell(1, contactIcon));
            var contactLabel = CreateTabLabel("LabelContactUs", TabTextColor);
            contactLabel.Triggers.Add(new DataTrigger(typeof(CustomLabel))
            {
                Binding = new Binding("HasBauCate"),
                Value = "False",
                Setters = { new Setter { Property = Label.TextProperty, Value = Translate("LabelContactUs") } }
            });
            contactLabel.Triggers.Add(new DataTrigger(typeof(CustomLabel))
            {
                Binding = new Binding("HasBauCate"),
                Value = "True",
                Setters = { new Setter { Property = Label.TextProperty, Value = Translate("labelVasTap") } }
            });
            contactTab.Children.Add(CreateTabCell(2, contactLabel));
            tabBarGrid.Children.Add(contactTab);

            var alertTab = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            Grid.SetColumn(alertTab, 2);
            alertTab.RowDefinitions.Add(new RowDefinition { Height = new GridLength(12) });
            alertTab.RowDefinitions.Add(new RowDefinition());
            alertTab.RowDefinitions.Add(new RowDefinition());

            var selectedLine = new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = AccentColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(selectedLine, 0);
            alertTab.Children.Add(selectedLine);

            var bellGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bellGrid, 1);
            bellGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
            bellGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            bellGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            bellGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            var bellIcon = CreateTabIcon("bellblue.png");
            Grid.SetRow(bellIcon, 0);
            Grid.SetColumn(bellIcon, 0);
            Grid.SetRowSpan(bellIcon, 2);
            Grid.SetColumnSpan(bellIcon, 2);
            bellGrid.Children.Add(bellIcon);

            var badge = new BadgeView
            {
                IsVisible = true,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(-15, -5, 0, 0)
            };
            Grid.SetRow(badge, 0);
            Grid.SetColumn(badge, 1);
            badge.SetBinding(BadgeView.TextProperty, "NotiCount");
            badge.SetValue(BadgeView.TextColorProperty, Color.WhiteSmoke);
            badge.SetValue(BadgeView.BadgeColorProperty, AccentColor);
            badge.SetValue(BadgeView.FontFamilyProperty, LightFont);
            badge.SetValue(BadgeView.StyleIdProperty, "Light");
            bellGrid.Children.Add(badge);
            alertTab.Children.Add(bellGrid);

            alertTab.Children.Add(CreateTabCell(2, CreateTabLabel("LabelAlert", AccentColor)));
            tabBarGrid.Children.Add(alertTab);

            var otherTab = CreateTabGrid(3, "OtherCommand");
            otherTab.Children.Add(CreateTabCell(1, CreateTabIcon("threedot.png")));
            otherTab.Children.Add(CreateTabCell(2, CreateTabLabel("LabelOther", TabTextColor)));
            tabBarGrid.Children.Add(otherTab);

            bodyGrid.Children.Add(tabBarGrid);

            var tabBarLine = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = LineColor,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(tabBarLine, 1);
            bodyGrid.Children.Add(tabBarLine);

            mainGrid.Children.Add(bodyGrid);
            rootGrid.Children.Add(mainGrid);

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

        /// <summary>
        /// The extension gets a null service provider, so the text is fixed in the language current
        /// when the page is built.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// The Command is bound by path, so a tap does nothing until the BindingContext offers that
        /// command.
        /// </summary>
        private static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        /// <summary>
        /// Tab column with a 10-unit spacer row on top; the whole tab grid is the tap target for
        /// the named command.
        /// </summary>
        private static Grid CreateTabGrid(int column, string commandPath)
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            Grid.SetColumn(grid, column);
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10) });
            grid.RowDefinitions.Add(new RowDefinition());
            var tap = CreateTap(commandPath);
            tap.NumberOfTapsRequired = 1;
            grid.GestureRecognizers.Add(tap);
            return grid;
        }

        private static Grid CreateTabCell(int row, View child)
        {
            var cell = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(cell, row);
            cell.Children.Add(child);
            return cell;
        }

        private static Image CreateTabIcon(string source)
        {
            return new Image
            {
                Source = source,
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }

        /// <summary>
        /// Text is translated once here; on the contact tab, the HasBauCate triggers replace it
        /// when that value changes.
        /// </summary>
        private static CustomLabel CreateTabLabel(string key, Color textColor)
        {
            return new CustomLabel
            {
                Text = Translate(key),
                TextColor = textColor,
                StyleId = "Bold",
                FontFamily = MediumFont,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }
    }
}
