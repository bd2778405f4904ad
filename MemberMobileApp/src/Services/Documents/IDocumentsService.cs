/*
 * Asynchronous document lookups, each returning its result wrapped in a ResolveObject of the model
 * type, so callers unwrap Eob, product, referral-letter and ID card results the same way.
 */
using MemberMobileApp.Models.Documents;
using MemberMobileApp.Models.GraphQL;
using System.Threading.Tasks;
using MemberMobileApp.Models.Coverage;
using MemberMobileApp.Models.IdCards;

namespace MemberMobileApp.Services.Documents
{
    public interface IDocumentsService
    {
        Task<ResolveObject<MemberEobDocument>> GetMemberEob(string claimNo);
        Task<ResolveObject<ProductDocument>> GetMemberProductDocuments(string productCodes);
        Task<ResolveObject<DocumentResponse>> GetProductDocumentData(string docName);
        /// <summary>
        /// Returns the same DocumentResponse shape as GetProductDocumentData, but looks it up by a
        /// numeric map id instead of a document name.
        /// </summary>
        Task<ResolveObject<DocumentResponse>> GetProductDocumentDataByIdAsync(int mapId);
        Task<ResolveObject<DocumentResponse>> GetReferralLetter(string memberNumber, string letterID);
        /// <summary>
        /// The four trailing parameters default to null, so a caller can pass only the member
        /// number.
        /// </summary>
        Task<ResolveObject<IdCard>> GetMemberIdCardPng(string memberNumber, string groupId = null, string benefitPackage = null, string contract = null, string php = null);
    }
}
