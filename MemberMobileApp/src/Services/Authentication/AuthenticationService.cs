/*
 * Handles the member's tokens: password and PKCE code sign-in, client tokens, refresh and
 * revocation. Every token request goes through RequestTokenAsync, which adds the client id and
 * secret. Successful sign-ins store the tokens through StoreTokensAsync in the secure cache, where
 * GetLatestAccessToken reads them and refreshes them when they expire. GetUserInfo fills
 * Settings.UserId, which keys the per-device MFA flag, so it must run before the MFA status is
 * read. _codeVerifier links CreateAuthorizationRequest to IdentityServerLoginCallback, so both
 * must run on the same instance, in that order.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Authentication;
using MemberMobileApp.Services.Cache;
using MemberMobileApp.Services.RequestProvider;
using Newtonsoft.Json.Linq;

namespace MemberMobileApp.Services.Authentication
{
    /// <summary>
    /// Signs the member in against the identity server, keeps the tokens in the secure cache and
    /// refreshes them, and keeps this device's multi-factor status. It takes only the cache and
    /// the request provider: the other services depend on it.
    /// </summary>
    public class AuthenticationService : IAuthenticationService
    {
        private const string AccessTokenKey = "brarodormemberapp_accesstoken";
        private const string RefreshTokenKey = "brarodormemberapp_refreshtoken";
        private const string AccessTokenExpiryKey = "brarodormemberapp_accesstoken_expiry";

        private readonly ICacheService _cacheService;
        private readonly IRequestProvider _requestProvider;
        /// <summary>
        /// Set by CreateAuthorizationRequest and sent with the code exchange. A second
        /// authorization request replaces it, so only the newest redirect can be exchanged.
        /// </summary>
        private string _codeVerifier;

        public AuthenticationService(ICacheService cacheService, IRequestProvider requestProvider)
        {
            _cacheService = cacheService;
            _requestProvider = requestProvider;
        }

        public async Task<LoginResult> LoginAsync(string username, string password, string scopes)
        {
            // This is cleared first, so a failed or offline attempt never leaves an earlier
            // sign-in marked as active.
            Settings.IsAuthenticated = false;
            if (!_requestProvider.IsConnected())
                return LoginResult.NoConnectivity;

            var response = await RequestTokenAsync(new ClientRequestHeader
            {
                GrantType = "password",
                UserName = username,
                Password = password,
                Scope = scopes
            });
            // A 503 or 408 from the token endpoint counts as a connectivity problem, not as wrong
            // credentials.
            if (response.HttpStatusCode == HttpStatusCode.ServiceUnavailable || response.HttpStatusCode == HttpStatusCode.RequestTimeout)
                return LoginResult.NoConnectivity;
            if (string.IsNullOrEmpty(response.Response?.AccessToken))
                return LoginResult.Failed;

            // The tokens are stored and IsAuthenticated is set before the member and MFA checks. A
            // MemberUnknown or MfaNotComplete result therefore still leaves valid tokens cached.
            await StoreTokensAsync(response.Response);
            Settings.IsAuthenticated = true;

            // The order matters: GetUserInfo sets Settings.UserId, which is the key
            // GetMultiFactorStatusForDevice reads.
            if (!await GetUserInfo(response.Response.AccessToken))
                return LoginResult.MemberUnknown;
            if (!await GetMultiFactorStatusForDevice())
                return LoginResult.MfaNotComplete;
            return LoginResult.Succeeded;
        }

        /// <summary>
        /// The authorize address for a code sign-in with PKCE; the verifier is kept for the
        /// callback.
        /// </summary>
        public string CreateAuthorizationRequest()
        {
            // 32 random bytes encode to a 43-character base64url verifier, since their 44 base64
            // characters end in one '=' that is trimmed. The challenge is the SHA-256 of that
            // text, and its 32 bytes also encode to 43 characters.
            var random = new byte[32];
            using (var generator = RandomNumberGenerator.Create())
                generator.GetBytes(random);
            _codeVerifier = Base64Url(random);
            string challenge;
            using (var sha = SHA256.Create())
                challenge = Base64Url(sha.ComputeHash(Encoding.ASCII.GetBytes(_codeVerifier)));

            // The state is a fresh 32-hex-digit GUID on each request, and the scopes are joined
            // with spaces and then escaped.
            return $"{GlobalSettings.AuthorizeEndpoint}?client_id={GlobalSettings.ClientId}&response_type=code" +
                $"&scope={Uri.EscapeDataString(string.Join(" ", GlobalSettings.ClientScopes))}" +
                $"&redirect_uri={Uri.EscapeDataString(GlobalSettings.CallbackUri)}" +
                $"&code_challenge={challenge}&code_challenge_method=S256&state={Guid.NewGuid():N}";
        }

        /// <summary>
        /// Takes the code from the identity server's redirect to the app and exchanges it for tokens.
        /// </summary>
        public async Task<bool> IdentityServerLoginCallback(string url)
        {
            var query = url.Contains("?") ? url.Substring(url.IndexOf('?') + 1) : "";
            var code = query.Split('&').Select(p => p.Split('='))
                .Where(p => p.Length == 2 && p[0] == "code").Select(p => WebUtility.UrlDecode(p[1])).FirstOrDefault();
            if (string.IsNullOrEmpty(code))
                return false;

            var response = await RequestTokenAsync(new ClientRequestHeader
            {
                GrantType = "authorization_code",
                Code = code,
                CodeVerifier = _codeVerifier,
                RedirectUri = GlobalSettings.CallbackUri
            });
            if (string.IsNullOrEmpty(response.Response?.AccessToken))
                return false;

            await StoreTokensAsync(response.Response);
            Settings.IsAuthenticated = true;
            // Once the tokens are stored the callback reports success, whatever GetUserInfo
            // returns.
            await GetUserInfo(response.Response.AccessToken);
            return true;
        }

        /// <summary>
        /// Reads who signed in: sets Settings.UserId and Settings.MemberNumber, and says whether
        /// the user is a member.
        /// </summary>
        public async Task<bool> GetUserInfo(string accessToken)
        {
            // The userinfo call authenticates with the bearer token. The posted empty object only
            // gives the form request a body.
            var response = await _requestProvider.PostStandardFormsDataRequestAsync<object, JObject>(GlobalSettings.UserInfoEndpoint, new object(), accessToken);
            var userInfo = response.Response;
            if (userInfo?["sub"] == null)
                return false;

            Settings.UserId = (string)userInfo["sub"];
            // A missing member_number is stored as an empty string, not null. Only a role of
            // exactly "member" counts as a member.
            Settings.MemberNumber = (string)userInfo["member_number"] ?? string.Empty;
            return (string)userInfo["role"] == "member";
        }

        public async Task<bool> IsAuthenticatedAsync()
        {
            // This can trigger a refresh, so it may make a network call and rewrite the stored
            // tokens.
            return !string.IsNullOrEmpty(await GetLatestAccessToken());
        }

        /// <summary>
        /// A token of this app itself (no user) for the given scope, kept in memory until it expires.
        /// </summary>
        public async Task<string> GetClientAccessTokenAsync(string scope)
        {
            // Each scope gets its own cache entry, so tokens for different scopes never mix.
            var key = "client_token_" + scope;
            var token = await _cacheService.GetCachedValue<string>(CacheLocation.InMemory, key);
            if (!string.IsNullOrEmpty(token))
                return token;

            var response = await RequestTokenAsync(new ClientRequestHeader { GrantType = "client_credentials", Scope = scope });
            token = response.Response?.AccessToken;
            // The entry expires 60 seconds before the token does, so a cached token is not handed
            // out just before it lapses. For example, an ExpiresIn of 3600 is cached for 3540
            // seconds.
            if (!string.IsNullOrEmpty(token))
                await _cacheService.SetCachedValue(CacheLocation.InMemory, key, token, DateTimeOffset.Now.AddSeconds(response.Response.ExpiresIn - 60));
            return token;
        }

        /// <summary>
        /// Revokes the member's tokens at the identity server and forgets them. Logging out twice,
        /// or offline, still succeeds. The biometric login ("UserLogin") is kept.
        /// </summary>
        public async Task<LogoutResponse> LogoutAsync()
        {
            // Both tokens are read before anything is revoked or cleared. A token that is missing
            // is simply not revoked.
            var refreshToken = await _cacheService.GetCachedValue<string>(CacheLocation.Secure, RefreshTokenKey);
            var accessToken = await _cacheService.GetCachedValue<string>(CacheLocation.Secure, AccessTokenKey);
            if (!string.IsNullOrEmpty(refreshToken))
                await RevokeAsync(refreshToken, "refresh_token");
            if (!string.IsNullOrEmpty(accessToken))
                await RevokeAsync(accessToken, "access_token");

            // Only the three member-token entries go. Client tokens and the device MFA flags stay.
            await ClearTokens();
            return new LogoutResponse { Successful = true, Message = "You have been logged out." };
        }

        /// <summary>
        /// The member's access token; an expired one is refreshed first. Null when there is none.
        /// </summary>
        public async Task<string> GetLatestAccessToken()
        {
            var accessToken = await _cacheService.GetCachedValue<string>(CacheLocation.Secure, AccessTokenKey);
            var expiry = await _cacheService.GetCachedValue<DateTimeOffset?>(CacheLocation.Secure, AccessTokenExpiryKey);
            // A missing expiry is a null DateTimeOffset?, and comparing it gives false, so a token
            // without an expiry is always refreshed.
            if (!string.IsNullOrEmpty(accessToken) && expiry > DateTimeOffset.Now)
                return accessToken;

            var refreshToken = await _cacheService.GetCachedValue<string>(CacheLocation.Secure, RefreshTokenKey);
            if (string.IsNullOrEmpty(refreshToken))
                return null;

            var response = await RequestTokenAsync(new ClientRequestHeader { GrantType = "refresh_token", RefreshToken = refreshToken });
            if (string.IsNullOrEmpty(response.Response?.AccessToken))
                return null;

            // StoreTokensAsync keeps the old refresh token when the refresh response carries none.
            await StoreTokensAsync(response.Response);
            return response.Response.AccessToken;
        }

        public string CreateGeneralIdentityServerRequest(string endpoint, string additionalParams)
        {
            // For example, "connect/endsession" with "id_token_hint=x" gives
            // "{IdentityServerBaseUri}/connect/endsession?id_token_hint=x". The parameters are
            // used as given, not escaped.
            return $"{GlobalSettings.IdentityServerBaseUri}/{endpoint}?{additionalParams}";
        }

        /// <summary>
        /// Whether this device has been verified for the signed-in user (kept on the device).
        /// </summary>
        public async Task<bool> GetMultiFactorStatusForDevice()
        {
            // Keyed per user on this device, so Settings.UserId must already be set. Before
            // GetUserInfo has run, the key ends in whatever UserId currently holds.
            return await _cacheService.GetCachedValue<bool>(CacheLocation.LocalMachine, "device_mfa_" + Settings.UserId);
        }

        public async Task SetMultiFactorStatusForDevice(bool confirmed)
        {
            await _cacheService.SetCachedValue(CacheLocation.LocalMachine, "device_mfa_" + Settings.UserId, confirmed);
        }

        public async Task ClearTokens()
        {
            // These are the same three secure keys StoreTokensAsync writes. Deleting each one
            // separately means a missing entry does not affect the others.
            await _cacheService.DeleteCachedValue<string>(CacheLocation.Secure, AccessTokenKey);
            await _cacheService.DeleteCachedValue<string>(CacheLocation.Secure, RefreshTokenKey);
            await _cacheService.DeleteCachedValue<DateTimeOffset?>(CacheLocation.Secure, AccessTokenExpiryKey);
            Settings.IsAuthenticated = false;
        }

        private Task<Models.GraphQL.HttpStandardResponse<ClientRequestResponse>> RequestTokenAsync(ClientRequestHeader request)
        {
            // The client id and secret are filled in here, so callers only set the grant-specific
            // fields.
            request.ClientId = GlobalSettings.ClientId;
            request.ClientSecret = GlobalSettings.ClientSecret;
            return _requestProvider.PostStandardFormsDataRequestAsync<ClientRequestHeader, ClientRequestResponse>(GlobalSettings.TokenEndpoint, request);
        }

        private Task RevokeAsync(string token, string tokenTypeHint)
        {
            return _requestProvider.PostStandardFormsDataRequestAsync<ClientRequestHeader, object>(GlobalSettings.RevocationEndpoint,
                new ClientRequestHeader { Token = token, TokenTypeHint = tokenTypeHint, ClientId = GlobalSettings.ClientId, ClientSecret = GlobalSettings.ClientSecret });
        }

        private async Task StoreTokensAsync(ClientRequestResponse response)
        {
            await _cacheService.SetCachedValue(CacheLocation.Secure, AccessTokenKey, response.AccessToken);
            // Unlike client tokens there is no safety margin here: an ExpiresIn of 3600 gives an
            // expiry exactly one hour from now.
            await _cacheService.SetCachedValue<DateTimeOffset?>(CacheLocation.Secure, AccessTokenExpiryKey, DateTimeOffset.Now.AddSeconds(response.ExpiresIn));
            if (!string.IsNullOrEmpty(response.RefreshToken))
                await _cacheService.SetCachedValue(CacheLocation.Secure, RefreshTokenKey, response.RefreshToken);
        }

        private static string Base64Url(byte[] bytes)
        {
            // This is the URL-safe base64 that PKCE uses. For example, the bytes FB FF give "+/8="
            // in standard base64 and "-_8" here.
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
