/*
 * Platform hook exposing one location-tracking call with no argument or result.
 */
namespace LORVORIX.MobileCustomer.Interface
{
    public interface ILocationTrack
    {
        void Location_Track();
    }
}
