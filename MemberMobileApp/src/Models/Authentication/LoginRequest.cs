/*
 * Holds a username and password with SaveUsername and SaveFingerPrint flags; no behavior.
 */
namespace MemberMobileApp.Models.Authentication
{
    public class LoginRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool SaveUsername { get; set; }
        public bool SaveFingerPrint { get; set; }
    }
}
