using System;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.ViewModels.Account;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.Views.Navigation;
using Xamarin.Forms;

namespace MemberMobileApp.Services.Navigation
{
    /// <summary>
    /// View-model-first navigation: X.ViewModels.A.BViewModel opens the page X.Views.A.BView (the
    /// inverse of ViewModelLocator), and once the page is placed its view model is initialized with
    /// the parameter.
    /// </summary>
    public class NavigationService : INavigationService
    {
        public ViewModelBase PreviousPageViewModel
        {
            get
            {
                var stack = CurrentNavigation.NavigationStack;
                return stack.Count > 1 ? stack[stack.Count - 2].BindingContext as ViewModelBase : null;
            }
        }

        /// <summary>
        /// The pages that are pushed onto: the drawer's detail stack, else the main page's.
        /// </summary>
        private static INavigation CurrentNavigation => Application.Current.MainPage is MasterDetailPage drawer
            ? drawer.Detail.Navigation
            : Application.Current.MainPage.Navigation;

        public Task InitializeAsync()
        {
            return NavigateToAsync<AccountViewModel, CustomNavigationView>(new LoginInput { UseBiometricLogin = true });
        }

        public Task NavigateToAsync<TViewModel>(object parameter = null) where TViewModel : ViewModelBase
        {
            return NavigateToAsync(typeof(TViewModel), parameter);
        }

        public Task NavigateToAsync<TViewModel, TNavigationType>(object parameter = null) where TViewModel : ViewModelBase
        {
            return NavigateToAsync(typeof(TViewModel), parameter, typeof(TNavigationType));
        }

        /// <summary>
        /// No navigation type pushes the page onto the current stack. NavigationDrawerView shows it
        /// as the drawer's detail, creating the drawer if the main page is not one yet. Any other
        /// type becomes the main page with the page as its root, e.g. a new CustomNavigationView.
        /// </summary>
        public async Task NavigateToAsync(Type viewModelType, object parameter = null, Type navigationType = null)
        {
            var page = CreatePage(viewModelType);

            if (navigationType == typeof(NavigationDrawerView))
            {
                if (!(Application.Current.MainPage is NavigationDrawerView drawer))
                {
                    drawer = new NavigationDrawerView();
                    Application.Current.MainPage = drawer;
                }
                drawer.Detail = new CustomNavigationView(page);
                drawer.IsPresented = false;
            }
            else if (navigationType != null)
            {
                Application.Current.MainPage = (Page)Activator.CreateInstance(navigationType, page);
            }
            else
            {
                await CurrentNavigation.PushAsync(page);
            }

            await ((ViewModelBase)page.BindingContext).InitializeAsync(parameter);
        }

        public Task RemoveLastFromBackStackAsync()
        {
            var stack = CurrentNavigation.NavigationStack;
            if (stack.Count >= 2)
                CurrentNavigation.RemovePage(stack[stack.Count - 2]);
            return Task.CompletedTask;
        }

        public Task RemoveBackStackAsync()
        {
            var stack = CurrentNavigation.NavigationStack.ToList();
            foreach (var page in stack.Take(stack.Count - 1))
                CurrentNavigation.RemovePage(page);
            return Task.CompletedTask;
        }

        public Task RemoveAllInstances<TViewModel>()
        {
            var stack = CurrentNavigation.NavigationStack.ToList();
            foreach (var page in stack.Take(stack.Count - 1).Where(p => p.BindingContext is TViewModel))
                CurrentNavigation.RemovePage(page);
            return Task.CompletedTask;
        }

        public Task GoBackAsync()
        {
            return CurrentNavigation.PopAsync();
        }

        private static Page CreatePage(Type viewModelType)
        {
            var viewName = viewModelType.FullName.Replace(".ViewModels.", ".Views.");
            viewName = viewName.Substring(0, viewName.Length - "Model".Length);
            var viewType = viewModelType.Assembly.GetType(viewName)
                ?? throw new ArgumentException($"No page {viewName} for {viewModelType.Name}");
            return (Page)Activator.CreateInstance(viewType);
        }
    }
}
