/*
 * Drives the provider search results page. It loads results from the provider directory service
 * ten at a time, computes each provider's distance from the search point or the device position,
 * and appends them to a bound collection. Flags switch between the loading, empty, error and
 * results views. InitializeAsync stores the navigation parameters and loads the first page.
 * Load-more, the text filter and the sort picker all go through RefreshResults, which shares the
 * page counter, busy flag and clear-results flag with them. A page counter of -1 means no more
 * pages; the filter and sort paths reset it to 0 and request a cleared list before reloading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Logging;
using MemberMobileApp.Models.ProviderDirectory;
using MemberMobileApp.Services.Gps;
using MemberMobileApp.Services.ProviderDirectory;
using MemberMobileApp.ViewModels.Base;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.ProviderDirectory
{
    public class ProviderSearchResultsViewModel : ViewModelBase
    {
        private readonly IProviderDirectoryService _providerDirectoryService;
        private readonly IGpsService _gpsService;
        private ObservableCollection<SearchResults> _searchResults;
        /// <summary>
        /// Holds the errors from the last response that came back with no results. InitializeAsync
        /// checks it after the first load.
        /// </summary>
        private IEnumerable<ResolveError> _searchResultsError;
        private bool _showInitLoad;
        private bool _showNoResults;
        private bool _showResults;
        /// <summary>
        /// The filter and sort paths change this same SearchParams object in place, so later page
        /// loads use the changed text and sort.
        /// </summary>
        private object _navigationData;
        /// <summary>
        /// Serves both as the request size and as the threshold that marks a short, final page.
        /// </summary>
        private int _pageSize = 10;
        /// <summary>
        /// Counts the pages already loaded, starting at 0. TurnOffPageLoading sets it to -1, which
        /// LoadMoreAsync treats as the end of the results.
        /// </summary>
        private int _pageNo;
        private bool _isMoreResults;
        private int _sortingselectedindex;
        private string _searchText;
        private bool _showError;
        private string userId => Settings.MemberNumber;
        /// <summary>
        /// Set by the filter and sort paths and consumed by the next RefreshResults call, which
        /// empties the list before adding the new first page.
        /// </summary>
        private bool _clearResults;

        public ProviderSearchResultsViewModel(IProviderDirectoryService providerDirectoryService, IGpsService gpsService)
        {
            _providerDirectoryService = providerDirectoryService;
            _gpsService = gpsService;
            Title = "Search Results";
        }

        public ObservableCollection<SearchResults> SearchResults
        {
            get => _searchResults;
            set
            {
                _searchResults = value;
                RaisePropertyChanged(() => SearchResults);
            }
        }


        public bool ShowInitLoad
        {
            get => _showInitLoad;
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }

        public bool ShowNoResults
        {
            get => _showNoResults;
            set
            {
                _showNoResults = value;
                RaisePropertyChanged(() => ShowNoResults);
            }
        }

        public bool ShowError
        {
            get => _showError;
            set
            {
                _showError = value;
                RaisePropertyChanged(() => ShowError);
            }
        }

        public bool ShowResults
        {
            get => _showResults;
            set
            {
                _showResults = value;
                RaisePropertyChanged(() => ShowResults);
            }
        }

        public bool IsMoreResults
        {
            get => _isMoreResults;
            set
            {
                _isMoreResults = value;
                RaisePropertyChanged(() => IsMoreResults);
            }
        }

        public int SortingSelectedIndex
        {
            get => _sortingselectedindex;
            set
            {
                _sortingselectedindex = value;
                RaisePropertyChanged(() => SortingSelectedIndex);
                // Every assignment, even of the same value, starts a sort reload.
                // ChangeSortingSelectedIndex is async void and is not awaited.
                ChangeSortingSelectedIndex();
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                RaisePropertyChanged(() => SearchText);
            }
        }

        /// <summary>
        /// Each read of these command properties builds a new Command instance.
        /// </summary>
        public ICommand GoToDetailsCommand => new Command<SearchResults>(async item => await GoToDetailsAsync(item));

        public ICommand LoadMoreCommand => new Command(async () => await LoadMoreAsync());

        public ICommand SearchCommand => new Command(async () => await SearchCommandAsync());

        public ICommand SortPickerCommand => new Command<object>(OpenSortPicker);

        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                IsMoreResults = true;
                ShowInitLoad = true;
                ShowNoResults = false;
                ShowResults = false;
                ShowError = false;
                // The index is reset before _navigationData is stored. On a first visit
                // _navigationData is still null, so ChangeSortingSelectedIndex does not start an
                // extra load.
                SortingSelectedIndex = 0;
                _navigationData = navigationData;
                // Loads page 0. If the service returns errors and no results, they are left in
                // _searchResultsError and handled below.
                await RefreshResults(navigationData);

                // Service errors show the error view and stop paging; each message is logged
                // separately.
                if (_searchResultsError != null)
                {
                    ShowError = true;
                    TurnOffPageLoading();
                    foreach (ResolveError error in _searchResultsError)
                    {
                        Exception exception = new Exception(error.Message.Replace("\"", ""));
                        await LoggingService.ExceptionLogging(userId, "ProviderSearchResults - RefreshResults", exception);
                    }
                }

                await base.InitializeAsync(navigationData);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderSearchResultsViewModel - InitializeAsync", ex);
            }
        }

        /// <summary>
        /// The command parameter is expected to be the Picker, and focusing it opens its list. Any
        /// other argument makes the cast yield null, and the resulting exception is caught and
        /// logged without being awaited.
        /// </summary>
        private void OpenSortPicker(object obj)
        {
            try
            {
                (obj as Picker).Focus();
            }
            catch (Exception ex)
            {
                LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderSearchResultsViewModel - OpenSortPicker", ex);
            }
        }

        private async Task SearchCommandAsync()
        {
            try
            {
                ShowInitLoad = true;
                // The box can be left without typing, which leaves the filter null.
                var filterText = SearchText ?? "";
                // A filter of one or two characters is ignored. A filter of three or more is
                // appended, and an empty filter restores the base search. For example, base text
                // "cardiology; smith" with filter "ann" becomes "cardiology; ann".
                if (_navigationData != null && (filterText.Length > 2 || filterText.Length == 0))
                {
                    SearchParams searchparams = _navigationData as SearchParams;
                    if (searchparams != null)
                    {
                        string searchText = searchparams.SearchText ?? "";
                        // Everything from the first semicolon on is an earlier filter, so it is
                        // removed before the new one is added.
                        if (searchText.IndexOf(";", StringComparison.Ordinal) > -1)
                        {
                            searchText = searchText.Remove(searchText.IndexOf(";", StringComparison.Ordinal));
                        }

                        if (filterText.Length > 2)
                        {
                            searchText = searchText.TrimEnd() + "; " + filterText;
                        }
                        else if (filterText.Length == 0)
                        {
                            IsBusy = true;
                            IsMoreResults = true;
                        }

                        searchparams.SearchText = searchText.Trim();
                    }

                    // Paging restarts at the first page and RefreshResults is told to empty the
                    // list. If the stored data is not a SearchParams, searchparams is null here
                    // and RefreshResults loads nothing.
                    _pageNo = 0;
                    _clearResults = true;
                    await RefreshResults(searchparams);
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderSearchResultsViewModel - SearchCommandAsync", ex);
            }
            finally
            {
                // A filter that is not applied (one or two characters) must not leave the page
                // covered.
                ShowInitLoad = false;
            }
        }

        private async Task LoadMoreAsync()
        {
            try
            {
                // Does nothing while a load is running or after the last page (_pageNo is -1).
                if (_navigationData != null && !IsBusy && _pageNo >= 0)
                {
                    await RefreshResults(_navigationData);
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderSearchResultsViewModel - LoadMoreAsync", ex);
            }
        }

        private async Task GoToDetailsAsync(SearchResults item)
        {
            try
            {
                if (item != null)
                {
                    SearchParams searchparams = new SearchParams()
                    {
                        ProviderID = item.ProviderId,
                    };

                    // The search coordinates are copied when the stored data is a SearchParams.
                    // Otherwise only the provider ID is sent to the details page.
                    if (_navigationData is SearchParams param)
                    {
                        searchparams.SearchLatitude = param.SearchLatitude;
                        searchparams.SearchLongitude = param.SearchLongitude;
                    }

                    await NavigationService.NavigateToAsync<ProviderDetailsViewModel>(searchparams);
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderSearchResultsViewModel - GoToDetailsAsync", ex);
            }
        }

        private async Task RefreshResults(object searchparams)
        {
            try
            {
                IsBusy = true;
                ShowError = false;
                if (SearchResults == null)
                {
                    SearchResults = new ObservableCollection<SearchResults>();
                }

                // A null argument loads nothing; only the flags in finally are reset.
                if (searchparams != null)
                {
                    // param is null when the argument is not a SearchParams, and it is passed to
                    // the service as is.
                    SearchParams param = searchparams as SearchParams;
                    if (param != null)
                    {
                        // Defaults the sort to "distance". This also applies after sort choice 3
                        // sets SortBy to empty.
                        if (string.IsNullOrEmpty(param.SortBy))
                        {
                            param.SortBy = "distance";
                        }
                    }

                    // Clearing happens only when this call actually loads, so the flag stays set
                    // across a call that gets null.
                    if (_clearResults == true)
                    {
                        SearchResults.Clear();
                        _clearResults = false;
                        // A new filter or sort starts paging again, even after the last page.
                        IsMoreResults = true;
                    }

                    // The offset is _pageNo * _pageSize. For example, _pageNo 2 with size 10 asks
                    // for items 20 to 29.
                    ResolveObject<SearchResults> resultCollection = await _providerDirectoryService.GetSearchResultsAsync(param, _pageNo * _pageSize, _pageSize);
                    var collectionCount = resultCollection?.Data?.Results?.Count();
                    // The empty view shows only when the first page returns zero items. If the
                    // response has no data, collectionCount is null, ShowNoResults is false, and
                    // the results view stays on.
                    ShowNoResults = _pageNo == 0 && collectionCount.HasValue && collectionCount.Value == 0;
                    ShowResults = !ShowNoResults;

                    // The "is > 0" pattern is false for null, so a missing result set goes to the
                    // else branch.
                    if (collectionCount is > 0)
                    {
                        foreach (var result in resultCollection.Data.Results)
                        {
                            await AddSearchResultAsync(result);
                        }

                        RaisePropertyChanged(() => SearchResults);
                        _pageNo++;
                        // A short page marks the end. For example, 7 results with size 10 stops
                        // paging. Exactly 10 leaves paging on; the next call then gets zero items
                        // and stops it in the else branch.
                        if (collectionCount.Value < _pageSize)
                        {
                            TurnOffPageLoading();
                        }
                    }
                    else
                    {
                        // An empty response with errors records them and leaves paging as it was.
                        // An empty response without errors marks the end.
                        if (resultCollection?.Errors?.Count() > 0)
                        {
                            _searchResultsError = resultCollection.Errors;
                        }
                        else
                        {
                            TurnOffPageLoading();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception shows the error view but leaves _pageNo unchanged, so a later
                // load-more retries the same offset.
                ShowError = true;
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderSearchResults - RefreshResults", ex);
            }
            finally
            {
                // Also after a failed load, so later pages and sorts stay free.
                IsBusy = false;
                ShowInitLoad = false;
            }
        }

        /// <summary>
        /// Runs as async void from the property setter, so any exception must be caught here; the
        /// caller never sees it.
        /// </summary>
        private async void ChangeSortingSelectedIndex()
        {
            try
            {
                if (_navigationData != null && SortingSelectedIndex > -1)
                {
                    SearchParams searchParams = _navigationData as SearchParams;
                    if (searchParams != null)
                    {
                        ShowInitLoad = true;
                        // Index 0, or any index above 3, leaves SortBy unchanged but still clears
                        // the list and restarts from the first page.
                        switch (SortingSelectedIndex)
                        {
                            case 1:
                                {
                                    searchParams.SortBy = "lastname";
                                    break;
                                }
                            case 2:
                                {
                                    searchParams.SortBy = "distance";
                                    break;
                                }
                            case 3:
                                {
                                    searchParams.SortBy = string.Empty;
                                    break;
                                }
                        }

                        _clearResults = true;
                        _pageNo = 0;
                    }

                    // When the stored data is not a SearchParams, null is passed and
                    // RefreshResults loads nothing.
                    await RefreshResults(searchParams);
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderSearchResultsViewModel - ChangeSortingSelectedIndex", ex);
            }
        }

        /// <summary>
        /// Hides the load-more control and sets _pageNo to -1, the value LoadMoreAsync checks. The
        /// filter and sort paths set it back to 0.
        /// </summary>
        private void TurnOffPageLoading()
        {
            IsMoreResults = false;
            _pageNo = -1;
        }

        private async Task<bool> AddSearchResultAsync(SearchResults result)
        {
            try
            {
                Coordinates coords = null;
                SearchParams searchParams = _navigationData as SearchParams;
                // The reference point comes from the search parameters when both strings parse as
                // doubles. Otherwise the GPS service is asked again for every result added.
                if (searchParams != null && double.TryParse(searchParams.SearchLatitude, out var latitude) && double.TryParse(searchParams.SearchLongitude, out var longitude))
                {
                    coords = new Coordinates(latitude, longitude);
                }
                else
                {
                    // The first element is taken as the latitude and the second as the longitude.
                    double[] coordinates = await _gpsService.GetCoordinates();
                    coords = new Coordinates(coordinates[0], coordinates[1]);
                }

                if (result.NearestLatitude.HasValue && result.NearestLongitude.HasValue)
                {
                    // A reference point of exactly (0, 0) counts as no position, and
                    // DistanceToNearest is left unset.
                    if (coords.Latitude != 0 || coords.Longitude != 0)
                    {
                        Coordinates coord2 = new Coordinates(result.NearestLatitude.Value, result.NearestLongitude.Value);
                        result.DistanceToNearest = coords.DistanceTo(coord2);
                    }
                }

                // The result is added even when no distance could be computed.
                SearchResults.Add(result);
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                // A failure is logged and returns false. RefreshResults's loop then goes on with
                // the rest of the page.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderSearchResultsViewModel - AddSearchResultAsync", ex);
                return await Task.FromResult(false);
            }
        }
    }
}
