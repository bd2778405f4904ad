/*
 * Fetches a member's accumulators from the accumulators GraphQL API. Each call builds the query
 * text from the member number, gets a current access token from the authentication service, and
 * posts both through the request provider. Any exception is logged against the signed-in member
 * and turned into a null result.
 */
using System;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Helpers.Queries;
using MemberMobileApp.Models.Accumulators;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.RequestProvider;
using static MemberMobileApp.Helpers.StringExtensions;

namespace MemberMobileApp.Services.Accumulators
{
    /// <summary>
    /// A member's deductible and out-of-pocket accumulators, one row per benefit package and year.
    /// </summary>
    public class AccumulatorsService : IAccumulatorsService
    {
        public ILogging LoggingService { get; set; }
        private readonly IRequestProvider _requestProvider;
        /// <summary>
        /// Read once when the service is constructed, as BaseAddress plus "/graphql/accumulators",
        /// so BaseAddress must be set before this service is created.
        /// </summary>
        private readonly string _uri = GlobalSettings.AccumulatorsApiConfig.ApiPath;
        private readonly IAuthenticationService _authenticationService;

        public AccumulatorsService(IRequestProvider requestProvider, IAuthenticationService authenticationService, ILogging iLogging)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
            LoggingService = iLogging;
        }

        public async Task<ResolveObject<MemberAccumulators>> GetMemberAccumulators(string memberNumber)
        {
            try
            {
                var query = AccumulatorsQueries.GetAccumulatorsQuery.FormatForGraphQL(Quote(memberNumber));
                // This may refresh an expired token first, and it gives null when there is no
                // refresh token.
                var accessToken = await _authenticationService.GetLatestAccessToken();
                return await _requestProvider.ProcessRequestAsyncGraphQL<MemberAccumulators>(_uri, query, "", accessToken, null);
            }
            catch (Exception ex)
            {
                // The log uses Settings.MemberNumber, the signed-in member, not the number being
                // queried. Callers must expect null both on failure and on any exception.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "AccumulatorsService - GetMemberAccumulators", ex);
                return null;
            }
        }
    }
}
