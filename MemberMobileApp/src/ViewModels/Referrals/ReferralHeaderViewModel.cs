using MemberMobileApp.Helpers;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Referrals;
using MemberMobileApp.Services.Referrals;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels.Documents;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Referrals
{
    /// <summary>
    /// The referral header view model.
    /// </summary>
    public class ReferralHeaderViewModel : ViewModelBase
    {
        private readonly IReferralService _referralsService;
        private ObservableCollection<ReferralHeader> _referralheaderResult;
        private IEnumerable<ResolveError> _searchResultsError;
        private bool _showNoResults;
        private bool _showResults;
        private bool _showNoConnection;
        private object _navigationData;
        private int _pageNo;
        private bool _showError;
        private bool _isFilterOpen;
        private string _sortByValue;
        private string _lastSortClicked;
        private bool _sortDirection;

        /// <summary>
        /// The _show init load.
        /// </summary>
        private bool _showInitLoad = true;

        /// <summary>
        /// The _page size.
        /// </summary>
        private int _pageSize = 10;

        /// <summary>
        /// The _is more results.
        /// </summary>
        private bool _isMoreResults = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferralHeaderViewModel"/> class.
        /// </summary>
        /// <param name="referralService">The referral service.</param>
        public ReferralHeaderViewModel(IReferralService referralService)
        {
            _referralsService = referralService;
            Title = "Referrals";

            var eventData = new Dictionary<string, string>
            {
                { "Product", Settings.MemberProduct }
            };

            Analytics.TrackEvent("Referrals", eventData);
        }

        /// <summary>
        /// Gets or sets the referral header result.
        /// </summary>
        public ObservableCollection<ReferralHeader> ReferralHeaderResult
        {
            get => _referralheaderResult;
            set
            {
                _referralheaderResult = value;
                RaisePropertyChanged(() => ReferralHeaderResult);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show init load.
        /// </summary>
        public bool ShowInitLoad
        {
            get => _showInitLoad;
            set
            {
                _showInitLoad = value;
                RaisePropertyChanged(() => ShowInitLoad);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show no results.
        /// </summary>
        public bool ShowNoResults
        {
            get => _showNoResults;
            set
            {
                _showNoResults = value;
                RaisePropertyChanged(() => ShowNoResults);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show error.
        /// </summary>
        public bool ShowError
        {
            get => _showError;
            set
            {
                _showError = value;
                RaisePropertyChanged(() => ShowError);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show results.
        /// </summary>
        public bool ShowResults
        {
            get => _showResults;
            set
            {
                _showResults = value;
                RaisePropertyChanged(() => ShowResults);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show no connection.
        /// </summary>
        public bool ShowNoConnection
        {
            get => _showNoConnection;
            set
            {
                _showNoConnection = value;
                RaisePropertyChanged(() => ShowNoConnection);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is more results.
        /// </summary>
        public bool IsMoreResults
        {
            get => _isMoreResults;
            set
            {
                _isMoreResults = value;
                RaisePropertyChanged(() => IsMoreResults);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is filter open.
        /// </summary>
        public bool IsFilterOpen
        {
            get => _isFilterOpen;
            set
            {
                _isFilterOpen = value;
                RaisePropertyChanged(() => IsFilterOpen);
            }
        }

        /// <summary>
        /// Gets or sets the sort.
        /// </summary>
        public string SortByValue
        {
            get => _sortByValue;
            set
            {
                // The picker label is normalised, so "By Date" is stored as "date", which is the
                // form compared in SortByAsync and sent to the service.
                _sortByValue = value?.Replace("By ", "").ToLower();
                RaisePropertyChanged(() => SortByValue);
            }
        }

        /// <summary>
        /// Initializes the async.
        /// </summary>
        /// <param name="navigationData">The navigation data.</param>
        /// <returns>A task.</returns>
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                _navigationData = navigationData;
                await RefreshResults(_navigationData, false);
                if (_searchResultsError != null)
                {
                    ShowNoResults = false;
                    ShowError = true;
                    TurnOffPageLoading();

                    foreach (var item in _searchResultsError)
                    {
                        // Double quotes are stripped from each message before it is logged.
                        var exception = new Exception(item.Message.Replace("\"", string.Empty));
                        await LoggingService.ExceptionLogging(Settings.MemberNumber, "ReferralHeaderResults - RefreshResults", exception);
                    }
                }

                await base.InitializeAsync(navigationData);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ReferralHeaderResults - InitializeAsync", ex);
            }
        }

        /// <summary>
        /// Gets the load more command.
        /// </summary>
        public ICommand LoadMoreCommand
        {
            get
            {
                // Each read of a command property builds a new Command instance.
                return new Command(async () => await LoadMoreAsync());
            }
        }

        /// <summary>
        /// Gets the go to details command.
        /// </summary>
        public ICommand GoToDetailsCommand
        {
            get
            {
                return new Command<ReferralHeader>(async (item) => await GoToDetailsAsync(item));
            }
        }

        /// <summary>
        /// Gets the expand filter command.
        /// </summary>
        public ICommand ExpandFilterCommand
        {
            get
            {
                return new Command(ExpandFilter);
            }
        }

        /// <summary>
        /// Gets the open filter command.
        /// </summary>
        public ICommand OpenFilterCommand
        {
            get
            {
                return new Command<string>(OpenFilter);
            }
        }

        /// <summary>
        /// Gets the open sort picker command.
        /// </summary>
        public ICommand OpenSortPickerCommand
        {
            get
            {
                return new Command<object>(OpenSortPicker);
            }
        }

        /// <summary>
        /// Gets the sort list command.
        /// </summary>
        public ICommand SortListCommand
        {
            get
            {
                return new Command<object>(async (picker) => await SortByAsync(picker));
            }
        }

        /// <summary>
        /// The open sort picker.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OpenSortPicker(object obj)
        {
            try
            {
                var picker = (Picker)obj;
                picker.Focus();
            }
            catch (Exception ex)
            {
                // Logging is not awaited here because this method is synchronous.
                LoggingService.ExceptionLogging(Settings.MemberNumber, "ClaimsHeaderViewModel - OpenSortPicker", ex);
            }
        }

        /// <summary>
        /// The load more async.
        /// </summary>
        /// <returns>A task.</returns>
        private async Task LoadMoreAsync()
        {
            // Scrolling is ignored until the first load has finished, so the first page is not
            // requested twice.
            if (ShowInitLoad)
            {
                return;
            }

            try
            {
                // IsBusy blocks overlapping requests, and a negative page number means paging has
                // ended.
                if (!IsBusy && _pageNo >= 0)
                {
                    if (string.IsNullOrWhiteSpace(SortByValue))
                    {
                        await RefreshResults(_navigationData, false);
                    }
                    else
                    {
                        var sortSearchParams = new ReferralSortBy
                        {
                            Asc = _sortDirection,
                            SortBy = SortByValue
                        };

                        await RefreshResults(sortSearchParams, false);
                    }
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ReferralHeadersResults - LoadMoreAsync", ex);
            }
        }

        /// <summary>
        /// The go to details async.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>A task.</returns>
        private async Task GoToDetailsAsync(ReferralHeader item)
        {
            try
            {
                if (item != null)
                {
                    await NavigationService.NavigateToAsync<ShowDocumentViewModel>(item);
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ReferralHeadersResults - GoToDetailsAsync", ex);
            }
        }

        /// <summary>
        /// The expand filter.
        /// </summary>
        private void ExpandFilter()
        {
            IsFilterOpen = true;
        }

        /// <summary>
        /// The sort by async.
        /// </summary>
        /// <param name="picker">The picker.</param>
        /// <returns>The <see cref="Task"/>.</returns>
        private async Task SortByAsync(object picker)
        {
            // On iOS the picker is unfocused here so it closes after a choice.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var sortPicker = (Picker)picker;
                sortPicker.Unfocus();
            }

            // ShowInitLoad doubles as an in-progress flag, so a sort chosen while a load is
            // running is ignored. It is set before the request and cleared only when a response
            // arrives.
            if (ShowInitLoad)
            {
                return;
            }

            ShowInitLoad = true;

            // Choosing the same field again flips the direction; a new field always starts
            // ascending.
            if (_lastSortClicked == SortByValue)
            {
                _sortDirection = !_sortDirection;
            }
            else
            {
                _sortDirection = true;
                _lastSortClicked = SortByValue;
            }

            // A new sort restarts from the first page, so paging may resume even after it was
            // turned off.
            _pageNo = 0;
            IsMoreResults = true;

            await RefreshResults(null, true);
        }

        /// <summary>
        /// The open filter.
        /// </summary>
        /// <param name="type">The type.</param>
        private void OpenFilter(string type)
        {
            IsFilterOpen = true;
        }

        /// <summary>
        /// The refresh results.
        /// </summary>
        /// <param name="searchparams">The searchparams.</param>
        /// <param name="reload">The reload.</param>
        /// <returns>A task.</returns>
        private async Task RefreshResults(object searchparams, bool reload)
        {
            try
            {
                CheckSession();

                IsBusy = true;
                ShowError = false;

                if (ReferralHeaderResult == null)
                {
                    ReferralHeaderResult = new ObservableCollection<ReferralHeader>();
                }

                if (reload)
                {
                    // Only a sort reloads the list; scrolling appends to the items already shown.
                    ReferralHeaderResult.Clear();
                }

                if (searchparams == null)
                {
                    searchparams = new object();
                }

                // The offset is page number times page size, so page 2 of size 10 asks for items
                // 20 to 29. The sort field and direction always come from the view model's own
                // state, so the searchparams argument never changes the request.
                var viewReferral = await _referralsService.GetReferralHeaders(Settings.MemberNumber, _pageSize, _pageNo * _pageSize, SortByValue, _sortDirection);

                if (viewReferral != null && viewReferral.HttpStatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    // Service-unavailable leaves IsBusy set to true, so LoadMoreAsync makes no
                    // further requests afterwards.
                    ShowInitLoad = false;
                    ShowNoConnection = true;
                }
                else
                {
                    ShowNoConnection = false;
                    var resultCount = viewReferral?.Data?.Results?.Count();
                    // No-results shows only on the first page, so an empty later page leaves the
                    // items already loaded on screen. A missing result list counts as empty.
                    ShowNoResults = _pageNo == 0 && ((resultCount.HasValue && resultCount.Value == 0) || !resultCount.HasValue);

                    ShowResults = !ShowNoResults;

                    if (resultCount.HasValue && resultCount.Value > 0)
                    {
                        foreach (var item in viewReferral.Data.Results)
                        {
                            await AddReferralsHeaderResultAsync(item);
                        }

                        RaisePropertyChanged(() => ReferralHeaderResult);

                        // The page number advances only when items arrived, so an empty or failed
                        // page is requested again on the next scroll.
                        _pageNo++;

                        // A short page means the server has nothing further; with a page size of
                        // 10, a page of 7 items ends paging.
                        if (resultCount.Value < _pageSize)
                        {
                            TurnOffPageLoading();
                        }
                    }
                    else
                    {
                        // Errors are kept only when no items came back. InitializeAsync reads them
                        // after the first load to show the error state and log each message.
                        if (viewReferral?.Errors?.Count() > 0)
                        {
                            _searchResultsError = viewReferral.Errors;
                        }
                        else
                        {
                            TurnOffPageLoading();
                        }
                    }

                    IsBusy = false;
                    ShowInitLoad = false;
                }
            }
            catch (Exception ex)
            {
                // A failed load shows the error and leaves later pages and sorts free.
                IsBusy = false;
                ShowInitLoad = false;
                ShowError = true;
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ReferralHeaderViewModel - RefreshResults", ex);
            }
        }

        /// <summary>
        /// Turns the off page loading.
        /// </summary>
        private void TurnOffPageLoading()
        {
            IsMoreResults = false;
            // A page number of -1 is the marker LoadMoreAsync checks to stop requesting further
            // pages. A sort resets it to 0, which enables paging again.
            _pageNo = -1;
        }

        /// <summary>
        /// The add referrals header result async.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>A task.</returns>
        private async Task<bool> AddReferralsHeaderResultAsync(ReferralHeader result)
        {
            try
            {
                // Items are added one at a time, so each addition raises its own collection
                // change.
                ReferralHeaderResult.Add(result);

                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ReferralHeaderViewModel - AddReferralsHeaderResultAsync", ex);
                return await Task.FromResult(false);
            }
        }
    }
}
