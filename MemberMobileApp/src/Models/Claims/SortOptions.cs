/*
 * Pairs a Sort string with an AscString; both are free-form text.
 */
namespace MemberMobileApp.Models.Claims
{
    public class SortOptions
    {
        public string Sort { get; set; }
        public string AscString { get; set; }
    }
}
