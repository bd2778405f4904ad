/*
 * Fetches the list of ID cards available to a member from the ID cards API with one GraphQL query.
 * The method fills the query, fetches the latest access token and sends the query through the
 * request provider. On any exception it logs the method's name and returns null.
 */
using System;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.IdCards;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.RequestProvider;
using static MemberMobileApp.Helpers.StringExtensions;

namespace MemberMobileApp.Services.IdCards
{
    /// <summary>
    /// The ID cards of a member and the family the member may see (without their pictures).
    /// </summary>
    public class IdCardService : IIdCardsService
    {
        public ILogging LoggingService { get; set; }
        private readonly IRequestProvider _requestProvider;
        private readonly string _uri = GlobalSettings.IdCardsApiConfig.ApiPath;
        private readonly IAuthenticationService _authenticationService;

        public IdCardService(IRequestProvider requestProvider, IAuthenticationService authenticationService, ILogging iLogging)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
            LoggingService = iLogging;
        }

        public async Task<ResolveObject<IdCardListItem>> GetAvailableCardsAsync(string memberNumber)
        {
            try
            {
                // The query aliases the list as Results and selects card details only. The card
                // faces come separately, through the documents service's GetMemberIdCardPng. The
                // {0} placeholder receives the quoted member number.
                var query = @"{
                Results: getAvailableIdCardsList(memberNumber:{0}) {
                    id
                    memberNumber
                    memberName
                    benefitPackage
                    groupNumber
                    effectiveDate
                    relationshipCode
                    dob
                    dateAdded
                    printedDate
                    }
                }".FormatForGraphQL(Quote(memberNumber));
                var accessToken = await _authenticationService.GetLatestAccessToken();
                // The token is fetched after the query is built, on every call, so each request
                // uses whatever token is current at that moment.
                return await _requestProvider.ProcessRequestAsyncGraphQL<IdCardListItem>(_uri, query, "", accessToken, null);
            }
            catch (Exception ex)
            {
                // Logs under the stored Settings.MemberNumber and then returns null, so callers
                // must treat null as a failure.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "IdCardService - GetAvailableCardsAsync", ex);
                return null;
            }
        }
    }
}
