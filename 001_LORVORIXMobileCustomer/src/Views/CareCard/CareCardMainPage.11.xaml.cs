/*
 * Defines a content page whose code builds a care card item template entirely in code rather than
 * in markup. The template has two rows: an orange header and a card body. The header shows a bound
 * policy number between left and right arrow tap areas. In the body, the card image and the member
 * name sit over a background whose top half is orange and whose bottom half is transparent, so the
 * card appears to hang from the header band. Each bound path (LeftImgVisible, RightImgVisible,
 * PolicyNumber, FrontCardShow, MemberFullName) must exist on the item used as the binding context.
 */
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Constants;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels.CareCardViewModel;
using FFImageLoading.Forms;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;


namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareCardMainPage : ContentPage
    {
        /// <summary>
        /// Shared by the header grid and the top half of the body, so the two read as one
        /// continuous orange band; changing it in one place keeps them matched.
        /// </summary>
        private static readonly Color HeaderColor = Color.FromHex("#FF6600");
        /// <summary>
        /// Used only for the policy number text in the header.
        /// </summary>
        private static readonly Color PolicyTextColor = Color.FromHex("#150F96");

        public CareCardMainPage()
        {
            // Loads the page's compiled XAML, which must happen before any element declared there
            // is used.
            InitializeComponent();
        }

        /// <summary>
        /// Each time the template is inflated, the factory lambda runs again, so every item gets
        /// its own element tree, gesture recognizers and bindings rather than sharing instances.
        /// </summary>
        private DataTemplate CreateCareCardItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // The phone and tablet row sets are identical: an auto-height header row followed
                // by a body row that takes all remaining height.
                var rootGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    BackgroundColor = Color.Transparent,
                    RowDefinitions = new OnIdiom<RowDefinitionCollection>
                    {
                        Phone = new RowDefinitionCollection
                        {
                            new RowDefinition { Height = GridLength.Auto },
                            new RowDefinition { Height = GridLength.Star }
                        },
                        Tablet = new RowDefinitionCollection
                        {
                            new RowDefinition { Height = GridLength.Auto },
                            new RowDefinition { Height = GridLength.Star }
                        }
                    }
                };

                // Header with policy number and navigation arrows
                var headerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0),
                    BackgroundColor = HeaderColor,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(50) },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(50) },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                // The header's columns are Star, 50, Auto, 50 and Star. The two outer star columns
                // split the leftover width equally, which keeps the arrows and label centred; for
                // example, a 400-wide header with a 100-wide label leaves 400 - 50 - 100 - 50 =
                // 200, or 100 on each side.
                Grid.SetRow(headerGrid, 0);

                var leftGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The left arrow sits in the fixed 50-wide column directly left of the label.
                Grid.SetColumn(leftGrid, 1);
                // The item's LeftImgVisible value hides the whole tap area, not just the image, so
                // a hidden arrow cannot be tapped.
                leftGrid.SetBinding(VisualElement.IsVisibleProperty, "LeftImgVisible");
                var leftTap = new TapGestureRecognizer();
                // The recognizer is attached to the grid rather than the 16-wide image, so the
                // entire 50-wide column responds to taps.
                leftTap.Tapped += LeftImg_Tapped;
                leftGrid.GestureRecognizers.Add(leftTap);
                leftGrid.Children.Add(new Image
                {
                    Source = "lefImg.png",
                    WidthRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 }
                });
                // Added to the header grid first.
                headerGrid.Children.Add(leftGrid);

                // The font size is chosen by platform and then by idiom: iOS uses 20 on phones and
                // 25 on tablets, while Android uses 25 and 30.
                var policyFontSize = new OnPlatform<double>();
                policyFontSize.Platforms.Add(new On
                {
                    Platform = new List<string> { "iOS" },
                    Value = new OnIdiom<double> { Phone = 20, Tablet = 25 }
                });
                policyFontSize.Platforms.Add(new On
                {
                    Platform = new List<string> { "Android" },
                    Value = new OnIdiom<double> { Phone = 25, Tablet = 30 }
                });

                var policyLabel = new CustomLabel
                {
                    StyleId = "Bold",
                    FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = PolicyTextColor,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = policyFontSize
                };
                // The label goes in the auto-width middle column, so its text width sets that
                // column's width.
                Grid.SetColumn(policyLabel, 2);
                // The text comes from the item's PolicyNumber.
                policyLabel.SetBinding(Label.TextProperty, "PolicyNumber");
                policyLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
                headerGrid.Children.Add(policyLabel);

                // Mirrors the left arrow in the 50-wide column to the right of the label, with
                // visibility bound to RightImgVisible and taps handled by RightImg_Tapped.
                var rightGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(rightGrid, 3);
                rightGrid.SetBinding(VisualElement.IsVisibleProperty, "RightImgVisible");
                var rightTap = new TapGestureRecognizer();
                rightTap.Tapped += RightImg_Tapped;
                rightGrid.GestureRecognizers.Add(rightTap);
                rightGrid.Children.Add(new Image
                {
                    Source = "RightImg.png",
                    WidthRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 }
                });
                headerGrid.Children.Add(rightGrid);

                // The header sits in the auto-height row 0 of the root grid.
                rootGrid.Children.Add(headerGrid);

                // Card body
                var bodyGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Star }
                    }
                };
                // The body fills the root's star row and is itself split into two equal star rows.
                Grid.SetRow(bodyGrid, 1);

                // Row 0 of the body is painted with the header colour and row 1 is transparent;
                // for example, a 600-high body switches from orange to transparent at 300.
                var topBackground = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = HeaderColor
                };
                Grid.SetRow(topBackground, 0);
                bodyGrid.Children.Add(topBackground);

                var bottomBackground = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetRow(bottomBackground, 1);
                bodyGrid.Children.Add(bottomBackground);

                // The card has no column set, so it takes column 0. Its phone margin is 25
                // horizontal and 0 vertical, and its tablet margin is 50 horizontal and 25
                // vertical.
                var cardGrid = new Grid
                {
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new OnIdiom<Thickness>
                    {
                        Phone = new Thickness(25, 0),
                        Tablet = new Thickness(50, 25)
                    }
                };
                Grid.SetRow(cardGrid, 0);
                // Spanning both body rows and centring vertically places the card across the
                // orange/transparent boundary.
                Grid.SetRowSpan(cardGrid, 2);
                // A single tap anywhere on the card, including over the name overlay, raises
                // Img_Tapped.
                var cardTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                cardTap.Tapped += Img_Tapped;
                cardGrid.GestureRecognizers.Add(cardTap);

                // The request is 1012 by 638. With AspectFit, the image scales to fit the
                // available space while keeping its proportions.
                var cardImage = new CachedImage
                {
                    WidthRequest = 1012,
                    HeightRequest = 638,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The image source comes from the item's FrontCardShow.
                cardImage.SetBinding(CachedImage.SourceProperty, "FrontCardShow");
                cardGrid.Children.Add(cardImage);

                // These margins offset the name from the card's top edge: 25 on iOS and 20 on
                // Android, with wider side insets on tablets.
                var nameMargin = new OnPlatform<Thickness>();
                nameMargin.Platforms.Add(new On
                {
                    Platform = new List<string> { "iOS" },
                    Value = new OnIdiom<Thickness>
                    {
                        Phone = new Thickness(20, 25, 20, 0),
                        Tablet = new Thickness(35, 25, 35, 0)
                    }
                });
                nameMargin.Platforms.Add(new On
                {
                    Platform = new List<string> { "Android" },
                    Value = new OnIdiom<Thickness>
                    {
                        Phone = new Thickness(25, 20, 25, 0),
                        Tablet = new Thickness(35, 20, 35, 0)
                    }
                });

                // The name grid is added to the card grid with no row or column set, so it shares
                // cell 0,0 with the card image and is drawn over it.
                var nameGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = -3,
                    Padding = new Thickness(0),
                    Margin = nameMargin
                };

                var nameLabel = new CustomLabel
                {
                    StyleId = "Bold",
                    FontFamily = "Prompt-Bold.ttf#Prompt-Bold",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = new OnIdiom<double> { Phone = 18, Tablet = 26 }
                };
                nameLabel.SetBinding(Label.TextProperty, "MemberFullName");
                // Sets the CardFont property of CustomLabel to true for the member name label.
                nameLabel.SetValue(CustomLabel.CardFontProperty, true);
                nameGrid.Children.Add(nameLabel);

                cardGrid.Children.Add(nameGrid);
                bodyGrid.Children.Add(cardGrid);
                rootGrid.Children.Add(bodyGrid);

                // The root grid returned here becomes the visual content for one item.
                return rootGrid;
            });
        }
    }
}
