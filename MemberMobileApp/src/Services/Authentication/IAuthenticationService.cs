/*
 * Contract for signing members in and out: password login, an authorization request and callback
 * flow, token retrieval and clearing, and a per-device multi-factor flag. LoginAsync reports its
 * outcome as a LoginResult rather than a bool.
 */
using System.Threading.Tasks;
using MemberMobileApp.Models.Authentication;

namespace MemberMobileApp.Services.Authentication
{
    public interface IAuthenticationService
    {
        Task<LoginResult> LoginAsync(string username, string password, string scopes);
        string CreateAuthorizationRequest();
        Task<bool> IdentityServerLoginCallback(string url);
        Task<bool> GetUserInfo(string accessToken);
        Task<bool> IsAuthenticatedAsync();
        Task<string> GetClientAccessTokenAsync(string scope);
        Task<LogoutResponse> LogoutAsync();
        Task<string> GetLatestAccessToken();
        string CreateGeneralIdentityServerRequest(string endpoint, string additionalParams);
        Task<bool> GetMultiFactorStatusForDevice();
        Task SetMultiFactorStatusForDevice(bool confirmed);
        Task ClearTokens();
    }

    /// <summary>
    /// Separates connectivity and trust failures, an unknown member and unfinished multi-factor
    /// from a plain Failed, so callers can respond to each.
    /// </summary>
    public enum LoginResult
    {
        Succeeded,
        Failed,
        MemberUnknown,
        MfaNotComplete,
        NoConnectivity,
        TrustFailure
    }
}
