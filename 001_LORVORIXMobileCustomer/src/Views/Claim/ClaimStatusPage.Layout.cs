/*
 * Builds the claim status page in code as a four-row grid: the orange header with its back title,
 * the insured person selector with its dropdown list, the two tab frames, and the latest-items and
 * retrospective lists. Those two lists share row 3 and are both bound to ClaimStatusList. A
 * loading overlay bound to Showloading is added after the main grid, so it draws on top of it.
 * InitializeComponent stores the tab frames, their labels, the lists and the overlay in static
 * fields that the tab methods then resize, so it must run before any of those methods. CurrentTab
 * records the last tab chosen so that ReloadData can restore it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Helpers;
using Autofac;
using GalaSoft.MvvmLight.Messaging;
using LORVORIX.MobileCustomer.Models;
using Plugin.Share.Abstractions;
using Plugin.Share;
using LORVORIX.MobileCustomer.Interface;
using Plugin.Connectivity;
using LORVORIX.MobileCustomer.CustomControl;
using Image = Xamarin.Forms.Image;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public partial class ClaimStatusPage : ContentPage
    {
        /// <summary>
        /// These controls are static, so they always point at the most recently built page; the tab
        /// methods on an older instance restyle the newer one.
        /// </summary>
        public static Frame tabLatestItems;
        public static CustomLabel lblLatestItm;

        public static Frame tabRetrospective;
        public static CustomLabel lblRetro;

        public static StackLayout ListClaimStatus;
        public static StackLayout RetrospectiveStatus;

        public    static Grid SecondGrd;

        /// <summary>
        /// Every binding path here resolves against BindingContext, which this method does not set.
        /// Both tab frames start 45 high: the latest-items one filled blue with white text, the
        /// retrospective one white with blue text. The Show methods change only heights and font
        /// sizes, never these colours.
        /// </summary>
        private void InitializeComponent()
        {
            var pageBackground = Color.FromRgb(244, 244, 244);
            var headerBackground = Color.FromRgb(255, 102, 0);
            var mainColor = Color.FromRgb(21, 15, 150);
            var frameBorder = Color.FromRgb(240, 240, 240);
            var mediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
            var boldFont = "DBHelvethaicaXBdv3.2.ttf#DBHelvethaicaXBdv3.2";

            NavigationPage.SetHasNavigationBar(this, false);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = pageBackground
            };

            var mainGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = headerBackground,
                ColumnSpacing = 0
            };
            Grid.SetRow(headerGrid, 0);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var backArrowGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backArrowGrid, 1);
            var backArrowTap = new TapGestureRecognizer();
            backArrowTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            backArrowGrid.GestureRecognizers.Add(backArrowTap);
            backArrowGrid.Children.Add(new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            headerGrid.Children.Add(backArrowGrid);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleGrid, 2);
            var titleTap = new TapGestureRecognizer();
            titleTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            titleGrid.GestureRecognizers.Add(titleTap);
            var titleLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = mediumFont,
                FontSize = 24,
                Text = Translate("LabelClaimStatus"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = mainColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
            titleGrid.Children.Add(titleLabel);
            headerGrid.Children.Add(titleGrid);
            mainGrid.Children.Add(headerGrid);

            // Insured person selector
            var policyContainer = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(30, 15, 30, 0)
            };
            Grid.SetRow(policyContainer, 1);

            var policyFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                CornerRadius = 0,
                HasShadow = false,
                BorderColor = frameBorder
            };
            Grid.SetRow(policyFrame, 1);

            var policyStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Spacing = 0,
                IsClippedToBounds = true
            };

            var insuredFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15, 0, 15, 0),
                CornerRadius = 0,
                HasShadow = false,
                BorderColor = frameBorder
            };

            var insuredGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50
            };
            var insuredTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            insuredTap.Tapped += Insured_Tapped;
            insuredGrid.GestureRecognizers.Add(insuredTap);
            insuredGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            insuredGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

            var insuredLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 22,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = mainColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(insuredLabel, 0);
            insuredLabel.SetBinding(Label.TextProperty, "PolicyRelationshipSelected.NameShow");
            insuredLabel.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
            insuredGrid.Children.Add(insuredLabel);

            var dropdownGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0)
            };
            Grid.SetColumn(dropdownGrid, 1);
            dropdownGrid.SetBinding(VisualElement.IsVisibleProperty, "HasInsuredList");
            dropdownGrid.Children.Add(new Image
            {
                Source = "dropdown.png",
                HeightRequest = 20,
                WidthRequest = 16,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Center
            });
            insuredGrid.Children.Add(dropdownGrid);

            insuredFrame.Content = insuredGrid;
            policyStack.Children.Add(insuredFrame);

            var policyScroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            policyScroll.SetBinding(VisualElement.IsVisibleProperty, "IsShowPolicyList");

            var policyList = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            policyList.SetBinding(BindableLayout.ItemsSourceProperty, "PolicyRelationshipCollection");
            BindableLayout.SetItemTemplate(policyList, new DataTemplate(LoadPolicyRelationshipItem));
            policyScroll.Content = policyList;
            policyStack.Children.Add(policyScroll);

            policyFrame.Content = policyStack;
            policyContainer.Children.Add(policyFrame);
            mainGrid.Children.Add(policyContainer);

            // Tabs
            var tabGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(30, 15, 30, 0),
                ColumnSpacing = 0
            };
            Grid.SetRow(tabGrid, 2);
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

            var latestItemsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 10, 0)
            };
            Grid.SetColumn(latestItemsGrid, 0);
            var latestItemsTap = new TapGestureRecognizer();
            latestItemsTap.Tapped += LatestItems_Tapped;
            latestItemsGrid.GestureRecognizers.Add(latestItemsTap);

            tabLatestItems = new Frame
            {
                StyleId = "tabLatestItems",
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                BackgroundColor = mainColor,
                BorderColor = mainColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0
            };
            lblLatestItm = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = boldFont,
                FontSize = 26,
                Text = Translate("LabelLatestItems"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            lblLatestItm.SetValue(CustomLabel.FixSizeFontProperty, true);
            tabLatestItems.Content = lblLatestItm;
            latestItemsGrid.Children.Add(tabLatestItems);
            tabGrid.Children.Add(latestItemsGrid);

            var retrospectiveGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 0, 0)
            };
            Grid.SetColumn(retrospectiveGrid, 1);
            var retrospectiveTap = new TapGestureRecognizer();
            retrospectiveTap.Tapped += Retrospective_Tapped;
            retrospectiveGrid.GestureRecognizers.Add(retrospectiveTap);

            tabRetrospective = new Frame
            {
                StyleId = "tabRetrospective",
                HeightRequest = 45,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                BackgroundColor = Color.White,
                BorderColor = mainColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0
            };
            lblRetro = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = boldFont,
                FontSize = 26,
                Text = Translate("LabelRetrospective"),
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = mainColor,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            lblRetro.SetValue(CustomLabel.FixSizeFontProperty, true);
            tabRetrospective.Content = lblRetro;
            retrospectiveGrid.Children.Add(tabRetrospective);
            tabGrid.Children.Add(retrospectiveGrid);
            mainGrid.Children.Add(tabGrid);

            // Latest items list
            var latestItemsContainer = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                IsClippedToBounds = true,
                Spacing = 0
            };
            Grid.SetRow(latestItemsContainer, 3);
            latestItemsContainer.SetBinding(VisualElement.IsVisibleProperty, "IsTabLatestItems");

            var latestItemsScroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                BackgroundColor = Color.Transparent
            };

            ListClaimStatus = new StackLayout
            {
                StyleId = "ListClaimStatus",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0
            };
            ListClaimStatus.SetBinding(BindableLayout.ItemsSourceProperty, "ClaimStatusList");
            BindableLayout.SetItemTemplate(ListClaimStatus, new DataTemplate(LoadLatestItemsItem));
            latestItemsScroll.Content = ListClaimStatus;
            latestItemsContainer.Children.Add(latestItemsScroll);
            mainGrid.Children.Add(latestItemsContainer);

            // Retrospective list
            var retrospectiveContainer = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                IsClippedToBounds = true,
                Spacing = 0
            };
            Grid.SetRow(retrospectiveContainer, 3);
            retrospectiveContainer.SetBinding(VisualElement.IsVisibleProperty, "IsTabRetrospective");

            var retrospectiveScroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                BackgroundColor = Color.Transparent
            };

            RetrospectiveStatus = new StackLayout
            {
                StyleId = "RetrospectiveStatus",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0
            };
            RetrospectiveStatus.SetBinding(BindableLayout.ItemsSourceProperty, "ClaimStatusList");
            BindableLayout.SetItemTemplate(RetrospectiveStatus, new DataTemplate(LoadRetrospectiveItem));
            retrospectiveScroll.Content = RetrospectiveStatus;
            retrospectiveContainer.Children.Add(retrospectiveScroll);
            mainGrid.Children.Add(retrospectiveContainer);

            rootGrid.Children.Add(mainGrid);

            // Loading overlay
            SecondGrd = new Grid
            {
                StyleId = "SecondGrd",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            SecondGrd.SetBinding(VisualElement.IsVisibleProperty, "Showloading");

            var loadingImage = new FFImageLoading.Forms.CachedImage
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 250,
                WidthRequest = 250,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            loadingImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "ImgeShowloading");
            SecondGrd.Children.Add(loadingImage);
            rootGrid.Children.Add(SecondGrd);

            Content = rootGrid;
        }

        /// <summary>
        /// Passes a null service provider to ProvideValue, so TranslateExtension must not need one.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        // The rows: the insured picker's from LoadDataTemplate, both claim lists' from
        // CreateClaimStatusItem.
        private object LoadPolicyRelationshipItem() => LoadDataTemplate();
        private object LoadLatestItemsItem() => CreateClaimStatusItem();
        private object LoadRetrospectiveItem() => CreateClaimStatusItem();

        public TabType CurrentTab { get; set; }

        /// <summary>
        /// CurrentTab is set before the list is shown so that a later ReloadData opens the same
        /// tab.
        /// </summary>
        public void HandleRetrospective_Tapped()
        {
            CurrentTab = TabType.Retrospective;
            ShowRetrospective();
        }

        public void HandleLatestItems_Tapped()
        {
            CurrentTab = TabType.LatestItem;
            ShowLatestItems();
        }

        /// <summary>
        /// CurrentTab starts as LatestItem, the enum's zero value, so before any tap this shows the
        /// latest items list.
        /// </summary>
        public void ReloadData()
        {
            switch (CurrentTab)
            {
                case TabType.LatestItem:
                    ShowLatestItems();
                    break;
                default:
                    ShowRetrospective();
                    break;
            }
        }

        /// <summary>
        /// Sets IsVisible only on the inner lists; the surrounding containers are also bound to
        /// IsTabRetrospective and IsTabLatestItems, so a list shows only when both agree.
        /// </summary>
        public void ShowRetrospective()
        {
            // The chosen tab grows to 75 high with font size 26, while the other shrinks to 45
            // with font size 22; ShowLatestItems mirrors this.
            tabLatestItems.HeightRequest = 45;
            tabRetrospective.HeightRequest = 75;
            lblRetro.FontSize = 26;
            lblLatestItm.FontSize = 22;

            RetrospectiveStatus.IsVisible = true;
            ListClaimStatus.IsVisible = false;
        }

        public void ShowLatestItems()
        {
            tabLatestItems.HeightRequest = 75;
            tabRetrospective.HeightRequest = 45;
            lblRetro.FontSize = 22;
            lblLatestItm.FontSize = 26;

            RetrospectiveStatus.IsVisible = false;
            ListClaimStatus.IsVisible = true;
        }
    }

    /// <summary>
    /// Keep LatestItem first, because ReloadData treats every value other than LatestItem as
    /// Retrospective.
    /// </summary>
    public enum TabType
    {
        LatestItem,
        Retrospective,
    }
}
