/*
 * Builds part of a page: the constructor loads the XAML-defined layout, and a helper creates a
 * list cell for attachments. Each cell shows the item's AttachImageName beside a delete icon whose
 * taps go to Delete_Tapped.
 */
using Autofac;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Constants;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers.Navigations;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Services.Interface;
using LORVORIX.MobileCustomer.Services.Interface.AMS;
using LORVORIX.MobileCustomer.Services.Interface.MyAccount;
using LORVORIX.MobileCustomer.ViewModel;
using LORVORIX.MobileCustomer.ViewModel.AMS;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeNameSurnamePage : ContentPage
    {
        public ChangeNameSurnamePage()
        {
            // Must run before anything else touches XAML-named elements, since they are created
            // here.
            InitializeComponent();
        }

        /// <summary>
        /// Builds a new control tree on every call, so no controls are shared between cells. The
        /// cell holds no data itself; its label binding resolves against whatever BindingContext
        /// the cell is given.
        /// </summary>
        private ViewCell CreateAttachmentItemCell()
        {
            var nameLabel = new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                FontSize = 26d,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = Color.FromRgb(21, 15, 150),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(nameLabel, 0);
            // The binding path is a plain string, so if the bound item has no AttachImageName
            // property the label simply stays blank.
            nameLabel.SetBinding(Label.TextProperty, "AttachImageName");

            var nameGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(nameGrid, 0);
            nameGrid.Children.Add(nameLabel);

            var deleteTap = new TapGestureRecognizer();
            // Every cell made here attaches this same handler, so the handler can tell cells apart
            // only through its sender.
            deleteTap.Tapped += Delete_Tapped;

            var deleteImage = new Image
            {
                Source = "delete.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 20d,
                WidthRequest = 16d
            };
            // The recognizer sits on the image alone, so tapping the name area does not trigger
            // deletion.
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
            // The star column takes whatever width is left after the fixed 26-unit icon column.
            // For example, a 360-wide cell gives the name 334, so long names wrap instead of
            // pushing the icon out.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(26) });
            rowGrid.Children.Add(nameGrid);
            rowGrid.Children.Add(deleteGrid);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The row height is fixed at 60, so a wrapped name taller than that gets cut off
            // rather than making the row taller.
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            rootGrid.Children.Add(rowGrid);

            return new ViewCell { View = rootGrid };
        }
    }
}
