/*
 * Sets up a Xamarin.Forms page whose binding context is a view model taken from the SimpleIoc
 * container, and builds in code a list cell for one attachment. The cell shows the attachment's
 * name, bound to AttachImageName on the item the cell displays, next to a delete icon whose taps
 * go to AttachmentDocDelete_Tapped.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.Lines.Replacement.ViewModel.Claim;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsCaseNoOrangePage : ContentPage
    {
        public DetailsCaseNoOrangePage()
        {
            // The binding context is set before InitializeComponent so bindings declared in the
            // XAML resolve against the view model as soon as they are created; the view model type
            // must already be registered with SimpleIoc.Default.
            BindingContext = SimpleIoc.Default.GetInstance<DetailsCaseNoOrangeViewModel>();
            InitializeComponent();
        }

        #region Template
        private ViewCell CreateAttachmentCell()
        {
            var nameLabel = new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                FontSize = 24,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = Color.FromRgb(21, 15, 150),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The path is resolved against the BindingContext the cell inherits from its list
            // item, so each item needs an AttachImageName property; TailTruncation ends long names
            // with an ellipsis instead of wrapping.
            nameLabel.SetBinding(Label.TextProperty, "AttachImageName");
            Grid.SetColumn(nameLabel, 0);

            var nameGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(nameGrid, 0);
            nameGrid.Children.Add(nameLabel);

            var deleteTap = new TapGestureRecognizer();
            // Each cell gets its own recognizer, but all of them share one handler, which receives
            // the tapped Image as sender.
            deleteTap.Tapped += AttachmentDocDelete_Tapped;

            var deleteImage = new Image
            {
                Source = ImageSource.FromFile("delete.png"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 22,
                WidthRequest = 16
            };
            deleteImage.GestureRecognizers.Add(deleteTap);

            var deleteGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(deleteGrid, 1);
            deleteGrid.Children.Add(deleteImage);

            var rowGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(rowGrid, 0);
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // Column 0 takes whatever width the fixed 26-unit icon column leaves, e.g. a 320-unit
            // row gives the name about 294 units, less column spacing.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26) });
            rowGrid.Children.Add(nameGrid);
            rowGrid.Children.Add(deleteGrid);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // One fixed 50-unit row sets the cell's height, and RowSpacing 0 adds nothing around
            // it.
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            rootGrid.Children.Add(rowGrid);

            return new ViewCell { View = rootGrid };
        }
        #endregion

        #region Tap
        /// <summary>
        /// Runs for a tap on the delete icon of any cell built by CreateAttachmentCell.
        /// </summary>
        private void AttachmentDocDelete_Tapped(object sender, EventArgs e)
        {

        }

        #endregion       
     
    }
}
