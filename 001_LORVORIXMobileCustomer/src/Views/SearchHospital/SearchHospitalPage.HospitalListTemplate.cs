/*
 * Builds the rows of a hospital list page. Each row is a ViewCell holding a 50-unit-high grid with
 * three columns: the hospital name, a phone icon with a number, and an arrow image, over a
 * one-unit gray separator line. CreateHospitalItemTemplate returns a DataTemplate whose factory
 * builds a fresh view tree for every row. The nested HospitalItemTemplate produces one cell by
 * calling that method through its root page. A plain data class with an id, name, address, number
 * and two coordinates is declared beside the page.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.SearchHospital
{
    [XamlFilePath("Views/SearchHospital/SearchHospitalPage.xaml")]
    public partial class SearchHospitalPage : ContentPage
    {
        /// <summary>
        /// Font family string shared by both labels; it is passed to FontFamily exactly as written.
        /// </summary>
        private const string HospitalFontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";

        public SearchHospitalPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes the hospital list's rows from CreateHospitalItemTemplate.
        /// </summary>
        private class HospitalItemTemplate
        {
            /// <summary>
            /// Must be set before LoadDataTemplate runs; while it is null, that call throws a
            /// NullReferenceException.
            /// </summary>
            public SearchHospitalPage root;

            /// <summary>
            /// Builds a new template on every call and asks it for one content instance, so each
            /// call yields a separate ViewCell.
            /// </summary>
            public object LoadDataTemplate() => root.CreateHospitalItemTemplate().CreateContent();
        }

        private DataTemplate CreateHospitalItemTemplate()
        {
            // The factory runs once per created cell, so every local below, including the tap
            // handler subscription, belongs to that single row.
            return new DataTemplate(() =>
            {
                var grayColor = Color.FromHex("#5C5C5C");

                var outerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };

                var rowGrid = new Grid();
                rowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
                // Two star columns share whatever width the fixed 30-unit arrow column leaves; for
                // example, at 330 units wide each gets 150.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

                var nameGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(20, 0, 0, 0)
                };
                // Row defaults to 0, so only the column has to be set here and for the other
                // column grids.
                Grid.SetColumn(nameGrid, 0);

                var nameLabel = new CustomLabel
                {
                    TextColor = grayColor,
                    StyleId = "Medium",
                    FontFamily = HospitalFontFamily,
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // Path is looked up by name on the row's binding context when the cell is bound.
                nameLabel.SetBinding(Label.TextProperty, "HospitalName");
                nameGrid.Children.Add(nameLabel);
                rowGrid.Children.Add(nameGrid);

                var phoneGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(phoneGrid, 1);

                var phoneTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The recognizer sits on the whole phone column, so a tap anywhere in it, not only
                // on the text, invokes ContactUs_Tapped with that grid as sender.
                phoneTap.Tapped += ContactUs_Tapped;
                phoneGrid.GestureRecognizers.Add(phoneTap);

                var phoneStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 8,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var phoneImage = new Image
                {
                    Source = ImageSource.FromFile("phone.png"),
                    HeightRequest = 15,
                    WidthRequest = 15
                };
                phoneStack.Children.Add(phoneImage);

                // TailTruncation cuts a long number with an ellipsis instead of wrapping it,
                // keeping the row at its fixed 50-unit height.
                var phoneLabel = new CustomLabel
                {
                    TextColor = grayColor,
                    StyleId = "Regular",
                    FontFamily = HospitalFontFamily,
                    FontSize = 20,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // Text appears only if the row's binding context exposes a property with this
                // exact name.
                phoneLabel.SetBinding(Label.TextProperty, "phoneNo");
                phoneStack.Children.Add(phoneLabel);

                phoneGrid.Children.Add(phoneStack);
                rowGrid.Children.Add(phoneGrid);

                var arrowGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(arrowGrid, 2);

                var arrowImage = new Image
                {
                    Source = ImageSource.FromFile("Path.png"),
                    HeightRequest = 12,
                    WidthRequest = 12,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                arrowGrid.Children.Add(arrowImage);
                rowGrid.Children.Add(arrowGrid);

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = grayColor,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetRow(separator, 0);
                Grid.SetColumn(separator, 0);
                // Spanning all three columns with End alignment draws the line across the bottom
                // of the row, layered over the other cells.
                Grid.SetColumnSpan(separator, 3);
                rowGrid.Children.Add(separator);

                outerGrid.Children.Add(rowGrid);

                // ListView templates must return a Cell, so the layout is wrapped in a ViewCell
                // rather than returned directly.
                return new ViewCell { View = outerGrid };
            });
        }
    }
    /// <summary>
    /// Plain data holder with no logic; the strings start as null and the doubles as 0 until they
    /// are set.
    /// </summary>
    public class SerachHospital
    {
        public string Id { get; set; }
        public string HospitalName { get; set; }
        public string HospitalAddress { get; set; }
        public string HospitalNo { get; set; }
        public double HospitalLat { get; set; }
        public double HospitalLog { get; set; }
    }
}
