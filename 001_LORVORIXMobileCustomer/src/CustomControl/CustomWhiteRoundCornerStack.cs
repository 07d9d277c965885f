using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A stack the platform renderer draws as a white card with round corners.
    /// </summary>
    public class CustomWhiteRoundCornerStack : StackLayout
    {
    }
}
