/*
 * Shown after sign-out. On arrival it clears the back stack and logs out through the
 * authentication service, then offers a button that returns to the login page with biometric
 * sign-in requested.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels.Navigation;
using MemberMobileApp.Views.Navigation;

namespace MemberMobileApp.ViewModels.Account
{
    public class LoggedOutViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        public LoggedOutViewModel(IAuthenticationService authenticationService
            )
        {
            Title = "Logged Out";
            _authenticationService = authenticationService;
        }

        public ICommand GoToLoginCommand => new Xamarin.Forms.Command(async () => await GoToLoginAsync());

        public override async Task InitializeAsync(object navigationData)
        {
            await NavigationService.RemoveBackStackAsync();
            // LogoutAsync is awaited during page initialization, whether or not the user later
            // taps the button.
            await _authenticationService.LogoutAsync();
            await base.InitializeAsync(navigationData);
        }

        private async Task GoToLoginAsync()
        {
            try
            {
                // The back stack is cleared after navigating, so this page is dropped as well.
                await NavigationService.NavigateToAsync<AccountViewModel, CustomNavigationView>(new LoginInput { UseBiometricLogin = true });
                await NavigationService.RemoveBackStackAsync();
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Helpers.Settings.UserId, "LoggedOutViewModel - GoToLoginAsync", ex);
            }

        }


    }
}
