/*
 * Keeps the device's last known position and uses it to look up the current street address. It
 * also turns typed addresses into coordinates with the maps geocoder and opens directions in a map
 * web page. GetCoordinates loads the position lazily on first use, and GetAddress builds on
 * GetCoordinates, so callers need not call LoadGps first.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Services.Gps.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace MemberMobileApp.Services.Gps
{
    /// <summary>
    /// The device's position (from the geolocator), places turned into coordinates (through the
    /// map geocoder), and directions handed to the phone's map app. Coordinates are {latitude,
    /// longitude}; {0, 0} means unknown.
    /// </summary>
    public class GpsService : IGpsService
    {
        /// <summary>
        /// Stays {0, 0} until a position is read. A real reading of exactly zero latitude and
        /// longitude is also treated as unknown.
        /// </summary>
        private double[] _coordinates = { 0, 0 };

        /// <summary>
        /// Reads the device's current position; false when there is none.
        /// </summary>
        public async Task<bool> LoadGps()
        {
            if (!AutoLocation.IsGeoLocationAvailable())
                return false;
            // Waits at most ten seconds for a fix. A null result leaves the previously stored
            // coordinates in place.
            var position = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(10));
            if (position == null)
                return false;
            _coordinates = new[] { position.Latitude, position.Longitude };
            return true;
        }

        public async Task<double[]> GetCoordinates()
        {
            if (_coordinates[0] == 0 && _coordinates[1] == 0)
                await LoadGps();
            // Returns a copy, so callers cannot change the stored position. If loading failed,
            // this is still {0, 0}.
            return new[] { _coordinates[0], _coordinates[1] };
        }

        public async Task<string> GetAddress()
        {
            var coordinates = await GetCoordinates();
            if (coordinates[0] == 0 && coordinates[1] == 0)
                return string.Empty;
            var addresses = await CrossGeolocator.Current.GetAddressesForPositionAsync(
                new Abstractions.Position { Latitude = coordinates[0], Longitude = coordinates[1] });
            var address = addresses?.FirstOrDefault();
            // Joins street and locality with commas, then area and postal code separated by a
            // space.
            return address == null ? string.Empty : $"{address.Thoroughfare}, {address.Locality}, {address.AdminArea} {address.PostalCode}";
        }

        public async Task<double[]> GetCoordinatesFromAddress(string address)
        {
            var positions = await new Geocoder().GetPositionsForAddressAsync(address);
            // Casting to nullable lets FirstOrDefault distinguish no match from a real position.
            // With no match, the method returns {0, 0}, the unknown marker.
            var position = positions.Cast<Xamarin.Forms.Maps.Position?>().FirstOrDefault();
            return position.HasValue ? new[] { position.Value.Latitude, position.Value.Longitude } : new double[] { 0, 0 };
        }

        public Task OpenMapAsync(string destinationAddress, string startingAddress = null)
        {
            var origin = string.IsNullOrEmpty(startingAddress) ? "" : "&origin=" + Uri.EscapeDataString(startingAddress);
            Device.OpenUri(new Uri("https://www.google.com/maps/dir/?api=1&destination=" + Uri.EscapeDataString(destinationAddress) + origin));
            return Task.CompletedTask;
        }

        public Task OpenMapAsync(string destinationAddress, Xamarin.Forms.Maps.Position startingPosition)
        {
            // Formats under the invariant culture so the decimal separator stays a dot. Under a
            // comma-decimal culture the pair would otherwise gain extra commas and be misread.
            return OpenMapAsync(destinationAddress, FormattableString.Invariant($"{startingPosition.Latitude},{startingPosition.Longitude}"));
        }
    }
}
