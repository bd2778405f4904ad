/*
 * Computes the great-circle distance between two latitude/longitude points given in degrees, using
 * the spherical law of cosines.
 */
using System;

namespace MemberMobileApp.Helpers
{
    public static class MapHelper
    {
        public static double CalculateDistance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            var theta = lon1 - lon2;
            var dist = Math.Sin(Deg2Rad(lat1)) * Math.Sin(Deg2Rad(lat2)) + Math.Cos(Deg2Rad(lat1)) * Math.Cos(Deg2Rad(lat2)) * Math.Cos(Deg2Rad(theta));
            // The clamp stops rounding from pushing the cosine just past 1 for identical points,
            // where Acos would return NaN.
            dist = Math.Acos(Math.Max(-1.0, Math.Min(1.0, dist)));
            dist = Rad2Deg(dist);
            // One degree of arc is 60 nautical miles, and 1.1515 turns that into statute miles.
            // Points one degree of latitude apart give 69.09 miles, 111.19 for 'K' or 60.0 for
            // 'N'; any other unit letter leaves miles.
            dist = dist * 60 * 1.1515;
            if (unit == 'K')
            {
                dist = dist * 1.609344;
            }
            else if (unit == 'N')
            {
                dist = dist * 0.8684;
            }

            return dist;
        }

        private static double Deg2Rad(double deg)
        {
            return (deg * Math.PI / 180.0);
        }

        private static double Rad2Deg(double rad)
        {
            return (rad / Math.PI * 180.0);
        }
    }
}
