/*
 * Builds the view for one tile of the customer home menu and sends taps on a tile to the matching
 * screen. LoadHomeItemTemplate makes a white frame that holds a four-row grid: an image, a title
 * label and a sub-text label. Each of these is bound to a property of the tile's item. A tap
 * gesture on the grid calls HomeItem_Tapped. That handler reads the title label's text and
 * compares it against a fixed sequence of titles. The first match either runs a MyPointsViewModel
 * tab command or pushes a page onto the root navigation page.
 */
using System;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Model;
using LORVORIX.MobileCustomer.Views.HomepageCustomer.ViewModels;
using LORVORIX.MobileCustomer.Views.MyPoints;
using LORVORIX.MobileCustomer.Views.PromotionsCustomer.Views;
using LORVORIX.MobileCustomer.Views.StatusCustomer;
using LORVORIX.MobileCustomer.Web_Services.Web_API;
using DLToolkit.Forms.Controls;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Essentials;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Plugin.FirebasePushNotification;
using Plugin.Media;
using SimpleAuth.Providers.Abstractions.Models;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomepageCustomerPage : ContentPage
    {

        public HomepageCustomerPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a new frame on every call, so each tile gets its own controls and its own tap
        /// handler. The values resolve against the tile's BindingContext properties IsFrameVisible,
        /// img, ImgLabel and SubText.
        /// </summary>
        object LoadHomeItemTemplate()
        {
            var frame = new Frame
            {
                Padding = new Thickness(2),
                CornerRadius = 0,
                HasShadow = false,
                BorderColor = Color.White,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5)
            };
            // Binding visibility lets an item hide its whole tile, including the margin, while it
            // stays in the bound collection.
            frame.SetBinding(VisualElement.IsVisibleProperty, "IsFrameVisible");

            // Row 0 is fixed at 30 units for the image. The other rows size to their labels inside
            // the 110-unit requested height.
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                RowSpacing = 5,
                Margin = new Thickness(3, 10, 3, 0),
                HeightRequest = 110,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(30) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            // The recognizer is attached to the grid rather than the frame. This makes the grid
            // the sender in HomeItem_Tapped, and the handler depends on that.
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += HomeItem_Tapped;
            grid.GestureRecognizers.Add(tapGesture);

            var image = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 0);
            image.SetBinding(Image.SourceProperty, "img");
            // Child order matters: image is index 0, titleLabel is index 1 and subTextLabel is
            // index 2. HomeItem_Tapped reads index 1 to find the title, so inserting or reordering
            // children here changes which text is matched.
            grid.Children.Add(image);

            var titleLabel = new CustomControl.CustomLabel
            {
                StyleId = "Bold",
                TextColor = Color.FromRgb(75, 78, 83),
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 17,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(titleLabel, 1);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.SetBinding(Label.TextProperty, "ImgLabel");
            titleLabel.SetValue(CustomControl.CustomLabel.CustomTextProperty, "ImgLabelText");
            grid.Children.Add(titleLabel);

            var subTextLabel = new CustomControl.CustomLabel
            {
                StyleId = "Bold",
                TextColor = Color.FromRgb(75, 78, 83),
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 17,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Center,
                TranslationY = -5
            };
            Grid.SetRow(subTextLabel, 2);
            Grid.SetColumn(subTextLabel, 0);
            subTextLabel.SetBinding(Label.TextProperty, "SubText");
            subTextLabel.SetValue(CustomControl.CustomLabel.CustomTextProperty, "SubText");
            grid.Children.Add(subTextLabel);

            frame.Content = grid;
            return frame;
        }

        /// <summary>
        /// The handler is async void, so an exception it does not catch would not return to any
        /// caller. The try block keeps failures from escaping the event.
        /// </summary>
        async void HomeItem_Tapped(object sender, EventArgs e)
        {
            try
            {
                var grid = sender as Grid;
                // This relies on the sender being the template's grid and on child 1 being the
                // title label. If either is wrong, the later Text access throws and the catch
                // below handles it.
                var HomeLabel = grid.Children[1] as CustomControl.CustomLabel;

                // Branches are tested top to bottom and only the first match acts, so the order
                // decides routing. The test also checks the reverse direction: a title that is a
                // substring of Constants.MY_CARD matches, for example a shorter localized title.
                if (HomeLabel.Text.Contains("My Card") || Constants.MY_CARD.Contains(HomeLabel.Text))
                {
                    MyPointsViewModel.Instance.OpenEachTabCommand.Execute(Constants.MY_CARD);
                }
                else if (HomeLabel.Text.Contains("My Status") || Constants.MY_STATUS.Contains(HomeLabel.Text) || HomeLabel.Text.Contains(Constants.MY_STATUS))
                {
                    await AppRootPage.Current.NavPage.Navigation.PushAsync(new MyStatusPage(), true);
                }
                else if (Constants.PROMOTIONS.Contains(HomeLabel.Text))
                {
                    MyPointsViewModel.Instance.OpenEachTabCommand.Execute(Constants.PROMOTIONS);
                }
                else if (Constants.REWARDS.Contains(HomeLabel.Text))
                {
                    MyPointsViewModel.Instance.OpenEachTabCommand.Execute(Constants.REWARDS);
                }
                else if (HomeLabel.Text.Contains("Activities") || HomeLabel.Text.Equals("กิจกรรม"))
                {
                    await AppRootPage.Current.NavPage.Navigation.PushAsync(new ActivitiesPage(), true);
                }
                else if (HomeLabel.Text.Contains("Promotions") || HomeLabel.Text.Equals("โปรโมชัน"))
                {
                    // When CoreUser.IsAlive() is false, the tap does nothing and no page opens.
                    if (!CoreUser.IsAlive())
                        return;

                    // The identity card is loaded before the page is pushed.
                    // PromotionsCustomerPage then opens with the view model already filled.
                    if (MyPointsViewModel.Instance.MyIdentityCard == null)
                    {
                        await MyPointsViewModel.Instance.Cache();
                    }
                    await AppRootPage.Current.NavPage.Navigation.PushAsync(new PromotionsCustomerPage(), true);
                }
                else if (HomeLabel.Text.Contains("Rewards") || HomeLabel.Text.Equals("รางวัล"))
                {
                    await AppRootPage.Current.NavPage.Navigation.PushAsync(new RewardsPage(), true);
                }
                else if (HomeLabel.Text.Contains("Tiers") || HomeLabel.Text.Equals("ระดับสมาชิก"))
                {
                }
                else if (HomeLabel.Text.Contains("ValuesForMe") || HomeLabel.Text.Equals("สิ่งพิเศษเพื่อคุณ"))
                {
                    await AppRootPage.Current.NavPage.Navigation.PushAsync(new ValuesForMePage(), true);
                }
                else if (HomeLabel.Text.Contains("TierCompare") || HomeLabel.Text.Equals("เปรียบเทียบระดับสมาชิก"))
                {
                    await AppRootPage.Current.NavPage.Navigation.PushAsync(new MembershipTierExPage(), true);
                }
            }
            catch (Exception ex)
            {
                // The error is reported to App Center and written to debug output, then swallowed,
                // so a failed tap leaves the user on the home page.
                Crashes.TrackError(ex);
                System.Diagnostics.Debug.WriteLine("HomeItem_Tapped Issue: " + ex.Message);
            }
        }
    }
}
