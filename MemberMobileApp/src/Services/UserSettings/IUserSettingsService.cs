/*
 * Declares async reads and writes of a user's stored settings (home address, city-state-zip line,
 * location, language and biometrics), plus synchronous lists of location and language choices.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.UserSettings
{
    public interface IUserSettingsService
    {
        Task<string> GetUserHomeAddress();
        Task<string> GetUserCityStateZipAddress();
        Task<string> GetUserLocationSettingAsync();
        IList<string> GetUserLocationDropdownValues();
        Task<System.Reactive.Unit> SetUserLocationSettingAsync(int locationIn);
        Task<string> GetUserLanguageSettingAsync();
        IList<string> GetUserLanguageDropdownValues();
        Task<System.Reactive.Unit> SetUserHomeAddressAsync(string addressIn);
        Task<System.Reactive.Unit> SetUserCityStateZipAddressAsync(string cityStateIn);
        Task<System.Reactive.Unit> SetUserLanguageSettingAsync(string languageIn);
        Task<string> GetUserBiometricsSettingAsync();
        /// <summary>
        /// Biometrics is written as a bool but read back as a string, and every setter yields Unit,
        /// which carries no value.
        /// </summary>
        Task<System.Reactive.Unit> SetUserBiometricsSettingAsync(bool isbiometricsOn);
    }
}
