/*
 * Contract for provider search location state: the chosen auto-location option, search text, place
 * and coordinates held as strings, plus async calls that set the location and return a member's
 * directories as a string.
 */
using System.Threading.Tasks;
using MemberMobileApp.Models.AutoLocation;

namespace MemberMobileApp.Helpers.ProviderDirectory
{
    public interface IProviderSearchViewModelHelper
    {
        AutoLocationOption AutoLocationSelectedItem { get; set; }
        string SearchTextPlace { get; set; }
        string SearchLocation { get; set; }
        string SearchLatitude { get; set; }
        string SearchLongitude { get; set; }
        bool ShowDistance { get; set; }
        Task SetLocation();
        Task FindCurrentLocationSettings();
        Task<string> GetMemberDirectories(string memberNumber);
    }
}
