/*
 * Fetches a member's referral headers and approved-referral total from a GraphQL endpoint. Each
 * public method fills a query template with the escaped member number and any optional arguments.
 * It then gets the latest access token and sends the query through the request provider to the
 * configured referrals path. Any exception is logged against the member number held in Settings
 * and turned into a null result, so callers must check for null. Both methods share the escaping
 * helper that makes values safe inside double-quoted literals.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Referrals;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Logging;
using System;
using System.Threading.Tasks;
using System.Net.Http;
using MemberMobileApp.Services.RequestProvider;
using MemberMobileApp.Helpers;

namespace MemberMobileApp.Services.Referrals
{
    //Interface to a Referrals service
    public class ReferralService : IReferralService
    {
        public ILogging LoggingService { get; set; }
        private readonly IRequestProvider _requestProvider;
        /// <summary>
        /// A field initializer, so the path is read once when the instance is constructed.
        /// </summary>
        private readonly string _uri = GlobalSettings.ReferralsApiConfig.ApiPath;
        private readonly IAuthenticationService _authenticationService;

        public ReferralService(IRequestProvider requestProvider, IAuthenticationService authenticationService, ILogging iLogging)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
            LoggingService = iLogging;
        }

        /// <summary>
        /// Get A Member's referral list
        /// </summary>
        /// <param name="memberNumber">number</param>
        /// <param name="take">number of records : eg. 10</param>
        /// <param name="skip">number of records : eg. 3</param>
        /// <param name="sortBy">column name</param>
        /// <param name="sortAsc">Sort Ascending : true/false</param>
        /// <returns>ResolveObject</returns>
        public async Task<ResolveObject<ReferralHeader>> GetReferralHeaders(string memberNumber, int? take, int? skip, string sortBy, bool? sortAsc)
        {

            try
            {
                // An absent optional argument becomes an empty string, leaving its template slot
                // blank. GraphQL treats commas as whitespace, so a blank slot between commas stays
                // valid; take 10 gives "take: 10".
                var takeSelection = !take.HasValue ? "" : $"take: {take}";
                var skipSelection = !skip.HasValue ? "" : $"skip: {skip}";
                // The sort column becomes a quoted literal after escaping. For example, a"b
                // becomes sortBy: "a\"b" with a trailing space.
                var sortBySelection = sortBy == null ? "" : $"sortBy: \"{EscapeGraphQLString(sortBy)}\" ";
                // bool.ToString gives "True" or "False", which is lowercased to the GraphQL
                // boolean literals true and false.
                var sortByAscSelection = !sortAsc.HasValue ? "" : $"sortAsc: {sortAsc.ToString().ToLower()}";

                // The member number is passed as an already-quoted, escaped literal for slot {0},
                // and the field is aliased as Results.
                string query = @"{
                Results: getReferralHeadersList(memberNumber:{0},{1},{2},{3},{4}) {
                        status
                        lastName
                        firstName
                        middleName
                        memberName
                        memberNumber
                        referralNumber
                        referredToProvider
                        typeOfService
                        startDate
                        endDate
                        requestedDays
                        visits
                        approvedDays
                        letterId
                        clarity
                    }
                }".FormatForGraphQL("\"" + EscapeGraphQLString(memberNumber) + "\"", takeSelection, skipSelection, sortBySelection, sortByAscSelection);

                // The input is empty because every argument is written inline in the query text.
                var input = "";
                // The token is fetched on every call, just before the request, and not cached in
                // this class.
                var accessToken = await _authenticationService.GetLatestAccessToken();
                var results = await _requestProvider.ProcessRequestAsyncGraphQL<ReferralHeader>(_uri, query, input, accessToken, null);

                return results;
            }
            catch (Exception ex)
            {
                // The log entry uses the member number stored in Settings rather than the method's
                // argument, and null is returned in place of rethrowing.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ReferralService - GetReferralHeaders", ex);
                return null;
            }
        }
        /// <summary>
        /// Get A Member's Total Approved Referral count 
        /// </summary>
        /// <param name="memberNumber">number</param>
        /// <returns>ResolveObject</returns>
        public async Task<ResolveObject<ReferralCount>> GetReferralCount(string memberNumber)
        {

            try
            {
                string query = @"{
                Results: getTotalReferralsList(memberNumber:{0}) {
                        memberNumber
                     totalApproved
                    }
                }".FormatForGraphQL("\"" + EscapeGraphQLString(memberNumber) + "\"");

                var input = "";
                var accessToken = await _authenticationService.GetLatestAccessToken();
                var results = await _requestProvider.ProcessRequestAsyncGraphQL<ReferralCount>(_uri, query, input, accessToken, null);

                return results;
            }
            catch (Exception ex)
            {
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "ReferralService - GetReferralCount", ex);
                return null;
            }
        }

        /// <summary>
        /// A null value yields an empty string, so a null member number is sent as "".
        /// </summary>
        private static string EscapeGraphQLString(string value)
        {
            if (value == null)
                return "";
            // Backslashes are doubled before quotes are escaped, so the backslashes added for
            // quotes are not doubled again. For example, a\b"c becomes a\\b\"c.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
