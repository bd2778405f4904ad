/*
 * Holds one search criterion as a property name, its value and a display description.
 */
namespace MemberMobileApp.Models.ProviderDirectory
{
    public class AllSearchParameters
    {
        public string Property { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
    }
}
