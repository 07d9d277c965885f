/*
 * Platform hook that fetches the advertising ID; no value is returned to the caller.
 */
namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface IAdvertiseId
    {
        void GetAdvertiseId();
    }
}
