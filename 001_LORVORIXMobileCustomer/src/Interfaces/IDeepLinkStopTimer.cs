/*
 * Declares a stop-timer event and the delegate its handlers must match.
 */
namespace LORVORIX.MobileCustomer.Interfaces
{
    public delegate void StoptimerEventHandler(object source, StoptimerEventArgs e);
    public interface IDeepLinkStopTimer
    {
        event StoptimerEventHandler OnStoptimer;
    }
}
