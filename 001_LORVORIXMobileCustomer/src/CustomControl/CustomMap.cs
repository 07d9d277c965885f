using Xamarin.Forms.Maps;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The map the hospital search shows the hospitals on.
    /// </summary>
    public class CustomMap : Map
    {
    }

    /// <summary>
    /// A hospital's pin on the map.
    /// </summary>
    public class CustomPin : Pin
    {
    }
}
