/*
 * The HTTP layer has five parts. It offers a connectivity check and a cached read addressed by
 * cache location and key. It sends GraphQL either as a query plus variables or as a posted request
 * object. A form-data post returns an HttpStandardResponse instead of a ResolveObject.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Services.Cache;
using System;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.RequestProvider
{
    public interface IRequestProvider
    {
        bool IsConnected();

        Task<ResolveObject<TResult>> GetCachedResults<TResult>(string uri, string query, string input, CacheLocation cacheLocation, string cacheKey, string token = "", DateTimeOffset? expiresIn = null);

        Task<ResolveObject<TResult>> ProcessRequestAsyncGraphQL<TResult>(string uri, string query, object variables, string token = "", string header = "");

        Task<ResolveObject<TResult>> PostAsyncGraphQL<TRequest, TResult>(string uri, TRequest data, string token = "", string header = "");

        /// <summary>
        /// Content type defaults to application/x-www-form-urlencoded, and token and header default
        /// to empty strings.
        /// </summary>
        Task<HttpStandardResponse<TResult>> PostStandardFormsDataRequestAsync<TRequest, TResult>(string uri, TRequest data, string token = "", string header = "", string contentType = "application/x-www-form-urlencoded");
    }
}
