using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The image the claim pages use for tappable icons.
    /// </summary>
    public class CustomImageView : Image
    {
    }
}
