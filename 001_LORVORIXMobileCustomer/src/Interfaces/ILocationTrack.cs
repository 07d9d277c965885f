/*
 * Location hook: starts tracking, reports service state as a string, and opens settings pages.
 */
namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface ILocationTrack
    {
        void Location_Track();
        string LocationServicesEnabled();
        void GoToAppSetting();
        void GoToLocationServiceSetting();
    }
}
