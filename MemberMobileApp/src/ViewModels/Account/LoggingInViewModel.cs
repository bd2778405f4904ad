/*
 * Performs the actual sign-in behind a loading screen and routes the user by the result. The
 * navigation data chooses the path: a LoginRequest from AccountViewModel goes through Login, a
 * string is treated as an identity-server redirect URL and goes through Callback, and anything
 * else goes back to login. Login also maintains the cached username and fingerprint credentials
 * that AccountViewModel reads. Both paths end by clearing ShowLoading, and failures appear through
 * ShowLoginError, LoginErrorMessage and TryAgainCommand.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.ProactiveLoading;
using MemberMobileApp.Services.Session;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels.Common;
using MemberMobileApp.ViewModels.Navigation;
using MemberMobileApp.Views.Navigation;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Account
{
    public class LoggingInViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly ICacheService _cacheService;
        private readonly IProactiveLoader _proactiveLoader;
        private readonly ISessionService _sessionService;

        private bool _showLoginError;
        private string _loginErrorMessage;
        /// <summary>
        /// Set from the request's SaveFingerPrint in Login. It chooses the failure message and is
        /// passed on as FailedBiometricLogin when returning to login.
        /// </summary>
        private bool _isFingerprintLogin;

        /// <summary>
        /// Starts true so the spinner shows before Login or Callback runs. It stays true when
        /// navigation data is null, because neither method runs then.
        /// </summary>
        private bool _showLoading = true;


        #region Properties
        public LoggingInViewModel(
            IAuthenticationService authenticationService,
            ICacheService cacheService,
            IProactiveLoader proactiveLoader,
            ISessionService sessionService
            )
        {
            _authenticationService = authenticationService;
            _cacheService = cacheService;
            _proactiveLoader = proactiveLoader;
            _sessionService = sessionService;

            Title = "Logging in...";
        }

        public bool ShowLoading
        {
            get => _showLoading;
            set
            {
                _showLoading = value;
                RaisePropertyChanged(() => ShowLoading);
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

        public string LoginErrorMessage
        {
            get => _loginErrorMessage;
            set
            {
                _loginErrorMessage = value;
                RaisePropertyChanged(() => LoginErrorMessage);
            }
        }

        public ICommand TryAgainCommand => new Command(async () => await TryAgainAsync());
        #endregion

        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                await NavigationService.RemoveBackStackAsync();
                //Clear out previous logins idle time. 
                await _sessionService.SetIdleTimeAsync();
                // A null navigationData skips the switch entirely: no sign-in, no redirect, and
                // the loading state is left on.
                if (navigationData != null)
                {
                    switch (navigationData)
                    {
                        case LoginRequest request:
                            //Proceed with login procedure.
                            await Login(request);
                            break;
                        case string url:
                            //Successful MFA login, send to landing page.
                            await Callback(url);
                            break;
                        default:
                            //User is not authenticated unless there is valid navigation data passed in, direct them to login.
                            await GoToLogin(false);
                            break;
                    }

                }


                await base.InitializeAsync(navigationData);
            }
            catch (Exception ex)
            {
                // Login, Callback and GoToLogin catch their own exceptions; failures that reach
                // this handler are only logged.
                await LoggingService.ExceptionLogging(Helpers.Settings.UserId, "LoggingInViewModel - InitializeAsync", ex);
            }
        }


        #region Methods

        /// <summary>
        /// Authenticates with the request's credentials and all client scopes joined by single
        /// spaces, updates the remembered-login cache, then routes by the LoginResult.
        /// </summary>
        private async Task Login(LoginRequest loginRequest)
        {
            try
            {
                LoginResult login = await _authenticationService.LoginAsync(loginRequest.UserName, loginRequest.Password, string.Join(" ", GlobalSettings.ClientScopes));
                _isFingerprintLogin = loginRequest.SaveFingerPrint;

                // The cache is updated only when Settings.IsAuthenticated is true after the call.
                // A failed attempt leaves the remembered username and fingerprint credentials
                // untouched here; only the default case below deletes them.
                if (Settings.IsAuthenticated)
                {
                    if (loginRequest.SaveFingerPrint)
                    {
                        // Caches the whole request, password included, in the Secure store;
                        // AccountViewModel.FingerprintAuthAsync later replays it.
                        await _cacheService.SetCachedValue(CacheLocation.Secure, "UserLogin", loginRequest);
                    }

                    // Without SaveFingerPrint, any previously cached credentials are removed, so
                    // turning fingerprint login off takes effect at the next successful sign-in.
                    if (!loginRequest.SaveFingerPrint)
                    {
                        if (await _cacheService.Exists<LoginRequest>(CacheLocation.Secure, "UserLogin"))
                        {
                            await _cacheService
                                .DeleteCachedValue<LoginRequest>(CacheLocation.Secure, "UserLogin");
                        }
                    }

                    if (loginRequest.SaveUsername)
                    {
                        // Username and SaveUsername are written and deleted as a pair, matching
                        // AccountViewModel.InitializeAsync, which restores the username only when
                        // both keys exist.
                        await _cacheService.SetCachedValue(CacheLocation.LocalMachine, "Username", loginRequest.UserName);
                        await _cacheService.SetCachedValue(CacheLocation.LocalMachine, "SaveUsername", true);
                    }

                    if (!loginRequest.SaveUsername)
                    {
                        bool saveUsernameChecked = await _cacheService.Exists<bool>(CacheLocation.LocalMachine, "SaveUsername");
                        // Deletion happens only when both keys exist; if just one exists, neither
                        // is removed.
                        if (await _cacheService.Exists<string>(CacheLocation.LocalMachine, "Username") && saveUsernameChecked)
                        {
                            await _cacheService.DeleteCachedValue<string>(CacheLocation.LocalMachine, "Username");
                            await _cacheService.DeleteCachedValue<bool>(CacheLocation.LocalMachine, "SaveUsername");
                        }
                    }
                }

                // Base on the auth result, redirect the user to the appropriate page. No
                // Connection, invalid credentials, or successful login. 
                switch (login)
                {
                    case LoginResult.Succeeded:
                        // Marked before the background load starts, so the home page waits for it.
                        Settings.IsUserInfoLoading = true;
                        // Both loads are queued through ThreadHelper before the landing page is
                        // opened.
                        await Helpers.ThreadHelper.RunProcessInBackground(() =>
                        {
                            _proactiveLoader.LoadAfterSuccessfulLogin();
                        });

                        await Helpers.ThreadHelper.RunProcessInBackground(() =>
                        {
                            _proactiveLoader.LoadIdCards();
                        });

                        await NavigationService.NavigateToAsync<LandingViewModel, NavigationDrawerView>();
                        break;
                    // Opens the identity server's member-role confirmation page in the browser for
                    // the current Settings.UserId. No error is shown and no in-app navigation
                    // happens.
                    case LoginResult.MemberUnknown:
                        await
                            BrowserHelper.Open(
                                _authenticationService.CreateGeneralIdentityServerRequest("confirmrole/ismember",
                                    $"userId={Helpers.Settings.UserId}"),
                                true);
                        break;
                    case LoginResult.MfaNotComplete:
                        // The cached access token is deleted before the code-sending page opens,
                        // so Callback's token check finds none until MFA completes. The page
                        // redirects to the devicemfa path that Callback parses.
                        await _cacheService
                            .DeleteCachedValue<string>(CacheLocation.Secure, "brarodormemberapp_accesstoken");
                        await BrowserHelper.Open(
                            _authenticationService
                                .CreateGeneralIdentityServerRequest("account/sendcode",
                                    $"userId={Helpers.Settings.UserId}&path=1&selectedProvider=Email&redirectUri=brarodormemberapp://devicemfa"),
                            true);
                        break;
                    case LoginResult.NoConnectivity:
                        await NavigationService.NavigateToAsync<NetworkDownViewModel, NavigationDrawerView>();
                        break;
                    // A trust failure shows a fixed message and keeps the cached credentials,
                    // unlike the default case.
                    case LoginResult.TrustFailure:
                        LoginErrorMessage = "We are unable to log you in right now because your app cannot establish a trusted connection to Brarodor Health.";
                        ShowLoginError = true;
                        break;
                    default:
                        // Any other result counts as rejected credentials. For a request with
                        // SaveFingerPrint set, the cached UserLogin is deleted, so
                        // FingerprintAuthAsync finds nothing and stops replaying a password that
                        // no longer works.
                        if (_isFingerprintLogin)
                        {
                            await _cacheService
                                .DeleteCachedValue<LoginRequest>(CacheLocation.Secure, "UserLogin");
                            LoginErrorMessage = "We've detected that you tried to login using a fingerprint that failed. This may be because you recently changed your password. Please re-enter your credentials to update your password.";
                        }
                        else
                        {
                            LoginErrorMessage = "Invalid username and/or password. Please try again.";
                        }

                        ShowLoginError = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // An unexpected exception shows a generic message instead of routing anywhere.
                LoginErrorMessage = "We are unable to log you in right now. Please try again.";
                ShowLoginError = true;
                await LoggingService.ExceptionLogging(Settings.UserId, "LoggingInViewModel - Login", ex);
            }
            finally
            {
                // Runs on every outcome, including navigation away, so the spinner is always
                // turned off when Login ends.
                ShowLoading = false;
            }
        }

        /// <summary>
        /// Handles a redirect URL from the identity server. A devicemfa URL carrying a GUID marks
        /// the device as MFA-complete and opens the verified page. Other app-scheme URLs go to
        /// IdentityServerLoginCallback. After that, a cached access token decides between the
        /// landing page and login.
        /// </summary>
        private async Task Callback(string url)
        {
            try
            {

                // Decoding happens before matching, so %3D becomes = and the later split sees it.
                // IdentityServerLoginCallback receives the original undecoded url.
                string unescapedUrl = WebUtility.UrlDecode(url);
                // Main Login Callback
                if (unescapedUrl.Contains("brarodormemberapp://") && unescapedUrl.Contains("devicemfa"))
                {
                    unescapedUrl = unescapedUrl.Replace("brarodormemberapp://", "");

                    //Parse the user id back from url. 
                    string[] splitUrl = unescapedUrl.Split('=');

                    // Once the scheme is stripped, the rest must contain exactly one =, such as a
                    // path with a single name=value query whose value is a GUID, which splits into
                    // two parts. A second = gives three parts, and a non-GUID value fails
                    // TryParse; both fall through to the access-token check below.
                    if (splitUrl.Length == 2 && Guid.TryParse(splitUrl[1], out Guid result))
                    {
                        // The GUID is stored in its standard hyphenated form as the user id.
                        Helpers.Settings.UserId = result.ToString();
                        await _authenticationService.SetMultiFactorStatusForDevice(true);
                        await NavigationService.NavigateToAsync<AccountVerifiedViewModel, NavigationDrawerView>();
                        await NavigationService.RemoveLastFromBackStackAsync();
                        return;
                    }
                }
                else if (unescapedUrl.Contains("brarodormemberapp://") && unescapedUrl != "brarodormemberapp://")
                {
                    await _authenticationService.IdentityServerLoginCallback(url);
                }

                // A non-empty cached access token is the only sign of success here; without one,
                // the user returns to login with biometric sign-in requested.
                if (!string.IsNullOrEmpty(await _cacheService.GetCachedValue<string>(CacheLocation.Secure,
                    "brarodormemberapp_accesstoken")))
                {
                    await NavigationService
                        .NavigateToAsync<LandingViewModel, NavigationDrawerView>();
                    await NavigationService.RemoveLastFromBackStackAsync();
                }
                else
                {
                    await GoToLogin(true);
                }
            }
            catch (Exception ex)
            {
                // Any failure returns to login without the biometric prompt.
                Debug.WriteLine(ex);
                await GoToLogin(false);
            }
            finally
            {
                ShowLoading = false;
            }
        }

        private async Task TryAgainAsync()
        {
            await GoToLogin(true);
        }

        /// <summary>
        /// Navigates to AccountViewModel, passing whether to prompt for a fingerprint and whether
        /// the last Login was a fingerprint-enabled attempt.
        /// </summary>
        private async Task GoToLogin(bool useBiometricLogin)
        {
            try
            {
                await NavigationService.NavigateToAsync<AccountViewModel>(new LoginInput { UseBiometricLogin = useBiometricLogin, FailedBiometricLogin = _isFingerprintLogin });
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "LoggingInViewModel - GoToLogin", ex);
            }
        }
        #endregion
    }
}
