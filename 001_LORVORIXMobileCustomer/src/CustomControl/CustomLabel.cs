/*
 * Extends Label with six bindable properties that store per-label flags and one extra string. The
 * label adds no behaviour of its own, so setting them changes nothing unless other code reads the
 * values.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The app's label. The extra properties are hints the pages set for the platform's text
    /// drawing: centred text, fixed font size, the card fonts, and text the user may copy.
    /// </summary>
    public class CustomLabel : Label
    {
        /// <summary>
        /// Each flag defaults to false, so a plain CustomLabel acts like its Label base until a
        /// page switches one on, as the coverage rows do with IsCopyToClipBoard.
        /// </summary>
        public static readonly BindableProperty FixCenterTextProperty = BindableProperty.Create(nameof(FixCenterText), typeof(bool), typeof(CustomLabel), false);
        public static readonly BindableProperty FixSizeFontProperty = BindableProperty.Create(nameof(FixSizeFont), typeof(bool), typeof(CustomLabel), false);
        public static readonly BindableProperty CardFontProperty = BindableProperty.Create(nameof(CardFont), typeof(bool), typeof(CustomLabel), false);
        public static readonly BindableProperty CardFontNameProperty = BindableProperty.Create(nameof(CardFontName), typeof(bool), typeof(CustomLabel), false);
        public static readonly BindableProperty IsCopyToClipBoardProperty = BindableProperty.Create(nameof(IsCopyToClipBoard), typeof(bool), typeof(CustomLabel), false);
        /// <summary>
        /// No default value is given, so CustomText starts as null.
        /// </summary>
        public static readonly BindableProperty CustomTextProperty = BindableProperty.Create(nameof(CustomText), typeof(string), typeof(CustomLabel));

        public bool FixCenterText { get => (bool)GetValue(FixCenterTextProperty); set => SetValue(FixCenterTextProperty, value); }
        public bool FixSizeFont { get => (bool)GetValue(FixSizeFontProperty); set => SetValue(FixSizeFontProperty, value); }
        public bool CardFont { get => (bool)GetValue(CardFontProperty); set => SetValue(CardFontProperty, value); }
        public bool CardFontName { get => (bool)GetValue(CardFontNameProperty); set => SetValue(CardFontNameProperty, value); }
        /// <summary>
        /// Each wrapper reads and writes through its BindableProperty, so bindings, styles and
        /// direct assignments all share one stored value.
        /// </summary>
        public bool IsCopyToClipBoard { get => (bool)GetValue(IsCopyToClipBoardProperty); set => SetValue(IsCopyToClipBoardProperty, value); }
        public string CustomText { get => (string)GetValue(CustomTextProperty); set => SetValue(CustomTextProperty, value); }
    }
}
