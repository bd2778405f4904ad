/*
 * Receives a token reply through Newtonsoft.Json, mapping access_token, expires_in, token_type and
 * refresh_token onto properties; a missing expires_in leaves ExpiresIn at 0.
 */
using Newtonsoft.Json;

namespace MemberMobileApp.Models.Authentication
{
    public class ClientRequestResponse
    {
        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }
        [JsonProperty(PropertyName = "expires_in")]
        public int ExpiresIn { get; set; }
        [JsonProperty(PropertyName = "token_type")]
        public string TokenType { get; set; }
        [JsonProperty(PropertyName = "refresh_token")]
        public string RefreshToken { get; set; }
    }
}
