// Stand-in: Xam.Plugin.Geolocator. The phone's location is set on the phone (Handset.Location, none until
// set): asking for the current position when none is set asks the user for it ("LAT,LNG", or CANCEL), and
// the phone keeps it. The phone has no geocoder, so a position has no addresses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Phone;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new GeolocatorImplementation();
    }

    sealed class GeolocatorImplementation : IGeolocator
    {
        public double DesiredAccuracy { get; set; } = 100;

        public bool IsGeolocationEnabled => Handset.LocationServiceOn;

        public async Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            if (!Handset.LocationServiceOn)
                return null;
            await Handset.Locate().ConfigureAwait(false);
            return Known();
        }

        public Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null) =>
            Task.FromResult(Enumerable.Empty<Address>());

        public Task<Position> GetLastKnownLocationAsync() => Task.FromResult(Known());

        static Position Known() => Handset.Location is double[] at ? new Position(at[0], at[1]) : null;
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationEnabled { get; }
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
        Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null);
        Task<Position> GetLastKnownLocationAsync();
    }

    public class Position
    {
        internal Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        internal double Latitude { get; }
        internal double Longitude { get; }
    }

    public class Address
    {
        public string Thoroughfare { get; }
        public string Locality { get; }
        public string CountryCode { get; }
        public string CountryName { get; }
        public string PostalCode { get; }
        public string SubLocality { get; }
        public string SubThoroughfare { get; }
    }
}
