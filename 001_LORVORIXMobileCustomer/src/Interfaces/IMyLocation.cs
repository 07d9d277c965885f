/*
 * Location request whose result arrives later through the locationObtained event, as latitude and
 * longitude doubles.
 */
using System;

namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface ILocationEventArgs
    {
        double lat { get; set; }
        double lng { get; set; }
    }
    public interface IMyLocation
    {
        void ObtainMyLocation();
        event EventHandler<ILocationEventArgs> locationObtained;
    }
}
