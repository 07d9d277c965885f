/*
 * Builds, in code, the view tree for one card item as a Xamarin.Forms layout and returns its root
 * grid. An orange header row shows the bound policy number between two arrow cells, and a body row
 * below holds the card image with the member name drawn over it. Text, visibility and image source
 * come from bindings to the item's binding context: PolicyNumber, LeftImgVisible, RightImgVisible,
 * FrontCardShow and MemberFullName. Taps on the two arrow cells and on the card go to handlers on
 * root. Sizes, margins and font sizes are chosen per platform or per device idiom as the tree is
 * built.
 */
using System.Collections.Generic;
using LORVORIX.MobileCustomer.CustomControl;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public partial class CareCardMainPage : ContentPage
    {
        private sealed partial class CardItemTemplate
        {
            /// <summary>
            /// Each call creates a new, separate tree, so no view is shared between items. The
            /// result is returned as object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rootGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    BackgroundColor = Color.Transparent,
                };
                // The phone and tablet entries are the same: an Auto row sized to the header and a
                // Star row that takes the rest of the height for the body.
                rootGrid.RowDefinitions = new OnIdiom<RowDefinitionCollection>
                {
                    Phone = new RowDefinitionCollection
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Star },
                    },
                    Tablet = new RowDefinitionCollection
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Star },
                    },
                };

                // This header orange matches the top half of the body, so the two areas read as
                // one colored band behind the upper part of the card.
                var headerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0),
                    BackgroundColor = Color.FromRgb(255, 102, 0),
                };
                Grid.SetRow(headerGrid, 0);
                // The columns are star, 50, auto, 50, star. The two equal star columns split the
                // leftover width evenly, which keeps the policy label in column 2 centered with a
                // 50-unit arrow cell on each side.
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var leftGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };
                Grid.SetColumn(leftGrid, 1);
                // When LeftImgVisible is false, the cell is hidden and its tap cannot fire. Column
                // 1 keeps its fixed 50 width, so the label does not shift.
                leftGrid.SetBinding(VisualElement.IsVisibleProperty, "LeftImgVisible");
                var leftTap = new TapGestureRecognizer();
                // The handler is attached as the tree is built, so every item created here routes
                // left taps to the same handler on root.
                leftTap.Tapped += root.LeftImg_Tapped;
                leftGrid.GestureRecognizers.Add(leftTap);
                var leftImage = new Image
                {
                    Source = ImageSource.FromFile("lefImg.png"),
                    HeightRequest = 16,
                    WidthRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center,
                };
                // Assigning the OnIdiom resolves it for the current device and replaces the 16 set
                // above. Phones keep 16 and tablets get 20, while WidthRequest stays 16 and
                // AspectFit keeps the icon unstretched.
                leftImage.HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 };
                leftGrid.Children.Add(leftImage);
                headerGrid.Children.Add(leftGrid);

                var policyLabel = new CustomLabel
                {
                    StyleId = "Bold",
                    FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                    FontSize = 24,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.FromRgb(21, 15, 150),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                Grid.SetColumn(policyLabel, 2);
                // The text comes only from the binding. FixCenterTextProperty is a custom label
                // property, set after the binding.
                policyLabel.SetBinding(Label.TextProperty, "PolicyNumber");
                policyLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
                // This replaces the FontSize of 24 from the initializer. The size is chosen first
                // by platform and then by idiom: iOS gets 20 on phone and 25 on tablet, Android
                // gets 25 and 30. Only iOS and Android have entries.
                policyLabel.FontSize = new OnPlatform<double>
                {
                    Platforms =
                    {
                        new On
                        {
                            Platform = new List<string> { "iOS" },
                            Value = new OnIdiom<double> { Phone = 20, Tablet = 25 },
                        },
                        new On
                        {
                            Platform = new List<string> { "Android" },
                            Value = new OnIdiom<double> { Phone = 25, Tablet = 30 },
                        },
                    },
                };
                headerGrid.Children.Add(policyLabel);

                var rightGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };
                Grid.SetColumn(rightGrid, 3);
                // This mirrors the left cell: the fixed 50 width of column 3 stays reserved while
                // RightImgVisible is false.
                rightGrid.SetBinding(VisualElement.IsVisibleProperty, "RightImgVisible");
                var rightTap = new TapGestureRecognizer();
                rightTap.Tapped += root.RightImg_Tapped;
                rightGrid.GestureRecognizers.Add(rightTap);
                var rightImage = new Image
                {
                    Source = ImageSource.FromFile("RightImg.png"),
                    HeightRequest = 16,
                    WidthRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center,
                };
                // As with the left arrow, this resolves to 16 on phones and 20 on tablets.
                rightImage.HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 };
                rightGrid.Children.Add(rightImage);
                headerGrid.Children.Add(rightGrid);
                rootGrid.Children.Add(headerGrid);

                var bodyGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent,
                };
                Grid.SetRow(bodyGrid, 1);
                // Two equal Star rows split the body height in half. The top half is orange and
                // the bottom half transparent.
                bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var topBackground = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.FromRgb(255, 102, 0),
                };
                Grid.SetRow(topBackground, 0);
                bodyGrid.Children.Add(topBackground);

                var bottomBackground = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent,
                };
                Grid.SetRow(bottomBackground, 1);
                bodyGrid.Children.Add(bottomBackground);

                var cardGrid = new Grid
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(25, 0),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                };
                Grid.SetRow(cardGrid, 0);
                // The card spans both body rows, so it sits across the edge where the color
                // changes, half on orange and half on the page background.
                Grid.SetRowSpan(cardGrid, 2);
                // This replaces the margin from the initializer. Phones keep 25 left and right
                // with none above or below, and tablets get 50 horizontally and 25 vertically.
                cardGrid.Margin = new OnIdiom<Thickness>
                {
                    Phone = new Thickness(25, 0),
                    Tablet = new Thickness(50, 25),
                };
                var cardTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // One tap anywhere on the card, including over the name label, goes to
                // root.Img_Tapped.
                cardTap.Tapped += root.Img_Tapped;
                cardGrid.GestureRecognizers.Add(cardTap);

                // The 1012 by 638 request sets the card's proportion, about 1.59 to 1. With
                // AspectFit, the image shrinks to fit the available width without distorting.
                var cardImage = new CachedImage
                {
                    WidthRequest = 1012,
                    HeightRequest = 638,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                };
                // CachedImage from FFImageLoading loads whatever source FrontCardShow supplies.
                cardImage.SetBinding(CachedImage.SourceProperty, "FrontCardShow");
                cardGrid.Children.Add(cardImage);

                // No row or column is set for this grid, so it sits in the same cell as the card
                // image. Because it is added after the image, it draws on top of it.
                var nameGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = -3,
                    Padding = new Thickness(0),
                };
                // The top margin places the name a fixed distance down from the card's top edge.
                // For example, an Android phone gets 25 at the sides and 20 at the top, and an iOS
                // tablet gets 35 at the sides and 25 at the top.
                nameGrid.Margin = new OnPlatform<Thickness>
                {
                    Platforms =
                    {
                        new On
                        {
                            Platform = new List<string> { "iOS" },
                            Value = new OnIdiom<Thickness>
                            {
                                Phone = new Thickness(20, 25, 20, 0),
                                Tablet = new Thickness(35, 25, 35, 0),
                            },
                        },
                        new On
                        {
                            Platform = new List<string> { "Android" },
                            Value = new OnIdiom<Thickness>
                            {
                                Phone = new Thickness(25, 20, 25, 0),
                                Tablet = new Thickness(35, 20, 35, 0),
                            },
                        },
                    },
                };

                var nameLabel = new CustomLabel
                {
                    StyleId = "Bold",
                    FontFamily = "Prompt-Bold.ttf#Prompt-Bold",
                    FontSize = 20,
                };
                nameLabel.SetBinding(Label.TextProperty, "MemberFullName");
                // CardFontProperty is a custom label property, set to true for the name on the
                // card.
                nameLabel.SetValue(CustomLabel.CardFontProperty, true);
                nameLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
                nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                nameLabel.TextColor = Color.Black;
                nameLabel.HorizontalTextAlignment = TextAlignment.Center;
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                // This replaces the FontSize of 20 from the initializer with 18 on phones and 26
                // on tablets.
                nameLabel.FontSize = new OnIdiom<double> { Phone = 18, Tablet = 26 };
                nameGrid.Children.Add(nameLabel);

                cardGrid.Children.Add(nameGrid);
                // The child order inside bodyGrid decides what draws on top. The two backgrounds
                // are added first and the card last, so the card appears above both colored
                // halves.
                bodyGrid.Children.Add(cardGrid);
                rootGrid.Children.Add(bodyGrid);
                return rootGrid;
            }
        }
    }
}
