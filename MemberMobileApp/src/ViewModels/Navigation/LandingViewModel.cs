/*
 * Backs the landing screen: shows the signed-in member's number, first name and primary care
 * provider from the secure cache, plus a list of navigation shortcuts. InitializeAsync drives
 * everything. It loads member info now, or waits for the ProactiveLoader's
 * "AfterSuccessfulLoginComplete" message if login loading is still running. It then builds the
 * filtered menu and fills in claim and referral counts as subtitles. Each load step catches and
 * logs its own exceptions, so a failure leaves the screen partly filled instead of stopping
 * initialization.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Models.Claims;
using MemberMobileApp.Models.Navigation;
using MemberMobileApp.Models.Referrals;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.Claims;
using MemberMobileApp.Services.Coverage;
using MemberMobileApp.Services.ProactiveLoading;
using MemberMobileApp.Services.Referrals;
using MemberMobileApp.Services.UserSettings;
using MemberMobileApp.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Navigation
{
    public class LandingViewModel : ViewModelBase
    {
        private readonly ICoverageService _coverageService;
        private readonly IClaimsService _claimsService;
        private readonly IReferralService _referralService;
        private readonly IUserSettingsService _userSettingsService;
        private readonly ICacheService _cacheService;

        private string _memberNumber;
        private string _memberName;
        private string _pcpName;
        private ObservableCollection<NavigationDrawerItem> _menuItems;
        private bool _isMemberInfoLoaded;
        /// <summary>
        /// Starts true so the loading state shows from the first binding until LoadMemberInfo
        /// finishes.
        /// </summary>
        private bool _isMemberInfoLoading = true;
        /// <summary>
        /// Guards NavigateAsync so only one navigation from this screen runs at a time.
        /// </summary>
        private bool isNavigating;

        public LandingViewModel(
            ICoverageService coverageService,
            IUserSettingsService userSettingsService,
            IClaimsService claimsService,
            IReferralService referralService,
            ICacheService cacheService)
        {
            _coverageService = coverageService;
            _userSettingsService = userSettingsService;
            _claimsService = claimsService;
            _referralService = referralService;
            _cacheService = cacheService;

            Title = "Welcome!";
        }

        public string MemberNumber
        {
            get { return _memberNumber; }
            set
            {
                _memberNumber = value;
                RaisePropertyChanged(() => MemberNumber);
            }
        }

        public string MemberName
        {
            get { return _memberName; }
            set
            {
                _memberName = value;
                RaisePropertyChanged(() => MemberName);
            }
        }

        public string PcpName
        {
            get { return _pcpName; }
            set
            {
                _pcpName = value;
                RaisePropertyChanged(() => PcpName);
            }
        }

        public ObservableCollection<NavigationDrawerItem> MenuItems
        {
            get { return _menuItems; }
            set
            {
                _menuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        public bool IsMemberInfoLoading
        {
            get { return _isMemberInfoLoading; }
            set
            {
                _isMemberInfoLoading = value;
                RaisePropertyChanged(() => IsMemberInfoLoading);
            }
        }

        public bool IsMemberInfoLoaded
        {
            get { return _isMemberInfoLoaded; }
            set
            {
                _isMemberInfoLoaded = value;
                RaisePropertyChanged(() => IsMemberInfoLoaded);
            }
        }

        public System.Windows.Input.ICommand NavigationItemCommand => new Command<NavigationDrawerItem>(async (item) =>
        {
            await NavigateAsync(item);
        });

        /// <summary>
        /// The menu steps run whether or not member info is ready, because they depend only on
        /// MenuItems and the member number in Settings.
        /// </summary>
        public override async Task InitializeAsync(object navigationData)
        {
            await base.InitializeAsync(navigationData);

            // When login loading has not finished, the cache may not yet hold the welcome message,
            // so reading is deferred until the loader's completion message arrives.
            if (Settings.IsUserInfoLoading || !Settings.IsUserInfoLoadComplete)
                MessagingCenter.Subscribe<ProactiveLoader>(this, "AfterSuccessfulLoginComplete", MemberInfoLoaded);
            else
                await LoadMemberInfo();

            // LoadMenuItems must finish first, because LoadSubHeaders reads and replaces
            // MenuItems.
            await LoadMenuItems();
            await LoadSubHeaders();
        }

        /// <summary>
        /// Has the void-returning form the MessagingCenter callback requires, and only forwards to
        /// LoadMemberInfo.
        /// </summary>
        private async void MemberInfoLoaded(ProactiveLoader sender)
        {
            await LoadMemberInfo();
        }

        /// <summary>
        /// Reads the WelcomeMessage the login flow cached and copies its fields into the bound
        /// properties.
        /// </summary>
        private async Task LoadMemberInfo()
        {
            try
            {
                var welcomeMessage = await _cacheService.GetCachedValue<WelcomeMessage>(CacheLocation.Secure, nameof(WelcomeMessage));

                MemberNumber = welcomeMessage?.MemberNumber;
                // With no cached message the fields become null and MemberName becomes just "!".
                MemberName = $"{welcomeMessage?.FirstName}!";
                PcpName = welcomeMessage?.Pcp;
                IsMemberInfoLoaded = true;
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.UserId, "LandingViewModel - LoadMemberInfo", ex);
            }
            finally
            {
                // Runs on success and on failure, so the loading state always ends.
                IsMemberInfoLoading = false;
            }
        }

        private async Task LoadMenuItems()
        {
            try
            {
                // Yields once before the list is built.
                await Task.Delay(1);

                // Keeps every drawer item except Home, OnDemandContent and AllSettings, sorted by
                // Id.
                var navigationItems = NavigationDrawerItem.GetAll()
                                                          .Where(x => x.Id != (int)AppNavigationMenuItem.Home
                                                                      && x.Id != (int)AppNavigationMenuItem.OnDemandContent
                                                                      && x.Id != (int)AppNavigationMenuItem.AllSettings)
                                                          .OrderBy(x => x.Id);

                MenuItems = new ObservableCollection<NavigationDrawerItem>(navigationItems);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "LandingViewModel - LoadMenuItems", ex);
            }
        }

        /// <summary>
        /// Asks the claims and referral services for counts one item at a time, puts them in the
        /// matching item's Subtitle, and copies every item into a new list. Assigning a new
        /// collection raises the MenuItems change so the bound list shows the subtitles.
        /// </summary>
        private async Task LoadSubHeaders()
        {
            try
            {
                var newItems = new List<NavigationDrawerItem>();

                foreach (var item in MenuItems)
                {
                    if (item.Id == (int)AppNavigationMenuItem.Claims)
                    {
                        // Called only when the menu holds a Claims item, and awaited before the
                        // loop moves on.
                        var claims = await _claimsService.GetClaimsCount(Settings.MemberNumber);
                        var claimsCount = claims?.Data?.Results?.FirstOrDefault();

                        if (claimsCount != null)
                        {
                            // For example, 2 pending and 5 posted give "2 Pending, 5 Paid"; 0
                            // pending and 5 posted give "5 Paid".
                            var claimSubheader = claimsCount.TotalPending > 0 ? $"{claimsCount.TotalPending} Pending, " : string.Empty;
                            claimSubheader += $"{claimsCount.TotalPosted} Paid";

                            item.Subtitle = claimSubheader;
                        }
                    }

                    if (item.Id == (int)AppNavigationMenuItem.Referrals)
                    {
                        var referrals = await _referralService.GetReferralCount(Settings.MemberNumber);
                        var referralsCount = referrals?.Data?.Results?.FirstOrDefault();

                        if (referralsCount != null)
                            item.Subtitle = $"{referralsCount.TotalApproved} Approved";
                    }

                    newItems.Add(new NavigationDrawerItem
                    {
                        Id = item.Id,
                        Title = item.Title,
                        Subtitle = item.Subtitle,
                        ViewModelType = item.ViewModelType,
                        NavigationViewType = item.NavigationViewType,
                        FontAwesomeIcon = item.FontAwesomeIcon,
                        IconColorHex = item.IconColorHex
                    });
                }

                // If any awaited call throws, this line is skipped and MenuItems keeps the list
                // without subtitles.
                MenuItems = new ObservableCollection<NavigationDrawerItem>(newItems);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "LandingViewModel - LoadSubHeaders", ex);
            }
        }

        private async Task NavigateAsync(NavigationDrawerItem item)
        {
            // A tap that arrives while a navigation is in progress is ignored.
            if (!isNavigating)
            {
                isNavigating = true;
                try
                {
                    // Items with no ViewModelType do nothing. Items with no NavigationViewType
                    // open inside NavigationDrawerView.
                    if (item.ViewModelType != null)
                        await NavigationService.NavigateToAsync(item.ViewModelType, null, item.NavigationViewType ?? typeof(Views.Navigation.NavigationDrawerView));
                }
                catch (Exception ex)
                {
                    await LoggingService.ExceptionLogging(Settings.MemberNumber, "LandingViewModel - NavigateAsync", ex);
                }
                // Cleared once the navigation completes or its exception is logged, so the next
                // tap is accepted.
                isNavigating = false;
            }
        }
    }
}
