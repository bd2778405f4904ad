/*
 * Wraps one language name string within the provider directory models.
 */
namespace MemberMobileApp.Models.ProviderDirectory
{
    public class LanguageType
    {
        public string Language { get; set; }
    }
}
