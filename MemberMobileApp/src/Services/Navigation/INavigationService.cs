/*
 * Navigation is view-model-first: a caller names a ViewModelBase subtype, by generic argument or
 * by Type, plus an optional parameter. The service also trims the back stack and exposes the
 * previous page's view model.
 */
using MemberMobileApp.ViewModels.Base;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MemberMobileApp.Services.Navigation
{
    public interface INavigationService
    {
        ViewModelBase PreviousPageViewModel { get; }

        Task InitializeAsync();

        Task NavigateToAsync<TViewModel>(object parameter = null) where TViewModel : ViewModelBase;

        /// <summary>
        /// The second type argument has no constraint, and the Type-based overload takes the same
        /// choice through its optional navigationType parameter.
        /// </summary>
        Task NavigateToAsync<TViewModel, TNavigationType>(object parameter = null) where TViewModel : ViewModelBase;

        Task NavigateToAsync(Type viewModelType, object parameter = null, Type navigationType = null);

        Task RemoveLastFromBackStackAsync();

        Task RemoveBackStackAsync();

        Task RemoveAllInstances<TViewModel>();

        Task GoBackAsync();
    }
}
