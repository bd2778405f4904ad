/*
 * Builds GraphQL queries for a member's claim list and claim counts, then sends them to the claims
 * API path through the request provider. Each public method follows the same order: fill the query
 * template, fetch the latest access token, then send. Any exception along the way is logged and
 * turns into a null result. Unset optional filters become empty fragments, so the template always
 * receives the same number of values in the same positions.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Helpers.Queries;
using MemberMobileApp.Models.Claims;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.RequestProvider;
using static MemberMobileApp.Helpers.StringExtensions;

namespace MemberMobileApp.Services.Claims
{
    /// <summary>
    /// The claims of a member and the family the member may see: the filtered, sorted and paged
    /// list, and the counts by status.
    /// </summary>
    public class ClaimsService : IClaimsService
    {
        public ILogging LoggingService { get; set; }
        private readonly IRequestProvider _requestProvider;
        private readonly string _uri = GlobalSettings.ClaimsApiConfig.ApiPath;
        private readonly IAuthenticationService _authenticationService;

        public ClaimsService(IRequestProvider requestProvider, IAuthenticationService authenticationService, ILogging iLogging)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
            LoggingService = iLogging;
        }

        /// <summary>
        /// Each filter, paging and sort value that is null or empty is left out of the query.
        /// </summary>
        public async Task<ResolveObject<ClaimsHeader>> GetClaimsHeaders(string memberNumber, string claimStatus,
            string providerName, string memberName, DateTime? dateRangeMin, DateTime? dateRangeMax,
            int? take, int? skip, string sortBy = "service date", bool? sortAsc = false)
        {
            try
            {
                // Values fill the template's placeholders in this fixed order, so adding or moving
                // an argument means changing the template to match. Dates are written as
                // year-month-day under the invariant culture, so the device locale cannot change
                // them. take and skip go in unquoted as integers. sortAsc is lowered because
                // bool.ToString gives True or False. With the defaults, sortBy and "sortAsc:
                // false" are still sent.
                var query = ClaimsQueries.GetClaimsHeadersQuery.FormatForGraphQL(Quote(memberNumber),
                    Argument("claimStatus", claimStatus),
                    Argument("providerName", providerName),
                    Argument("memberName", memberName),
                    Argument("dateRangeMin", dateRangeMin?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                    Argument("dateRangeMax", dateRangeMax?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                    take.HasValue ? $"take: {take}" : "",
                    skip.HasValue ? $"skip: {skip}" : "",
                    Argument("sortBy", sortBy),
                    sortAsc.HasValue ? $"sortAsc: {sortAsc.ToString().ToLower()}" : "");
                var accessToken = await _authenticationService.GetLatestAccessToken();
                return await _requestProvider.ProcessRequestAsyncGraphQL<ClaimsHeader>(_uri, query, "", accessToken, null);
            }
            catch (Exception ex)
            {
                // Logs under the stored Settings.MemberNumber rather than the memberNumber
                // argument, then returns null. Callers therefore see a failure only as null, not
                // as an exception.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ClaimsService - GetClaimsHeaders", ex);
                return null;
            }
        }

        public async Task<ResolveObject<ClaimsCount>> GetClaimsCount(string memberNumber)
        {
            try
            {
                var query = ClaimsQueries.GetClaimsCountQuery.FormatForGraphQL(Quote(memberNumber));
                var accessToken = await _authenticationService.GetLatestAccessToken();
                return await _requestProvider.ProcessRequestAsyncGraphQL<ClaimsCount>(_uri, query, "", accessToken, null);
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ClaimsService - GetClaimsCount", ex);
                return null;
            }
        }

        private static string Argument(string name, string value)
        {
            // Null and empty both drop the argument entirely; otherwise it gives the name, a colon
            // and the quoted value. For example, an empty providerName sends nothing.
            return string.IsNullOrEmpty(value) ? "" : $"{name}: {Quote(value)}";
        }
    }
}
