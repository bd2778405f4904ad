// Stand-in for Xamarin.Forms.Maps (not served here for these machines' platforms): the map view and its pins as
// plain objects (there is no map renderer), and the Geocoder, which on a phone asks the platform's geocoding
// service; here it asks the address look-up at ServiceUri (the host points it at the server stand-in).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        Distance(double miles)
        {
            Miles = miles;
        }

        public double Miles { get; }

        public static Distance FromMiles(double miles) => new Distance(miles);
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public class Pin
    {
        public PinType Type { get; set; }
        public Position Position { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }
        public event EventHandler Clicked;

        public void SendTap() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class Map : View
    {
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;
    }

    public class Geocoder
    {
        /// <summary>The address look-up: GET {ServiceUri}?address=… answers [{"latitude":…,"longitude":…}].</summary>
        public static string ServiceUri { get; set; }

        public async Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            if (string.IsNullOrEmpty(ServiceUri))
                return Enumerable.Empty<Position>();
            using (var client = new HttpClient())
            {
                var json = await client.GetStringAsync(ServiceUri + "?address=" + Uri.EscapeDataString(address ?? ""));
                return JArray.Parse(json).Select(p => new Position((double)p["latitude"], (double)p["longitude"])).ToList();
            }
        }
    }
}
