/*
 * Builds one list row for a notification each time it is called. The row holds a tappable tick
 * image and a column of bold title, message and date, each bound by property name to the row's
 * item. The row's background is bound to ReadColor. Taps on the tick go through root to the owning
 * page's handler, so root must be set before the list builds its first row.
 */
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Alert
{
    public partial class AlertPage
    {
        /// <summary>
        /// One row of the notification list: the tick circle (SelectCheckBox_Tapped), the title,
        /// the message and the date, shaded until the notification is read.
        /// </summary>
        private class AlertItemTemplate
        {
            /// <summary>
            /// LoadDataTemplate reads this to hook the tap, so it is null until the page sets it,
            /// and a row built then would throw.
            /// </summary>
            public AlertPage root;

            public object LoadDataTemplate()
            {
                var tick = new Image { WidthRequest = 24, HeightRequest = 24 };
                tick.SetBinding(Image.SourceProperty, "GrayTik");
                var tickView = new ContentView { Content = tick, Padding = new Thickness(10) };
                // The tap goes on the padded ContentView rather than the 24-unit image, so the
                // touch area is 44 by 44 (24 plus 10 on each side).
                var tap = new TapGestureRecognizer();
                tap.Tapped += root.SelectCheckBox_Tapped;
                tickView.GestureRecognizers.Add(tap);

                var title = new Label { FontAttributes = FontAttributes.Bold, TextColor = Color.FromHex("#150F96") };
                title.SetBinding(Label.TextProperty, "TitleShow");
                var message = new Label { TextColor = Color.FromHex("#4B4E53") };
                message.SetBinding(Label.TextProperty, "MessageShow");
                var date = new Label { FontSize = 12, TextColor = Color.FromHex("#868889") };
                date.SetBinding(Label.TextProperty, "NotificationDate");

                var row = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(10, 5) };
                row.SetBinding(VisualElement.BackgroundColorProperty, "ReadColor");
                row.Children.Add(tickView);
                row.Children.Add(new StackLayout { Spacing = 2, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { title, message, date } });
                // A new ViewCell is built on every call, and the DataTemplate calls this for each
                // row it creates.
                return new ViewCell { View = row };
            }
        }
    }
}
