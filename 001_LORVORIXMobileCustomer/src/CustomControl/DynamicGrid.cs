using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The grid the claim pages lay the bank account rows out in.
    /// </summary>
    public class DynamicGrid : Grid
    {
    }
}
