/*
 * Holds one option's Text plus its text and button color strings.
 */
namespace MemberMobileApp.Models.AutoLocation
{
    public class AutoLocationOption
    {
        public string Text { get; set; }
        public string TextColor { get; set; }
        public string ButtonColor { get; set; }
    }
}
