/*
 * Wraps one specialty name string within the provider directory models.
 */
namespace MemberMobileApp.Models.ProviderDirectory
{
    public class Specialty
    {
        public string SpecialtyName { get; set; }
    }
}
