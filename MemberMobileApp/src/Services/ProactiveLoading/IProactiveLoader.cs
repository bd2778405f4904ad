/*
 * Resets settings and clears the cache, and preloads data at app start, after login, for ID cards
 * and for provider-directory advanced search values.
 */
using System.Threading.Tasks;

namespace MemberMobileApp.Services.ProactiveLoading
{
    public interface IProactiveLoader
    {
        Task ResetSettings();
        Task ClearCache();
        Task LoadAppStartData();
        Task LoadAfterSuccessfulLogin();
        Task LoadIdCards();
        Task LoadProviderDirectoryAdvancedSearchValuesAsync();
    }
}
