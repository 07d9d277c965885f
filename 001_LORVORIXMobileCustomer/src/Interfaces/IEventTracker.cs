/*
 * Analytics hook that sets a user ID and sends named events with zero, one or many string
 * parameters.
 */
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface IEventTracker
    {

        void SetUserId(string userId);
        void SendEvent(string eventId);
        void SendEvent(string eventId, string paramName, string value);
        void SendEvent(string eventId, IDictionary<string, string> parameters);
    }
}
