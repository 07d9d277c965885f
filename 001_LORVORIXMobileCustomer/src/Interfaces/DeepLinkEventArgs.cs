/*
 * Event data carrying one Uri, which is set in the constructor and cannot be changed afterwards.
 */
using System;

namespace LORVORIX.MobileCustomer.Interfaces
{
    public class DeepLinkEventArgs : EventArgs
    {
        public Uri Uri { get; }
        public DeepLinkEventArgs(Uri _value)
        {
            Uri = _value;
        }
    }
}
