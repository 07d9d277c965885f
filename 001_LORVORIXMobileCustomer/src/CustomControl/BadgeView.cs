using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A small coloured badge showing a count, such as the unread notifications on the alert tab.
    /// </summary>
    public class BadgeView : Frame
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(BadgeView),
            propertyChanged: (b, o, n) => ((BadgeView)b).label.Text = (string)n);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(BadgeView), Color.White,
            propertyChanged: (b, o, n) => ((BadgeView)b).label.TextColor = (Color)n);
        public static readonly BindableProperty BadgeColorProperty = BindableProperty.Create("BadgeColor", typeof(Color), typeof(BadgeView), Color.Red,
            propertyChanged: (b, o, n) => ((BadgeView)b).BackgroundColor = (Color)n);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create("FontFamily", typeof(string), typeof(BadgeView),
            propertyChanged: (b, o, n) => ((BadgeView)b).label.FontFamily = (string)n);
        public static readonly BindableProperty StyleIdProperty = BindableProperty.Create("StyleId", typeof(string), typeof(BadgeView),
            propertyChanged: (b, o, n) => ((BadgeView)b).label.StyleId = (string)n);

        private readonly CustomLabel label = new CustomLabel { FontSize = 12, TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center };

        public BadgeView()
        {
            Padding = new Thickness(5, 1);
            CornerRadius = 10;
            HasShadow = false;
            BackgroundColor = Color.Red;
            Content = label;
        }
    }
}
