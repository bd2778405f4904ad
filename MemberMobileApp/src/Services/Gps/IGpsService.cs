/*
 * App-level location helpers that return coordinates as a double array, resolve addresses and open
 * a map, using Xamarin.Forms.Maps types.
 */
using System.Threading.Tasks;
using Xamarin.Forms.Maps;

namespace MemberMobileApp.Services.Gps
{
    public interface IGpsService
    {
        Task<double[]> GetCoordinates();

        Task<string> GetAddress();

        Task<bool> LoadGps();

        Task<double[]> GetCoordinatesFromAddress(string address);

        Task OpenMapAsync(string destinationAddress, string startingAddress = null);

        /// <summary>
        /// Overload that takes the start as a Position rather than an address string.
        /// </summary>
        Task OpenMapAsync(string destinationAddress, Position startingPosition);

    }
}
