/*
 * Serves provider-directory data from in-memory static lists in the shape of the GraphQL response
 * models. Every method waits 250 ms, then wraps its results in a ResolveObject whose Data.Results
 * holds the collection. Plans, counties, search parameters and search results come back as stored.
 * Languages, provider types and specialties are derived from the providers list, so that list must
 * be filled before those calls. The static fields are shared by all instances.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.ProviderDirectory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.ProviderDirectory
{
    public partial class MockProviderDirectoryService : IProviderDirectoryService
    {

        /// <summary>
        /// Static, so every instance of the service reads the same lists, and a change made through
        /// one instance is seen by all.
        /// </summary>
        private static List<AllSearchParameters> searchParams;
        private static List<Plan> plans;
        private static List<CountyType> counties;
        private static List<ProviderDetails> providers;
        private static List<SearchResults> search;

       


        public async Task<ResolveObject<AllSearchParameters>> GetAllSearchParameters()
        {
            // The 250 ms delay imitates network latency so callers run through their asynchronous
            // paths.
            await Task.Delay(250);
            return new ResolveObject<AllSearchParameters>() 
            { 
                Data = new ResolveDataCollection<AllSearchParameters>() 
                {  
                    Results = searchParams
                } 
            };
        }

        public async Task<ResolveObject<CountyType>> GetCounties()
        {
            await Task.Delay(250);
            return new ResolveObject<CountyType>()
            {
                Data = new ResolveDataCollection<CountyType>()
                {
                    Results = counties
                }
            };
        }

        public async Task<ResolveObject<LanguageType>> GetLanguages()
        {
            await Task.Delay(250);
            return new ResolveObject<LanguageType>()
            {
                Data = new ResolveDataCollection<LanguageType>()
                {
                    Results = providers.SelectMany(i => i.Languages).Distinct().Select(i => new LanguageType() { Language = i})
                }
            };
        }

        public async Task<ResolveObject<Plan>> GetPlans()
        {
            await Task.Delay(250);
            return new ResolveObject<Plan>()
            {
                Data = new ResolveDataCollection<Plan>()
                {
                    Results = plans
                }
            };
        }

        public async Task<ResolveObject<ProviderDetails>> GetProviderDetailAsync(int id)
        {
            await Task.Delay(250);
            return new ResolveObject<ProviderDetails>()
            {
                Data = new ResolveDataCollection<ProviderDetails>()
                {
                    Results = providers.Where(i => i.ProviderId == id)
                }
            };
        }

        public async Task<ResolveObject<AutoCompleteItem>> GetProviderSearchAutoCompleteAsync(string startsWith, string IsNewPatientAcceptChecked = "false", string directoryNames = "PPO", string planName = "All Plans", string providerType = "All Provider Types")
        {
            await Task.Delay(250);
            return new ResolveObject<AutoCompleteItem>()
            {
                Data = new ResolveDataCollection<AutoCompleteItem>()
                {
                    Results = new List<AutoCompleteItem>()
                }
            };
        }

        public async Task<ResolveObject<ProviderType>> GetProviderTypes()
        {
            await Task.Delay(250);
            return new ResolveObject<ProviderType>()
            {
                Data = new ResolveDataCollection<ProviderType>()
                {
                    Results = providers.SelectMany(i=> i.ProviderTypes).Distinct().Select(i => new ProviderType() { ProviderTypeName = i })
                }
            };
        }

        public async Task<ResolveObject<SearchResults>> GetSearchResultsAsync(SearchParams searchCriteria, int skip = 0, int take = 10)
        {
            await Task.Delay(250);
            // Ignores the criteria, skip and take, and returns the stored search list in full.
            return new ResolveObject<SearchResults>()
            {
                Data = new ResolveDataCollection<SearchResults>()
                {
                    Results = search
                }
            };
        }

        public async Task<ResolveObject<Specialty>> GetSpecialties()
        {
            await Task.Delay(250);
            return new ResolveObject<Specialty>()
            {
                Data = new ResolveDataCollection<Specialty>()
                {
                    Results = providers.Where(i => i.Specialties.Any()).SelectMany(i => i.Specialties).Distinct().Select(i => new Specialty() { SpecialtyName = i }).ToList()
                }
            };
        }

    }
}
