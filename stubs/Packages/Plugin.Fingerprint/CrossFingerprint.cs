// Stand-in for Plugin.Fingerprint (not served here): the phone's fingerprint reader, which the host can't have.
// Unavailable unless the host says whether the finger it reads is accepted.
using System.Threading.Tasks;

namespace Plugin.Fingerprint.Abstractions
{
    public class FingerprintAuthenticationResult
    {
        public bool Authenticated { get; set; }
    }
}

namespace Plugin.Fingerprint
{
    using Plugin.Fingerprint.Abstractions;

    public class Fingerprint
    {
        /// <summary>null: no reader; true: the finger is accepted; false: it is rejected.</summary>
        public bool? Accepts { get; set; }

        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(Accepts.HasValue);

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(string reason) =>
            Task.FromResult(new FingerprintAuthenticationResult { Authenticated = Accepts == true });
    }

    public static class CrossFingerprint
    {
        public static Fingerprint Current { get; } = new Fingerprint();
    }
}
