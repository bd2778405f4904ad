/*
 * Supplies the three auto-location choices as integer constants, a matching array of display
 * options, and a check that geolocation can be used on the device. The constant values 0, 1 and 2
 * line up with the positions of the options in the array.
 */
using MemberMobileApp.Models.AutoLocation;
using MemberMobileApp.Services.Gps.Abstractions;

namespace MemberMobileApp.Helpers
{
    public static class AutoLocation
    {
        public const int Gps = 0;
        public const int Home = 1;
        public const int None = 2;

        public static AutoLocationOption[] AutoLocationOptions
        {
            get
            {
                // A new array of new option objects is built on every read, so a caller that
                // changes its copy does not affect later reads.
                return new AutoLocationOption[]
                {
                    new AutoLocationOption { Text = "Your Location", TextColor = "#077fb4", ButtonColor = "#077fb4" },
                    new AutoLocationOption { Text = "Your Home", TextColor = "#077fb4", ButtonColor = "#077fb4" },
                    new AutoLocationOption { Text = "Manual Search (Location Off)", TextColor = "#000000", ButtonColor = "#CACACA" }
                };
            }
        }

        public static bool IsGeoLocationAvailable()
        {
            // All three conditions must hold. Short-circuiting means Current is only read once
            // IsSupported is true.
            if (CrossGeolocator.IsSupported &&
                CrossGeolocator.Current.IsGeolocationAvailable &&
                CrossGeolocator.Current.IsGeolocationEnabled)
            {
                return true;
            }

            return false;
        }
    }
}
