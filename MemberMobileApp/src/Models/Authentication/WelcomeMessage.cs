/*
 * Plain holder of a member number, first name and Pcp string.
 */
namespace MemberMobileApp.Models.Authentication
{
    public class WelcomeMessage
    {
        public string MemberNumber { get; set; }
        public string FirstName { get; set; }
        public string Pcp { get; set; }
    }
}
