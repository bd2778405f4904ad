/*
 * Runs the navigation drawer's side menu: it lists every NavigationDrawerItem, supplies the logo
 * image, and opens the tapped item's view model. Before each navigation it closes the drawer
 * through the INavigationDrawerViewModel passed to the constructor. A flag plus a one-second delay
 * keeps rapid repeated taps from starting several navigations.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Navigation;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.Views.Navigation;
using Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SVG.Forms.Plugin.Abstractions;
using System.Reflection;

namespace MemberMobileApp.ViewModels.Navigation
{
    public class NavigationDrawerMasterViewModel : ViewModelBase
    {
        /// <summary>
        /// The drawer host whose open state is changed before each navigation.
        /// </summary>
        private readonly INavigationDrawerViewModel _navigationMaster;
        private ObservableCollection<NavigationDrawerItem> _menuItems;
        private bool isNavigating;

        public ObservableCollection<NavigationDrawerItem> MenuItems
        {
            get { return _menuItems; }
            set
            {
                _menuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        /// <summary>
        /// Builds a new SvgImage on each read from the logo resource embedded in the App assembly,
        /// sized 150 wide by 45 high.
        /// </summary>
        public SvgImage LogoSvg
        {
            get
            {
                var logoImage = new SvgImage
                {
                    SvgPath = "MemberMobileApp.images.hometown_health_logo.svg",
                    SvgAssembly = typeof(App).GetTypeInfo().Assembly,
                    HeightRequest = 45,
                    WidthRequest = 150
                };

                return logoImage;
            }
        }

        public NavigationDrawerMasterViewModel(INavigationDrawerViewModel navigationMaster)
        {
            try
            {
                _navigationMaster = navigationMaster;

                // Unlike the landing screen, this list is unfiltered and keeps the order GetAll
                // returns.
                MenuItems = new ObservableCollection<NavigationDrawerItem>();

                foreach (var item in NavigationDrawerItem.GetAll())
                    MenuItems.Add(item);
            }
            catch (Exception ex)
            {
                LoggingService.ExceptionLogging(Settings.UserId, "NavigationDrawerMasterViewModel - NavigationDrawerMasterViewModel", ex);
            }
        }

        public System.Windows.Input.ICommand NavigationItemCommand => new Command<NavigationDrawerItem>(async (item) =>
        {
            await NavigationItemActionAsync(item);
        });

        /// <summary>
        /// Items with no ViewModelType leave the drawer open and navigate nowhere, but still pass
        /// through the one-second delay.
        /// </summary>
        private async Task NavigationItemActionAsync(NavigationDrawerItem item)
        {
            // A tap while a navigation runs is dropped and leaves the guard to that navigation.
            if (isNavigating)
                return;
            try
            {
                if (item.ViewModelType != null && !isNavigating)
                {
                    isNavigating = true;
                    // Closes the drawer before the new page is shown.
                    _navigationMaster.SetIsPresented(false);
                    await NavigationService.NavigateToAsync(item.ViewModelType, null, item.NavigationViewType != null ? item.NavigationViewType : typeof(NavigationDrawerView));
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "NavigationDrawerMasterViewModel - NavigationItemActionAsync", ex);
            }
            // Keeps the guard set for one second after the tap, to absorb repeated taps while the
            // transition finishes.
            await Task.Delay(1000);
            isNavigating = false;
        }
    }
}
