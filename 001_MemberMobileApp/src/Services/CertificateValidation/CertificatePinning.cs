using System.Net;

namespace MemberMobileApp.Services.CertificateValidation
{
    /// <summary>
    /// Certificate pinning for the app's HTTPS requests. The pinned keys are not part of this
    /// code base, so Init keeps the platform's own certificate validation.
    /// </summary>
    public class CertificatePinning : ICertificatePinning
    {
        public void Init()
        {
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }
}
