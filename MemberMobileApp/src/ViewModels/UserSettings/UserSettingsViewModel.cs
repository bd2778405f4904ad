/*
 * Backs a settings page for language, device location and biometrics, each held as a bound
 * property, a local Settings value and a value saved through IUserSettingsService. InitializeAsync
 * loads the saved language and location, checks fingerprint availability before loading the
 * biometrics flag, then reconciles the location index with Settings.IsLocationOn. The language and
 * biometrics toggles save through the service before updating Settings, while a location index
 * change reaches Settings at once through its property setter. Each private helper catches and
 * logs its own exceptions, so one failing load does not stop the next.
 */
using MemberMobileApp.Services.UserSettings;
using MemberMobileApp.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.Controls;
using MemberMobileApp.Helpers;
using Plugin.Fingerprint;
using MemberMobileApp.Services.Authentication;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.UserSettings
{
    public class UserSettingsViewModel : ViewModelBase
    {
        private object _navigationData;
        private int _userSelectedLocationIndex;
        private string _selectedLanguage;
        private string _selectedLocation;
        private readonly IUserSettingsService _userSettingsService;
        private readonly IAuthenticationService _authenticationService;
        private IList<string> _userLanguages;
        private IList<string> _userLocations;
        private bool _isBiometricsOn;
        /// <summary>
        /// Starts at 0.0 and becomes 1.0 only when InitializeAsync finds biometrics available.
        /// </summary>
        private double _chkBiometricsOpacity = 0.0;
        private bool _isLocationOn = false;

        /// <summary>
        /// Dropdown lists come from the service synchronously; the selections start empty with
        /// location off, and InitializeAsync replaces them.
        /// </summary>
        public UserSettingsViewModel(
            IUserSettingsService userSettingsService,
            IAuthenticationService authenticationService)
        {
            _userSettingsService = userSettingsService;
            _authenticationService = authenticationService;
            UserLocations = _userSettingsService.GetUserLocationDropdownValues();
            UserLanguages = _userSettingsService.GetUserLanguageDropdownValues();
            SelectedLanguage = "";
            SelectedLocation = "";
            IsLocationOn = false;
        }

        /// <summary>
        /// Setting the index updates SelectedLocation's text and Settings.LocationSettings at once
        /// but saves nothing through the service; the methods here that persist it call
        /// SetUserSelectedLocationOption after the assignment. The value must be a valid index into
        /// AutoLocation.AutoLocationOptions for the text lookup.
        /// </summary>
        public int UserSelectedLocationIndex
        {
            get => _userSelectedLocationIndex;
            set
            {
                _userSelectedLocationIndex = value;
                UserSelectedLocationIndexValueChanged();
            }
        }

        public string SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                _selectedLanguage = value;
                RaisePropertyChanged(() => SelectedLanguage);
            }
        }

        public string SelectedLocation
        {
            get => _selectedLocation;
            set
            {
                _selectedLocation = value;
                RaisePropertyChanged(() => SelectedLocation);
            }
        }

        public IList<string> UserLanguages
        {
            get => _userLanguages;
            set
            {
                _userLanguages = value;
                RaisePropertyChanged(() => UserLanguages);
            }
        }

        public IList<string> UserLocations
        {
            get => _userLocations;
            set
            {
                _userLocations = value;
                RaisePropertyChanged(() => UserLocations);
            }
        }

        public bool IsBiometricsOn
        {
            get => _isBiometricsOn;
            set
            {
                _isBiometricsOn = value;
                RaisePropertyChanged(() => IsBiometricsOn);
            }
        }

        public double ChkBiometricsOpacity
        {
            get => _chkBiometricsOpacity;
            set
            {
                _chkBiometricsOpacity = value;
                RaisePropertyChanged(() => ChkBiometricsOpacity);
            }
        }

        public bool IsLocationOn
        {
            get => _isLocationOn;
            set
            {
                _isLocationOn = value;
                RaisePropertyChanged(() => IsLocationOn);
            }
        }

        public ICommand OpenPickerCommand => new Command<object>(OpenPicker);
        public ICommand ToggleBiometrics => new Command(async () => await ToggleBiometricsAsync());
        public ICommand ToggleLanguageUse => new Command(async () => await ToggleLanguageUseAsync());
        public ICommand ToggleUseGpsOnDevice => new Command(async () => await ToggleUseGpsOnDeviceAsync());
        public ICommand ToggleUserSelectedLocation => new Command(async () => await ToggleUserSelectedLocationAsync());
        public ICommand ChangePasswordCommand => new Command(async () => await ChangePasswordAsync());

        /// <summary>
        /// The parameter must be a Picker; another type makes the cast throw, and nothing here
        /// catches it.
        /// </summary>
        private void OpenPicker(object obj)
        {
            ((Picker)obj).Focus();
        }

        /// <summary>
        /// Saves through the service first, so if that call throws, Settings.LanguageSelected keeps
        /// its old value and the error is only logged.
        /// </summary>
        private async Task ToggleLanguageUseAsync()
        {
            try
            {
                await _userSettingsService.SetUserLanguageSettingAsync(SelectedLanguage);
                Settings.LanguageSelected = SelectedLanguage;
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "Member Mobile App - Language Settings Toggle",
                    ex);
            }
        }

        /// <summary>
        /// Settings.IsLocationOn takes the new state before anything else, so
        /// ToggleUserSelectedLocationAsync sees it even if the save below fails.
        /// </summary>
        private async Task ToggleUseGpsOnDeviceAsync()
        {
            try
            {
                Settings.IsLocationOn = IsLocationOn;
                if (!IsLocationOn)
                {
                    // Turning GPS off forces the None option and saves it.
                    UserSelectedLocationIndex = AutoLocation.None;
                    await SetUserSelectedLocationOption();
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "Member Mobile App - ToggleUseGpsOnDeviceAsync",
                    ex);
            }
        }

        /// <summary>
        /// Same order as the language toggle: service first, then Settings.BiometricsSettings.
        /// </summary>
        private async Task ToggleBiometricsAsync()
        {
            try
            {
                await _userSettingsService.SetUserBiometricsSettingAsync(IsBiometricsOn);
                Settings.BiometricsSettings = IsBiometricsOn;
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "Member Mobile App - Biometrics Settings Toggle",
                    ex);
            }
        }

        /// <summary>
        /// Saves only while Settings.IsLocationOn is true; with it false nothing reaches the
        /// service, though the property setter has already written Settings.LocationSettings.
        /// </summary>
        private async Task ToggleUserSelectedLocationAsync()
        {
            try
            {
                if (Settings.IsLocationOn)
                {
                    Settings.LocationSettings = UserSelectedLocationIndex;
                    await SetUserSelectedLocationOption();
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "Member Mobile App - ToggleUserSelectedLocationAsync",
                    ex);
            }
        }

        /// <summary>
        /// Tokens are cleared before the browser opens, so if ClearTokens throws, the
        /// change-password page is never shown; errors here are logged under Settings.UserId, not
        /// MemberNumber.
        /// </summary>
        private async Task ChangePasswordAsync()
        {
            try
            {
                await _authenticationService.ClearTokens();

                // The request combines the account path with a query holding the audience,
                // Settings.UserId and a redirect URI.
                await BrowserHelper.Open(_authenticationService.CreateGeneralIdentityServerRequest(
                    "account/changepassword",
                    $"Audience=member&id={Settings.UserId}&redirectUri=brarodormemberapp://devicemfa"), true);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.UserId,
                    "AccountViewModel - ForgotPasswordAsync",
                    ex);
            }
        }

        /// <summary>
        /// Opacity is reset first, then the base runs, language and location load, and biometrics
        /// is read only after the availability check. The CrossFingerprint call is the one step
        /// without its own catch, so if it throws, the location reconciliation below is skipped and
        /// the error is logged here.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                ChkBiometricsOpacity = 0.0;

                //Get data from whoever sent us here
                _navigationData = navigationData;

                await base.InitializeAsync(navigationData);

                await GetUserSelectedLanguageOption();
                await GetUserSelectedLocationOption();
                bool isBiometricsAvailable = await CrossFingerprint.Current.IsAvailableAsync(true);
                if (isBiometricsAvailable)
                {
                    ChkBiometricsOpacity = 1.0;
                    await GetUserSelectedBiometricsOption();
                }

                // With location off, any stored index is replaced by None and saved.
                if (Settings.IsLocationOn)
                {
                    // With location on, the index loaded earlier is kept unchanged.
                    IsLocationOn = true;
                }
                else
                {
                    // Example: nothing stored and location off makes GetUserSelectedLocationOption
                    // save Gps, then this branch saves None, so the service ends at None.
                    UserSelectedLocationIndex = AutoLocation.None;
                    await SetUserSelectedLocationOption();
                    IsLocationOn = false;
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "User Settings - InitializeAsync",
                    ex
                    );
            }
        }

        /// <summary>
        /// Example: a stored "1" becomes index 1 through the setter, which updates SelectedLocation
        /// and Settings.LocationSettings without a service write.
        /// </summary>
        private async Task GetUserSelectedLocationOption()
        {
            try
            {
                // A stored value that is missing or not an integer falls back to the Gps option and
                // is saved, so later reads succeed.
                if (int.TryParse(await _userSettingsService.GetUserLocationSettingAsync(), out int value))
                {
                    UserSelectedLocationIndex = value;
                }
                else
                {
                    UserSelectedLocationIndex = AutoLocation.Gps;
                    await SetUserSelectedLocationOption();
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "UserSettingsViewModel - GetUserSelectedLocationOption",
                    ex
                    );
            }
        }

        /// <summary>
        /// SelectedLanguage always takes the service's value; only Settings.LanguageSelected is
        /// guarded and keeps its old value on an empty string. A null result is not equal to
        /// string.Empty, so it passes the check and is copied.
        /// </summary>
        private async Task GetUserSelectedLanguageOption()
        {
            try
            {
                SelectedLanguage = await _userSettingsService.GetUserLanguageSettingAsync();
                if (SelectedLanguage != string.Empty)
                {
                    Settings.LanguageSelected = SelectedLanguage;
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "UserSettingsViewModel - GetUserSelectedLanguageOption",
                    ex
                   );
            }
        }

        /// <summary>
        /// A null result leaves IsBiometricsOn and Settings.BiometricsSettings untouched; otherwise
        /// Convert.ToBoolean turns it into a bool, and a value it can't convert throws, is logged,
        /// and likewise leaves both untouched.
        /// </summary>
        private async Task GetUserSelectedBiometricsOption()
        {
            try
            {
                var currentBiometrics = await _userSettingsService.GetUserBiometricsSettingAsync();
                if (currentBiometrics != null)
                {
                    IsBiometricsOn = Convert.ToBoolean(currentBiometrics);
                    Settings.BiometricsSettings = IsBiometricsOn;
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "UserSettingsViewModel - GetUserSelectedBiometricsOption",
                    ex
                    );
            }
        }

        /// <summary>
        /// PropertyChanged is raised for SelectedLocation here, not for UserSelectedLocationIndex
        /// itself.
        /// </summary>
        private void UserSelectedLocationIndexValueChanged()
        {
            SelectedLocation = AutoLocation.AutoLocationOptions[UserSelectedLocationIndex].Text;
            Settings.LocationSettings = UserSelectedLocationIndex;
        }

        /// <summary>
        /// Failures are logged and swallowed, so callers go on as if the save worked and
        /// Settings.LocationSettings can differ from the saved value.
        /// </summary>
        private async Task SetUserSelectedLocationOption()
        {
            try
            {
                await _userSettingsService.SetUserLocationSettingAsync(UserSelectedLocationIndex);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(
                    Settings.MemberNumber,
                    "UserSettingsViewModel - SetUserSelectedLocationOption",
                    ex);
            }
        }
    }
}
