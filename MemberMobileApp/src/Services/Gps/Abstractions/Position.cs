using System;

namespace MemberMobileApp.Services.Gps.Abstractions
{
    /// <summary>
    /// A point reported by the device's geolocator.
    /// </summary>
    public class Position
    {
        public DateTimeOffset Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }
    }

    /// <summary>
    /// A postal address the geolocator finds for a position.
    /// </summary>
    public class Address
    {
        public string Thoroughfare { get; set; }
        public string Locality { get; set; }
        public string AdminArea { get; set; }
        public string PostalCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }

    public class PositionErrorEventArgs : EventArgs
    {
        public PositionErrorEventArgs(GeolocationError error)
        {
            Error = error;
        }

        public GeolocationError Error { get; }
    }

    /// <summary>
    /// How the device should listen for position changes.
    /// </summary>
    public class ListenerSettings
    {
        public ActivityType ActivityType { get; set; } = ActivityType.Other;
    }
}
