/*
 * Exposes a settable integer animation style for the navigation action bar.
 */
namespace LORVORIX.MobileCustomer.Interface
{
    public interface INavigationActionBarConfig
    {
        int AnimationStyle { get; set; }
    }
}
