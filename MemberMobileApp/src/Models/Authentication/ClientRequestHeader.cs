/*
 * Carries request form fields whose names match OAuth 2.0 parameters (client credentials, grant
 * and response type, scope, authorization code with verifier, redirect URI, token with type hint,
 * refresh token, username and password). Newtonsoft.Json writes each property under the snake_case
 * name in its JsonProperty attribute, so the wire names stay fixed even if a C# property is
 * renamed. Properties left unset stay null, and whether nulls are written depends on the
 * serializer settings in use.
 */
using Newtonsoft.Json;

namespace MemberMobileApp.Models.Authentication
{
    public class ClientRequestHeader
    {
        [JsonProperty(PropertyName = "client_id")]
        public string ClientId { get; set; }

        [JsonProperty(PropertyName = "client_secret")]
        public string ClientSecret { get; set; }

        [JsonProperty(PropertyName = "grant_type")]
        public string GrantType { get; set; }

        [JsonProperty(PropertyName = "response_type")]
        public string ResponseType { get; set; }

        [JsonProperty(PropertyName = "scope")]
        public string Scope { get; set; }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "code_verifier")]
        public string CodeVerifier { get; set; }

        [JsonProperty(PropertyName = "redirect_uri")]
        public string RedirectUri { get; set; }

        [JsonProperty(PropertyName = "token_type_hint")]
        public string TokenTypeHint { get; set; }

        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        [JsonProperty(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty(PropertyName = "username")]
        public string UserName { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
    }
}
