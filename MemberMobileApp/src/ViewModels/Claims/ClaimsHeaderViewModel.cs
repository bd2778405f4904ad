/*
 * Drives a paged list of claim headers: it fetches them from the claims service ten at a time,
 * tags each with a bookmark image from the local cache, and lets the user filter and sort. Every
 * load goes through RefreshResults, which either clears the list and fetches page 0 or appends the
 * next page. _pageNo holds the next page to fetch, and -1 means paging has ended. Apply, clear,
 * sort and bookmark updates reset it to 0 and reload, while scroll loads reuse either
 * _appliedFilter or the navigation data, depending on _isFilterState. InitializeAsync must run
 * first, because it subscribes to bookmark messages, seeds the date range and status options, and
 * stores the navigation data.
 */
using Xamarin.Forms;
using System;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Services.Claims;
using System.Windows.Input;
using System.Collections.ObjectModel;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Helpers;
using System.Collections.Generic;
using MemberMobileApp.Models.Claims;
using MemberMobileApp.ViewModels.Base;
using Microsoft.AppCenter.Analytics;
using MemberMobileApp.Services.Cache;

namespace MemberMobileApp.ViewModels.Claims
{
    public class ClaimsHeaderViewModel : ViewModelBase
    {
        #region Variables
        private readonly IClaimsService _claimsService;
        private readonly ICacheService _cacheService;
        /// <summary>
        /// Starts true and is cleared in RefreshResults' finally block. While it is true,
        /// LoadMoreAsync and SortByAsync do nothing. ApplyFilter and ClearFilter set it again
        /// before they reload.
        /// </summary>
        private bool _showInitLoad = true;
        private ObservableCollection<ClaimsHeader> _claimsheaderResult;
        private ObservableCollection<StatusOptions> _statusOptions;
        private IEnumerable<ResolveError> _searchResultsError;
        /// <summary>
        /// Serves both as the request limit and, multiplied by _pageNo, as the row offset. A page
        /// with fewer rows than this ends paging.
        /// </summary>
        private int _pageSize = 10;
        private bool _showResults;
        private bool _showNoResults;
        private bool _isMoreResults = true;
        /// <summary>
        /// Parameters from navigation. RefreshResults only checks whether they are a ClaimsFilter;
        /// anything else produces an unfiltered request.
        /// </summary>
        private object _navigationData;
        /// <summary>
        /// Zero-based index of the next page. It is incremented after each non-empty page and reset
        /// to 0 by reloads. It becomes -1 in TurnOffPageLoading, which makes LoadMoreAsync stop.
        /// </summary>
        private int _pageNo;
        /// <summary>
        /// Decides whether LoadMoreAsync reuses the last applied filter or the navigation data, so
        /// that later pages match the first one.
        /// </summary>
        private bool _isFilterState = false;
        /// <summary>
        /// Snapshot built by GetFilter on each Apply. Later pages and bookmark reloads reuse it, so
        /// edits made to the filter fields afterwards do not affect them.
        /// </summary>
        private ClaimsFilter _appliedFilter;
        private string _searchText;
        private bool _showError;
        private bool _isFilterOpen;
        private bool _statusFilterVisible;
        private bool _providerNameFilterVisible;
        private bool _memberNameFilterVisible;
        private bool _dateRangeFilterVisible;
        private StatusOptions _statusFilterValue;
        private string _providerNameFilterValue;
        private string _memberNameFilterValue;
        private DateTime _dateRangeMinValue;
        private DateTime _dateRangeMaxValue;
        private string _sortByValue;
        /// <summary>
        /// Together with _lastSortClicked, this lets AdjustSortState flip the direction when the
        /// same sort is picked twice in a row.
        /// </summary>
        private bool _sortAscending = true;
        private string _lastSortClicked;
        private bool _showNoConnection;
        #endregion
        #region Objects
        public ObservableCollection<ClaimsHeader> ClaimsHeaderResult
        {
            get { return _claimsheaderResult; }
            set
            {
                _claimsheaderResult = value;
                RaisePropertyChanged(() => ClaimsHeaderResult);
            }
        }
        public bool ShowInitLoad
        {
            get { return _showInitLoad; }
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }
        public bool ShowError
        {
            get { return _showError; }
            set
            {
                _showError = value;
                RaisePropertyChanged(() => ShowError);
            }
        }
        public bool ShowResults
        {
            get { return _showResults; }
            set
            {
                _showResults = value;
                RaisePropertyChanged(() => ShowResults);
            }
        }

