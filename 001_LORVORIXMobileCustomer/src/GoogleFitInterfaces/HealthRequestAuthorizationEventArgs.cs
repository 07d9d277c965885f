using System;

namespace LORVORIX.MobileCustomer.GoogleFitInterfaces
{
    /// <summary>
    /// Tells whether the user let the app read their health data.
    /// </summary>
    public class HealthRequestAuthorizationEventArgs : EventArgs
    {
        public bool Value { get; }

        public HealthRequestAuthorizationEventArgs(bool value)
        {
            Value = value;
        }
    }
}
