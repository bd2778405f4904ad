/*
 * Hosts the navigation drawer. It holds the bindable open or closed state and handles logout.
 * Other view models, such as the drawer menu, close the drawer through SetIsPresented. Logout asks
 * the authentication service to sign out, then opens the logged-out page and clears the back
 * stack.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.ViewModels.Account;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.Views.Navigation;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;

namespace MemberMobileApp.ViewModels.Navigation
{
    public class NavigationDrawerViewModel : ViewModelBase, INavigationDrawerViewModel
    {
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// Bound to whether the drawer's menu pane is open.
        /// </summary>
        private bool _isPresented;

        public NavigationDrawerViewModel(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
        }

        public bool IsPresented
        {
            get { return _isPresented; }
            set
            {
                _isPresented = value;
                RaisePropertyChanged(() => IsPresented);
            }
        }

        /// <summary>
        /// The INavigationDrawerViewModel entry point, used so callers can change the state without
        /// the concrete type.
        /// </summary>
        public void SetIsPresented(bool isPresented)
        {
            IsPresented = isPresented;
        }

        public System.Windows.Input.ICommand LogoutCommand => new Command(async () =>
        {
            await LogoutAsync();
        });

        private async Task LogoutAsync()
        {
            try
            {
                var result = await _authenticationService.LogoutAsync();
                // In mock-data mode the service's answer is replaced, so logout always counts as
                // successful.
                if (Settings.UseMockData)
                    result = new LogoutResponse { Successful = true };

                // An unsuccessful logout leaves the user on the current page with no navigation.
                if (result.Successful)
                {
                    await NavigationService.NavigateToAsync<LoggedOutViewModel, CustomNavigationView>(null);
                    // Runs after the logged-out page is shown, removing the earlier pages so back
                    // navigation cannot return to them.
                    await NavigationService.RemoveBackStackAsync();
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "NavigationDrawerViewModel - LogoutAsync", ex);
            }
        }
    }
}
