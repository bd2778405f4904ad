/*
 * Holds two login flags: use biometric login, and biometric login failed.
 */
namespace MemberMobileApp.Models.Authentication
{
    public class LoginInput
    {
        public bool UseBiometricLogin { get; set; }
        public bool FailedBiometricLogin { get; set; }
    }
}
