/*
 * Builds in code the view tree for one card item: an orange header row with the bound policy
 * number between left and right arrow tap areas, and below it a card image with the member's name
 * laid over it. Each call of LoadDataTemplate creates a new, unshared set of controls, and every
 * binding below uses a bare path with no source, so each tree reads from whatever BindingContext
 * it is given. All three tap recognizers are wired to handlers on root, so arrow and card taps
 * from any item reach the same methods. Platform and device-idiom differences are expressed as
 * OnPlatform and OnIdiom values instead of branching.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;
using LORVORIX.MobileCustomer.CustomControl;
using PanCardView;
using FFImageLoading.Forms;
using LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl;
namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public partial class CareCardMainPage : global::Xamarin.Forms.ContentPage
    {
        private sealed partial class axh
        {
            /// <summary>
            /// Returns the finished root grid typed as object; nothing here sets a BindingContext,
            /// so the paths bound below resolve only once the caller or the template host supplies
            /// one.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rootGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    BackgroundColor = Color.Transparent
                };
                // Phone and Tablet use the same two rows: an Auto header row sized to its content
                // and a Star row that takes all remaining height for the card area.
                rootGrid.RowDefinitions = new OnIdiom<RowDefinitionCollection>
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
                };

                // Header with policy number and navigation arrows
                var headerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0),
                    BackgroundColor = new Color(1, 0.4, 0)
                };
                // Five columns sized Star, 50, Auto, 50, Star; the two Star columns share the
                // leftover width equally, so the label stays centred. For example, at width 400
                // with a 100-wide label, 400-50-100-50 leaves 200, giving each Star column 100.
                Grid.SetRow(headerGrid, 0);
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var leftArrowGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(leftArrowGrid, 1);
                // Hiding this grid also removes its tap area, but column 1 keeps its fixed 50
                // width, so the policy number does not shift when an arrow disappears.
                leftArrowGrid.SetBinding(VisualElement.IsVisibleProperty, "LeftImgVisible");
                var leftTap = new TapGestureRecognizer();
                // The handler is subscribed once for each created tree, so every templated item
                // raises the same root handler.
                leftTap.Tapped += root.LeftImg_Tapped;
                leftArrowGrid.GestureRecognizers.Add(leftTap);
                leftArrowGrid.Children.Add(new Image
                {
                    Source = "lefImg.png",
                    WidthRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 }
                });
                headerGrid.Children.Add(leftArrowGrid);

                var policyNumberLabel = new CustomLabel
                {
                    StyleId = "Bold",
                    FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.FromRgb(21, 15, 150),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = new OnPlatform<double>
                    {
                        Platforms =
                        {
                            new On
                            {
                                // Only iOS and Android are listed, and on each the Android size is
                                // 5 larger than the iOS size for the same idiom (25 vs 20 on
                                // phone, 30 vs 25 on tablet).
                                Platform = new List<string> { "iOS" },
                                Value = new OnIdiom<double> { Phone = 20, Tablet = 25 }
                            },
                            new On
                            {
                                Platform = new List<string> { "Android" },
                                Value = new OnIdiom<double> { Phone = 25, Tablet = 30 }
                            }
                        }
                    }
                };
                // Column 2 is the Auto column, so the label's text width decides the width of the
                // middle column.
                Grid.SetColumn(policyNumberLabel, 2);
                policyNumberLabel.SetBinding(Label.TextProperty, "PolicyNumber");
                policyNumberLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
                headerGrid.Children.Add(policyNumberLabel);

                var rightArrowGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Mirrors the left arrow in column 3, with its own visibility flag and handler, so
                // each side can be hidden on its own.
                Grid.SetColumn(rightArrowGrid, 3);
                rightArrowGrid.SetBinding(VisualElement.IsVisibleProperty, "RightImgVisible");
                var rightTap = new TapGestureRecognizer();
                rightTap.Tapped += root.RightImg_Tapped;
                rightArrowGrid.GestureRecognizers.Add(rightTap);
                rightArrowGrid.Children.Add(new Image
                {
                    Source = "RightImg.png",
                    WidthRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 }
                });
                headerGrid.Children.Add(rightArrowGrid);

                // The header is added before the card area, but the two sit in separate rows, so
                // their order does not cause overlap.
                rootGrid.Children.Add(headerGrid);

                // Card area
                var cardAreaGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent
                };
                // Two equal Star rows split the card area in half: the top half continues the
                // header's orange and the bottom half is transparent, so the card spanning both
                // rows straddles the colour edge at mid-height.
                Grid.SetRow(cardAreaGrid, 1);
                cardAreaGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                cardAreaGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var topBackground = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = new Color(1, 0.4, 0)
                };
                Grid.SetRow(topBackground, 0);
                cardAreaGrid.Children.Add(topBackground);

                var bottomBackground = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetRow(bottomBackground, 1);
                cardAreaGrid.Children.Add(bottomBackground);

                // CenterAndExpand keeps the card centred in the area rather than stretched, and
                // the OnIdiom margin gives tablets wider side insets plus vertical room (50, 25)
                // where phones get only side insets (25, 0).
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
                // Spanning both rows is what lets the card overlap the orange and transparent
                // halves; without it the card would sit only in the top half.
                Grid.SetRowSpan(cardGrid, 2);
                // A single tap anywhere on the card, including the name overlay, goes to root's
                // Img_Tapped.
                var cardTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                cardTap.Tapped += root.Img_Tapped;
                cardGrid.GestureRecognizers.Add(cardTap);

                // Layout requests 1012 by 638, and AspectFit scales the image to fit the space it
                // actually gets without cropping.
                var cardImage = new CachedImage
                {
                    WidthRequest = 1012,
                    HeightRequest = 638,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The image source comes from the item's FrontCardShow value, so changing that
                // value swaps the displayed card.
                cardImage.SetBinding(CachedImage.SourceProperty, "FrontCardShow");
                cardGrid.Children.Add(cardImage);

                // No row or column is set, so this grid shares cell 0,0 with the card image, and
                // because it is added after the image it is drawn on top of it.
                var memberNameGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = -3,
                    Padding = new Thickness(0),
                    Margin = new OnPlatform<Thickness>
                    {
                        Platforms =
                        {
                            new On
                            {
                                // iOS gets a top inset of 25 and Android 20; on phones the side
                                // insets are 20 on iOS and 25 on Android, while tablets use 35 on
                                // both.
                                Platform = new List<string> { "iOS" },
                                Value = new OnIdiom<Thickness>
                                {
                                    Phone = new Thickness(20, 25, 20, 0),
                                    Tablet = new Thickness(35, 25, 35, 0)
                                }
                            },
                            new On
                            {
                                Platform = new List<string> { "Android" },
                                Value = new OnIdiom<Thickness>
                                {
                                    Phone = new Thickness(25, 20, 25, 0),
                                    Tablet = new Thickness(35, 20, 35, 0)
                                }
                            }
                        }
                    }
                };

                var memberNameLabel = new CustomLabel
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
                memberNameLabel.SetBinding(Label.TextProperty, "MemberFullName");
                // CardFontProperty is set directly rather than bound, so every item's name label
                // gets the same value.
                memberNameLabel.SetValue(CustomLabel.CardFontProperty, true);
                memberNameGrid.Children.Add(memberNameLabel);

                // The order of these adds sets the stacking: the name grid above the image, and
                // the card grid added after both background layouts so it draws over them.
                cardGrid.Children.Add(memberNameGrid);
                cardAreaGrid.Children.Add(cardGrid);
                rootGrid.Children.Add(cardAreaGrid);

                // The header and card area are attached to rootGrid before it is returned, so the
                // caller receives a complete tree.
                return rootGrid;
            }
        }
    }
}
