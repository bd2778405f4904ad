/*
 * Backs the quick provider search page, binding a provider search box, a location box and two
 * filter switches, and turning them into autocomplete lists and a search request. InitializeAsync
 * fills the location picker options, then asks the shared search helper for a starting location
 * unless the device is offline. Typing in either box fetches suggestions once per pass over two
 * characters, and both boxes use the same service call, split by Ordinal. SearchCommand asks the
 * helper for location and coordinates, optionally adds the member's directories, and navigates to
 * the results page. The helper holds the place text, so this view model and the helper share that
 * value.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Helpers.ProviderDirectory;
using MemberMobileApp.Models.AutoLocation;
using MemberMobileApp.Models.Configuration;
using MemberMobileApp.Models.ProviderDirectory;
using MemberMobileApp.Services.ProactiveLoading;
using MemberMobileApp.Services.ProviderDirectory;
using MemberMobileApp.Services.RequestProvider;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels.Common;
using MemberMobileApp.Views.Navigation;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.ProviderDirectory
{
    public class ProviderQuickSearchViewModel : ViewModelBase
    {
        /// <summary>
        /// Fetches the autocomplete suggestions that both the provider box and the location box
        /// show.
        /// </summary>
        private readonly IProviderDirectoryService _providerDirectoryService;
        private readonly IProactiveLoader _proactiveLoader;
        /// <summary>
        /// Holds the search location state. SearchTextPlace reads and writes through it, and it
        /// supplies coordinates and directory names to searches.
        /// </summary>
        private IProviderSearchViewModelHelper _providerSearchViewModelHelper;
        private IRequestProvider _requestProvider;
        private bool _showNoConnection;
        private string _searchText;
        /// <summary>
        /// Set when a provider suggestion request has been made for the current run of text of two
        /// or more characters, and cleared when the text drops below two.
        /// </summary>
        private bool _autoFillProviderStarted;
        /// <summary>
        /// The same once-per-run guard as _autoFillProviderStarted, for the location box.
        /// </summary>
        private bool _autoFillLocationStarted;
        private bool _isNewPatientAcceptChecked;
        private bool _isInNetworkSearchChecked;
        /// <summary>
        /// Shared by both navigation commands, so a search tap also blocks the advanced search
        /// button for the same second, and the reverse.
        /// </summary>
        private bool isNavigating;
        /// <summary>
        /// Rewritten by the search and both autocomplete refreshes. It holds the member's
        /// directories only while the in-network switch is on, and is empty otherwise.
        /// </summary>
        private string _directoryNames = string.Empty;

        private ObservableCollection<AutoCompleteItem> _autocompleteList;

        private ObservableCollection<AutoCompleteItem> _autocompleteLocationList;

        private ObservableCollection<AutoLocationOption> _autoLocationOptions;
        private AutoLocationOption _autoLocationSelectedItem;

        public ProviderQuickSearchViewModel(IProviderDirectoryService providerDirectoryService, IProactiveLoader proactiveLoader, IProviderSearchViewModelHelper providerSearchViewModelHelper, IRequestProvider requestProvider)
        {
            _providerDirectoryService = providerDirectoryService;
            _proactiveLoader = proactiveLoader;
            _providerSearchViewModelHelper = providerSearchViewModelHelper;
            _requestProvider = requestProvider;

            Title = "Find a Provider";
            // Starting from an empty string gives the Length checks in SearchValueChangedAsync a
            // non-null value before the view writes any text.
            SearchText = string.Empty;
        }

        public bool ShowNoConnection
        {
            get { return _showNoConnection; }
            set { _showNoConnection = value; RaisePropertyChanged(() => ShowNoConnection); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; RaisePropertyChanged(() => SearchText); }
        }

        /// <summary>
        /// Stored in the helper rather than a field, so a location the helper sets shows here once
        /// a change notification is raised.
        /// </summary>
        public string SearchTextPlace
        {
            get { return ProviderSearchHelper.SearchTextPlace; }
            set { ProviderSearchHelper.SearchTextPlace = value; RaisePropertyChanged(() => SearchTextPlace); }
        }

        public bool IsNewPatientAcceptChecked
        {
            get { return _isNewPatientAcceptChecked; }
            set { _isNewPatientAcceptChecked = value; RaisePropertyChanged(() => IsNewPatientAcceptChecked); }
        }

        public bool IsInNetworkSearchChecked
        {
            get { return _isInNetworkSearchChecked; }
            set { _isInNetworkSearchChecked = value; RaisePropertyChanged(() => IsInNetworkSearchChecked); }
        }

        public ObservableCollection<AutoCompleteItem> AutoCompleteList
        {
            get { return _autocompleteList; }
            set { _autocompleteList = value; RaisePropertyChanged(() => AutoCompleteList); }
        }

        public ObservableCollection<AutoCompleteItem> AutoCompleteLocationList
        {
            get { return _autocompleteLocationList; }
            set { _autocompleteLocationList = value; RaisePropertyChanged(() => AutoCompleteLocationList); }
        }

        public ObservableCollection<AutoLocationOption> AutoLocationOptions
        {
            get
            {
                return _autoLocationOptions;
            }
            set
            {
                _autoLocationOptions = value;
                RaisePropertyChanged(() => AutoLocationOptions);
            }
        }

        /// <summary>
        /// Setting this also runs AutoLocationValueChanged, so any assignment, including the one in
        /// InitializeAsync, can overwrite SearchTextPlace.
        /// </summary>
        public AutoLocationOption AutoLocationSelectedItem
        {
            get
            {
                return _autoLocationSelectedItem;
            }
            set
            {
                _autoLocationSelectedItem = value;
                RaisePropertyChanged(() => AutoLocationSelectedItem);
                AutoLocationValueChanged();
            }
        }

        public IProviderSearchViewModelHelper ProviderSearchHelper
        {
            get
            {
                return _providerSearchViewModelHelper;
            }
            set
            {
                _providerSearchViewModelHelper = value;
                RaisePropertyChanged(() => ProviderSearchHelper);
            }
        }

        /// <summary>
        /// Each read of these properties builds a new Command that wraps the matching private async
        /// method.
        /// </summary>
        public ICommand GoToAdvancedSearch => new Command(async () => await GoToAdvancedSearchAsync());

        public ICommand SearchCommand => new Command(async () => await SearchCommandAsync());

        public ICommand SearchValueChangedCommand => new Command(async () => await SearchValueChangedAsync());

        public ICommand LocationValueChangedCommand => new Command(async () => await LocationValueChangedAsync());

        public ICommand AutoLocationSelectTappedCommand => new Command<object>(async (item) => await AutoLocationTappedAsync(item));

        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                // The picker options are filled before the connectivity check, so the picker has
                // entries even when the page shows the offline state.
                AutoLocationOptions = new ObservableCollection<AutoLocationOption>(Helpers.AutoLocation.AutoLocationOptions);

                // When offline, the method returns here, which skips the location lookup, the base
                // initialization and turning on the in-network switch.
                if (!_requestProvider.IsConnected())
                {
                    ShowNoConnection = true;
                    return;
                }

                await ProviderSearchHelper.SetLocation();

                // Assigning the selected item runs AutoLocationValueChanged, which writes the
                // helper's place text when the item is the GPS or Home option and clears it
                // otherwise.
                AutoLocationSelectedItem = ProviderSearchHelper.AutoLocationSelectedItem;
                // SearchTextPlace reads through to the helper, so this writes the helper's current
                // value back and raises the notification the bound entry needs.
                SearchTextPlace = ProviderSearchHelper.SearchTextPlace;

                // The advanced search values are loaded once. After that the settings flag skips
                // the call on later visits.
                if (!Settings.IsProviderDirectoryAdvancedLoaded)
                {
                    await _proactiveLoader.LoadProviderDirectoryAdvancedSearchValuesAsync();
                }
                await base.InitializeAsync(navigationData);

                // The in-network filter is on by default, but only after a connected, error-free
                // initialization.
                IsInNetworkSearchChecked = true;
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderQuickSearchViewModel - InitializeAsync", ex);
            }
        }

        private async Task SearchValueChangedAsync()
        {
            try
            {
                // Example: typing "c", "ca", "car" sends one request, for "ca". Deleting back to
                // "c" clears the flag, and typing "ca" again sends a new request. Text typed after
                // the first request does not refine the list.
                if (SearchText.Length >= 2 && !_autoFillProviderStarted)
                {
                    _autoFillProviderStarted = true;
                    await RefreshSearchTextAutoCompleteAsync(SearchText);
                }

                else if (SearchText.Length < 2)
                {
                    _autoFillProviderStarted = false;
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderQuickSearchViewModel - SearchValueChangedAsync", ex);
            }
        }

        private async Task LocationValueChangedAsync()
        {
            try
            {
                // Same trigger rule as SearchValueChangedAsync, applied to the helper-backed place
                // text.
                if (SearchTextPlace.Length >= 2 && !_autoFillLocationStarted)
                {
                    _autoFillLocationStarted = true;
                    await RefreshLocationTextAutoCompleteAsync(SearchTextPlace);
                }

                else if (SearchTextPlace.Length < 2)
                {
                    _autoFillLocationStarted = false;
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderQuickSearchViewModel - LocationValueChangedAsync", ex);
            }
        }

        /// <summary>
        /// The command parameter must be a Picker. The cast throws for anything else, and this
        /// method has no catch. Focusing the picker opens its option list.
        /// </summary>
        async Task AutoLocationTappedAsync(object obj)
        {
            ((Picker)obj).Focus();
            await Task.Delay(500);
        }

        async Task GoToAdvancedSearchAsync()
        {
            if (!isNavigating)
            {
                isNavigating = true;
                try
                {
                    await NavigationService.NavigateToAsync<ProviderAdvancedSearchViewModel>();
                }
                catch (Exception ex)
                {
                    await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderQuickSearchViewModel - GoToAdvancedSearchAsync", ex);
                }
                await Task.Delay(1000);
                isNavigating = false;
            }
        }

        async Task SearchCommandAsync()
        {
            if (!isNavigating)
            {
                isNavigating = true;
                // Analytics are sent before the try block, so a search is tracked even if building
                // the request fails. Trimming with ?. keeps a null box as null.
                Dictionary<string, string> analytics = new Dictionary<string, string>
                {
                    { "Product", Settings.MemberProduct },
                    { "SearchText", SearchText?.Trim() },
                    { "SearchLocation", SearchTextPlace?.Trim() }
                };
                Analytics.TrackEvent("ProviderSearch", analytics);

                try
                {
                    _directoryNames = string.Empty;
                    // Asks the helper to refresh its location settings before SearchLocation, the
                    // coordinates and ShowDistance are read below.
                    await ProviderSearchHelper.FindCurrentLocationSettings();
                    // _directoryNames was just reset, so with the switch off the request carries
                    // an empty directory list.
                    if (IsInNetworkSearchChecked) _directoryNames = await ProviderSearchHelper.GetMemberDirectories(Settings.MemberNumber);

                    var searchParams = new SearchParams
                    {
                        SearchText = SearchText?.Trim(),
                        SearchLocation = ProviderSearchHelper.SearchLocation,
                        AcceptingNewPatients = IsNewPatientAcceptChecked,
                        SearchLatitude = ProviderSearchHelper.SearchLatitude,
                        SearchLongitude = ProviderSearchHelper.SearchLongitude,
                        SortBy = "distance",
                        ShowDistance = ProviderSearchHelper.ShowDistance,
                        DirectoryNames = _directoryNames
                    };
                    // Coordinates of "0" and "0" are treated as no location. Example: the helper
                    // gives "0"/"0", so both are sent as null and SortBy becomes "lastname". Any
                    // other pair keeps "distance".
                    if (searchParams.SearchLatitude == "0" && searchParams.SearchLongitude == "0")
                    {
                        searchParams.SearchLatitude = null;
                        searchParams.SearchLongitude = null;
                        searchParams.SortBy = "lastname";
                    }

                    await NavigationService.NavigateToAsync<ProviderSearchResultsViewModel>(searchParams);
                }
                catch (Exception ex)
                {
                    await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderQuickSearchViewModel - SearchCommandAsync", ex);
                    // Any failure while building or sending the search shows the network-down page
                    // instead of the results.
                    await NavigationService.NavigateToAsync<NetworkDownViewModel, CustomNavigationView>(null);
                }
                // The one-second delay keeps isNavigating set after navigation, so a double tap
                // cannot push the results page twice. An ignored tap leaves the guard alone.
                await Task.Delay(1000);
                isNavigating = false;
            }
        }

        async Task RefreshSearchTextAutoCompleteAsync(string startsWith)
        {
            try
            {
                // Directories are fetched again on every refresh, so flipping the in-network
                // switch changes the next suggestions.
                _directoryNames = IsInNetworkSearchChecked ? await ProviderSearchHelper.GetMemberDirectories(Settings.MemberNumber) : string.Empty;

                // The plan and provider type arguments are fixed to all values, so quick search
                // suggestions cover every plan and type.
                var apiResult = await _providerDirectoryService.GetProviderSearchAutoCompleteAsync(startsWith, IsNewPatientAcceptChecked.ToString(), _directoryNames, "All Plans", "All Provider Types");
                if (apiResult?.Data?.Results != null)
                {
                    // Only results whose Ordinal is not "3" appear under the provider box. A null
                    // response or null Results keeps the previous list.
                    AutoCompleteList = new ObservableCollection<AutoCompleteItem>(apiResult.Data.Results.Where(c => c.Ordinal != "3"));
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderQuickSearchViewModel - RefreshSearchTextAutoCompleteAsync", ex);
                await NavigationService.NavigateToAsync<NetworkDownViewModel, CustomNavigationView>(null);
            }
        }

        /// <summary>
        /// Uses the same service call and arguments as RefreshSearchTextAutoCompleteAsync and keeps
        /// the complementary part of the results.
        /// </summary>
        async Task RefreshLocationTextAutoCompleteAsync(string startsWith)
        {
            try
            {
                _directoryNames = IsInNetworkSearchChecked ? await ProviderSearchHelper.GetMemberDirectories(Settings.MemberNumber) : string.Empty;

                var apiResult = await _providerDirectoryService.GetProviderSearchAutoCompleteAsync(startsWith, IsNewPatientAcceptChecked.ToString(), _directoryNames, "All Plans", "All Provider Types");
                if (apiResult?.Data?.Results != null)
                {
                    // Only results with Ordinal "3" go to the location list, the exact complement
                    // of the provider list filter.
                    AutoCompleteLocationList = new ObservableCollection<AutoCompleteItem>(apiResult.Data.Results.Where(c => c.Ordinal == "3"));
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderQuickSearchViewModel - RefreshLocationTextAutoCompleteAsync", ex);
                await NavigationService.NavigateToAsync<NetworkDownViewModel, CustomNavigationView>(null);
            }
        }

        /// <summary>
        /// Matches by Text against the static option table, not by reference, so an equal option
        /// from another list still counts. Example: the Home option copies its text into
        /// SearchTextPlace, while any other option or null clears it.
        /// </summary>
        private void AutoLocationValueChanged()
        {
            if (AutoLocationSelectedItem != null && (AutoLocationSelectedItem.Text == Helpers.AutoLocation.AutoLocationOptions[Helpers.AutoLocation.Gps].Text || AutoLocationSelectedItem.Text == Helpers.AutoLocation.AutoLocationOptions[Helpers.AutoLocation.Home].Text))
                SearchTextPlace = AutoLocationSelectedItem?.Text;
            else
                SearchTextPlace = "";

        }
    }
}
