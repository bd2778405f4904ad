/*
 * Wraps one county name string within the provider directory models.
 */
namespace MemberMobileApp.Models.ProviderDirectory
{
    public class CountyType
    {
        public string County { get; set; }
    }
}