        public bool ShowNoResults
        {
            get { return _showNoResults; }
            set
            {
                _showNoResults = value;
                RaisePropertyChanged(() => ShowNoResults);
            }
        }
        public bool IsMoreResults
        {
            get { return _isMoreResults; }
            set
            {
                _isMoreResults = value;
                RaisePropertyChanged(() => IsMoreResults);
            }
        }
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged(() => SearchText);
            }
        }
        public bool IsFilterOpen
        {
            get { return _isFilterOpen; }
            set
            {
                _isFilterOpen = value;
                RaisePropertyChanged(() => IsFilterOpen);
            }
        }
        public bool StatusFilterVisible
        {
            get { return _statusFilterVisible; }
            set
            {
                _statusFilterVisible = value;
                RaisePropertyChanged(() => StatusFilterVisible);
            }
        }
        public bool ProviderNameFilterVisible
        {
            get { return _providerNameFilterVisible; }
            set
            {
                _providerNameFilterVisible = value;
                RaisePropertyChanged(() => ProviderNameFilterVisible);
            }
        }
        public bool MemberNameFilterVisible
        {
            get { return _memberNameFilterVisible; }
            set
            {
                _memberNameFilterVisible = value;
                RaisePropertyChanged(() => MemberNameFilterVisible);
            }
        }
        public bool DateRangeFilterVisible
        {
            get { return _dateRangeFilterVisible; }
            set
            {
                _dateRangeFilterVisible = value;
                RaisePropertyChanged(() => DateRangeFilterVisible);
            }
        }

        public ObservableCollection<StatusOptions> StatusOptions
        {
            get { return _statusOptions; }
            set
            {
                _statusOptions = value;
                RaisePropertyChanged(() => StatusOptions);
            }
        }
        public StatusOptions StatusFilterValue
        {
            get { return _statusFilterValue; }
            set
            {
                _statusFilterValue = value;
                RaisePropertyChanged(() => StatusFilterValue);
            }
        }
        public string ProviderNameFilterValue
        {
            get { return _providerNameFilterValue; }
            set
            {
                _providerNameFilterValue = value;
                RaisePropertyChanged(() => ProviderNameFilterValue);
            }
        }
        public string MemberNameFilterValue
        {
            get { return _memberNameFilterValue; }
            set
            {
                _memberNameFilterValue = value;
                RaisePropertyChanged(() => MemberNameFilterValue);
            }
        }
        public DateTime DateRangeMinValue
        {
            get { return _dateRangeMinValue; }
            set
            {
                _dateRangeMinValue = value;
                RaisePropertyChanged(() => DateRangeMinValue);
            }
        }
        public DateTime DateRangeMaxValue
        {
            get { return _dateRangeMaxValue; }
            set
            {
                _dateRangeMaxValue = value;
                RaisePropertyChanged(() => DateRangeMaxValue);
            }
        }
        public string SortByValue
        {
            get { return _sortByValue; }
            set
            {
                // Every "By " is removed, so "By service date" is stored as "service date", the
                // same key the service gets by default. Null stays null.
                _sortByValue = value?.Replace("By ", "");
                RaisePropertyChanged(() => SortByValue);
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Each read of these properties creates a new Command with no can-execute check. The
        /// methods therefore guard themselves through IsBusy and ShowInitLoad.
        /// </summary>
        public ICommand LoadMoreCommand => new Command(async () => await LoadMoreAsync());
        public ICommand GoToDetailsCommand => new Command<ClaimsHeader>(async (item) => await GoToDetailsAsync(item));
        public ICommand ExpandFilterCommand => new Command(() => ExpandFilter());
        public ICommand OpenFilterCommand => new Command<string>((type) => OpenFilter(type));
        public ICommand ApplyFilterCommand => new Command(async () => await ApplyFilter());
        public ICommand ClearFilterCommand => new Command(async () => await ClearFilter());
        public ICommand OpenSortPickerCommand => new Command<object>((obj) => OpenSortPicker(obj));
        public ICommand SortListCommand => new Command<object>(async (picker) => await SortByAsync(picker));
        #endregion
        public ClaimsHeaderViewModel(IClaimsService claimsService, ICacheService cacheService)
        {
            _claimsService = claimsService;
            _cacheService = cacheService;
            Title = "Claims";

            // One analytics event is sent per constructed view model, tagged with the member's
            // product setting.
            Analytics.TrackEvent("Claims", new Dictionary<string, string> {
                { "Product", Settings.MemberProduct }
            });
        }
        #region Overrides
        /// <param name="navigationData">Search parameters</param>
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                await base.InitializeAsync(navigationData);

                //Bookmark update subscriber
                MessagingCenter.Subscribe<ClaimDetailsViewModel>(this, "ClaimBookmarkUpdated", OnBookmarkUpdated);

                // The default range runs from four years ago up to today. ClearFilter restores
                // exactly these values.
                DateRangeMinValue = DateTime.Today.AddYears(-4);
                DateRangeMaxValue = DateTime.Today;

                if (StatusOptions == null)
                    StatusOptions = new ObservableCollection<StatusOptions>();

                // Three fixed choices feed the status picker. A null StatusFilterValue later means
                // no status condition.
                StatusOptions.Add(new Models.Claims.StatusOptions { Status = "Posted" });
                StatusOptions.Add(new Models.Claims.StatusOptions { Status = "Pended" });
                StatusOptions.Add(new Models.Claims.StatusOptions { Status = "Other" });

                _navigationData = navigationData;
                // Passing true clears any existing rows before page 0 arrives.
                await RefreshResults(navigationData, true);

                //Return any result errors
                if (_searchResultsError != null)
                {
                    // Shows the error state and turns paging off, so scrolling makes no further
                    // requests. Each returned error is then logged separately.
                    ShowError = true;
                    TurnOffPageLoading();
                    foreach (var error in _searchResultsError)
                    {
                        //Remove extra quotes from error message
                        var exception = new Exception(error.Message.Replace("\"", ""));
                        await LoggingService.ExceptionLogging(Settings.MemberNumber, "ClaimHeadersResults - RefreshResults", exception);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ClaimHeadersResults - InitializeAsync", ex);
            }
        }

        /// <summary>
        /// Declared async void because MessagingCenter takes a void callback. BookmarkUpdatedAsync
        /// catches its own exceptions.
        /// </summary>
        private async void OnBookmarkUpdated(ClaimDetailsViewModel sender)
        {
            await BookmarkUpdatedAsync();
        }

        private async Task BookmarkUpdatedAsync()
        {
            try
            {
                // Clearing during a request would collide with the rows being added, so a busy
                // request leaves the list alone; otherwise the list is loaded again from page 0,
                // so it shows the new bookmarks.
                if (!IsBusy)
                {
                    _pageNo = 0;
                    IsMoreResults = true;
                    // Uses the same source that LoadMoreAsync would use, so the reloaded first
                    // page matches the pages that follow.
                    await RefreshResults(_isFilterState ? _appliedFilter : _navigationData, true);
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "CLaimHeadersResults - PageAppearingCommandAsync", ex);
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// obj must be a Picker, since focusing it opens its choices. Any other value makes the
        /// cast throw, and that exception is caught and logged.
        /// </summary>
        private void OpenSortPicker(object obj)
        {
            try
            {
                ((Picker)obj).Focus();
            }
            catch (Exception ex)
            {
                LoggingService.ExceptionLogging(Settings.MemberNumber, "ClaimsHeaderViewModel - OpenSortPicker", ex);
            }
        }
        private async Task LoadMoreAsync()
        {
            // Ignores scroll requests while the first page or a filter reload is still pending, so
            // a second page cannot be requested early.
            if (ShowInitLoad)
                return;
            try
            {
                //Call GraphQL 
                if (!IsBusy && _pageNo >= 0)
                {
                    if (!_isFilterState)
                        await RefreshResults(_navigationData, false);
                    else
                    {
                        // The next page keeps the filter of the last Apply, not edits made since.
                        await RefreshResults(_appliedFilter, false);
                    }
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "CLaimHeadersResults - LoadMoreAsync", ex);
            }
        }

        private async Task GoToDetailsAsync(ClaimsHeader item)
        {
            try
            {
                if (item != null)
                    await NavigationService.NavigateToAsync<ClaimDetailsViewModel>(item);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "CLaimHeadersResults - GoToDetailsAsync", ex);
            }
        }

        /// <summary>
        /// Opens the filter options
        /// </summary>
        private void ExpandFilter()
        {
            // Opening the panel collapses all four sections, so each one starts closed.
            IsFilterOpen = true;
            StatusFilterVisible = false;
            ProviderNameFilterVisible = false;
            MemberNameFilterVisible = false;
            DateRangeFilterVisible = false;
        }

        /// <summary>
        /// Opens the targeted filter option
        /// </summary>
        private void OpenFilter(string type)
        {
            // Labels are compared in lower case, so "Status" and "status" both match, and an
            // unknown label changes nothing. Each case toggles its section, so a second tap closes
            // it.
            switch (type.ToLower())
            {
                case "status":
                    StatusFilterVisible = !StatusFilterVisible;
                    break;
                case "provider name":
                    ProviderNameFilterVisible = !ProviderNameFilterVisible;
                    break;
                case "member name":
                    MemberNameFilterVisible = !MemberNameFilterVisible;
                    break;
                case "date range":
                    DateRangeFilterVisible = !DateRangeFilterVisible;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Applies filter options
        /// </summary>
        private async Task ApplyFilter()
        {
            try
            {
                ShowInitLoad = true;
                // The same snapshot goes to this request and to _appliedFilter, so later pages and
                // bookmark reloads send identical filter values.
                var filter = _appliedFilter = GetFilter();
                _pageNo = 0; // This resets the page number for filter requests
                IsMoreResults = true;
                _isFilterState = true;
                IsFilterOpen = false;
                // Passing true clears the list before the filtered page 0 arrives.
                await RefreshResults(filter, true);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ClaimHeadersResults - ApplyFilter", ex);
            }
        }
        /// <summary>
        /// Clears the filter and resets the view
        /// </summary>
        private async Task ClearFilter()
        {
            try
            {
                ShowInitLoad = true;
                // Restores the defaults that InitializeAsync sets, then leaves filter state and
                // reloads page 0 from the navigation data.
                StatusFilterValue = null;
                ProviderNameFilterValue = "";
                MemberNameFilterValue = "";
                DateRangeMinValue = DateTime.Today.AddYears(-4);
                DateRangeMaxValue = DateTime.Today;
                StatusFilterVisible = false;
                ProviderNameFilterVisible = false;
                MemberNameFilterVisible = false;
                DateRangeFilterVisible = false;
                _pageNo = 0; // This resets the page number for search requests
                IsMoreResults = true;
                _isFilterState = false;
                IsFilterOpen = false;
                await RefreshResults(_navigationData, true);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ClaimHeadersResults - ClearFilter", ex);
            }
        }

        /// <summary>
        /// Event that sorts the Claims List
        /// </summary>
        private async Task SortByAsync(object picker)
        {
            // On iOS the picker is unfocused explicitly so it closes. On other platforms it is
            // left as is.
            if(Device.RuntimePlatform == "iOS")
                ((Picker)picker).Unfocus();
                
            // Sorting goes through ApplyFilter, so it also snapshots the current filter fields and
            // enters filter state; the navigation data is not reused. Example: a sort picked
            // before any filter is applied sends the default four-year range with no status.
            if (!ShowInitLoad)
            {
                AdjustSortState();
                await ApplyFilter();
            }
        }
        /// <summary>
        /// Method that sends search params to the Claims service to return a list of Claim Headers
        /// </summary>
        private async Task RefreshResults(object searchparams, bool reload)
        {
            try
            {
                CheckSession();

                // Blocks LoadMoreAsync and bookmark reloads until the finally block clears it.
                IsBusy = true;
                ShowError = false;

                // Created on the first load only. Later loads reuse the same collection, so the
                // bound list keeps its reference.
                if (ClaimsHeaderResult == null)
                    ClaimsHeaderResult = new ObservableCollection<ClaimsHeader>();

                if (reload)
                    ClaimsHeaderResult.Clear();

                // A null value becomes a plain object, which fails the ClaimsFilter test and takes
                // the unfiltered branch.
                searchparams = searchparams ?? new object();

                ResolveObject<ClaimsHeader> searchResults;
                if (searchparams is ClaimsFilter filter)
                {
                    // Until a sort is picked, a filtered list keeps the newest-first order.
                    var sortPicked = !string.IsNullOrEmpty(SortByValue);
                    // Offset example: for the third page _pageNo is 2, so 20 rows are skipped and
                    // 10 are requested. The order is ascending only when a sort was picked and
                    // _sortAscending is true.
                    searchResults = await _claimsService.GetClaimsHeaders(Settings.MemberNumber, filter.Status, filter.ProviderName,
                        filter.MemberName, filter.DateRangeMin, filter.DateRangeMax, _pageSize, _pageNo * _pageSize,
                        sortPicked ? SortByValue : "service date", sortPicked && _sortAscending);
                }
                else
                {
                    // Unfiltered requests always sort by service date, newest first, whatever
                    // SortByValue holds.
                    searchResults = await _claimsService.GetClaimsHeaders(Settings.MemberNumber, null, null,
                        null, null, null, _pageSize, _pageNo * _pageSize, "service date", false);
                }

                // On a 503 the no-connection state is shown and the method returns without
                // touching the rows or _pageNo. The finally block still runs.
                if (searchResults?.HttpStatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    IsBusy = false;
                    ShowInitLoad = false;
                    ShowNoConnection = true;
                    return;
                }

                // Null when the response, its data or its results are missing. Later code treats
                // null like zero rows.
                var claimsCount = searchResults?.Data?.Results?.Count();

                ShowNoConnection = false;
                // Example: zero or null rows on page 0 shows the empty state. An empty later page
                // leaves ShowNoResults false, so the rows already loaded stay visible.
                ShowNoResults = (_pageNo == 0 && (claimsCount == 0 || claimsCount == null));
                ShowResults = !ShowNoResults;

                // With no rows, errors in the response are kept in _searchResultsError, which only
                // InitializeAsync reads, and paging stays on. An empty response without errors
                // ends paging.
                if (claimsCount != null && claimsCount > 0)
                {
                    // Enumerate results
                    foreach (var result in searchResults.Data.Results)
                    {
                        await AddClaimsHeaderResultAsync(result);
                    }
                    // Raised once after all rows are added, in addition to the per-row collection
                    // notifications.
                    RaisePropertyChanged(() => ClaimsHeaderResult);
                    _pageNo++;

                    //If less than page size then turn off paging
                    if (claimsCount.Value < _pageSize)
                    {
                        TurnOffPageLoading();
                    }
                }
                else
                {
                    //See if there is an error in the response object
                    if (searchResults?.Errors?.Count() > 0)
                        _searchResultsError = searchResults.Errors;
                    else //If no error then turn off paging
                        TurnOffPageLoading();
                }
            }
            catch (Exception ex)
            {
                // Rows added before the failure stay in the list. _pageNo is not advanced, so the
                // next scroll asks for the same page again.
                ShowError = true;
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "CLaimHeadersResults - RefreshResults", ex);
            }
            finally
            {
                // Also after a failed load, so paging, sorting and filtering stay free.
                IsBusy = false;
                // Cleared on every path, so the first-load guard in LoadMoreAsync and SortByAsync
                // is lifted even after a 503 or an exception.
                ShowInitLoad = false;
            }
        }
        public bool ShowNoConnection
        {
            get { return _showNoConnection; }
            set
            {
                _showNoConnection = value;
                RaisePropertyChanged(() => ShowNoConnection);
            }
        }

        /// <summary>
        /// Turns off the IsMore listview and disables paging
        /// </summary>
        private void TurnOffPageLoading()
        {
            IsMoreResults = false;
            // LoadMoreAsync requires _pageNo >= 0. Apply, clear and bookmark reloads set it back
            // to 0.
            _pageNo = -1; // Disable any additional paging request
        }
        /// <summary>
        /// Adds the results to an observable collection of results to be bound to the search results list
        /// </summary>
        private async Task<bool> AddClaimsHeaderResultAsync(ClaimsHeader result)
        {
            // The amount due is hidden for any status containing "pend" in any case; for example,
            // "Pended" gives false and "Posted" gives true.
            result.ShowPayAmountDue = !result.ClaimStatus.ToLower().Contains("pend");

            //Set BookmarkImage
            string cacheKey = "claimBookmark_" + result.ClaimNumber;
            // The per-claim cache entry holds the resource name of the bookmark image. StyleId
            // keeps that name on the ImageSource, so it can be read back from the row.
            if (await _cacheService.Exists<string>(CacheLocation.LocalMachine, cacheKey))
            {
                var imageValue = await _cacheService.GetCachedValue<string>(CacheLocation.LocalMachine, cacheKey);
                result.AddBookmarkImage = ImageSource.FromResource(imageValue);
                result.AddBookmarkImage.StyleId = imageValue;
            }
            else
            {
                // A claim with no cached entry shows the off image, and StyleId records the same
                // name.
                result.AddBookmarkImage = ImageSource.FromResource("MemberMobileApp.images.bookmark_off.png");
                result.AddBookmarkImage.StyleId = "MemberMobileApp.images.bookmark_off.png";
            }

            ClaimsHeaderResult.Add(result);

            // The result is always true, and RefreshResults ignores it.
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Returns a filter object from current filter's state
        /// </summary>
        private ClaimsFilter GetFilter()
        {
            // Status is null when no status is picked. The empty name strings set by ClearFilter
            // are passed through as they are.
            return new ClaimsFilter()
            {
                Status = StatusFilterValue?.Status,
                ProviderName = ProviderNameFilterValue,
                MemberName = MemberNameFilterValue,
                DateRangeMin = DateRangeMinValue,
                DateRangeMax = DateRangeMaxValue
            };
        }
        /// <summary>
        /// Adjusts the SortClick state to true by default or reverses it if the SortByValue is the same.
        /// </summary>
        private void AdjustSortState()
        {
            // Example: the first pick of "service date" sets ascending and remembers it. Picking
            // it again flips to descending, and a third time back to ascending. A different value
            // resets to ascending.
            if (_lastSortClicked == SortByValue)
            {
                _sortAscending = !_sortAscending; //Reverses the sort from True to False or False to True
                return;
            }
            _sortAscending = true;
            _lastSortClicked = SortByValue;
        }
        #endregion
    }
}
