/*
 * Works out where a member's provider search should be centred and keeps the result in public
 * properties. SetLocation chooses the starting location option from the stored user setting and
 * clears SearchTextPlace. FindCurrentLocationSettings later reads SearchTextPlace and writes
 * SearchLocation, SearchLatitude, SearchLongitude and ShowDistance. GetMemberDirectories works on
 * its own, looking up a directory name through the coverage service.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Helpers.Constants;
using MemberMobileApp.Models.AutoLocation;
using MemberMobileApp.Helpers.ProviderDirectory;
using MemberMobileApp.Services.UserSettings;
using MemberMobileApp.Services.Gps;
using MemberMobileApp.Services.Coverage;
using MemberMobileApp.Models.Coverage;

namespace MemberMobileApp.ViewModels.ProviderDirectory
{
    public class ProviderSearchViewModelHelper : IProviderSearchViewModelHelper
    {
        private readonly IUserSettingsService _userSettingsService;
        private readonly IGpsService _gpsService;
        private readonly ICoverageService _coverageService;
        public AutoLocationOption AutoLocationSelectedItem { get; set; }
        /// <summary>
        /// FindCurrentLocationSettings reads only this property, comparing it with the Text of the
        /// location options.
        /// </summary>
        public string SearchTextPlace { get; set; }
        public string SearchLocation { get; set; }
        public string SearchLatitude { get; set; }
        public string SearchLongitude { get; set; }
        public bool ShowDistance { get; set; }

        public ProviderSearchViewModelHelper(IUserSettingsService userSettingsService, IGpsService gpsService, ICoverageService coverageService)
        {
            _userSettingsService = userSettingsService;
            _gpsService = gpsService;
            _coverageService = coverageService;
        }

        public async Task SetLocation()
        {
            // Clearing this here keeps text from an earlier search out of the next
            // FindCurrentLocationSettings call.
            SearchTextPlace = string.Empty;
           
            // A stored value that does not parse as an integer, including null or empty, falls
            // back to CurrentLocation. A parsed number is used directly as the index into
            // AutoLocationOptions.
            if (int.TryParse(await _userSettingsService.GetUserLocationSettingAsync(), out var autoLocationsettings))
            {
                AutoLocationSelectedItem = AutoLocation.AutoLocationOptions[autoLocationsettings];
            }
            else
            {
                AutoLocationSelectedItem = AutoLocation.AutoLocationOptions[(int)AutoLocationSettings.CurrentLocation];
            }
            //If geolocation service not available set defaul to use address 
            if (!AutoLocation.IsGeoLocationAvailable())
                AutoLocationSelectedItem = AutoLocation.AutoLocationOptions[(int)AutoLocationSettings.SearchUsingAddress];
        }

        public async Task FindCurrentLocationSettings()
        {
            // Null input stays null, so no branch below matches and the method stores null
            // coordinates and false for ShowDistance.
            var searchLocation = SearchTextPlace?.Trim();
            string latitude = null, longitude = null;
            bool showDistance = false;
           
            // Perform reverse geo location for current address if selected
            if (string.Equals(searchLocation, AutoLocation.AutoLocationOptions[(int)AutoLocationSettings.CurrentLocation].Text))
            {
                // The option text is blanked so that the coordinates alone describe the search
                // centre.
                searchLocation = "";
                // LoadGps is awaited before GetCoordinates. Index 0 of the result is read as
                // latitude and index 1 as longitude.
                await _gpsService.LoadGps();
                var reverseGeoCoords = await _gpsService.GetCoordinates();
                latitude = reverseGeoCoords[0].ToString();
                longitude = reverseGeoCoords[1].ToString();
                showDistance = true;
            }

            else if (string.Equals(searchLocation, AutoLocation.AutoLocationOptions[(int)AutoLocationSettings.HomeAddress].Text))
            {
                searchLocation = "";

                //Get coords from member's home address
                var homeAddress = await _userSettingsService.GetUserHomeAddress();
                var reverseGeoCoords = await _gpsService.GetCoordinatesFromAddress(homeAddress);

                //In case the host has blocked the attempt to geo locate the search, fall back to member's default state
                if (reverseGeoCoords[0] == 0 && reverseGeoCoords[1] == 0)
                    reverseGeoCoords = await _gpsService.GetCoordinatesFromAddress(await _userSettingsService.GetUserCityStateZipAddress());

                // The fallback result is used as it is, so a second (0, 0) is stored as "0" and
                // "0".
                latitude = reverseGeoCoords[0].ToString();
                longitude = reverseGeoCoords[1].ToString();
                showDistance = true;
            }
            else if (!string.IsNullOrEmpty(searchLocation))
            {
                //Look up the Lat/Lng on the address entered
                var reverseGeoCoords = await _gpsService.GetCoordinatesFromAddress(searchLocation);
                // A typed address keeps its text in SearchLocation, and ShowDistance stays false.
                latitude = reverseGeoCoords[0].ToString();
                longitude = reverseGeoCoords[1].ToString();
            }

            // All four outputs are written on every call, so an empty search clears any earlier
            // coordinates.
            SearchLocation = searchLocation;
            SearchLatitude = latitude;
            SearchLongitude = longitude;
            ShowDistance = showDistance;
        }

        public async Task<string> GetMemberDirectories(string memberNumber)
        {
            //Call Coverage service to get member directory
            var memberDetail = await _coverageService.GetMemberDetails(memberNumber);
            // The code takes the first result whose MemberNumber matches, then that result's first
            // contract for the same number, and returns its DirectoryName. It returns null when no
            // result matches or when the first matching result has no matching contract.
            return memberDetail.Data.Results.Where(x => x.MemberNumber == memberNumber).Select(x => x.Contracts.Where(c => c.MemberNumber == memberNumber).Select(s => s.DirectoryName).FirstOrDefault()).FirstOrDefault();
        }
    }
}
