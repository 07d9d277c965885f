/*
 * Backs a page that lists reward point balances. The constructor loads the markup and makes the
 * page its own binding context, so bindings that inherit that context resolve against Item and
 * listPromotion. CreateRewardItemTemplate builds a list cell layout whose labels bind by name to
 * the DateString, NameShow and Balance strings of each item, as carried by the nested Promotion
 * type.
 */
using LORVORIX.MobileCustomer.Config;
using LORVORIX.MobileCustomer.Model;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Resources;
using LORVORIX.MobileCustomer.Service;
using LORVORIX.MobileCustomer.CustomControl;
using Acr.UserDialogs;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RewardPointsPage : ContentPage
	{
		public RewardPointsPage ()
		{
            // InitializeComponent runs first so the markup's elements exist; the assignments after
            // it override matching values from the markup, so a Title set in XAML is replaced.
            InitializeComponent ();
            // The concatenation always yields the fixed title "reward point"; it is not taken from
            // the resources.
            Title = "reward" + " " + "point";
            // With the page as binding context, a path such as listPromotion resolves against this
            // page's own properties.
            BindingContext = this;
            this.BackgroundColor = Color.White;
		}

        public object Item { get; set; }

        /// <summary>
        /// Assigning this raises no change notification and List reports no additions, so bound
        /// views keep the value present when the binding was applied.
        /// </summary>
        public List<Promotion> listPromotion { get; set; }

        private DataTemplate CreateRewardItemTemplate()
        {
            // The factory runs once per realized cell, so each cell gets its own view tree, and
            // the cell's binding context is its list item, not the page.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 10, 0)
                };
                // Column 0 holds the 3-wide accent bar, column 2 fits the balance, and the star
                // column takes the rest: on a 360-wide row with the 10 right margin, default
                // column spacing of 6 and a 60-wide balance, the text gets 360 - 10 - 3 - 60 - 12
                // = 275.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var accentBar = new BoxView
                {
                    WidthRequest = 3,
                    BackgroundColor = Color.FromHex("#FF6600"),
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(accentBar, 0);
                grid.Children.Add(accentBar);

                var textStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Spacing = 0,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetColumn(textStack, 1);

                var dateLabel = new CustomLabel
                {
                    TextColor = Color.FromHex("#4B4E53"),
                    StyleId = "Regular",
                    FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.End
                };
                // Bindings match by property name, so an item lacking DateString shows an empty
                // label rather than failing.
                dateLabel.SetBinding(Label.TextProperty, "DateString");
                textStack.Children.Add(dateLabel);

                var nameLabel = new CustomLabel
                {
                    TextColor = Color.FromHex("#150F96"),
                    StyleId = "Regular",
                    FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                    FontSize = 25,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // WordWrap lets long names span several lines; the frame's fixed height and
                // clipping cut off any overflow.
                nameLabel.SetBinding(Label.TextProperty, "NameShow");
                textStack.Children.Add(nameLabel);
                grid.Children.Add(textStack);

                var balanceStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.End,
                    Spacing = 5,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                Grid.SetColumn(balanceStack, 2);

                balanceStack.Children.Add(new Image
                {
                    Source = ImageSource.FromFile("heart.png"),
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 25,
                    WidthRequest = 25
                });

                var balanceLabel = new CustomLabel
                {
                    TextColor = Color.FromHex("#150F96"),
                    StyleId = "Regular",
                    FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                    FontSize = 25
                };
                // Balance is a string and is shown exactly as supplied, with no number formatting.
                balanceLabel.SetBinding(Label.TextProperty, "Balance");
                balanceStack.Children.Add(balanceLabel);
                grid.Children.Add(balanceStack);

                // Zero padding lets the accent bar run the card's full 100-unit height.
                var card = new Frame
                {
                    Padding = new Thickness(0),
                    BackgroundColor = Color.White,
                    CornerRadius = 0f,
                    Margin = new Thickness(0, 5, 0, 5),
                    IsClippedToBounds = true,
                    HasShadow = false,
                    HeightRequest = 100,
                    Content = grid
                };

                // The gray container shows through the card's 5-unit top and bottom margins,
                // giving a 10-unit gray gap between adjacent cards.
                var container = new StackLayout
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.FromHex("#F4F4F4")
                };
                container.Children.Add(card);

                return new ViewCell { View = container };
            });
        }

        /// <summary>
        /// Plain string holder with no change notification; TitleShow is not read by this template.
        /// </summary>
        public class Promotion
        {
            public string NameShow { get; set; }
            public string TitleShow { get; set; }
            public string Balance { get; set; }


            public string DateString { get; set; }
        }
    }
}
