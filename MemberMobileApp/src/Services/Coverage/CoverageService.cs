/*
 * Fetches a member's details and the member's HIPAA access context from the coverage API through
 * GraphQL. Both methods quote their arguments into a query template, fetch the latest access token
 * and send the query through the request provider. Any exception is logged with the method's name
 * and turned into a null result, so callers must check for null.
 */
using System;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Helpers.Queries;
using MemberMobileApp.Models.Coverage;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.RequestProvider;
using static MemberMobileApp.Helpers.StringExtensions;

namespace MemberMobileApp.Services.Coverage
{
    /// <summary>
    /// A member's details and contracts, and which members the member may see, from the coverage
    /// back end.
    /// </summary>
    public class CoverageService : ICoverageService
    {
        public ILogging LoggingService { get; set; }
        private readonly IRequestProvider _requestProvider;
        private readonly string _uri = GlobalSettings.CoverageApiConfig.ApiPath;
        private readonly IAuthenticationService _authenticationService;

        public CoverageService(IRequestProvider requestProvider, IAuthenticationService authenticationService, ILogging iLogging)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
            LoggingService = iLogging;
        }

        public async Task<ResolveObject<MemberDetail>> GetMemberDetails(string memberNumber)
        {
            try
            {
                var query = CoverageQueries.GetMemberDetailsQuery.FormatForGraphQL(Quote(memberNumber));
                var accessToken = await _authenticationService.GetLatestAccessToken();
                return await _requestProvider.ProcessRequestAsyncGraphQL<MemberDetail>(_uri, query, "", accessToken, null);
            }
            catch (Exception ex)
            {
                // Logs under the stored Settings.MemberNumber rather than the requested member,
                // then returns null.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "CoverageService - GetMemberDetails", ex);
                return null;
            }
        }

        public async Task<ResolveObject<MemberHipaaContext>> GetMemberHipaaContext(string memberNumber, string subscriberNumber)
        {
            try
            {
                // The member number fills the first placeholder and the subscriber number the
                // second. Swapping them changes whose context is asked for.
                var query = CoverageQueries.GetMemberHipaaContextQuery.FormatForGraphQL(Quote(memberNumber), Quote(subscriberNumber));
                var accessToken = await _authenticationService.GetLatestAccessToken();
                return await _requestProvider.ProcessRequestAsyncGraphQL<MemberHipaaContext>(_uri, query, "", accessToken, null);
            }
            catch (Exception ex)
            {
                // As in GetMemberDetails, a failed token fetch or request is logged here and
                // reported to the caller only as null.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "CoverageService - GetMemberHipaaContext", ex);
                return null;
            }
        }
    }
}
