/*
 * Holds a logout outcome as a success flag and a message.
 */
namespace MemberMobileApp.Models.Authentication
{
    public class LogoutResponse
    {
        public bool Successful { get; set; }
        public string Message { get; set; }
    }
}
