/*
 * Sends audit and exception records to the logging API as GraphQL mutations. Each public method
 * fills its mutation's numbered placeholders with quoted arguments plus GlobalSettings.ClientId
 * and ClientName. PostAsync then gets a client access token for the logging API scope and posts
 * the text through the request provider to _uri. Any exception while building or posting is
 * written to the console before the null return.
 */
using System;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Logging;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.RequestProvider;
using static MemberMobileApp.Helpers.StringExtensions;

namespace MemberMobileApp.Services.Logging
{
    /// <summary>
    /// Writes audit and exception entries to the logging API and returns the stored entry. Every
    /// caller logs from a catch block, so logging never throws: a failure gives null.
    /// </summary>
    public class Logging : ILogging
    {
        private readonly IRequestProvider _requestProvider;
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Read once, when the instance is constructed, so a later change to
        /// LoggingApiConfig.ApiPath does not reach this instance.
        /// </summary>
        private readonly string _uri = GlobalSettings.LoggingApiConfig.ApiPath;

        public Logging(IRequestProvider requestProvider, IAuthenticationService authenticationService)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
        }

        public async Task<ResolveObject<AuditLog>> AuditLogging(string userId, string pageUrl, string description)
        {
            try
            {
                // Placeholders {0} to {4} take, in order, the user id, page URL, description,
                // client id and client name. The Results alias names the returned record Results
                // in the response.
                var query = @"mutation {
                Results: addAuditLog(userId: {0}, pageUrl: {1}, description: {2}, clientId: {3}, clientName: {4}) {
                    logId clientId clientName userId pageUrl description logDate
                    }
                }".FormatForGraphQL(Quote(userId), Quote(pageUrl), Quote(description), Quote(GlobalSettings.ClientId), Quote(GlobalSettings.ClientName));
                return await PostAsync<AuditLog>(query);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Logging - AuditLogging: " + ex.Message);
                return null;
            }
        }

        public async Task<ResolveObject<ExceptionLog>> ExceptionLogging(string userId, string pageUrl, Exception exception)
        {
            try
            {
                // Written before the query is built, so the exception reaches the console even
                // when posting fails. A null exception prints an empty type name and message.
                Console.WriteLine($"{pageUrl}: {exception?.GetType().Name}: {exception?.Message}");
                // exceptionSource gets the stack trace, or Source when the stack trace is null, as
                // it is for an exception that was created but never thrown.
                var query = @"mutation {
                Results: addExceptionLog(userId: {0}, exceptionUrl: {1}, exceptionMsg: {2}, exceptionType: {3}, exceptionSource: {4}, clientId: {5}, clientName: {6}) {
                    logId clientId clientName userId exceptionUrl exceptionMsg exceptionType exceptionSource logDate
                    }
                }".FormatForGraphQL(Quote(userId), Quote(pageUrl), Quote(exception?.Message), Quote(exception?.GetType().FullName),
                    Quote(exception?.StackTrace ?? exception?.Source), Quote(GlobalSettings.ClientId), Quote(GlobalSettings.ClientName));
                return await PostAsync<ExceptionLog>(query);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Logging - ExceptionLogging: " + ex.Message);
                return null;
            }
        }

        private async Task<ResolveObject<T>> PostAsync<T>(string query)
        {
            // A token is requested for every post; nothing here caches it.
            var token = await _authenticationService.GetClientAccessTokenAsync(GlobalSettings.LoggingApiConfig.ApiScope);
            return await _requestProvider.ProcessRequestAsyncGraphQL<T>(_uri, query, "", token);
        }
    }
}
