/*
 * A small rounded frame holding one centred label, used as a count badge: the badge's own bindable
 * properties drive the label's text, colour and font and the frame's background, so callers set or
 * bind Text, TextColor, BadgeColor and FontFamily on the badge and never touch the inner label.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The round badge over the alert tab's bell, showing the unread count.
    /// </summary>
    public class BadgeView : Frame
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(BadgeView), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(BadgeView), Color.White);
        public static readonly BindableProperty BadgeColorProperty = BindableProperty.Create(nameof(BadgeColor), typeof(Color), typeof(BadgeView), Color.Default);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(BadgeView), null);
        public static readonly BindableProperty StyleIdProperty = BindableProperty.Create(nameof(StyleId), typeof(string), typeof(BadgeView), null);

        public BadgeView()
        {
            var label = new Label { FontSize = 12, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            // Each binding names this badge as its source, so the label follows the badge's
            // properties whatever BindingContext the badge inherits; a null Text, the default,
            // leaves the label empty.
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            label.SetBinding(Label.FontFamilyProperty, new Binding(nameof(FontFamily), source: this));
            // The frame's background tracks BadgeColor, whose default is Color.Default, so the
            // badge has no fill colour of its own until BadgeColor is set.
            SetBinding(BackgroundColorProperty, new Binding(nameof(BadgeColor), source: this));
            Padding = new Thickness(4, 0);
            CornerRadius = 10;
            HasShadow = false;
            Content = label;
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color BadgeColor { get => (Color)GetValue(BadgeColorProperty); set => SetValue(BadgeColorProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        /// <summary>
        /// Through a BadgeView reference this reads and writes StyleIdProperty; code holding the
        /// badge as an Element reaches the inherited StyleId instead, so the two values can differ.
        /// </summary>
        public new string StyleId { get => (string)GetValue(StyleIdProperty); set => SetValue(StyleIdProperty, value); }
    }
}
