/*
 * Confirmation screen whose only action sends the user back to the login page and asks it to try
 * biometric sign-in straight away.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.Views.Navigation;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Account
{
    public class AccountVerifiedViewModel : ViewModelBase
    {
        public AccountVerifiedViewModel()
        {
            Title = "Brarodor Health";
        }

        public ICommand GoToLoginCommand => new Command(async () => await GoToLoginAsync());

        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);
        }

        private async Task GoToLoginAsync()
        {
            // UseBiometricLogin set to true makes AccountViewModel.InitializeAsync run its
            // fingerprint sign-in after the page is set up.
            await NavigationService.NavigateToAsync<AccountViewModel, CustomNavigationView>(new LoginInput { UseBiometricLogin = true });
        }
    }
}
