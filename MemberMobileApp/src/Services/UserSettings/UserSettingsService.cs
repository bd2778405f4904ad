using MemberMobileApp.Helpers;
using MemberMobileApp.Models.AutoLocation;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.Logging;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.UserSettings
{
    /// <summary>
    /// Class <c>UserSettingsService</c> Reads and stores the user settings in the local cache.
    /// </summary>
    public class UserSettingsService : IUserSettingsService
    {
        private readonly ICacheService _cacheService;
        private readonly string _homeAddress;
        private const string CacheKeyHomeAddress = "homeAddress";
        private const string CacheKeyCityStateAddress = "cityStateAddress";
        private const string CacheKeyLocation = "useGpsLocation";
        private const string CacheKeyLanguage = "userLanguage";
        private const string DefaultLanguage = "English";
        private const string CacheKeyBiometrics = "useBiometrics";
        private const string DefaultAddress = "100 Sample Rd, Springfield ST 00001";
        private const string DefaultCityStateZip = "Springfield, ST 00001";
        /// <summary>
        /// Evaluated once per instance; it requires AutoLocation.AutoLocationOptions to hold at
        /// least one entry or construction throws.
        /// </summary>
        private readonly string _defaultLocationServiceLocation = AutoLocation.AutoLocationOptions[AutoLocation.Gps].Text;
        /// <summary>
        /// Only one language is offered; the same list instance is returned to every caller, so a
        /// caller that adds to it changes what all later callers see.
        /// </summary>
        private readonly IList<string> _userLanguages = new List<string>()
        {
            DefaultLanguage
        };

        /// <summary>
        /// Constructor to DI Necessary Services
        /// </summary>
        /// <param name="cacheService"></param>
        /// <param name="iLogging"></param>
        public UserSettingsService(ICacheService cacheService, ILogging iLogging)
        {
            _cacheService = cacheService;
            LoggingService = iLogging;
        }

        ///<inheritdoc/>
        public ILogging LoggingService { get; set; }

        /// <summary>
        /// Gets the language dropdown list
        /// </summary>
        /// <returns>IList string</returns>
        public IList<string> GetUserLanguageDropdownValues()
        {
            return _userLanguages;
        }

        /// <summary>
        /// Gets the users language setting.
        /// </summary>
        /// <returns>string</returns>
        public async Task<string> GetUserLanguageSettingAsync()
        {
            return await GetUserSettingAsync(CacheLocation.LocalMachine, CacheKeyLanguage, DefaultLanguage);
        }

        /// <summary>
        /// Gets the users home address.
        /// </summary>
        /// <returns>string</returns>
        public async Task<string> GetUserHomeAddress()
        {
            return await GetUserSettingAsync(CacheLocation.LocalMachine, CacheKeyHomeAddress, DefaultAddress);
        }

        /// <summary>
        /// Gets the users city, state and zip.
        /// </summary>
        /// <returns>string</returns>
        public async Task<string> GetUserCityStateZipAddress()
        {
            return await GetUserSettingAsync(CacheLocation.LocalMachine, CacheKeyCityStateAddress, DefaultCityStateZip);
        }

        /// <summary>
        /// GEts the users location dropdown vvalue
        /// </summary>
        /// <returns></returns>
        public IList<string> GetUserLocationDropdownValues()
        {
            return GetUserLocations();
        }

        /// <summary>
        /// Gets the users location setting.
        /// </summary>
        /// <returns>string</returns>
        public async Task<string> GetUserLocationSettingAsync()
        {
            return await GetUserSettingAsync(CacheLocation.LocalMachine, CacheKeyLocation, _defaultLocationServiceLocation);
        }

        /// <summary>
        /// Gets the user biometrics setting.
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetUserBiometricsSettingAsync()
        {
            // Stored as the text "False" or "True" from Convert.ToString, so callers must parse
            // it; the default matches that text form.
            return await GetUserSettingAsync(CacheLocation.LocalMachine, CacheKeyBiometrics, Convert.ToString(false));
        }

        /// <summary>
        /// Gets the user setting asyc, key value pair for any setting
        /// </summary>
        /// <param name="cacheLocation">CacheLocation</param>
        /// <param name="key">string key</param>
        /// <returns>string</returns>
        public async Task<string> GetUserSettingAsync(CacheLocation cacheLocation, string key, string defaultValue)
        {
            // Works for any key and location; the typed getters above only fix the key and the
            // default.
            try
            {
                // Missing keys return the default without a read, so a fresh install sees English,
                // the first location option, biometrics off and the sample address.
                if (!await _cacheService.Exists<string>(cacheLocation, key))
                {
                    return defaultValue;
                }
                var result = await _cacheService.GetCachedValue<string>(cacheLocation, key);
                // An empty string counts as unset, so a stored empty value still yields the
                // default; a null result is returned as null, not replaced.
                if (result == string.Empty)
                {
                    return defaultValue;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Every read failure is logged and swallowed, so callers always get a usable
                // string and cannot tell a failed read from an unset key.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, $"UserSettingsService - {nameof(GetUserSettingAsync)}", ex);
                return defaultValue;
            }
        }

        /// <summary>
        /// Sets the user language setting.
        /// </summary>
        /// <param name="languageIn">string</param>
        public async Task<Unit> SetUserLanguageSettingAsync(string languageIn)
        {
            return await SetUserCacheValueAsync(CacheLocation.LocalMachine, CacheKeyLanguage, languageIn, null);
        }

        /// <summary>
        /// Sets the user location setting.
        /// </summary>
        /// <param name="indexIn">int</param>
        public async Task<Unit> SetUserLocationSettingAsync(int indexIn)
        {
            // The index is stored as text such as "2", while the default
            // (_defaultLocationServiceLocation) is an option's display text, so readers of this key
            // may receive either form.
            return await SetUserCacheValueAsync(CacheLocation.LocalMachine, CacheKeyLocation, indexIn.ToString(), null);
        }

        /// <summary>
        /// Method <c>SetUserBiometricsSettingAsync</c> Updates user biometrics setting
        /// </summary>
        /// <param name="isbiometricsOn"></param>
        /// <returns></returns>
        public async Task<Unit> SetUserBiometricsSettingAsync(bool isbiometricsOn)
        {
            return await SetUserCacheValueAsync(CacheLocation.LocalMachine, CacheKeyBiometrics, Convert.ToString(isbiometricsOn), null);
        }

        /// <summary>
        /// Sets the users home address.
        /// </summary>
        /// <param name="addressIn">string</param>
        public async Task<Unit> SetUserHomeAddressAsync(string addressIn)
        {
            return await SetUserCacheValueAsync(CacheLocation.LocalMachine, CacheKeyHomeAddress, addressIn, null);
        }
        /// <summary>
        /// Sets the users city, state and zip.
        /// </summary>
        /// <param name="cityStateIn">string</param>
        public async Task<Unit> SetUserCityStateZipAddressAsync(string cityStateIn)
        {
            return await SetUserCacheValueAsync(CacheLocation.LocalMachine, CacheKeyCityStateAddress, cityStateIn, null);
        }

        /// <summary>
        /// Method <c>GetUserLocations</c> returns a list of strings of available location/proxy modes.
        /// </summary>
        private static IList<string> GetUserLocations()
        {
            // A new list is built on each call, so callers may change it without affecting the
            // options.
            IList<string> locations = new List<string>();
            foreach (AutoLocationOption option in AutoLocation.AutoLocationOptions)
            {
                locations.Add(option.Text);
            }
            return locations;
        }

        /// <summary>
        /// Method <c>SetUserCacheValueAsync</c> cache location CRUD wrapper.
        /// </summary>
        private async Task<Unit> SetUserCacheValueAsync(CacheLocation cacheLocation, string key, string valueIn, DateTime? dateIn)
        {
            try
            {
                // An existing entry is deleted before writing; if the delete succeeds and the
                // write throws, the key is left absent and reads fall back to the default.
                if (await _cacheService.Exists<string>(cacheLocation, key))
                {
                    await _cacheService.DeleteCachedValue<string>(cacheLocation, key);
                }

                // Null expiry is passed by every setter here, so settings are written without a
                // time limit.
                return await _cacheService.SetCachedValue<string>(cacheLocation, key, valueIn, dateIn);
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as Unit.Default, the same value a successful
                // write returns, so callers cannot detect a failed save.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, $"UserSettingsService - {nameof(SetUserCacheValueAsync)}", ex);
                return Unit.Default;
            }
        }
    }
}
