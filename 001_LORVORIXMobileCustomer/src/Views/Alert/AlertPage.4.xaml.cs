/*
 * Builds the alert list page. The page takes its view model from the app's locator service and
 * loads its XAML, then replaces the item template of the XAML-declared list ListAlert with a cell
 * built entirely in code. Each cell is a four-row, four-column grid. The cell's background, date,
 * title, tick image and the visibility of two action controls are bound by property name to the
 * item the list gives that cell. Taps on the tick area and the learn-more link go to
 * SelectCheckBox_Tapped and LearnMore_Tapped, which every row shares.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Alert
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPage : ContentPage, INavigationActionBarConfig
    {
        public AlertPage()
        {
           
            // The view model is fetched from App.LocatorService, not created here, so the page
            // binds to whatever instance the locator hands out; it is set before the XAML loads so
            // the XAML's elements find it already in place.
            BindingContext = App.LocatorService.AlertView;
            InitializeComponent();
            // ListAlert is assigned by InitializeComponent, so the template can only be set after
            // that call. The factory runs for each cell the list creates, so every cell gets its
            // own controls and recognizers.
            ListAlert.ItemTemplate = new DataTemplate(() =>
            {
                // Columns are 10 | star | 50 | 10: the outer two are margins, column 1 holds the
                // text and column 2 the tick. Rows are 30, two auto-sized rows, then 15 for the
                // divider.
                Grid root = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowDefinitions =
                    {
                        new RowDefinition {Height = new GridLength(30)},
                        new RowDefinition {Height = GridLength.Auto},
                        new RowDefinition {Height = GridLength.Auto},
                        new RowDefinition {Height = new GridLength(15)},
                    },
                    ColumnDefinitions =
                    {
                       new ColumnDefinition { Width = new GridLength(10) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(50) },
                        new ColumnDefinition { Width = new GridLength(10) }
                    }
                };
                // Bound by path against the row's item; a misspelt path here is not a compile
                // error, the colour just stays unset.
                root.SetBinding(VisualElement.BackgroundColorProperty, "ReadColor");

                CustomLabel dateLabel = new CustomLabel{ StyleId = "Regular", FontSize = 20, TextColor = Color.FromHex("#4b4e53"), FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",HorizontalOptions = LayoutOptions.StartAndExpand,VerticalOptions = LayoutOptions.End};
                dateLabel.SetBinding(Label.TextProperty, "NotificationDate");
                // Row 0 is a fixed 30 high and the date is End-aligned, so it sits on the bottom
                // of that row just above the title.
                Grid.SetRow(dateLabel, 0);
                Grid.SetColumn(dateLabel, 1);
                root.Children.Add(dateLabel);

                CustomLabel titleLabel = new CustomLabel{ StyleId = "Regular", FontSize = 24, TextColor = Color.FromHex("#150f96"), FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",HorizontalOptions = LayoutOptions.StartAndExpand,VerticalOptions = LayoutOptions.CenterAndExpand};
                titleLabel.SetBinding(Label.TextProperty, "TitleShow");
                Grid.SetRow(titleLabel, 1);
                Grid.SetColumn(titleLabel, 1);
                root.Children.Add(titleLabel);

                // Every row gets its own recognizer, but all of them call the same handler. That
                // handler can only tell rows apart through the sender it is given.
                TapGestureRecognizer checkTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                checkTap.Tapped += SelectCheckBox_Tapped;

                Image grayTik = new Image
                {
                    StyleId = "GrayTik",
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                // The tick's picture comes from the item's GrayTik value, so its look follows the
                // item and not anything set here.
                grayTik.SetBinding(Image.SourceProperty, "GrayTik");

                // The recognizer sits on a 35 by 35 ContentView rather than on the image, so the
                // whole square inside the 50-wide column responds to a tap.
                ContentView checkView = new ContentView
                {
                    HeightRequest = 35,
                    WidthRequest = 35,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 5, 0, 0),
                    GestureRecognizers =
                        {
                            checkTap
                        },
                    Content = grayTik
                };
                Grid.SetRow(checkView, 0);
                // Spanning all four rows centres the tick against the full cell height instead of
                // the 30-high date row.
                Grid.SetRowSpan(checkView, 4);
                Grid.SetColumn(checkView, 2);
                root.Children.Add(checkView);

                // White text, drawn on the #150f96 frame below.
                CustomLabel renewPolicyLabel = new CustomLabel{ StyleId = "Medium", FontSize = 24, TextColor = Color.FromHex("#ffffff"), FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",HorizontalOptions = LayoutOptions.CenterAndExpand,VerticalOptions = LayoutOptions.CenterAndExpand};
                renewPolicyLabel.SetBinding(Label.TextProperty, "LblRenewPolicy");

                Grid btnRenewPolicy = new Grid
                {
                    StyleId = "btnRenewPolicy",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Children ={
                        new  Frame
                        {
                            HeightRequest=28,
                            WidthRequest=160,
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Padding=10,
                            BackgroundColor=Color.FromHex("#150f96"),
                            HasShadow=false,
                            CornerRadius= 0f,
                            Content = new StackLayout
                            {
                                Orientation=StackOrientation.Horizontal,
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Padding=new Thickness(10,0,10,0),
                                Spacing=10,
                                Children={
                                    renewPolicyLabel,
                                    new Image
                                    {
                                        Source="arrow.png",
                                        HeightRequest=15,
                                        WidthRequest=15,
                                        HorizontalOptions=LayoutOptions.CenterAndExpand,
                                        VerticalOptions=LayoutOptions.Center
                                    }
                                }
                            }
                        }
                    }
                };
                // Row 2, column 1 is shared by this button and the learn-more link. Which one
                // shows depends only on the two bound flags; if both are true they overlap in the
                // same cell.
                btnRenewPolicy.SetBinding(VisualElement.IsVisibleProperty, "RenewPolicyIsVisible");
                Grid.SetRow(btnRenewPolicy, 2);
                Grid.SetColumn(btnRenewPolicy, 1);
                root.Children.Add(btnRenewPolicy);

                TapGestureRecognizer learnMoreTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                learnMoreTap.Tapped += LearnMore_Tapped;

                // The link text is resolved once, by calling the translate extension's
                // ProvideValue directly, when each cell is built. It is a plain string, so it does
                // not update while the cell exists.
                StackLayout learnMore = new StackLayout{
                    Orientation=StackOrientation.Horizontal,
                    HorizontalOptions=LayoutOptions.StartAndExpand,
                    VerticalOptions=LayoutOptions.CenterAndExpand,
                    GestureRecognizers =
                        {
                            learnMoreTap
                        },
                    Children=
                    {
                        new CustomUnderLinedLAbel{Text=(string)((IMarkupExtension)new TranslateExtension { Text = "LabelLearnMore" }).ProvideValue(null), TextColor = Color.FromHex("#150f96"), StyleId = "Bold", FontSize = 24, FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",HorizontalOptions = LayoutOptions.StartAndExpand,VerticalOptions = LayoutOptions.CenterAndExpand},
                        new Image
                        {
                            Source ="bluearrow.png",
                            HeightRequest=15,
                            WidthRequest=15,
                            HorizontalOptions=LayoutOptions.CenterAndExpand,
                            VerticalOptions=LayoutOptions.Center
                        }
                    }
                };
                // Hidden unless the item's LearnMoreIsVisible is true; a hidden element also takes
                // no taps.
                learnMore.SetBinding(VisualElement.IsVisibleProperty, "LearnMoreIsVisible");
                Grid.SetRow(learnMore, 2);
                Grid.SetColumn(learnMore, 1);
                root.Children.Add(learnMore);

                BoxView divider = new BoxView{
                    HeightRequest=1,
                    BackgroundColor=Color.FromHex("#CDD0CF"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand
                };
                // The divider sits in the 15-high last row. EndAndExpand pins it to the bottom
                // edge, and spanning all four columns takes it across the 10-wide margins too.
                Grid.SetRow(divider, 3);
                Grid.SetColumn(divider, 0);
                Grid.SetColumnSpan(divider, 4);
                root.Children.Add(divider);

                // The grid is wrapped in a ViewCell because the list's template has to produce a
                // cell, not a bare view.
                return new ViewCell { View = root };
            });

           
        }

    }
}
