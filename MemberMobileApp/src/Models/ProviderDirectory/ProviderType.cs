/*
 * Pairs a provider type name with a provider source string.
 */
namespace MemberMobileApp.Models.ProviderDirectory
{
    public class ProviderType
    {
        public string ProviderTypeName { get; set; }
        public string ProviderSource { get; set; }
    }
}
