using System.Net;

namespace MemberMobileApp.Services.CertificateValidation
{
    /// <summary>
    /// Certificate pinning for the app's HTTPS requests. No keys are pinned, so Init leaves the
    /// platform's own certificate validation in place.
    /// </summary>
    public class CertificatePinning : ICertificatePinning
    {
        public void Init()
        {
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }
}
