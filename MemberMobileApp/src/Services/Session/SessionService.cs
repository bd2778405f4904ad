using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Services.Cache;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MemberMobileApp.Services.Session
{
    public class SessionService : ISessionService
    {
        #region Constructor
        private readonly ICacheService _cacheService;
        private readonly Authentication.IAuthenticationService _authenticationService;
        private readonly Navigation.INavigationService _navigationService;

        public SessionService(ICacheService cacheService, Authentication.IAuthenticationService authenticationService, Navigation.INavigationService navigationService)
        {
            _cacheService = cacheService;
            _authenticationService = authenticationService;
            _navigationService = navigationService;
        }
        #endregion

        /// <summary>
        /// Checks for user session expiration when app resumes
        /// </summary>
        public async Task OnResumeSessionCheckerAsync()
        {
            if (await HasExceededIdleTimeLimitAsync())
            {
                await LogoutAndRedirectToLoginAsync();
            }
        }

        /// <summary>
        /// Checks for user session expiration on navigation, otherwise refreshes the idle time
        /// </summary>
        public async Task NavigationSessionCheckerAsync()
        {
            bool isIdle = await HasExceededIdleTimeLimitAsync();

            bool isMainOnRootPage = false;
            if (Application.Current.MainPage is Views.Navigation.NavigationDrawerView drawerView)
            {
                // Only the top page of the drawer's detail stack is checked, by its type name; the
                // landing view is exempt from the timeout alert.
                isMainOnRootPage = drawerView.Detail.Navigation.NavigationStack[drawerView.Detail.Navigation.NavigationStack.Count - 1].ToString().Contains("LandingView");
            }

            // An expired session on the landing page falls through to the else branch and simply
            // restarts the timer.
            if (isIdle && !isMainOnRootPage)
            {
                await Application.Current.MainPage.DisplayAlert("Session Expired!", "You have timed out", "OK");
                await LogoutAndRedirectToLoginAsync();
            }
            else
            {
                await SetIdleTimeAsync(System.DateTime.Now);
            }
            
        }

        /// <summary>
        /// Logs user out, redirects to login screen
        /// </summary>
        /// <returns></returns>
        private async Task LogoutAndRedirectToLoginAsync()
        {
            // The idle time is cleared first so the next check sees no session and does not
            // trigger a second logout.
            await SetIdleTimeAsync(null);
            await _authenticationService.LogoutAsync();
            // The login screen is opened with biometric login requested.
            await _navigationService.NavigateToAsync<ViewModels.Account.AccountViewModel, Views.Navigation.CustomNavigationView>(new LoginInput { UseBiometricLogin = true });
        }

        /// <summary>
        /// Set time the user has inactivity
        /// </summary>
        /// <param name="time">Last interaction with app</param>
        public async Task SetIdleTimeAsync(System.DateTime? time = null)
        {
            await _cacheService.SetCachedValue<string>(CacheLocation.LocalMachine, "idle_time", time?.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets time of where user had inactivity in app
        /// </summary>
        /// <returns>Time of inactivity</returns>
        public async Task<System.DateTime?> GetIdleTimeAsync()
        {
            var idleTime = await _cacheService.GetCachedValue<string>(CacheLocation.LocalMachine, "idle_time");
            // A null or empty value means no session is being tracked; the invariant culture
            // matches the format used when writing.
            return string.IsNullOrEmpty(idleTime) ? (System.DateTime?)null : System.Convert.ToDateTime(idleTime, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Checks if user is idle, used when app resumes
        /// </summary>
        /// <returns>True: has exceeded inactive time limit</returns>
        private async Task<bool> HasExceededIdleTimeLimitAsync()
        {
            var idleTime = await GetIdleTimeAsync();
            // No stored time never counts as idle; the limit is strictly more than 15 minutes, so
            // 15 minutes exactly is still active.
            return idleTime.HasValue && (System.DateTime.Now - idleTime.Value).TotalMinutes > 15;
        }
    }
}
