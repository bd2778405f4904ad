/*
 * An Akavache encryption provider that also accepts a password through SetPassword.
 */
using Akavache;

namespace MemberMobileApp.Helpers.Akavache
{
    public interface IPasswordProtectedEncryptionProvider : IEncryptionProvider
    {
        void SetPassword(string password);
    }
}
