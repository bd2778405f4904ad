/*
 * Backs the advanced provider search page. It fills six picker lists from the directory service's
 * search parameters, tracks the chosen location, and turns the picker selections into a
 * SearchParams object for the results page. InitializeAsync loads the location through the shared
 * helper. It then either loads the parameters at once or waits for the proactive loader's
 * completion message before running SetParameters. Each Set method builds its list with
 * AddToPicker and then puts the placeholder first with AddPlaceholder, so the search reads picker
 * index 0 as the placeholder slot. The location text lives on the helper rather than here, so the
 * location option, the suggestion lookup and the search all read and write the same value.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Helpers.ProviderDirectory;
using MemberMobileApp.Models.AutoLocation;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.ProviderDirectory;
using MemberMobileApp.Services.ProactiveLoading;
using MemberMobileApp.Services.ProviderDirectory;
using Xamarin.Forms;
using static MemberMobileApp.Models.ProviderDirectory.PickerReference;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MemberMobileApp.ViewModels.Base;
using MemberMobileApp.ViewModels.Common;
using MemberMobileApp.Views.Common;
using MemberMobileApp.Views.Navigation;
using MemberMobileApp.Views.ProviderDirectory;
using Microsoft.AppCenter.Analytics;

namespace MemberMobileApp.ViewModels.ProviderDirectory
{
    public class ProviderAdvancedSearchViewModel : ViewModelBase
    {
        /// <summary>
        /// AddPlaceholder inserts this at index 0 of every picker list, and SearchCommandAsync
        /// compares against it to tell an unselected picker from a real choice. Changing it changes
        /// what the search sends for every unselected picker.
        /// </summary>
        private const string Placeholder = "";

        /// <summary>
        /// Supplies the search parameter lists in LoadAllParameters and the place suggestions in
        /// LocationValueChangedAsync.
        /// </summary>
        private readonly IProviderDirectoryService _providerDirectoryService;

        private AutoLocationOption _autoLocationSelectedItem;

        private bool _acceptingNewPatients;
        private ObservableCollection<string> _counties;

        /// <summary>
        /// Member directory names, filled by SearchCommandAsync or LocationValueChangedAsync when
        /// InNetworkSearch is on and passed on to the service. Both methods overwrite it before
        /// they use it, so no value carries from one to the other.
        /// </summary>
        private string _directoryNames = string.Empty;
        private ObservableCollection<string> _distance;
        private ObservableCollection<AutoLocationOption> _autoLocationOptions;

        private bool _inNetworkSearch;

        private bool _isLoading;

        private bool _isLoaded;
        private ObservableCollection<string> _languages;
        private ObservableCollection<string> _plans;
        /// <summary>
        /// Shared location state lives on this helper: the location text, the selected option, the
        /// coordinates and ShowDistance. SearchTextPlace and the search coordinates are read from
        /// it rather than kept here.
        /// </summary>
        private IProviderSearchViewModelHelper _providerSearchViewModelHelper;
        private ObservableCollection<string> _providerTypes;
        private ObservableCollection<AllSearchParameters> _allSearchParameters;

        private ObservableCollection<string> _specialties;

        private ObservableCollection<AutoCompleteItem> _autocompleteLocationList;
        /// <summary>
        /// Set once a suggestion fetch has started for the current text and cleared when the text
        /// drops below two characters, so typing past two characters fetches only once.
        /// </summary>
        private bool _autoFillLocationStarted;

        public ProviderAdvancedSearchViewModel(IProviderDirectoryService providerDirectoryService , IProviderSearchViewModelHelper providerSearchViewModelHelper)
        {
            _providerDirectoryService = providerDirectoryService;
            _providerSearchViewModelHelper = providerSearchViewModelHelper;
        }

        /// <summary>
        /// Set true at the start of InitializeAsync and set false only at the end of a
        /// LoadAllParameters run that reaches its last line.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// False while SetParameters runs and true once it finishes, even when LoadAllParameters
        /// only logged a failure.
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(() => IsLoaded);
            }
        }

        public string ProviderLastName { get; set; }

        /// <summary>
        /// The six index properties select from the matching collections in SearchCommandAsync.
        /// They start at 0, which is the placeholder slot, and they raise no change notification.
        /// </summary>
        public int DistanceIndex { get; set; }

        public int CountyIndex { get; set; }

        public int ProviderTypeIndex { get; set; }

        public int SpecialtyIndex { get; set; }

        public int PlanIndex { get; set; }

        public int LanguageIndex { get; set; }

        public string City { get; set; }

        /// <summary>
        /// Raw parameter rows from the service. Each Set method filters this list by its Property
        /// value.
        /// </summary>
        public ObservableCollection<AllSearchParameters> AllSearchParameters
        {
            get => _allSearchParameters;
            set
            {
                _allSearchParameters = value;
                RaisePropertyChanged(() => AllSearchParameters);
            }
        }

        public ObservableCollection<string> ProviderTypes
        {
            get => _providerTypes;
            set
            {
                _providerTypes = value;
                RaisePropertyChanged(() => ProviderTypes);
            }
        }

        public ObservableCollection<string> Counties
        {
            get => _counties;
            set
            {
                _counties = value;
                RaisePropertyChanged(() => Counties);
            }
        }

        public ObservableCollection<string> Specialties
        {
            get => _specialties;
            set
            {
                _specialties = value;
                RaisePropertyChanged(() => Specialties);
            }
        }

        public ObservableCollection<string> Plans
        {
            get => _plans;
            set
            {
                _plans = value;
                RaisePropertyChanged(() => Plans);
            }
        }

        public ObservableCollection<string> Languages
        {
            get => _languages;
            set
            {
                _languages = value;
                RaisePropertyChanged(() => Languages);
            }
        }

        public ObservableCollection<string> Distance
        {
            get => _distance;
            set
            {
                _distance = value;
                RaisePropertyChanged(() => Distance);
            }
        }

        /// <summary>
        /// Reads and writes go straight through to the helper, so setting this replaces the
        /// helper's text, and anything else using the same helper sees the new value.
        /// </summary>
        public string SearchTextPlace
        {
            get => ProviderSearchHelper.SearchTextPlace;
            set
            {
                ProviderSearchHelper.SearchTextPlace = value;
                RaisePropertyChanged(() => SearchTextPlace);
            }
        }

        /// <summary>
        /// The setter also calls AutoLocationValueChanged, so assigning an option rewrites
        /// SearchTextPlace as a side effect.
        /// </summary>
        public AutoLocationOption AutoLocationSelectedItem
        {
            get => _autoLocationSelectedItem;
            set
            {
                _autoLocationSelectedItem = value;
                RaisePropertyChanged(() => AutoLocationSelectedItem);
                AutoLocationValueChanged();
            }
        }

        /// <summary>
        /// Filled in InitializeAsync from the static option list. AutoLocationValueChanged compares
        /// against that static list, not this copy.
        /// </summary>
        public ObservableCollection<AutoLocationOption> AutoLocationOptions
        {
            get => _autoLocationOptions;
            set
            {
                _autoLocationOptions = value;
                RaisePropertyChanged(() => AutoLocationOptions);
            }
        }
        /// <summary>
        /// Place suggestions for the location box, as on the quick search page.
        /// </summary>
        public ObservableCollection<AutoCompleteItem> AutoCompleteLocationList
        {
            get => _autocompleteLocationList;
            set
            {
                _autocompleteLocationList = value;
                RaisePropertyChanged(() => AutoCompleteLocationList);
            }
        }

        /// <summary>
        /// Replacing the helper also changes where SearchTextPlace reads and writes, but only
        /// ProviderSearchHelper raises a change here.
        /// </summary>
        public IProviderSearchViewModelHelper ProviderSearchHelper
        {
            get => _providerSearchViewModelHelper;
            set
            {
                _providerSearchViewModelHelper = value;
                RaisePropertyChanged(() => ProviderSearchHelper);
            }
        }

        /// <summary>
        /// Sent with both the search and the suggestion request. LoadAllParameters resets it to
        /// false.
        /// </summary>
        public bool AcceptingNewPatients
        {
            get => _acceptingNewPatients;
            set
            {
                _acceptingNewPatients = value;
                RaisePropertyChanged(() => AcceptingNewPatients);
            }
        }


        /// <summary>
        /// When true, the member's directories are looked up and sent with both the search and the
        /// suggestion request. LoadAllParameters turns it on.
        /// </summary>
        public bool InNetworkSearch
        {
            get => _inNetworkSearch;
            set
            {
                _inNetworkSearch = value;
                RaisePropertyChanged(() => InNetworkSearch);
            }
        }

        /// <summary>
        /// Each read of these properties builds a new Command, and the command does not wait on the
        /// task its lambda starts.
        /// </summary>
        public ICommand SearchCommand => new Command(async () => await SearchCommandAsync());
        /// <summary>
        /// The command parameter must be the Picker control itself.
        /// </summary>
        public ICommand AutoLocationSelectTappedCommand => new Command(async(item) => await AutoLocationTappedAsync(item));
        public ICommand LocationValueChangedCommand => new Command(async () => await LocationValueChangedAsync());

        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                Title = "Advanced Search";
                IsLoading = true;
                // The new ObservableCollection holds its own list of the static options, so
                // changes to this bound collection leave the static array as it is.
                AutoLocationOptions = new ObservableCollection<AutoLocationOption>(Helpers.AutoLocation.AutoLocationOptions);
                // SetLocation is awaited so that the next two lines read the helper's option and
                // text after it has finished.
                await ProviderSearchHelper.SetLocation();
                // This assignment runs AutoLocationValueChanged, which writes SearchTextPlace
                // through to the helper. By the next line the helper's text is already the
                // option's text or cleared, and that line only raises the notification again for
                // it.
                AutoLocationSelectedItem = ProviderSearchHelper.AutoLocationSelectedItem;
                SearchTextPlace = ProviderSearchHelper.SearchTextPlace;

                // While the proactive loader is still running, the parameters are set only when its
                // completion message arrives. Otherwise they are set (and loaded if the loader
                // never ran) right away.
                if (Settings.IsProviderDirectoryAdvancedLoading)
                {
                    // The handler runs SetParameters whenever a ProactiveLoader sends this
                    // message, with this view model registered as the subscriber.
                    MessagingCenter.Subscribe<ProactiveLoader>(this, "ProviderDirectoryLoadCompleted",
                        OnParametersPreLoaded);
                }
                else
                {
                    await SetParameters();
                }
                
                await base.InitializeAsync(navigationData);
            }
            catch (Exception exception)
            {
                // A failure after IsLoading was set leaves it true, since only LoadAllParameters
                // clears it.
                await LoggingService.ExceptionLogging(Settings.MemberNumber,$"ProviderAdvancedSearch - InitializeAsync", exception);
            }
        }

        /// <summary>
        /// Returns void to match the Action&lt;ProactiveLoader&gt; callback that
        /// MessagingCenter.Subscribe takes. SetParameters logs its own exceptions.
        /// </summary>
        private async void OnParametersPreLoaded(ProactiveLoader sender)
        {
            await SetParameters();
        }

        private async Task SetParameters()
        {
            try
            {
                // If the settings flag is still set when this runs, nothing is loaded here and
                // only IsLoaded flips, so the picker lists stay as they were.
                IsLoaded = false;
                
                if (!Settings.IsProviderDirectoryAdvancedLoading)
                {
                    await LoadAllParameters();
                }

                // LoadAllParameters catches its own exceptions, so this line is reached even after
                // a logged loading failure.
                IsLoaded = true;
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - SetParameters",
                    exception);
            }
        }

        private async Task LoadAllParameters()
        {
            try
            {
                
                // Returns every parameter as Property/Value rows in one list, and each Set method
                // below picks its own Property from it.
                var searchParametersResolver = await _providerDirectoryService.GetAllSearchParameters();

                if (searchParametersResolver?.Data.Results != null)
                {
                    // Assigned before the Set calls because each of them filters this collection.
                    // When Results is null, none of the six lists is built here.
                    AllSearchParameters = new ObservableCollection<AllSearchParameters>(searchParametersResolver.Data.Results);
                    await SetLanguages();
                    await SetPlans();
                    await SetSpecialties();
                    await SetCounties();
                    await SetProviderTypes();
                    await SetDistance();
                }

                // These defaults apply whether or not any parameters arrived, and they overwrite
                // any toggle changed before loading finished.
                InNetworkSearch = true;
                AcceptingNewPatients = false;

                // Only this line clears IsLoading, and an exception above skips it.
                IsLoading = false;
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - LoadAllParameters", exception);
            }
        }

        public async Task SetLanguages()
        {
            try
            {
                // Created here so AddPlaceholder has a collection to insert into when
                // AddToPicker gets null items and leaves it alone.
                if (Languages == null)
                {
                    Languages = new ObservableCollection<string>();
                }

                // String == is an ordinal, case-sensitive match, and the values keep server order.
                // Example: rows (Language, Spanish), (Plan, X), (Language, French) give [Spanish,
                // French], and after AddPlaceholder the list is [placeholder, Spanish, French].
                var results = AllSearchParameters?.Where(x => x.Property == "Language");

                await AddToPicker(PickerType.Language, results?.Select(x => x.Value));
                await AddPlaceholder(PickerType.Language);


                // Raised once more after the placeholder insert. SetSpecialties and SetCounties
                // skip this and rely on the setter and the collection's own change events.
                RaisePropertyChanged(() => Languages);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - SetLanguages",
                    exception);
            }
        }

        public async Task SetPlans()
        {
            try
            {
                if (Plans == null)
                {
                    Plans = new ObservableCollection<string>();
                }

                // Same pattern as SetLanguages, using the Property value "Plan".
                var results = AllSearchParameters?.Where(x => x.Property == "Plan");

                await AddToPicker(PickerType.Plan, results?.Select(x => x.Value));
                await AddPlaceholder(PickerType.Plan);

                RaisePropertyChanged(() => Plans);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - SetLanguages",
                    exception);
            }
        }

        public async Task SetSpecialties()
        {
            try
            {
                if (Specialties == null)
                {
                    Specialties = new ObservableCollection<string>();
                }

                // Rows whose Value is exactly "Pharmacy" are left out of the specialties, and
                // SetProviderTypes drops the same value from provider types.
                var results = AllSearchParameters?.Where(x => x.Property == "Specialty" && x.Value != "Pharmacy");

                await AddToPicker(PickerType.Specialty, results?.Select(x => x.Value));
                await AddPlaceholder(PickerType.Specialty);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - SetSpecialties",
                    exception);
            }
        }

        public async Task SetCounties()
        {
            try
            {
                if (Counties == null)
                {
                    Counties = new ObservableCollection<string>();
                }

                // Counties are shown in the order the service returned them, with no sorting.
                var results = AllSearchParameters?.Where(x => x.Property == "County");

                await AddToPicker(PickerType.County, results?.Select(x => x.Value));
                await AddPlaceholder(PickerType.County);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - SetCounties",
                    exception);
            }
        }

        public async Task SetProviderTypes()
        {
            try
            {
                if (ProviderTypes == null)
                {
                    ProviderTypes = new ObservableCollection<string>();
                }

                var results = AllSearchParameters?.Where(x => x.Property == "ProviderType" && x.Value != "Pharmacy");

                await AddToPicker(PickerType.ProviderType, results?.Select(x => x.Value));
                await AddPlaceholder(PickerType.ProviderType);

                RaisePropertyChanged(() => ProviderTypes);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber,
                    "ProviderAdvancedSearchViewModel - SetProviderTypes", exception);
            }
        }

        public async Task SetDistance()
        {
            try
            {
                // Unlike the other Set methods, this one returns once Distance exists, so calling
                // it again never rebuilds the fixed list or adds a second placeholder.
                if (Distance != null)
                {
                    return;
                }

                // Each entry must start with the number followed by a space, because
                // SearchCommandAsync sends only the text before the first space as MaxDistance.
                IEnumerable<string> items = new[]
                {
                    "1 Mile", "5 Miles", "10 Miles", "25 Miles", "50 Miles", "100 Miles"
                };

                // Created first, although AddToPicker replaces it, since items is never null here.
                Distance = new ObservableCollection<string>();
                await AddToPicker(PickerType.Distance, items);
                await AddPlaceholder(PickerType.Distance);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - SetDistance",
                    exception);
            }
        }

        /// <summary>
        /// Replaces the picker's collection with a new one built from items, through the property
        /// setter so bindings are notified. Null items leave the existing collection untouched, and
        /// an empty sequence still gives a new empty collection. A PickerType not listed does
        /// nothing. The result is false only if a setter throws, and no caller reads it.
        /// </summary>
        private async Task<bool> AddToPicker(PickerType type, IEnumerable<string> items)
        {
            try
            {
                switch (type)
                {
                    case PickerType.County:
                        if (items != null)
                        {
                            Counties = new ObservableCollection<string>(items);
                        }

                        break;
                    case PickerType.Language:
                        if (items != null)
                        {
                            Languages = new ObservableCollection<string>(items);
                        }

                        break;
                    case PickerType.Plan:
                        if (items != null)
                        {
                            Plans = new ObservableCollection<string>(items);
                        }

                        break;
                    case PickerType.ProviderType:
                        if (items != null)
                        {
                            ProviderTypes = new ObservableCollection<string>(items);
                        }

                        break;
                    case PickerType.Specialty:
                        if (items != null)
                        {
                            Specialties = new ObservableCollection<string>(items);
                        }

                        break;
                    case PickerType.Distance:
                        if (items != null)
                        {
                            Distance = new ObservableCollection<string>(items);
                        }

                        break;
                }

                // Task.FromResult only wraps the value, so the whole method runs synchronously.
                return await Task.FromResult(true);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - AddToPicker",
                    exception);
                return await Task.FromResult(false);
            }
        }

        /// <summary>
        /// Inserts the placeholder at index 0 of the current collection and shifts every real entry
        /// up by one, so the collection must already exist. Example: [1 Mile, 5 Miles] becomes
        /// [placeholder, 1 Mile, 5 Miles], and DistanceIndex 2 then picks "5 Miles".
        /// </summary>
        private async Task<bool> AddPlaceholder(PickerType type)
        {
            try
            {
                switch (type)
                {
                    case PickerType.County:
                        Counties.Insert(0, Placeholder);

                        break;
                    case PickerType.Language:
                        Languages.Insert(0, Placeholder);

                        break;
                    case PickerType.Plan:
                        Plans.Insert(0, Placeholder);

                        break;
                    case PickerType.ProviderType:
                        ProviderTypes.Insert(0, Placeholder);

                        break;
                    case PickerType.Specialty:
                        Specialties.Insert(0, Placeholder);

                        break;
                    case PickerType.Distance:
                        Distance.Insert(0, Placeholder);

                        break;
                }

                return await Task.FromResult(true);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - AddPlaceholder",
                    exception);
                return await Task.FromResult(false);
            }
        }

        private async Task SearchCommandAsync()
        {
            // Tracked before the try, so the event is recorded for every tap, including searches
            // that later fail.
            var analyticsDictionary = new Dictionary<string, string>
            {
                { "Product", Settings.MemberProduct }
            };
            Analytics.TrackEvent("AdvancedProviderSearch", analyticsDictionary);

            try
            {
                // Cleared first so that an out-of-network search never sends directory names left
                // over from LocationValueChangedAsync.
                _directoryNames = string.Empty;

                // Awaited before SearchParams is built, which reads the helper's coordinates,
                // location and ShowDistance after this call returns.
                await ProviderSearchHelper.FindCurrentLocationSettings();

                // Directory names are fetched only for in-network searches. Otherwise they stay
                // empty.
                if (InNetworkSearch)
                {
                    _directoryNames = await ProviderSearchHelper.GetMemberDirectories(Settings.MemberNumber);
                }

                // Each picker index selects from its own collection. Index 0 is the placeholder
                // inserted by AddPlaceholder, and it passes through as "no filter". All six
                // collections must be loaded before this runs. A null collection or an
                // out-of-range index throws here, and the catch sends the user to the network-down
                // page.
                var searchParams = new SearchParams
                {
                    ProviderLastName = ProviderLastName ?? "",
                    ProviderType = ProviderTypes[ProviderTypeIndex] == Placeholder
                        ? Placeholder
                        : ProviderTypes[ProviderTypeIndex],
                    City = City ?? "",
                    County = Counties[CountyIndex] == Placeholder ? Placeholder : Counties[CountyIndex],
                    Specialty = Specialties[SpecialtyIndex] == Placeholder ? Placeholder : Specialties[SpecialtyIndex],
                    Plan = Plans[PlanIndex] == Placeholder ? Placeholder : Plans[PlanIndex],
                    Language = Languages[LanguageIndex] == Placeholder ? Placeholder : Languages[LanguageIndex],
                    AcceptingNewPatients = AcceptingNewPatients,
                    DirectoryNames = _directoryNames,
                    MaxDistance = Distance[DistanceIndex] == Placeholder
                        ? Placeholder
                        : Distance[DistanceIndex].Substring(0, Distance[DistanceIndex].IndexOf(" ", StringComparison.Ordinal)),
                    SearchLatitude = ProviderSearchHelper.SearchLatitude,
                    SearchLongitude = ProviderSearchHelper.SearchLongitude,
                    SearchLocation = ProviderSearchHelper.SearchLocation,
                    ShowDistance = ProviderSearchHelper.ShowDistance
                };
                // As in quick search, "0"/"0" from the helper means no usable position, so the
                // coordinates are dropped and distances are measured from the device.
                if (searchParams.SearchLatitude == "0" && searchParams.SearchLongitude == "0")
                    searchParams.SearchLatitude = searchParams.SearchLongitude = null;

                // MaxDistance is cut at the first space: for "25 Miles", IndexOf gives 2, so "25"
                // is sent, and "1 Mile" becomes "1". The results page receives these parameters as
                // its navigation data.
                await NavigationService.NavigateToAsync<ProviderSearchResultsViewModel>(searchParams);
            }
            catch (Exception exception)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearch - SearchCommandAsync", exception);
                // After logging, the network-down page is shown inside a CustomNavigationView and
                // no results page opens.
                await NavigationService.NavigateToAsync<NetworkDownViewModel, CustomNavigationView>(null);
            }
        }

        /// <summary>
        /// Place suggestions are fetched once the location text reaches two characters, as on the
        /// quick search page.
        /// </summary>
        private async Task LocationValueChangedAsync()
        {
            try
            {
                // Worked example: "B" clears the flag, "Bo" fetches and sets it, "Bos" does
                // nothing, deleting back to "B" clears it, and typing "Bo" again fetches anew.
                if (SearchTextPlace?.Length >= 2 && !_autoFillLocationStarted)
                {
                    _autoFillLocationStarted = true;
                    // Directory names follow the same in-network rule as the search itself.
                    _directoryNames = InNetworkSearch ? await ProviderSearchHelper.GetMemberDirectories(Settings.MemberNumber) : string.Empty;

                    // Plan and provider type are fixed to "All Plans" and "All Provider Types"
                    // here, and AcceptingNewPatients goes as "True" or "False" from bool.ToString.
                    var apiResult = await _providerDirectoryService.GetProviderSearchAutoCompleteAsync(SearchTextPlace, AcceptingNewPatients.ToString(), _directoryNames, "All Plans", "All Provider Types");
                    // Only suggestions whose Ordinal is "3" are kept. A null result leaves the
                    // previous suggestion list in place.
                    if (apiResult?.Data?.Results != null)
                        AutoCompleteLocationList = new ObservableCollection<AutoCompleteItem>(apiResult.Data.Results.Where(c => c.Ordinal == "3"));
                }
                else if ((SearchTextPlace?.Length ?? 0) < 2)
                {
                    // Text of two or more characters with the flag already set falls through both
                    // branches and changes nothing.
                    _autoFillLocationStarted = false;
                }
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ProviderAdvancedSearchViewModel - LocationValueChangedAsync", ex);
                // The flag stays set after a failed fetch, so there is no new fetch until the text
                // drops below two characters.
                await NavigationService.NavigateToAsync<NetworkDownViewModel, CustomNavigationView>(null);
            }
        }

        private async Task AutoLocationTappedAsync(object obj)
        {
            // The command parameter is cast directly, so anything other than a Picker throws
            // InvalidCastException.
            var picker = (Picker)obj;
            picker.Focus();
            // The method completes 500 milliseconds after focusing, and nothing else happens after
            // the wait.
            await Task.Delay(500);
        }

        private void AutoLocationValueChanged()
        {
            // Example: choosing the Gps or Home entry puts that entry's Text into SearchTextPlace
            // and so into the helper.
            if (AutoLocationSelectedItem != null)
            {
                if (AutoLocationSelectedItem.Text == Helpers.AutoLocation.AutoLocationOptions[Helpers.AutoLocation.Gps].Text || AutoLocationSelectedItem.Text == Helpers.AutoLocation.AutoLocationOptions[Helpers.AutoLocation.Home].Text)
                {
                    SearchTextPlace = AutoLocationSelectedItem?.Text;
                    return;
                }
            }

            // Reached for null and for every option other than the Gps and Home entries, and it
            // also clears the helper's text.
            SearchTextPlace = "";
        }
    }
}
