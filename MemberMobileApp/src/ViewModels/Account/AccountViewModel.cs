/*
 * Drives the login screen. It decides which remember-me switch to show, restores a saved username,
 * and either signs in by fingerprint or packages the typed credentials into a LoginRequest. Every
 * sign-in ends by navigating to LoggingInViewModel with that request; that view model does the
 * real authentication and writes the cache keys read here. Preferences live in the LocalMachine
 * cache, and stored credentials live in the Secure cache under UserLogin. Register and
 * forgot-password clear tokens and then open identity-server pages in the browser.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.ViewModels.Base;
using Plugin.Fingerprint;
using Xamarin.Forms;
using MemberMobileApp.ViewModels.Navigation;
using MemberMobileApp.Views.Navigation;

namespace MemberMobileApp.ViewModels.Account
{
    public class AccountViewModel : ViewModelBase
    {

        #region Fields

        /// <summary>
        /// Used only to clear tokens and build identity-server page addresses; the actual sign-in
        /// happens in LoggingInViewModel.
        /// </summary>
        private readonly IAuthenticationService _authenticationService;
        private readonly ICacheService _cacheService;

        private string _username;
        private string _password;
        private bool _showLoginError;
        private bool _showInitLoad;

        /// <summary>
        /// InitializeAsync makes exactly one of the save-username and biometrics switches visible,
        /// depending on whether the device reports biometric authentication as available.
        /// </summary>
        private bool _isSaveUsernameChecked;
        private bool _isSaveUsernameSwitchVisible;
        private bool _isBiometricsChecked;
        private bool _isBiometricsSwitchVisible;

        #endregion

        #region Properties
        public AccountViewModel(IAuthenticationService authenticationService, ICacheService cacheService)
        {
            _authenticationService = authenticationService;
            _cacheService = cacheService;
            Title = "Brarodor Health";
        }

        public string UserName
        {
            get => _username;
            set
            {
                _username = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public bool ShowLoginError
        {
            get => _showLoginError;
            set
            {
                _showLoginError = value;
                RaisePropertyChanged(() => ShowLoginError);
            }
        }

        public bool IsSaveUsernameChecked
        {
            get => _isSaveUsernameChecked;
            set
            {
                _isSaveUsernameChecked = value;
                RaisePropertyChanged(() => IsSaveUsernameChecked);
            }
        }

        public bool IsSaveUsernameSwitchVisible {
            get => _isSaveUsernameSwitchVisible;
            set
            {
                _isSaveUsernameSwitchVisible = value;
                RaisePropertyChanged(() => IsSaveUsernameSwitchVisible);
            }

        }

        public bool IsBiometricsChecked
        {
            get => _isBiometricsChecked;
            set
            {
                _isBiometricsChecked = value;
                RaisePropertyChanged(() => IsBiometricsChecked);
            }
        }

        public bool IsBiometricsSwitchVisible
        {
            get => _isBiometricsSwitchVisible;
            set
            {
                _isBiometricsSwitchVisible = value;
                RaisePropertyChanged(() => IsBiometricsSwitchVisible);
            }
        }

        public bool ShowInitLoad
        {
            get => _showInitLoad;
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each get of these properties builds a new Command over the matching async method.
        /// </summary>
        public ICommand LoginCommand => new Command(async () => await LoginAsync());
        public ICommand BiometricToggledCommand => new Command(async () => await ToggleBiometricAsync());
        public ICommand RegisterCommand => new Command(async () => await RegisterAsync());
        public ICommand ForgotPasswordCommand => new Command(async () => await ForgotPasswordAsync());
        public ICommand PrivacyPolicyCommand => new Command(async () => await PrivacyPolicyAsync());
        public ICommand DisclaimerCommand => new Command(async () => await DisclaimerAsync());
        #endregion

        #region Methods

        /// <summary>
        /// Sets up the page on each navigation here. The back stack is cleared first, and any
        /// fingerprint sign-in is attempted only after the switches and username have been
        /// restored.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            await NavigationService.RemoveBackStackAsync();

            ShowLoginError = false;

            if (await CrossFingerprint.Current.IsAvailableAsync(true))
            {
                IsBiometricsSwitchVisible = true;
                IsSaveUsernameSwitchVisible = false;

                // ToggleBiometricAsync stores this preference. If it was never stored, the cached
                // value is null and the switch defaults to on.
                bool? isOn = await _cacheService.GetCachedValue<bool?>(CacheLocation.LocalMachine, "useBiometricsAtLogin");
                IsBiometricsChecked = isOn ?? true;
            }
            else
            {
                IsBiometricsSwitchVisible = false;
                IsSaveUsernameSwitchVisible = true;
            }

            // Only the existence of the SaveUsername key is checked here; its stored value is read
            // below. The username is restored only when both keys exist, and
            // LoggingInViewModel.Login writes them together and deletes them together.
            bool saveUsernameChecked = await _cacheService.Exists<bool>(CacheLocation.LocalMachine, "SaveUsername");

            if (await _cacheService.Exists<string>(CacheLocation.LocalMachine, "Username") && saveUsernameChecked)
            {
                UserName = await _cacheService.GetCachedValue<string>(CacheLocation.LocalMachine, "Username");
                IsSaveUsernameChecked = await _cacheService
                    .GetCachedValue<bool>(CacheLocation.LocalMachine, "SaveUsername");
            }

            // Only a LoginInput with UseBiometricLogin set triggers the fingerprint prompt; null
            // or any other navigation data just shows the form.
            if (navigationData is LoginInput login && login.UseBiometricLogin)
            {
                await FingerprintAuthAsync();
            }

            await base.InitializeAsync(navigationData);
        }
        /// <summary>
        /// Attempts a password-free sign-in by replaying the LoginRequest cached in the Secure
        /// store. If the prompt fails or is cancelled, nothing happens and the form stays on
        /// screen; any exception is logged and swallowed.
        /// </summary>
        private async Task FingerprintAuthAsync()
        {
            try
            {

                // Decides whether fingerprint login is allowed. If a useBiometrics string key
                // exists, the Settings.BiometricsSettings flag decides; otherwise the result is
                // whether the device reports biometrics as available.
                bool fingerprint = await _cacheService.Exists<string>(CacheLocation.LocalMachine, "useBiometrics")
                    ? Settings.BiometricsSettings
                    : await CrossFingerprint.Current.IsAvailableAsync(true);
                // UserLogin exists only after a successful sign-in with SaveFingerPrint set.
                // Without it there is nothing to replay, so no prompt is shown.
                if (fingerprint && await _cacheService.Exists<LoginRequest>(CacheLocation.Secure, "UserLogin"))
                {
                    var result = await CrossFingerprint.Current.AuthenticateAsync(
                        "Please use your fingerprint to confirm your identity.");
                    if (result.Authenticated)
                    {
                        var login = await _cacheService.GetCachedValue<LoginRequest>(CacheLocation.Secure, "UserLogin");
                        // The cached request still has SaveFingerPrint true, so LoggingInViewModel
                        // keeps it on success and deletes it if the stored password is rejected.
                        await NavigationService.NavigateToAsync<LoggingInViewModel>(login);
                    }
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "AccountViewModel - FingerprintAuthAsync", ex);
            }
        }

        /// <summary>
        /// Builds a LoginRequest from the form and hands it to LoggingInViewModel. A validation
        /// failure only sets ShowLoginError and stays on this page.
        /// </summary>
        private async Task LoginAsync()
        {
            try
            {
                ShowLoginError = false;

                // Mock-data mode skips validation and authentication and opens the landing page
                // directly.
                if (Settings.UseMockData)
                {
                    await NavigationService.NavigateToAsync<LandingViewModel, NavigationDrawerView>();
                    return;
                }

                // Whitespace-only input counts as empty: a password of three spaces trims to an
                // empty string and shows the error. The untrimmed values are what get sent.
                if (string.IsNullOrEmpty(UserName?.Trim()) || string.IsNullOrEmpty(Password?.Trim()))
                {
                    ShowLoginError = true;
                    return;
                }

                // A failed or cancelled fingerprint prompt does not stop the password sign-in. It
                // only leaves this flag false, so the credentials are not cached for fingerprint
                // use.
                bool useBiometricsLogin = false;
                // Confirm the fingerprint if the user would like to log in with biometrics. 
                if (IsBiometricsChecked)
                {
                    var authResult =
                        await CrossFingerprint.Current.AuthenticateAsync("Please use your fingerprint to confirm your identity.");
                    useBiometricsLogin = authResult.Authenticated;
                }


                // SaveFingerPrint is true only when the switch is on and the prompt succeeded.
                // LoggingInViewModel.Login uses it to store or delete the Secure UserLogin entry.
                var login = new LoginRequest
                {
                    UserName = UserName,
                    Password = Password,
                    SaveUsername = IsSaveUsernameChecked,
                    SaveFingerPrint = IsBiometricsChecked && useBiometricsLogin
                };

                await NavigationService.NavigateToAsync<LoggingInViewModel>(login);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "AccountViewModel - LoginAsync", ex);
            }
        }
        /// <summary>
        /// Persists the switch state on each toggle so the next InitializeAsync restores it;
        /// exceptions from the cache are not caught here.
        /// </summary>
        private async Task ToggleBiometricAsync()
        {
            await _cacheService.SetCachedValue<bool?>(CacheLocation.LocalMachine, "useBiometricsAtLogin",
                IsBiometricsChecked);
        }

        /// <summary>
        /// Opens the fixed privacy notice page; a failure to open the browser is logged, not shown.
        /// </summary>
        private async Task PrivacyPolicyAsync()
        {
            try
            {
                await BrowserHelper.Open(
                    "https://www.planprovider.example/about-us/notice-of-privacy-practices/", true);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "AccountViewModel - PrivacyPolicyAsync", exception);
            }
        }

        private async Task DisclaimerAsync()
        {
            try
            {
                await BrowserHelper.Open(
                    "https://www.planprovider.example/statement-of-nondiscrimination/", true);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "AccountViewModel - DisclaimerAsync", exception);
            }
        }

        /// <summary>
        /// Clears stored tokens before opening the identity-server registration page. The page's
        /// redirect uses the devicemfa path that LoggingInViewModel.Callback recognizes.
        /// </summary>
        private async Task RegisterAsync()
        {
            try
            {
                await _authenticationService.ClearTokens();
                await BrowserHelper.Open(
                    _authenticationService.CreateGeneralIdentityServerRequest("register",
                        "Audience=member&redirectUri=brarodormemberapp://devicemfa"), true);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "AccountViewModel - RegisterAsync", exception);
            }
        }

        /// <summary>
        /// Same flow as RegisterAsync, but for the forgot-password page.
        /// </summary>
        private async Task ForgotPasswordAsync()
        {
            try
            {
                await _authenticationService.ClearTokens();
                await BrowserHelper.Open(
                    _authenticationService.CreateGeneralIdentityServerRequest("account/forgotpassword",
                        "Audience=member&redirectUri=brarodormemberapp://devicemfa"), true);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "AccountViewModel - ForgotPasswordAsync", exception);
            }
        }
        #endregion

    }

}
