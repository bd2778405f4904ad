/*
 * Provider-directory queries: reference lists for building searches, autocomplete suggestions,
 * paged search results and single-provider details, each wrapped in a ResolveObject.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.ProviderDirectory;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.ProviderDirectory
{
    public interface IProviderDirectoryService
    {
        Task<ResolveObject<AllSearchParameters>> GetAllSearchParameters();
        Task<ResolveObject<MemberMobileApp.Models.ProviderDirectory.Plan>> GetPlans();
        Task<ResolveObject<LanguageType>> GetLanguages();
        Task<ResolveObject<ProviderType>> GetProviderTypes();
        Task<ResolveObject<Specialty>> GetSpecialties();
        Task<ResolveObject<CountyType>> GetCounties();
        /// <summary>
        /// The new-patient flag is passed as a string, not a bool. planName and providerType
        /// default to the literals "All Plans" and "All Provider Types".
        /// </summary>
        Task<ResolveObject<AutoCompleteItem>> GetProviderSearchAutoCompleteAsync(string startsWith, string IsNewPatientAcceptChecked, string directoryNames, string planName = "All Plans", string providerType = "All Provider Types");
        /// <summary>
        /// Paging defaults to skip 0 and take 10, so skip 20 with take 10 asks for the third page
        /// of ten.
        /// </summary>
        Task<ResolveObject<SearchResults>> GetSearchResultsAsync(SearchParams searchCriteria, int skip = 0, int take = 10);
        Task<ResolveObject<ProviderDetails>> GetProviderDetailAsync(int id);

    }
}
