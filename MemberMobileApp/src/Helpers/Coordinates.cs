/*
 * Holds a latitude/longitude pair in degrees that cannot change after construction. It measures
 * the great-circle distance to another point in statute miles using the spherical law of cosines.
 */
namespace MemberMobileApp.Helpers
{
    public class Coordinates
    {
        public double Latitude { get; private set; }
        public double Longitude { get; private set; }

        public Coordinates(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
        public double DistanceTo(Coordinates targetCoordinates)
        {
            double latitude1 = (System.Math.PI * Latitude) / 180.0;
            double latitude2 = (System.Math.PI * (targetCoordinates.Latitude)) / 180.0;

            // Only the cosine of this difference is used, and cosine is even, so the order of
            // subtraction does not change the result.
            double longitudeDiff = Longitude - targetCoordinates.Longitude;
            
            double longitudeDiffRad = (System.Math.PI * longitudeDiff) / 180.0;
            
            // Rounding can push the cosine slightly past 1 for identical points, so it is kept
            // within [-1, 1] for Acos.
            double distance = System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, System.Math.Sin(latitude1) * System.Math.Sin(latitude2) + System.Math.Cos(latitude1) * System.Math.Cos(latitude2) * System.Math.Cos(longitudeDiffRad))));

            // Converts the central angle from radians to degrees, then to nautical miles at 60 per
            // degree, then to statute miles with the 1.1515 factor. For example, an angle of 1
            // degree gives 60 × 1.1515 = 69.09 miles.
            distance = (((distance * 180 / System.Math.PI) * 60) * 1.1515);
            return distance; //miles
        }
    }
}
