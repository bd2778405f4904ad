/*
 * Wraps the Plugin.Settings store as typed static properties, each bound to one fixed string key,
 * with a default returned when nothing is stored. Every get and set goes straight to
 * CrossSettings.Current with no caching here. A value written anywhere is therefore seen by the
 * next read anywhere, and it persists across app restarts. The keys cover mock-data and design
 * modes, root-risk consent, sign-in state, user and member identity, device and app versions,
 * background-load progress, language, biometrics and location. The drawer menu item numbers are
 * declared here as well.
 */
using Plugin.Settings.Abstractions;
using Plugin.Settings;


namespace MemberMobileApp.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The store is indexed by these strings; renaming one leaves its old value under the old
        /// key, and reads fall back to the default.
        /// </summary>
        const string _useMockDataProperty = "use_mock_data";
        const string _isDesignModeProperty = "use_design_mode";
        const string _isDeviceRooted = "device_is_rooted";
        const string _userAcceptsRootRisk = "user_accepts_root_risk";
        const string _isAuthenticatedProperty = "is_authenticated";
        const string _userIdProperty = "user_id_property";

        /// <summary>
        /// Fetched on every access rather than held in a field, so the plugin's current
        /// implementation is used each time.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        /// <summary>
        /// Read by DependencyInjection when it registers services, so a change only takes effect
        /// after registration runs again.
        /// </summary>
        public static bool UseMockData
        {
            get
            {
                return AppSettings.GetValueOrDefault(_useMockDataProperty, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_useMockDataProperty, value);
            }
        }

        public static bool IsDesignMode
        {
            get
            {
                return AppSettings.GetValueOrDefault(_isDesignModeProperty, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_isDesignModeProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false, so a device for which nothing was stored counts as not rooted.
        /// </summary>
        public static bool IsDeviceRooted
        {
            get
            {
                return AppSettings.GetValueOrDefault(_isDeviceRooted, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_isDeviceRooted, value);
            }
        }

        /// <summary>
        /// Holds the answer to the root-risk prompt; once it is true, SecurityHelper does not show
        /// the prompt again on that install.
        /// </summary>
        public static bool UserAcceptsRootRisks
        {
            get
            {
                return AppSettings.GetValueOrDefault(_userAcceptsRootRisk, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_userAcceptsRootRisk, value);
            }
        }

        /// <summary>
        /// Only a stored flag: it reports whatever was last written, across restarts, without
        /// checking any session.
        /// </summary>
        public static bool IsAuthenticated
        {
            get
            {
                return AppSettings.GetValueOrDefault(_isAuthenticatedProperty, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_isAuthenticatedProperty, value);
            }
        }

        /// <summary>
        /// Falls back to an empty string, as the other string keys do, so unset and set-to-empty
        /// read the same.
        /// </summary>
        public static string UserId
        {
            get
            {
                return AppSettings.GetValueOrDefault(_userIdProperty, "");
            }
            set
            {
                AppSettings.AddOrUpdateValue(_userIdProperty, value);
            }
        }

        const string _appVersion = "app_version";
        public static string AppVersion
        {
            get
            {
                return AppSettings.GetValueOrDefault(_appVersion, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_appVersion, value);
            }
        }

        const string _appBuild = "app_build";
        /// <summary>
        /// Unlike the other string settings, this one defaults to "1.0" rather than empty.
        /// </summary>
        public static string AppBuild
        {
            get
            {
                return AppSettings.GetValueOrDefault(_appBuild, "1.0");
            }
            set
            {
                AppSettings.AddOrUpdateValue(_appBuild, value);
            }
        }

        const string _deviceType = "device_type";
        public static string DeviceType
        {
            get
            {
                return AppSettings.GetValueOrDefault(_deviceType, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_deviceType, value);
            }
        }

        const string _deviceVersion = "device_version";
        public static string DeviceVersion
        {
            get
            {
                return AppSettings.GetValueOrDefault(_deviceVersion, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_deviceVersion, value);
            }
        }

        const string _memberNumberProperty = "member_number";
        public static string MemberNumber
        {
            get
            {
                return AppSettings.GetValueOrDefault(_memberNumberProperty, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_memberNumberProperty, value);
            }
        }

        const string _memberproductProperty = "member_product";
        public static string MemberProduct
        {
            get
            {
                return AppSettings.GetValueOrDefault(_memberproductProperty, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_memberproductProperty, value);
            }
        }

        const string _isUserInfoLoadingProperty = "is_user_info_loading";
        /// <summary>
        /// The loading and loaded flags are separate keys, so they are read independently. Because
        /// they are persisted, a value written during one run is still there at the next launch.
        /// </summary>
        public static bool IsUserInfoLoading
        {
            get
            {
                return AppSettings.GetValueOrDefault(_isUserInfoLoadingProperty, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_isUserInfoLoadingProperty, value);
            }
        }

        const string _isUserInfoLoadedProperty = "is_user_info_loaded";
        public static bool IsUserInfoLoadComplete
        {
            get
            {
                return AppSettings.GetValueOrDefault(_isUserInfoLoadedProperty, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_isUserInfoLoadedProperty, value);
            }
        }

        const string _isProviderDirectoryAdvancedLoadingProperty = "is_provider_directory_advanced_loading";
        /// <summary>
        /// Persisted like the user-info pair, so a true left from one run is still true at the next
        /// launch until code writes false.
        /// </summary>
        public static bool IsProviderDirectoryAdvancedLoading
        {
            get
            {
                return AppSettings.GetValueOrDefault(_isProviderDirectoryAdvancedLoadingProperty, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_isProviderDirectoryAdvancedLoadingProperty, value);
            }
        }

        const string _isProviderDirectoryAdvancedLoadedProperty = "is_provider_directory_advanced_loaded";
        public static bool IsProviderDirectoryAdvancedLoaded
        {
            get
            {
                return AppSettings.GetValueOrDefault(_isProviderDirectoryAdvancedLoadedProperty, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_isProviderDirectoryAdvancedLoadedProperty, value);
            }
        }

        const string _languageSelectedProperty = "language_selected";
        public static string LanguageSelected
        {
            get
            {
                return AppSettings.GetValueOrDefault(_languageSelectedProperty, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_languageSelectedProperty, value);
            }
        }
        const string _biometricsProperty = "biometrics_on";
        public static bool BiometricsSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(_biometricsProperty, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_biometricsProperty, value);
            }
        }
        const string _islocationOnProperty = "location_on";
        /// <summary>
        /// The default argument is evaluated on every read, so
        /// AutoLocation.IsGeoLocationAvailable() runs even when a value is stored. Its result is
        /// used only when none is.
        /// </summary>
        public static bool IsLocationOn
        {
            get
            {
                return AppSettings.GetValueOrDefault(_islocationOnProperty, AutoLocation.IsGeoLocationAvailable());
            }
            set
            {
                AppSettings.AddOrUpdateValue(_islocationOnProperty, value);
            }
        }
        const string _locationProperty = "location_selected";
        public static int LocationSettings
        {
            get
            {
                // Defaults to the Gps option when nothing has been stored.
                return AppSettings.GetValueOrDefault(_locationProperty, AutoLocation.Gps);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_locationProperty, value);
            }
        }
    }

    /// <summary>
    /// The menu entries by NavigationDrawerItem Id. Explicit numbers keep each item's value fixed
    /// if items are reordered or inserted.
    /// </summary>
    public enum AppNavigationMenuItem
    {
        /// <summary>
        /// Numbering starts at 1, so default(AppNavigationMenuItem), which is 0, matches no menu
        /// item.
        /// </summary>
        PCP = 1,
        Home = 2,
        Providerdirectory = 3,
        Claims = 4,
        Benefits = 5,
        IDCards = 6,
        Referrals = 7,
        ContactUs = 8,
        AllSettings = 9,
        LogOut = 10,
        OnDemandContent = 11
    }
}
