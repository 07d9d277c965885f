/*
 * Platform hook whose single method returns the base URL as a string.
 */
namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface IBaseUrl
    {
        string Get();
    }
}
