/*
 * Turns an object's non-null properties into a URL query string, naming each by its Json.NET
 * JsonProperty name when one is present.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Net;
using System.Reflection;

namespace MemberMobileApp.Helpers
{
    public static class ObjectExtensions
    {
        public static string TranslateObjectToKeyValueString(this object obj)
        {
          var keyval = obj.GetType().GetRuntimeProperties()
                .Where(p => p.GetValue(obj, null) != null)
                .Select(p => {
                    var jsonProperty = p.GetCustomAttribute<JsonPropertyAttribute>();
                    // Only the value is URL-encoded: Zip = "12 3" under [JsonProperty("zip")]
                    // gives zip=12+3.
                    return (jsonProperty != null ? jsonProperty.PropertyName : p.Name) + "=" + WebUtility.UrlEncode(p.GetValue(obj, null).ToString()); 
                });

            return string.Join("&", keyval.ToArray());
        }
    }
}
