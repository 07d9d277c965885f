using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The stack the claim pages lay their button content out in.
    /// </summary>
    public class CustomStackLayout : StackLayout
    {
    }
}
