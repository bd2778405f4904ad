/*
 * Posts GraphQL requests as JSON, or other data form-encoded, over HTTP and turns each reply into
 * a ResolveObject or HttpStandardResponse value instead of letting exceptions reach the caller.
 * GraphQL calls run from GetCachedResults or ProcessRequestAsyncGraphQL to PostAsyncGraphQL and
 * then GetSerializedResponseAsync, which builds a fresh HttpClient for each call. Transport
 * failures come back as status codes: ServiceUnavailable when offline, RequestTimeout, or
 * InternalServerError. Exceptions in the GraphQL path become an InternalServerError result
 * carrying one error message. The serializer settings and the cache service are set once in the
 * constructor and shared by every call.
 */
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Services.Cache;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.RequestProvider
{
    /// <summary>
    /// Class <c>RequestProvider</c> Handle the HTTP REST requests.
    /// </summary>
    public class RequestProvider : IRequestProvider
    {
        /// <summary>
        /// Used only to deserialize responses; request bodies in PostAsyncGraphQL are serialized
        /// with Json.NET's default settings, so they are not camel-cased by this.
        /// </summary>
        private readonly JsonSerializerSettings _serializerSettings;
        private readonly ICacheService _cacheService;
        public RequestProvider(ICacheService cacheService)
        {
            _cacheService = cacheService;

            // Response JSON is matched to camelCase property names, and dates read from it are
            // held as UTC.
            _serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                DateTimeZoneHandling = DateTimeZoneHandling.Utc
            };

            // Null members are skipped when writing, and enums are read and written by name
            // instead of by number.
            _serializerSettings.NullValueHandling = NullValueHandling.Ignore;
            _serializerSettings.Converters.Add(new StringEnumConverter());
        }

        /// <summary>
        /// Method <c>IsConnected</c> makes sure there is an internet connection.
        /// </summary>
        public bool IsConnected()
        {
            // GetSerializedResponseAsync checks this before every post, so no HttpClient is
            // created while the device reports no connection.
            return Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
        }

        /// <summary>
        /// Method <c>ProcessRequestAsyncGraphQL</c> Process an GraphQL query/mutation to an microservice.
        /// </summary>
        public async Task<ResolveObject<TResult>> ProcessRequestAsyncGraphQL<TResult>(string uri, string query, object variables, string token = "", string header = "")
        {
            try
            {
                // PostAsyncGraphQL serializes this model as the JSON request body.
                var modelGraphQL = new GraphQLRequestModel
                {                    
                    Query = query,
                    Variables = variables
                };

                // An empty header skips the extra header; an empty token sends no Authorization
                // header.
                return await PostAsyncGraphQL<GraphQLRequestModel, TResult>(uri, modelGraphQL, token, header);
            }
            catch (Exception exception)
            {
                Console.WriteLine("RequestProvider - ProcessRequestAsyncGraphQL: " + exception.Message);
                // Reached only if building the model throws, because PostAsyncGraphQL already
                // turns its own failures into results.
                return ProcessExceptionGraphQL<TResult>(exception);
            }
        }

        /// <summary>
        /// Method <c>GetCachedResults</c> If results are cached not query the service.
        /// </summary>
        public async Task<ResolveObject<TResult>> GetCachedResults<TResult>(string uri, string query, string input,
            CacheLocation cacheLocation, string cacheKey, string token = "", DateTimeOffset? expiresIn = default(DateTimeOffset?))
        {
            try
            {
                // A hit returns the stored result without any network call. The token is not part
                // of the lookup, so any caller using the same location and key gets the same
                // entry.
                var cachedDataExists = await _cacheService.Exists<ResolveObject<TResult>>(cacheLocation, cacheKey);
                if (cachedDataExists)
                {
                    return await _cacheService.GetCachedValue<ResolveObject<TResult>>(cacheLocation, cacheKey);
                }

                // The input string becomes the variables object, so it is serialized as a JSON
                // string value, not as a nested object.
                var result = await ProcessRequestAsyncGraphQL<TResult>(uri, query, input, token, "");
                // Failed requests (offline, timed out), empty result sets and responses with errors
                // are returned but not cached, so the next call queries the service again.
                if (result?.HttpStatusCode != System.Net.HttpStatusCode.OK || result.Data?.Results == null
                    || result.Data.Results.Count() == 0 || result.Errors?.Count() > 0)
                {
                    return result;
                }

                // Reached only for an OK, error-free result with at least one item. It is stored
                // until expiresIn, or with no expiry if expiresIn is null.
                await _cacheService.SetCachedValue<ResolveObject<TResult>>(cacheLocation, cacheKey, result, expiresIn);
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine("RequestProvider - GetCachedResults: " + ex.Message);
                return ProcessExceptionGraphQL<TResult>(ex);
            }
        }

        /// <summary>
        /// Method <c>PostAsyncGraphQL</c> Call the service with GraphQL.
        /// </summary>
        public async Task<ResolveObject<TResult>> PostAsyncGraphQL<TRequest, TResult>(string uri, TRequest data, string token = "", string header = "")
        {
            try
            {
                // For example, a GraphQLRequestModel with Query "q" becomes {"Query":"q",...},
                // keeping the property names' original casing.
                var serializedData = JsonConvert.SerializeObject(data);
                (var responseStatusCode, var serializedResponseData) = await GetSerializedResponseAsync(uri, serializedData, token, header, "application/json");

                // An empty body, as returned when offline, deserializes to null, which is handled
                // by the else branch.
                var result = JsonConvert.DeserializeObject<ResolveObject<TResult>>(serializedResponseData, _serializerSettings);
                if (result != null)
                {
                    // GraphQL errors with a non-OK status throw, and the catch below turns them
                    // into an InternalServerError result holding the formatted text. GraphQL
                    // errors with OK are only logged and returned together with any data.
                    if (result.Errors != null && result.Errors.Any())
                    {
                        if (responseStatusCode != System.Net.HttpStatusCode.OK)
                            throw new Exception(ErrorOutputGraphQL(result.Errors));
                        else
                            Console.WriteLine("RequestProvider - PostAsyncGraphQL: " + ErrorOutputGraphQL(result.Errors));
                    }
                    // The real HTTP status replaces any value the body may have set.
                    result.HttpStatusCode = responseStatusCode;
                }
                else
                {
                    // Keeps the status, for example ServiceUnavailable when offline, so callers
                    // can tell why Data is missing.
                    result = new ResolveObject<TResult>
                    {
                        HttpStatusCode = responseStatusCode
                    };
                }

                return result;
            }
            catch (Exception exception)
            {
                Console.WriteLine("RequestProvider - PostAsyncGraphQL: " + exception.Message);
                return ProcessExceptionGraphQL<TResult>(exception);
            }
        }

        /// <summary>
        /// Method <c>PostStandardFormsDataRequestAsync</c> Posts standard forms data request.
        /// </summary>
        public async Task<HttpStandardResponse<TResult>> PostStandardFormsDataRequestAsync<TRequest, TResult>(string uri, TRequest data, string token = "", string header = "", string contentType = "application/x-www-form-urlencoded")
        {
            try
            {
                // The helper flattens the object into a key/value string for the default
                // form-urlencoded content type.
                var serializedData = ObjectExtensions.TranslateObjectToKeyValueString(data); 

                (var responseStatusCode, var serializedResponseData) = await GetSerializedResponseAsync(uri, serializedData, token, header, contentType);

                // Response is null when the body is empty, for example when offline, while
                // HttpStatusCode still shows the cause.
                var result = JsonConvert.DeserializeObject<TResult>(serializedResponseData, _serializerSettings);

                return new HttpStandardResponse<TResult>()
                {
                    HttpStatusCode = responseStatusCode,
                    Response = result
                };
            }
            catch (Exception exception)
            {
                Console.WriteLine("RequestProvider - PostStandardFormsDataRequestAsync: " + exception.Message);

                // Any failure, including unparseable JSON, is reported as InternalServerError with
                // a default Response.
                return new HttpStandardResponse<TResult>()
                {
                    HttpStatusCode = System.Net.HttpStatusCode.InternalServerError,
                    Response = default
                };
            }
        }


        #region RESTful

        /// <summary>
        /// Method <c>GetSerializedResponseAsync</c> Gets the service response.
        /// </summary>
        private async Task<(System.Net.HttpStatusCode, string)> GetSerializedResponseAsync(string uri, string data,
            string token = "", string header = "", string contentType = "application/x-www-form-urlencoded")
        {
            try
            {
                // Returns an empty body so that callers deserialize it to null instead of
                // throwing.
                if (!IsConnected())
                {
                    return (System.Net.HttpStatusCode.ServiceUnavailable, string.Empty);
                }

                // A new client per call means its timeout and headers never leak between requests.
                // If creation fails it returns null, PostAsync then throws, and the result is
                // InternalServerError.
                var httpClient = CreateHttpClient(token);
                // The header argument is a header name; AddHeaderParameter gives it a new GUID
                // value on each request.
                if (!string.IsNullOrEmpty(header))
                    AddHeaderParameter(httpClient, header);

                var content = new StringContent(data);
                // Replaces StringContent's default text/plain content type with the caller's type.
                content.Headers.ContentType = new MediaTypeHeaderValue(contentType);

                var response = await httpClient.PostAsync(uri, content);

                await HandleResponse(response);

                var serialized = await response.Content.ReadAsStringAsync();

                // The server's own status is reported, so a non-success code reaches the caller.
                return (response.StatusCode, serialized);
            }
            catch (TaskCanceledException e)
            {
                // HttpClient signals an elapsed Timeout by throwing TaskCanceledException, so this
                // branch covers the 15-second limit.
                Console.WriteLine("RequestProvider - GetSerializedResponseAsync - Timeout: " + e.Message + (e.InnerException != null ? " Inner: " + e.InnerException.Message : ""));
                // The exception message, not JSON, is returned as the body.
                return (System.Net.HttpStatusCode.RequestTimeout, e.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("RequestProvider - GetSerializedResponseAsync: " + ex.Message);
                return (System.Net.HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// Method <c>CreateHttpClient</c> Creates HttpClient.
        /// </summary>
        private HttpClient CreateHttpClient(string token = "")
        {
            try
            {
                var httpClient = new HttpClient(new ModernHttpClient.NativeMessageHandler(false, true, null));
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // Requests slower than 15 seconds are cancelled and reported as RequestTimeout.
                httpClient.Timeout = System.TimeSpan.FromSeconds(15);

                // The Bearer scheme is added only for a non-empty token; otherwise the request
                // carries no Authorization header.
                if (!string.IsNullOrEmpty(token))
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                return httpClient;
            }
            catch (Exception ex)
            {
                Console.WriteLine("RequestProvider - CreateHttpClient: " + ex.Message);
                // Callers get null on failure, so the later post fails and is caught there.
                return null;
            }
        }

        /// <summary>
        /// Method <c>AddHeaderParameter</c> Adds a parameter to the header request.
        /// </summary>
        private void AddHeaderParameter(HttpClient httpClient, string parameter)
        {
            try
            {
                if (httpClient == null) return;
                if (string.IsNullOrEmpty(parameter)) return;

                // Each call generates a fresh GUID, so repeated requests never share a value for
                // this header.
                httpClient.DefaultRequestHeaders.Add(parameter, System.Guid.NewGuid().ToString());
            }
            catch (Exception ex)
            {
                Console.WriteLine("RequestProvider - AddHeaderParameter: " + ex.Message);
            }
        }

        /// <summary>
        /// Method <c>HandleResponse</c> Handle the service response.
        /// </summary>
        private async Task HandleResponse(HttpResponseMessage response)
        {
            try
            {
                if (!response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("RequestProvider - HandleResponse: " + ex.Message);
            }
        }
        #endregion

        #region Exceptions

        /// <summary>
        /// Method <c>ProcessExceptionGraphQL</c> Process exception of type <typeparamref name="TResult"/>
        /// </summary>
        private ResolveObject<TResult> ProcessExceptionGraphQL<TResult>(Exception ex)
        {
            try
            {
                // The message joins the outer and inner messages with a space. For example, "Boom"
                // with no inner exception gives "Boom " with a trailing space.
                return new ResolveObject<TResult>
                {
                    HttpStatusCode = System.Net.HttpStatusCode.InternalServerError,
                    Errors = new[]
                    {
                        new ResolveError
                        {
                            Message = ex.Message + " " + ex.InnerException?.Message
                        }
                    }
                };
            }
            catch
            {
                return new ResolveObject<TResult>
                {
                    HttpStatusCode = System.Net.HttpStatusCode.InternalServerError,
                    Errors = new[]
                    {
                        new ResolveError
                        {
                            // Fixed text used if building the detailed message itself throws.
                            Message = "An error has occurred with method ProcessExceptionGraphQL."
                        }
                    }
                };
            }
        }
        #endregion

        #region ErrorOutputGraphQL
        /// <summary>
        /// Method <c>ErrorOutputGraphQL</c> Process errors and displays par of the exception from the service.
        /// </summary>
        private string ErrorOutputGraphQL(IEnumerable<ResolveError> errors)
        {
            try
            {
                var error = "Errors have occurred at the Microservice:\n";

                foreach (var singleError in errors)
                {
                    if (singleError != null)
                    {
                        // A null Message passes this test and appends only "\n", because null
                        // concatenates as empty text.
                        if (singleError.Message != "")
                        {
                            error += singleError.Message + "\n";
                        }

                        // Errors without locations, whether null or empty, add no location block.
                        if (singleError.Locations?.Count() > 0)
                        {
                            error += "\tLocation in microservice:\n";
                            foreach (var singleLocation in singleError.Locations)
                            {
                                error +=
                                    "\tline: " + singleLocation.Line + ", column: " + singleLocation.Column + "\n";
                            }
                        }
                    }
                }
                return error;
            }
            catch
            {
                // Also returned when errors itself is null, because the foreach throws into this
                // catch.
                return "Errors have occurred at the Microservice.";
            }
        }
        #endregion
    }
}
