/*
 * Builds the reward points page: the constructor loads the page through XamarinUtil, and a static
 * factory builds in code the list cell for one reward-points entry. Each cell is a white frame on
 * a light grey strip holding a three-column grid: a thin grey side bar, the date and name text,
 * and a heart icon beside the balance. The labels bind to DateString, NameShow and
 * AbsoluteBalance, so a cell shows text only once its binding context has those properties.
 */
using System;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Controls;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models.Core;
using LORVORIX.MobileCustomer.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.RewardPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RewardPointsPage: ContentPage
	{
        /// <summary>
        /// All three labels in the cell use this value; the part before # names the font file and
        /// the part after it names the family inside that file.
        /// </summary>
        private const string RegularFontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";

        public string TitlePage { get; set; }

		public RewardPointsPage()
		{
			XamarinUtil.InitializeComponent(this);
		}


		#region Events

        void Button_Clicked2(System.Object sender, System.EventArgs e)
		{
			
		}

		#endregion

        #region Templates

        /// <summary>
        /// Static and stateless, so each call returns a new, independent cell tree that shares
        /// nothing with the page or with other cells.
        /// </summary>
        private static ViewCell CreateRewardPointItemCell()
        {
            var cell = new ViewCell();

            var container = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(244, 244, 244)
            };

            // Zero padding with clipping lets the grid fill the frame to its edges, and the 5-unit
            // top and bottom margins let the grey container show between rows as a separator.
            var frame = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                CornerRadius = 0f,
                Margin = new Thickness(0, 5, 0, 5),
                IsClippedToBounds = true,
                HasShadow = false,
                HeightRequest = 100
            };

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 10, 0)
            };
            // The Auto columns size to the side bar and the balance, while the star column takes
            // the rest, so a long name wraps inside the middle column instead of pushing the
            // balance off the row.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var sideBar = new BoxView
            {
                WidthRequest = 3,
                BackgroundColor = Color.FromRgb(205, 208, 207),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(sideBar, 0);
            grid.Children.Add(sideBar);

            var infoStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Margin = new Thickness(5, 0, 0, 0)
            };
            // The stack is placed in the middle column here but added to the grid only after its
            // labels are filled in.
            Grid.SetColumn(infoStack, 1);

            var dateLabel = new CustomLabel
            {
                TextColor = Color.FromRgb(75, 78, 83),
                StyleId = "Regular",
                FontFamily = RegularFontFamily,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            // A binding path given as a string; if the item has no such property, the label stays
            // empty rather than failing.
            dateLabel.SetBinding(Label.TextProperty, "DateString");
            infoStack.Children.Add(dateLabel);

            var nameStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };

            var nameLabel = new CustomLabel
            {
                TextColor = Color.FromRgb(21, 15, 150),
                StyleId = "Regular",
                FontFamily = RegularFontFamily,
                FontSize = 25,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };
            nameLabel.SetBinding(Label.TextProperty, "NameShow");
            nameStack.Children.Add(nameLabel);

            infoStack.Children.Add(nameStack);
            grid.Children.Add(infoStack);

            var balanceStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 5,
                Margin = new Thickness(0, 0, 0, 0)
            };
            // The End alignment keeps the balance against the right side, 10 units in from the
            // frame because of the grid's right margin.
            Grid.SetColumn(balanceStack, 2);

            var heartImage = new Image
            {
                Source = ImageSource.FromFile("heart.png"),
                Aspect = Aspect.AspectFit,
                HeightRequest = 25,
                WidthRequest = 25
            };
            balanceStack.Children.Add(heartImage);

            var balanceLabel = new CustomLabel
            {
                TextColor = Color.FromRgb(21, 15, 150),
                StyleId = "Regular",
                FontFamily = RegularFontFamily,
                FontSize = 25
            };
            balanceLabel.SetBinding(Label.TextProperty, "AbsoluteBalance");
            balanceStack.Children.Add(balanceLabel);

            grid.Children.Add(balanceStack);

            frame.Content = grid;
            container.Children.Add(frame);
            // The grey container, not the frame, is the cell's root, which is why its colour shows
            // in the frame's margins.
            cell.View = container;
            return cell;
        }

        #endregion

	}
}
