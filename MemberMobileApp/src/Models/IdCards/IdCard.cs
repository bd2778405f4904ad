/*
 * Adds card front and back strings to the IdCardListItem fields.
 */
namespace MemberMobileApp.Models.IdCards
{
    public class IdCard : IdCardListItem
    {
        public string CardFrontBinaryString { get; set; }
        public string CardBackBinaryString { get; set; }
    }
}
