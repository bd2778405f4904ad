/*
 * Loads one provider's details for a details screen, works out how far each facility is, and shows
 * the facilities as map pins. InitializeAsync casts the navigation data to SearchParams and raises
 * the loading flag. It then shows a default pin, adding a current-location pin when GPS returns a
 * nonzero latitude, and requests the provider detail. Each returned result has its facilities'
 * distances computed, is sorted by distance and published, and its facility addresses are geocoded
 * into pins that replace the earlier ones. Service errors or exceptions set ShowError and are
 * logged. The commands dial a number, open directions, or navigate to the plans screen with the
 * chosen facility.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models;
using MemberMobileApp.Models.Maps;
using MemberMobileApp.Models.ProviderDirectory;
using MemberMobileApp.Services.Gps;
using MemberMobileApp.Services.ProviderDirectory;
using MemberMobileApp.Services.Share;
using MemberMobileApp.ViewModels.Base;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace MemberMobileApp.ViewModels.ProviderDirectory
{
    /// <summary>
    /// ProviderDetailsViewModel
    /// </summary>
    /// <seealso cref="MemberMobileApp.ViewModels.Base.ViewModelBase" />
    public class ProviderDetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// The provider directory service
        /// </summary>
        private readonly IProviderDirectoryService _providerDirectoryService;
        /// <summary>
        /// The GPS service
        /// </summary>
        private readonly IGpsService _gpsService;
        /// <summary>
        /// The provider details
        /// </summary>
        private ProviderDetails _providerDetails;
        /// <summary>
        /// The search parameters
        /// </summary>
        private SearchParams _searchParams;
        /// <summary>
        /// The pins
        /// </summary>
        private ObservableCollection<IMapLocation> _pins;
        /// <summary>
        /// The show initialize load
        /// </summary>
        private bool _showInitLoad;
        /// <summary>
        /// The show error
        /// </summary>
        private bool _showError;

        /// <summary>
        /// Read from Settings on every access. It is the user id given to this class's
        /// LoggingService calls; the other calls read Settings.MemberNumber directly, which is the
        /// same value.
        /// </summary>
        private string userId => Settings.MemberNumber;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderDetailsViewModel" /> class.
        /// </summary>
        /// <param name="providerDirectoryService">The provider directory service.</param>
        /// <param name="gpsService">The GPS service.</param>
        public ProviderDetailsViewModel(IProviderDirectoryService providerDirectoryService, IGpsService gpsService)
        {
            // The event carries only the member's product. It is tracked when the view model is
            // constructed, not each time InitializeAsync runs.
            var providerDetailsAnalyticsEvent = new Dictionary<string, string>
            {
                { "Product", Settings.MemberProduct }
            };
            Analytics.TrackEvent("ProviderDetailsViewed", providerDetailsAnalyticsEvent);
            _providerDirectoryService = providerDirectoryService;
            _gpsService = gpsService;
            Title = "Provider Details";
        }

        #region Properties     

        /// <summary>
        /// Gets or sets the provider details.
        /// </summary>
        /// <value>
        /// The provider details.
        /// </value>
        public ProviderDetails ProviderDetails
        {
            get => _providerDetails;
            set
            {
                _providerDetails = value;
                // Each of these setters raises PropertyChanged on every assignment, even when the
                // value is unchanged, so bound views refresh after any set.
                RaisePropertyChanged(() => ProviderDetails);
            }
        }

        /// <summary>
        /// Gets or sets the pins.
        /// </summary>
        /// <value>
        /// The pins.
        /// </value>
        public ObservableCollection<IMapLocation> Pins
        {
            get => _pins;
            set
            {
                _pins = value;
                RaisePropertyChanged(() => Pins);
            }
        }

        /// <summary>
        /// Gets or sets the show initialize load.
        /// </summary>
        /// <value>
        /// The show initialize load.
        /// </value>
        public bool ShowInitLoad
        {
            get => _showInitLoad;
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }

        /// <summary>
        /// Gets or sets the show error.
        /// </summary>
        /// <value>
        /// The show error.
        /// </value>
        public bool ShowError
        {
            get => _showError;
            set
            {
                _showError = value;
                RaisePropertyChanged(() => ShowError);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the goto locations command.
        /// </summary>
        /// <value>
        /// The goto locations command.
        /// </value>
        public ICommand GotoLocationsCommand => new Command<FacilityDetail>(async (item) => await GoToLocationsAsync(item));

        /// <summary>
        /// Gets the direction command.
        /// </summary>
        /// <value>
        /// The direction command.
        /// </value>
        public ICommand DirectionCommand => new Command<FacilityDetail>(async (item) => await DirectionCommandAsync(item));

        /// <summary>
        /// Gets the phone dialer command.
        /// </summary>
        /// <value>
        /// The phone dialer command.
        /// </value>
        public ICommand PhoneDialerCommand => new Command<string>(PhoneDialerExec);

        #endregion

        /// <summary>
        /// Initializes the asynchronous.
        /// </summary>
        /// <param name="navigationData">The navigation data.</param>
        /// <returns></returns>
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                ShowInitLoad = true;
                ShowError = false;
                // A navigation object of another type throws InvalidCastException here, which the
                // catch turns into ShowError. A null passes the cast but fails later when
                // ProviderID is read.
                _searchParams = (SearchParams)navigationData;
                // An empty ProviderDetails gives the bindings a non-null object while the request
                // runs.
                ProviderDetails = new ProviderDetails();
                // Awaited before the detail request, so the facility pins built from its result
                // replace the default and current-location pins, never the other way round.
                await AddDefaultMapLocation();
                var providerDetailResult = await _providerDirectoryService.GetProviderDetailAsync(_searchParams.ProviderID);
                // This needs a non-null result and at least one entry. If Data or Results is null,
                // the null-conditional Count() yields null, and null > 0 is false, so the error
                // branch is tried instead.
                if (providerDetailResult != null && providerDetailResult.Data?.Results?.Count() > 0)
                {
                    foreach (var facility in providerDetailResult.Data.Results)
                    {
                        // Each call replaces ProviderDetails and Pins. With several results, the
                        // last one processed is what stays on screen.
                        await SetProviderDetailsAsync(facility);
                    }
                }
                else if (providerDetailResult?.Errors?.Count() > 0)
                {
                    ShowError = true;
                    foreach (var item in providerDetailResult.Errors)
                    {
                        // Double quotes are stripped from each service error message before it is
                        // wrapped in an Exception and logged. One entry per error is logged.
                        await LoggingService.ExceptionLogging(userId, "ProviderDetails - InitializeAsync", new Exception(item.Message.Replace("\"", "")));
                    }
                }
                // Reached only when nothing above threw. After an exception, the base
                // initialization is skipped.
                await base.InitializeAsync(navigationData);
            }
            catch (Exception ex)
            {
                ShowError = true;
                await LoggingService.ExceptionLogging(userId, "ProviderDetails - InitializeAsync", ex);
            }
            finally
            {
                // Runs on success and on failure, so the loading indicator always clears.
                ShowInitLoad = false;
            }
        }

        #region private methods

        /// <summary>
        /// Phones the dialer execute.
        /// </summary>
        /// <param name="phoneNo">The phone no.</param>
        private void PhoneDialerExec(string phoneNo)
        {
            try
            {
                // The number is appended unchanged to a tel: URI. A string that makes an invalid
                // URI throws UriFormatException, which is logged, and no dialer opens.
                Device.OpenUri(new Uri("tel:" + phoneNo));
            }
            catch (Exception ex)
            {
                LoggingService.ExceptionLogging(userId, "ProviderDetails - PhoneDialerExec", ex);
            }
        }

        /// <summary>
        /// Goes to locations asynchronous.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private async Task GoToLocationsAsync(FacilityDetail item)
        {
            try
            {
                // The FacilityDetail becomes the navigation data that
                // ProviderPlansViewModel.InitializeAsync casts back to list the facility's plans.
                await NavigationService.NavigateToAsync<ProviderPlansViewModel>(item);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(userId, "ProviderDetails - GoToLocationsAsync", ex);
            }
        }

        /// <summary>
        /// Directions the command asynchronous.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private async Task DirectionCommandAsync(FacilityDetail item)
        {
            try
            {
                // The ZIP code is cut to its first five characters, so "89501-1234" becomes
                // "89501". A null ZIP or one shorter than five characters throws here, and the
                // error is logged without opening a map.
                var address = $"{item.Address1} {item.City} {item.State} {item.ZipCode.Substring(0, 5)}";
                await _gpsService.OpenMapAsync(address);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(userId, "ProviderDetailsView - DirectionCommandAsync", ex);
            }
        }

        /// <summary>
        /// Adds the default map location.
        /// </summary>
        private async Task AddDefaultMapLocation()
        {
            try
            {
                var pins = new List<MapLocation>();
                var mapLocation = new MapLocation
                {
                    Title = "default",
                    Latitude = 39.5296, Longitude = -119.8138,
                    Description = "default.."
                };
                pins.Add(mapLocation);
                // The fixed default pin is shown first, so the map has something to display while
                // the GPS calls are awaited.
                Pins = new ObservableCollection<IMapLocation>(pins);
                RaisePropertyChanged(() => Pins);
                var coord = await _gpsService.GetCoordinates();
                var currentLocation = await _gpsService.GetAddress();
                // Only a nonzero latitude counts as a position fix. With a zero latitude, the
                // default pin stays alone.
                if (Math.Abs(coord[0]) > 0)
                {
                    Pins.Clear();
                    // The local list still holds the default pin, so the new collection has two
                    // pins: the default one and the current location. The coordinate array is read
                    // as latitude at index 0 and longitude at index 1.
                    pins.Add(new MapLocation
                    {
                        Title = "CurrentLocation",
                        Latitude = coord[0],
                        Longitude = coord[1],
                        Description = currentLocation
                    });
                    Pins = new ObservableCollection<IMapLocation>(pins);
                    RaisePropertyChanged(() => Pins);
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderDetailsViewModel - AddDefaultMapLocation", ex);
            }
        }

        /// <summary>
        /// Sets the provider details asynchronous.
        /// </summary>
        /// <param name="detail">The detail.</param>
        /// <returns></returns>
        private async Task SetProviderDetailsAsync(ProviderDetails detail)
        {
            try
            {
                // The device position is the fallback origin. It is overwritten only when both
                // search coordinates parse. For example, a SearchLatitude of "39.1" with a
                // SearchLongitude of "abc" fails the second parse, so both device values are kept.
                var coord = await _gpsService.GetCoordinates();
                if (_searchParams != null && double.TryParse(_searchParams.SearchLatitude, out var cLat) && double.TryParse(_searchParams.SearchLongitude, out var cLong))
                {
                    coord[0] = cLat;
                    coord[1] = cLong;
                }
                var origin = new Coordinates(coord[0], coord[1]);

                foreach (var f in detail.Facilities)
                {
                    // A facility missing either coordinate gets a null distance instead of a
                    // value, so it cannot be measured from the origin.
                    if (f.Latitude == null || f.Longitude == null)
                    {
                        f.Distance = null;
                        continue;
                    }
                    var dest = new Coordinates(f.Latitude.Value, f.Longitude.Value);
                    f.Distance = origin.DistanceTo(dest);
                }

                // Null distances map to float.MaxValue, so facilities without coordinates sort
                // last. The sorted list is kept, so the view can bind to its Count.
                detail.Facilities = detail.Facilities.OrderBy(f => f.Distance ?? float.MaxValue).ToList();
                // This must be assigned before AddMapLocation, which reads the facilities and the
                // provider name from ProviderDetails.
                ProviderDetails = detail;
                await AddMapLocation();
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderDetailsViewModel - SetProviderDetailsAsync", ex);
            }
        }

        /// <summary>
        /// Adds the map location.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> AddMapLocation()
        {
            try
            {
                var pins = new List<MapLocation>();
                var analyticsProperties = new Dictionary<string, string>();
                analyticsProperties.Add("Product", Settings.MemberProduct);
                // The null guard only covers reads during the loop. Pins is replaced with a new
                // collection once every facility is geocoded.
                if (Pins == null)
                    Pins = new ObservableCollection<IMapLocation>();

                foreach (var facility in ProviderDetails.Facilities)
                {
                    // One dictionary is reused, so each facility overwrites the previous City,
                    // Zipcode and county values before its DirectionsRequested event is sent. Null
                    // fields are sent as "Unknown".
                    analyticsProperties["City"] = facility.City ?? "Unknown";
                    analyticsProperties["Zipcode"] = facility.ZipCode ?? "Unknown";
                    analyticsProperties["county"] = facility.County ?? "Unknown";
                    Analytics.TrackEvent("DirectionsRequested", analyticsProperties);
                    // The optional Address2 is added with a leading space only when present. "1
                    // Main St", no Address2, "Springfield", "IL", "62701", "Sangamon" gives "1
                    // Main St\nSpringfield IL, 62701 Sangamon". This string is both the geocoder
                    // query and the pin description.
                    var address = facility.Address1 +
                              (string.IsNullOrEmpty(facility.Address2) ? "" : " " + facility.Address2) +
                              "\n" + facility.City + " " + facility.State + ", " +
                              facility.ZipCode + " " + facility.County;

                    var geoCoder = new Geocoder();
                    // The geocoder can return no positions or several. With none, the facility
                    // gets no pin and its MapPins is left untouched.
                    var positions = await geoCoder.GetPositionsForAddressAsync(address);
                    foreach (var p in positions)
                    {
                        // MapPins is reassigned for each position, so the facility keeps only the
                        // last geocoded pin, while the pins list collects all of them.
                        facility.MapPins = new List<MapLocation>
                        {
                            new MapLocation
                            {
                                Title = ProviderDetails.Name,
                                Latitude = p.Latitude,
                                Longitude = p.Longitude,
                                Description = address
                            }
                        };
                        pins.Add(new MapLocation
                        {
                            Title = ProviderDetails.Name,
                            Latitude = p.Latitude,
                            Longitude = p.Longitude,
                            Description = address
                        });
                    }
                }
                // The new collection holds only the facility pins, which drops the default and
                // current-location pins. If no address geocodes, the map gets an empty collection.
                Pins = new ObservableCollection<IMapLocation>(pins);
                RaisePropertyChanged(() => Pins);
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                // When an exception interrupts the loop, Pins is not reassigned, so the previously
                // shown pins remain and false is returned.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderDetailsViewModel - AddMapLocation", ex);
                return await Task.FromResult(false);
            }
        }

        #endregion
    }
}
