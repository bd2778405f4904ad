/*
 * One autocomplete suggestion: its text, its type with a display label, and an ordinal held as a
 * string.
 */
namespace MemberMobileApp.Models.ProviderDirectory
{
    public class AutoCompleteItem
    {
        public string TextValue { get; set; }
        public string TextTypeLabel { get; set; }
        public string TextType { get; set; }
        public string Ordinal { get; set; }
    }
}
