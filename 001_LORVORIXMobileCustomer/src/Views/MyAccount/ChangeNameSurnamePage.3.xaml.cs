/*
 * Builds, in code, the list-row template that shows an attachment's name with a delete icon beside
 * it. LoadDataTemplate nests grids: an outer grid with one fixed-height row, a row grid split into
 * a flexible name column and a fixed delete column, and an inner grid in each column. The label
 * takes its text from a binding, so each row reads it from its own item. Taps on the delete column
 * or its icon both go to root.Delete_Butten_Tapped.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.ViewModels.MyAccount;

using LORVORIX.MobileCustomer.ViewModels;
using LORVORIX.MobileCustomer.Views.Popup;
using LORVORIX.MobileCustomer.Views.CardManagement;
using LORVORIX.MobileCustomer.Views.MyAccount;
using LORVORIX.MobileCustomer.CustomControl;
using Newtonsoft.Json.Linq;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeNameSurnamePage : ContentPage
    {
        private sealed partial class xm
        {
            /// <summary>
            /// Builds a new cell on each call, so every row gets its own controls and gesture
            /// recognizers rather than sharing them. The declared return type is object, but the
            /// value is always a ViewCell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                var outerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The single row is fixed at 60 units, so every item has the same height and the
                // word-wrapping label must fit within it.
                outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });

                var rowGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(rowGrid, 0);
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The star column takes whatever width the fixed 26-unit delete column leaves; for
                // example, a 360-unit-wide row gives the name 334 units.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26) });

                var nameGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(nameGrid, 0);

                var nameLabel = new CustomLabel
                {
                    StyleId = "Regular",
                    FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                    FontSize = 26,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    LineBreakMode = LineBreakMode.WordWrap,
                    TextColor = Color.FromHex("#150F96"),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(nameLabel, 0);
                // The path is resolved against the cell's BindingContext, so each bound item needs
                // an AttachImageName property, or the label shows no text.
                nameLabel.SetBinding(Label.TextProperty, "AttachImageName");
                nameGrid.Children.Add(nameLabel);
                rowGrid.Children.Add(nameGrid);

                var deleteGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(deleteGrid, 1);
                var deleteGridTap = new TapGestureRecognizer();
                // Attaching the handler to the whole delete column makes the tap target the full
                // 26-unit column rather than only the 16x20 icon.
                deleteGridTap.Tapped += root.Delete_Butten_Tapped;
                deleteGrid.GestureRecognizers.Add(deleteGridTap);

                var deleteImage = new Image
                {
                    Source = ImageSource.FromFile("delete.png"),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HeightRequest = 20,
                    WidthRequest = 16
                };
                var deleteImageTap = new TapGestureRecognizer();
                // The icon has a second recognizer wired to the same handler, so that handler
                // cannot assume a single sender type.
                deleteImageTap.Tapped += root.Delete_Butten_Tapped;
                deleteImage.GestureRecognizers.Add(deleteImageTap);
                deleteGrid.Children.Add(deleteImage);
                rowGrid.Children.Add(deleteGrid);

                outerGrid.Children.Add(rowGrid);
                cell.View = outerGrid;
                return cell;
            }
        }
    }
}
