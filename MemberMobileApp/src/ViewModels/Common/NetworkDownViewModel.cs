using System.Windows.Input;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.ViewModels.Account;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels.Navigation;
using MemberMobileApp.Views.Navigation;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Common
{
    /// <summary>
    /// Shown when there is no connection: go on to the home page anyway, or back to login.
    /// </summary>
    public class NetworkDownViewModel : ViewModelBase
    {
        public ICommand UseAnywayCommand => new Command(async () => await NavigationService.NavigateToAsync<LandingViewModel, NavigationDrawerView>());

        public ICommand GoToLoginCommand => new Command(async () => await NavigationService.NavigateToAsync<AccountViewModel, CustomNavigationView>(new LoginInput { UseBiometricLogin = true }));
    }
}
