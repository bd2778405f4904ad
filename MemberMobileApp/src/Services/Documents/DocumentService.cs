/*
 * Reads documents from the documents API by building GraphQL field text and sending it all through
 * one shared path, QueryAsync. Each public method only shapes its field: the query name, its
 * quoted arguments and the fields to return. QueryAsync wraps that field under the alias Results,
 * fetches a fresh access token and sends the request. On any exception it logs with the caller's
 * name and returns null.
 */
using System;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.Coverage;
using MemberMobileApp.Models.Documents;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.IdCards;
using MemberMobileApp.Services.Authentication;
using MemberMobileApp.Services.Logging;
using MemberMobileApp.Services.RequestProvider;
using static MemberMobileApp.Helpers.StringExtensions;

namespace MemberMobileApp.Services.Documents
{
    /// <summary>
    /// The member's documents from the documents back end: claim EOBs, plan documents, referral
    /// letters (PDFs as dash-separated hex) and ID card pictures (base64 PNG).
    /// </summary>
    public class DocumentService : IDocumentsService
    {
        /// <summary>
        /// Shared selection for the three queries that return DocumentResponse, so all three
        /// request the same fields.
        /// </summary>
        private const string DocumentFields = "{ status pDFBinaryString }";

        public ILogging LoggingService { get; set; }
        private readonly IRequestProvider _requestProvider;
        private readonly string _uri = GlobalSettings.DocumentsApiConfig.ApiPath;
        private readonly IAuthenticationService _authenticationService;

        public DocumentService(IRequestProvider requestProvider, IAuthenticationService authenticationService, ILogging iLogging)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
            LoggingService = iLogging;
        }

        public Task<ResolveObject<MemberEobDocument>> GetMemberEob(string claimNo)
        {
            // In these interpolated strings a doubled brace yields one literal brace, so the
            // selection set reaches the query as "{ message status eobBinaryString }".
            return QueryAsync<MemberEobDocument>("GetMemberEob",
                $"getMemberEob(claimNumber: {Quote(claimNo)}) {{ message status eobBinaryString }}");
        }

        public Task<ResolveObject<ProductDocument>> GetMemberProductDocuments(string productCodes)
        {
            return QueryAsync<ProductDocument>("GetMemberProductDocuments",
                $"getMemberProductDocumentsList(productCodes: {Quote(productCodes)}) {{ documentMapId productCodeId productCode productName productClass documentType documentTypeName documentId documentName }}");
        }

        public Task<ResolveObject<DocumentResponse>> GetProductDocumentData(string docName)
        {
            return QueryAsync<DocumentResponse>("GetProductDocumentData",
                $"getProductDocumentData(documentName: {Quote(docName)}) {DocumentFields}");
        }

        public Task<ResolveObject<DocumentResponse>> GetProductDocumentDataByIdAsync(int mapId)
        {
            // The map id is an int and goes in unquoted, as a GraphQL integer literal.
            return QueryAsync<DocumentResponse>("GetProductDocumentDataByIdAsync",
                $"getProductDocumentDataById(documentMapId: {mapId}) {DocumentFields}");
        }

        public Task<ResolveObject<DocumentResponse>> GetReferralLetter(string memberNumber, string letterID)
        {
            return QueryAsync<DocumentResponse>("GetReferralLetter",
                $"getReferralLetter(memberNumber: {Quote(memberNumber)}, letterId: {Quote(letterID)}) {DocumentFields}");
        }

        /// <summary>
        /// The member's latest card with both faces; the other identifiers narrow it when given.
        /// </summary>
        public Task<ResolveObject<IdCard>> GetMemberIdCardPng(string memberNumber, string groupId = null, string benefitPackage = null, string contract = null, string php = null)
        {
            // memberNumber always comes first, so each optional argument carries its own leading
            // comma. For example, with groupId set and the rest null, the text is the memberNumber
            // argument, a comma, then the groupId argument.
            var arguments = $"memberNumber: {Quote(memberNumber)}" + Argument("groupId", groupId) + Argument("benefitPackage", benefitPackage)
                + Argument("contract", contract) + Argument("php", php);
            return QueryAsync<IdCard>("GetMemberIdCardPng",
                $"getMemberIdCardPng({arguments}) {{ id memberNumber memberName benefitPackage groupNumber effectiveDate relationshipCode dob dateAdded printedDate cardFrontBinaryString cardBackBinaryString }}");
        }

        private async Task<ResolveObject<T>> QueryAsync<T>(string method, string field)
        {
            try
            {
                var accessToken = await _authenticationService.GetLatestAccessToken();
                // The alias places the result under the name Results, whichever query field was
                // sent.
                return await _requestProvider.ProcessRequestAsyncGraphQL<T>(_uri, "{ Results: " + field + " }", "", accessToken, null);
            }
            catch (Exception ex)
            {
                // The method name passed in by each caller ends up in the log entry, so failures
                // can be told apart.
                await LoggingService.ExceptionLogging(Settings.MemberNumber, "DocumentService - " + method, ex);
                return null;
            }
        }

        private static string Argument(string name, string value)
        {
            // Only null drops an argument; an empty string is still sent, quoted. This differs
            // from the claims service helper, which also drops empty values.
            return value == null ? "" : $", {name}: {Quote(value)}";
        }
    }
}
