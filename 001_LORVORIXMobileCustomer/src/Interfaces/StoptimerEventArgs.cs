/*
 * Event data carrying one boolean, which is set in the constructor and cannot be changed
 * afterwards.
 */
using System;

namespace LORVORIX.MobileCustomer.Interfaces
{
    public class StoptimerEventArgs : EventArgs
    {
        public bool Value { get; }
        public StoptimerEventArgs(bool _value)
        {
            Value = _value;
        }
    }
}
