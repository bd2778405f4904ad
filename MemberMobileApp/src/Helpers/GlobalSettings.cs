using System.Collections.Generic;
using System.Linq;
using MemberMobileApp.Models.Configuration;

namespace MemberMobileApp.Helpers
{
    /// <summary>
    /// The app's configuration: the identity server, this client and one ApiConfig per API. Every
    /// address derives from BaseAddress, which the platform head sets before the App is created.
    /// </summary>
    public static class GlobalSettings
    {
        public static string BaseAddress { get; set; } = "http://localhost:5080";

        public const string ClientId = "membermobileapp";
        public const string ClientSecret = "membermobileapp-secret";
        public const string ClientName = "Member Mobile App";
        public const string CallbackUri = "brarodormemberapp://callback";

        public static string IdentityServerBaseUri => BaseAddress;
        public static string TokenEndpoint => $"{IdentityServerBaseUri}/connect/token";
        public static string UserInfoEndpoint => $"{IdentityServerBaseUri}/connect/userinfo";
        public static string RevocationEndpoint => $"{IdentityServerBaseUri}/connect/revocation";
        public static string AuthorizeEndpoint => $"{IdentityServerBaseUri}/connect/authorize";

        public static ApiConfig CoverageApiConfig => Api("coverage");
        public static ApiConfig ClaimsApiConfig => Api("claims");
        public static ApiConfig AccumulatorsApiConfig => Api("accumulators");
        public static ApiConfig ProductsApiConfig => Api("products");
        public static ApiConfig ReferralsApiConfig => Api("referrals");
        public static ApiConfig ProviderDirectoryApiConfig => Api("providerdirectory");
        public static ApiConfig DocumentsApiConfig => Api("documents");
        public static ApiConfig IdCardsApiConfig => Api("idcards");
        public static ApiConfig LoggingApiConfig => Api("logging");

        /// <summary>
        /// The scopes a member signs in with: identity, a refresh token and every API.
        /// </summary>
        public static IEnumerable<string> ClientScopes => new[] { "openid", "profile", "offline_access" }
            .Concat(new[] { CoverageApiConfig, ClaimsApiConfig, AccumulatorsApiConfig, ProductsApiConfig, ReferralsApiConfig,
                ProviderDirectoryApiConfig, DocumentsApiConfig, IdCardsApiConfig, LoggingApiConfig }.Select(a => a.ApiScope));

        static ApiConfig Api(string name) => new ApiConfig { ApiPath = $"{BaseAddress}/graphql/{name}", ApiScope = name };
    }
}
