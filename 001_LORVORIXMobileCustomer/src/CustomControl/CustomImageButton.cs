using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// An image button whose picture is named by ImageUrl.
    /// </summary>
    public class CustomImageButton : ImageButton
    {
        public static readonly BindableProperty ImageUrlProperty = BindableProperty.Create(nameof(ImageUrl), typeof(string), typeof(CustomImageButton),
            propertyChanged: (b, o, n) => ((CustomImageButton)b).Source = (string)n);

        public string ImageUrl { get => (string)GetValue(ImageUrlProperty); set => SetValue(ImageUrlProperty, value); }
    }
}
