/*
 * Fetches provider-directory data from a GraphQL API. Each public method builds a query string,
 * runs it through FormatForGraphQL, gets the latest access token from the authentication service,
 * and passes both to the request provider along with one shared API path. The six lookup lists
 * (search parameters, plans, languages, provider types, specialties, counties) go through
 * GetCachedResults with a local-machine cache key and a 24-hour expiry. Autocomplete, search and
 * provider-detail queries go through ProcessRequestAsyncGraphQL with no cache key. Each public
 * method catches any exception, logs it under the member number with a "class - method" label, and
 * returns null, so callers must check for a null result.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.ProviderDirectory;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.RequestProvider;
using System;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.ProviderDirectory
{
    public class ProviderDirectoryService : IProviderDirectoryService
    {
        private readonly IRequestProvider _requestProvider;
        /// <summary>
        /// Read once, when the instance is created, from GlobalSettings; every request in this
        /// class goes to this same path.
        /// </summary>
        private readonly string _uri = GlobalSettings.ProviderDirectoryApiConfig.ApiPath;
        private readonly IAuthenticationService _authenticationService;

		/// <summary>
		/// Only stores the injected dependencies. The logger goes into the public settable
		/// LoggingService property, so it can be swapped after construction.
		/// </summary>
		public ProviderDirectoryService(IRequestProvider requestProvider, IAuthenticationService authenticationService, ILogging iLogging)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
            this.LoggingService = iLogging;
        }

        /// <summary>
        /// Logs the exceptions which occur at the time of calling the API.
        /// </summary>
        public ILogging LoggingService { get; set; }

        /// <summary>
        /// Turns any value into a double-quoted GraphQL string literal so that user text cannot
        /// break out of the query. A null value becomes an empty literal. Backslashes are escaped
        /// before quotes; in the reverse order, the backslash added in front of each quote would be
        /// doubled again. Example: a"b\c becomes "a\"b\\c".
        /// </summary>
        private static string Quote(object value)
        {
            var text = Convert.ToString(value) ?? "";
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        public async Task<ResolveObject<AllSearchParameters>> GetAllSearchParameters()
        {
            try
            {
                // Every query in this class aliases its root field as Results.
                var query = @"{
                          Results: getAllSearchParameters {
                            property
                            value
                            description
                          }
                        }".FormatForGraphQL();

                // The token is fetched on each call rather than stored, so every request uses the
                // latest token the authentication service gives.
                var accessToken = await _authenticationService.GetLatestAccessToken();

                // The cache key is the class name, a dot and the method name, which gives each
                // lookup list its own entry. The expiry is worked out at call time as the current
                // UTC time plus 24 hours.
                return await _requestProvider.GetCachedResults<AllSearchParameters>(_uri, query, "", CacheLocation.LocalMachine, nameof(ProviderDirectoryService) + "." + nameof(GetAllSearchParameters), accessToken, DateTime.UtcNow.AddHours(24));
            }
            catch (Exception ex)
            {
                // The member number and the "class - method" label tie the logged exception to the
                // user and the call that failed.
                await this.LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetAllSearchParameters), ex);
                // Failures are not rethrown, so a null result is the caller's only sign that the
                // lookup failed.
                return null;
            }
        }

        public async Task<ResolveObject<Plan>> GetPlans()
        {
            try
            {
                var query = @"{ 
                            Results: getPlans { 
                                planName 
                            } 
                        }".FormatForGraphQL();

                var accessToken = await _authenticationService.GetLatestAccessToken();

                // Same cached pattern as GetAllSearchParameters; only the query, result type and
                // cache key differ.
                return await _requestProvider.GetCachedResults<Plan>(_uri, query, "", CacheLocation.LocalMachine, nameof(ProviderDirectoryService) + "." + nameof(GetPlans), accessToken, DateTime.UtcNow.AddHours(24));
            }
            catch (Exception ex)
            {
                await this.LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetPlans), ex);
                return null;
            }
        }

        public async Task<ResolveObject<LanguageType>> GetLanguages()
        {
            try
            {
                var query = @"{ 
                             Results: getLanguages{ 
                                language 
                             } 
                        }".FormatForGraphQL();

                var accessToken = await _authenticationService.GetLatestAccessToken();

                // Cached under its own method-name key with the same 24-hour expiry as the other
                // lookup lists.
                return await _requestProvider.GetCachedResults<LanguageType>(_uri, query, "", CacheLocation.LocalMachine, nameof(ProviderDirectoryService) + "." + nameof(GetLanguages), accessToken, DateTime.UtcNow.AddHours(24));
            }
            catch (Exception ex)
            {
                await this.LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetLanguages), ex);
                return null;
            }
        }

        public async Task<ResolveObject<ProviderType>> GetProviderTypes()
        {
            try
            {
                var query = @"{
                            Results: getProviderTypes {
                                    providerTypeName
                                  }
                                }".FormatForGraphQL();

                var accessToken = await _authenticationService.GetLatestAccessToken();

                // The key ProviderDirectoryService.GetProviderTypes keeps this list apart from the
                // other cached lists.
                return await _requestProvider.GetCachedResults<ProviderType>(_uri, query, "", CacheLocation.LocalMachine, nameof(ProviderDirectoryService) + "." + nameof(GetProviderTypes), accessToken, DateTime.UtcNow.AddHours(24));
            }
            catch (Exception ex)
            {
                await this.LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetProviderTypes), ex);
                return null;
            }
        }

        public async Task<ResolveObject<Specialty>> GetSpecialties()
        {
            try
            {
                var query = @"{
                            Results: getSpecialties{ 
                                    specialtyName 
                                    } 
                                }".FormatForGraphQL();

                var accessToken = await _authenticationService.GetLatestAccessToken();

                // Cached like the other lookup lists, keyed by this method's name.
                return await _requestProvider.GetCachedResults<Specialty>(_uri, query, "", CacheLocation.LocalMachine, nameof(ProviderDirectoryService) + "." + nameof(GetSpecialties), accessToken, DateTime.UtcNow.AddHours(24));
            }
            catch (Exception ex)
            {
                await this.LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetSpecialties), ex);
                return null;
            }
        }

        public async Task<ResolveObject<CountyType>> GetCounties()
        {
            try
            {
                var query = @"{ 
                            Results: getCounties{ 
                                    county 
                                    } 
                            }".FormatForGraphQL();

                var accessToken = await _authenticationService.GetLatestAccessToken();

                // Cached like the other lookup lists, keyed by this method's name.
                return await _requestProvider.GetCachedResults<CountyType>(_uri, query, "", CacheLocation.LocalMachine, nameof(ProviderDirectoryService) + "." + nameof(GetCounties), accessToken, DateTime.UtcNow.AddHours(24));
            }
            catch (Exception ex)
            {
                await this.LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetCounties), ex);
                return null;
            }
        }

        /// <summary>
        /// Every argument, including the accept-new-patient flag, is sent as a quoted string. When
        /// no plan or provider type is given, the literal strings "All Plans" and "All Provider
        /// Types" are sent as the filter values.
        /// </summary>
        public async Task<ResolveObject<AutoCompleteItem>> GetProviderSearchAutoCompleteAsync(string startsWith, string IsNewPatientAcceptChecked, string directoryNames, string planName = "All Plans", string providerType = "All Provider Types")
        {
            try
            {
				// The five quoted arguments fill placeholders {0} to {4} in the order they are
				// passed: plan, provider type, starts-with text, new-patient flag, directory
				// names.
				var query = @"{
                            Results: getProviderSearchOptions(planName: {0}, providerType: {1}, startsWith: {2},acceptNewPatient: {3},directoryNames: {4}) {
                                    textValue
                                    textTypeLabel
                                    textType
                                    ordinal
                                }
                            }".FormatForGraphQL(Quote(planName), Quote(providerType), Quote(startsWith), Quote(IsNewPatientAcceptChecked), Quote(directoryNames));

                string data = "";
                var accessToken = await _authenticationService.GetLatestAccessToken();

                // Unlike the lookup lists, this call carries no cache key or expiry. The data
                // argument and the last argument are both empty strings.
                return await _requestProvider.ProcessRequestAsyncGraphQL<AutoCompleteItem>(_uri, query, data, accessToken, "");
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetProviderSearchAutoCompleteAsync), ex);
                return null;
            }
        }

        /// <summary>
        /// A null searchCriteria throws when its first property is read; that exception is caught
        /// below, so the method returns null. The defaults skip = 0 and take = 10 ask for the first
        /// ten results.
        /// </summary>
        public async Task<ResolveObject<SearchResults>> GetSearchResultsAsync(SearchParams searchCriteria, int skip = 0, int take = 10)
        {
            try
            {
				// The flag is sent as the word "Open" when true. When false it is an empty string,
				// which Quote turns into the literal "".
				var acceptNewPatients = searchCriteria.AcceptingNewPatients ? "Open" : "";
				// Fifteen criteria values, latitude, longitude and max distance among them, are
				// sent as quoted strings. Only skip and take are inserted bare, so they arrive as
				// integers; for example, skip 20 with take 10 yields skip:20,take:10, the third
				// page of ten.
				var query = @"{
                    Results: getSearchResults(searchText:{0},searchTextLocation:{1},searchLatitude:{2},searchLongitude:{3},maxDistance:{4},providerLastName:{5},providerType:{6},city:{7},county:{8},specialty:{9},plan:{10},language:{11},acceptNewpatient:{12},directoryNames:{13},sortBy:{14},skip:{15},take:{16}) { 
                        providerID
                        firstName
                        lastName
                        mI
                        title
                        name
                        nameLFMT
                        status
                        specialties
                        locations
                        institutions
                        acceptNewPatient
                        imageUri
						nearestLatitude
						nearestLongitude
                    }
                }".FormatForGraphQL(Quote(searchCriteria.SearchText), Quote(searchCriteria.SearchLocation), Quote(searchCriteria.SearchLatitude), Quote(searchCriteria.SearchLongitude), Quote(searchCriteria.MaxDistance), Quote(searchCriteria.ProviderLastName), Quote(searchCriteria.ProviderType), Quote(searchCriteria.City), Quote(searchCriteria.County), Quote(searchCriteria.Specialty), Quote(searchCriteria.Plan), Quote(searchCriteria.Language), Quote(acceptNewPatients), Quote(searchCriteria.DirectoryNames), Quote(searchCriteria.SortBy), skip, take);

                // The empty data string matches the other uncached requests; the query string
                // carries all the criteria.
                string data = "";
                var accessToken = await _authenticationService.GetLatestAccessToken();

                // Search results are fetched fresh on every call, with no cache key or expiry.
                return await _requestProvider.ProcessRequestAsyncGraphQL<SearchResults>(_uri, query, data, accessToken, "");
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetSearchResultsAsync), ex);
                return null;
            }
        }        

        public async Task<ResolveObject<ProviderDetails>> GetProviderDetailAsync(int id)
        {
            try
            {
                // The integer id is inserted unquoted. The nested facilities selection returns
                // each facility's address, phone, fax, plans and coordinates together with the
                // provider record.
                var query = @"{
                    Results: getProviderDetails(id: {0}) {
                        providerID
		                firstName
		                lastName
		                name
		                status
                        specialties
		                languages
		                providerTypes
		                facilities {
			                id
			                name
			                address1
			                address2
			                city
			                state
			                zipCode
			                cityStateZip
			                phone
			                formattedPhone
                            fax
			                formattedFax
                            plans
							latitude
							longitude
		                }
                        imageUri
                    }
                }".FormatForGraphQL(id);

                string data = "";
                var accessToken = await _authenticationService.GetLatestAccessToken();

                // Provider details are not cached, so each call requests the record again.
                return await _requestProvider.ProcessRequestAsyncGraphQL<ProviderDetails>(_uri, query, data, accessToken, "");
            }
            catch (Exception ex)
            {
                // Logged under the name GetProviderDetailAsync; a null is returned in place of the
                // details.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, nameof(ProviderDirectoryService) + " - " + nameof(GetProviderDetailAsync), ex);
                return null;
            }
        }
    }
}
