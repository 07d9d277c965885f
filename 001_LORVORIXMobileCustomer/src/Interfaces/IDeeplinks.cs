/*
 * Declares an event carrying deep link details, and its handler delegate.
 */
namespace LORVORIX.MobileCustomer.Interfaces
{
    public delegate void DeepLinkEventHandler(object source, DeepLinkEventArgs e);
    public interface IDeepLink
    {
        event DeepLinkEventHandler OnLinkUri;
    }
}
