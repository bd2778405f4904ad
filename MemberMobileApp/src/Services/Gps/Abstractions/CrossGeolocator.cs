namespace MemberMobileApp.Services.Gps.Abstractions
{
    /// <summary>
    /// The device's geolocator. The platform project supplies it at start-up; without one,
    /// geolocation is not supported.
    /// </summary>
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; set; }

        public static bool IsSupported => Current != null;
    }
}
