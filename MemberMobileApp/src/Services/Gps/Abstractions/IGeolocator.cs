/*
 * A position provider contract with three uses. GetPositionAsync and GetLastKnownLocationAsync
 * each give a single reading. Continuous tracking is turned on by StartListeningAsync and off by
 * StopListeningAsync, and its readings and failures arrive through the PositionChanged and
 * PositionError events. The remaining methods convert between addresses and positions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.Gps.Abstractions
{
    public enum GeolocationError
    {
        PositionUnavailable,
        Unauthorized
    }

    public enum ActivityType
    {
        Other,
        AutomotiveNavigation,
        Fitness,
        OtherNavigation
    }

    public interface IGeolocator
    {
        event System.EventHandler<PositionErrorEventArgs> PositionError;

        event System.EventHandler<PositionEventArgs> PositionChanged;

        double DesiredAccuracy { get; set; }

        bool IsListening { get; }

        bool SupportsHeading { get; }

        bool IsGeolocationAvailable { get; }

        bool IsGeolocationEnabled { get; }

        Task<Position> GetLastKnownLocationAsync();

        /// <summary>
        /// Timeout and token are nullable and default to null, and heading is requested only when
        /// includeHeading is true.
        /// </summary>
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, System.Threading.CancellationToken? token = null, bool includeHeading = false);

        Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null);

        Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address, string mapKey = null);

        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null);

        Task<bool> StopListeningAsync();
    }
}
