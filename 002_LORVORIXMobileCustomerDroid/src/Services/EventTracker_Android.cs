/*
 * Sends the app's analytics to Firebase Analytics. The two shorter SendEvent overloads both funnel
 * into the dictionary overload, which copies the pairs into an Android Bundle before logging.
 * SetUserId passes the id straight through.
 */
using System.Collections.Generic;
using Android.OS;
using Firebase.Analytics;
using LORVORIX.MobileCustomer.Droid.Services;
using LORVORIX.MobileCustomer.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(EventTracker_Android))]
namespace LORVORIX.MobileCustomer.Droid.Services
{
    /// <summary>
    /// Android implementation of IEventTracker: events and the user id go to Firebase Analytics, each
    /// parameter as a string.
    /// </summary>
    public class EventTracker_Android : IEventTracker
    {
        /// <summary>
        /// No instance is kept. Each access asks GetInstance with the application context, so no
        /// set-up call has to come first.
        /// </summary>
        static FirebaseAnalytics Analytics => FirebaseAnalytics.GetInstance(Android.App.Application.Context);

        public void SetUserId(string userId)
        {
            Analytics.SetUserId(userId);
        }

        public void SendEvent(string eventId)
        {
            // A null parameter map leaves the Bundle null, so the event is logged with no
            // parameters at all.
            SendEvent(eventId, null);
        }

        public void SendEvent(string eventId, string paramName, string value)
        {
            // Wraps the one pair in a dictionary. A null paramName throws here, because Dictionary
            // keys can't be null.
            SendEvent(eventId, new Dictionary<string, string> { { paramName, value } });
        }

        public void SendEvent(string eventId, IDictionary<string, string> parameters)
        {
            Bundle bundle = null;
            if (parameters != null)
            {
                bundle = new Bundle();
                foreach (var parameter in parameters)
                {
                    // Values are written as strings, never as numbers.
                    bundle.PutString(parameter.Key, parameter.Value);
                }
            }
            Analytics.LogEvent(eventId, bundle);
        }
    }
}
