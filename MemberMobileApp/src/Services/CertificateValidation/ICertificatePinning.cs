/*
 * Certificate pinning setup exposed as a single parameterless Init call.
 */
namespace MemberMobileApp.Services.CertificateValidation
{
    public interface ICertificatePinning
    {
        void Init();
    }
}
