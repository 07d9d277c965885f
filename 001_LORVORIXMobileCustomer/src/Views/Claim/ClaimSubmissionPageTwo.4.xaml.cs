/*
 * Builds the row templates for two attachment lists on the claim submission page, one for medical
 * certificates and one for receipts. Each method creates a fresh cell on every call: a
 * fixed-height row showing the bound attachment name, with a delete icon beside it. The two
 * methods differ only in which tap handler the delete icon raises, so the same item layout can
 * drive two separate lists.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.ModelBindings;
using LORVORIX.MobileCustomer.Providers;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public partial class ClaimSubmissionPageTwo : ContentPage
    {
        /// <summary>
        /// Returns object rather than ViewCell, which fits the Func&lt;object&gt; shape a
        /// Xamarin.Forms DataTemplate accepts. Each call builds a new view tree and a new gesture
        /// recognizer, so no control is shared between rows.
        /// </summary>
        private object LoadDataTemplate()
        {
            var cell = new ViewCell();
            var cellGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, RowSpacing = 0 };
            

            // One fixed 50-unit row keeps every item the same height whatever the length of the
            // name.
            cellGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });


            var grid2 = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(grid2, 0);
            // The star column takes whatever width the fixed column leaves; on a 360-wide row, for
            // example, the name gets 360 - 26 = 334.
            grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // The 26-unit column holds the 16-wide delete icon, leaving a few units of space
            // around it.
            grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26) });

            var gridPath = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetColumn(gridPath, 0);
            // Tail truncation keeps a long file name on one line inside the star column instead of
            // pushing the row taller than 50.
            var labelPath = new CustomLabel { StyleId = "Regular", FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2", FontSize = 26, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.FromRgb(21, 15, 150), HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
            Grid.SetColumn(labelPath, 0);
            // The path is resolved against the row item's BindingContext; if the item has no
            // AttachImageName property, the label stays empty.
            labelPath.SetBinding(Label.TextProperty, new Binding("AttachImageName"));
            gridPath.Children.Add(labelPath);
            
            var gridPathDelete = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetColumn(gridPathDelete, 1);
            var imagePath = new Image { Source = ImageSource.FromFile("delete.png"), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, HeightRequest=22, WidthRequest=16 };
            var pathDeleteTapped = new TapGestureRecognizer();
            // The sender of the tap is the Image, which inherits the cell's BindingContext, so the
            // handler can tell which item's icon was tapped.
            pathDeleteTapped.Tapped += MedicalCertificateDelete_Tapped;
            imagePath.GestureRecognizers.Add(pathDeleteTapped);
            gridPathDelete.Children.Add(imagePath);
            grid2.Children.Add(gridPath);
            grid2.Children.Add(gridPathDelete);


            cellGrid.Children.Add(grid2);
            cell.View = cellGrid;

            return cell;
        }

        /// <summary>
        /// Builds the same layout as LoadDataTemplate so both lists look alike; only the delete
        /// handler differs.
        /// </summary>
        private object LoadDataTemplateReceipt()
        {
            var cell = new ViewCell();
            var cellGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, RowSpacing = 0 };


            cellGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });


            var grid2 = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(grid2, 0);
            grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26) });

            var gridPath = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetColumn(gridPath, 0);
            var labelPath = new CustomLabel { StyleId = "Regular", FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2", FontSize = 26, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, LineBreakMode = LineBreakMode.TailTruncation, TextColor = Color.FromRgb(21, 15, 150), HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center };
            Grid.SetColumn(labelPath, 0);
            labelPath.SetBinding(Label.TextProperty, new Binding("AttachImageName"));
            gridPath.Children.Add(labelPath);

            var gridPathDelete = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetColumn(gridPathDelete, 1);
            var imagePath = new Image { Source = ImageSource.FromFile("delete.png"), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, HeightRequest = 22, WidthRequest = 16 };
            var pathDeleteTapped = new TapGestureRecognizer();
            // Wiring the receipt handler here keeps receipt deletions apart from
            // medical-certificate deletions.
            pathDeleteTapped.Tapped += ReceiptListDelete_Tapped;
            imagePath.GestureRecognizers.Add(pathDeleteTapped);
            gridPathDelete.Children.Add(imagePath);
            grid2.Children.Add(gridPath);
            grid2.Children.Add(gridPathDelete);


            cellGrid.Children.Add(grid2);
            // The cell owns this grid tree, and returning it hands one complete row to the list.
            cell.View = cellGrid;

            return cell;
        }
    }
}
