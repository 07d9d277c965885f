/*
 * Builds in code the item template for a care card. The header row shows the bound policy number
 * between two tap zones whose visibility is bound. The body row has an orange upper half and a
 * transparent lower half, with a card image centred across both and the member's name drawn over
 * the image. Every bound value comes from each item's binding context, and taps go to the page's
 * LeftImg_Tapped, RightImg_Tapped and Img_Tapped handlers. Sizes, margins and fonts are chosen per
 * device idiom and platform through OnIdiom and OnPlatform.
 */
using System.Collections.Generic;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.AppInstance;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Utils;
using LORVORIX.MobileCustomer.ViewModels;
using FFImageLoading.Forms;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Plugin.Share;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public partial class CareCardMainPage : ContentPage
    {
        /// <summary>
        /// Shared by the header grid and the body's upper background, so the header band appears to
        /// run down behind the top half of the card.
        /// </summary>
        private static readonly Color HeaderColor = Color.FromHex("#FF6600");

        /// <summary>
        /// The lambda passed to DataTemplate runs once for each item the template realises. Each
        /// item therefore gets its own fresh view tree, with its own gesture recognizers and event
        /// subscriptions.
        /// </summary>
        private DataTemplate CreateCardTemplate()
        {
            return new DataTemplate(() =>
            {
                var rootGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    BackgroundColor = Color.Transparent
                };
                // Both idioms define the same rows: an auto-height header sized by the policy
                // label and arrows, and a star body that takes the rest. The OnIdiom value is
                // converted to the current idiom's collection when it is assigned.
                var rowDefinitions = new OnIdiom<RowDefinitionCollection>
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
                rootGrid.RowDefinitions = rowDefinitions;

                var headerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0),
                    BackgroundColor = HeaderColor
                };
                // Five columns are laid out as star, 50, auto, 50, star. The two star columns
                // split the leftover width equally, so the policy number in the auto column stays
                // centred. For example, on a 375-wide row with a 175-wide label, each star column
                // gets (375 - 100 - 175) / 2 = 50.
                Grid.SetRow(headerGrid, 0);
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var leftGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(leftGrid, 1);
                // Hiding this grid does not collapse its fixed 50-unit column, so the policy
                // number keeps its centred position whether or not the arrow shows.
                leftGrid.SetBinding(IsVisibleProperty, "LeftImgVisible");
                var leftTap = new TapGestureRecognizer();
                // The recognizer sits on the whole 50-wide cell rather than on the 16-wide image,
                // which gives the arrow a larger touch target.
                leftTap.Tapped += LeftImg_Tapped;
                leftGrid.GestureRecognizers.Add(leftTap);
                var leftImage = new Image
                {
                    Source = "lefImg.png",
                    WidthRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center
                };
                // Only the height varies by idiom: 16 on phones and 20 on tablets. The width stays
                // at 16, and AspectFit keeps the icon's proportions within that box.
                leftImage.HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 };
                leftGrid.Children.Add(leftImage);
                headerGrid.Children.Add(leftGrid);

                var policyLabel = new CustomLabel
                {
                    StyleId = "Bold",
                    FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.FromHex("#150F96"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(policyLabel, 2);
                policyLabel.SetBinding(Label.TextProperty, "PolicyNumber");
                policyLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
                // Font size is chosen by platform first and then by idiom. An Android tablet gets
                // 30 and an iOS phone gets 20. Platforms other than iOS and Android match neither
                // entry.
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
                policyLabel.FontSize = policyFontSize;
                headerGrid.Children.Add(policyLabel);

                var rightGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(rightGrid, 3);
                // Mirrors the left zone in column 3, bound to its own visibility flag and routed
                // to its own handler.
                rightGrid.SetBinding(IsVisibleProperty, "RightImgVisible");
                var rightTap = new TapGestureRecognizer();
                rightTap.Tapped += RightImg_Tapped;
                rightGrid.GestureRecognizers.Add(rightTap);
                var rightImage = new Image
                {
                    Source = "RightImg.png",
                    WidthRequest = 16,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.Center
                };
                rightImage.HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 };
                rightGrid.Children.Add(rightImage);
                headerGrid.Children.Add(rightGrid);

                rootGrid.Children.Add(headerGrid);

                var bodyGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetRow(bodyGrid, 1);
                // Two equal star rows split the body in half. Because the upper half shares the
                // header colour, the card below appears to straddle the edge of the orange band.
                bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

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

                var cardGrid = new Grid
                {
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 0
                };
                Grid.SetRow(cardGrid, 0);
                // Spanning both body rows centres the card over the boundary between the orange
                // and transparent halves instead of inside one of them.
                Grid.SetRowSpan(cardGrid, 2);
                // Phones get 25 units of horizontal inset and no vertical inset. Tablets get 50
                // horizontally and 25 vertically, leaving more space around the larger card.
                cardGrid.Margin = new OnIdiom<Thickness>
                {
                    Phone = new Thickness(25, 0),
                    Tablet = new Thickness(50, 25)
                };
                // The recognizer is attached to the whole card grid, so a tap on either the image
                // or the name overlay raises Img_Tapped.
                var cardTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                cardTap.Tapped += Img_Tapped;
                cardGrid.GestureRecognizers.Add(cardTap);

                // The requested 1012 x 638 size sets the image's aspect at about 1.59 to 1. With
                // AspectFit, the image scales down to the available width while keeping that
                // ratio.
                var cardImage = new CachedImage
                {
                    WidthRequest = 1012,
                    HeightRequest = 638,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // FFImageLoading's CachedImage takes its source from the item's FrontCardShow
                // value, so each item shows its own front-side card image.
                cardImage.SetBinding(CachedImage.SourceProperty, "FrontCardShow");
                cardGrid.Children.Add(cardImage);

                // No row or column is set, so this grid shares the card grid's single cell with
                // the image and lays over it. Its margin places the name near the top of the card.
                var nameGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = -3,
                    Padding = new Thickness(0)
                };
                // Margins differ by platform and idiom. On an iOS phone the name is inset 20 from
                // each side and 25 from the top. Android uses a 25 side and 20 top inset on
                // phones, and 35 and 20 on tablets.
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
                nameGrid.Margin = nameMargin;

                var nameLabel = new CustomLabel
                {
                    StyleId = "Bold",
                    FontFamily = "Prompt-Bold.ttf#Prompt-Bold",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.Black,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                nameLabel.SetBinding(Label.TextProperty, "MemberFullName");
                nameLabel.SetValue(CustomLabel.CardFontProperty, true);
                // The name font grows from 18 on phones to 26 on tablets, tracking the larger card
                // margins on tablets.
                nameLabel.FontSize = new OnIdiom<double> { Phone = 18, Tablet = 26 };
                nameGrid.Children.Add(nameLabel);

                // Children added later draw above earlier ones. Because the image was added first,
                // the name overlay appears on top of the card picture.
                cardGrid.Children.Add(nameGrid);
                // Added after both background layouts, so the card draws over the orange and
                // transparent halves rather than underneath them.
                bodyGrid.Children.Add(cardGrid);
                rootGrid.Children.Add(bodyGrid);

                // The assembled root becomes the content for one item, and its bindings resolve
                // against that item's binding context.
                return rootGrid;
            });
        }
    }
}
