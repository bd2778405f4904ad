/*
 * A map pin: title, description, position and the command to run when it is chosen.
 */
using System.Windows.Input;

namespace MemberMobileApp.Models.Maps
{
    /// <summary>
    /// A pin on a map.
    /// </summary>
    public class MapLocation : IMapLocation
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Null when tapping the pin should do nothing.
        /// </summary>
        public ICommand Command { get; set; }
    }
}
