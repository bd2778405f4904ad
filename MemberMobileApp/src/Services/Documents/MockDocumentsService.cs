/*
 * Serves canned document results: each method ignores its arguments and returns, wrapped in an
 * already completed task, whatever its static field holds at call time. Callers assign the fields
 * before use, and an unassigned field yields null.
 */
using System.Threading.Tasks;
using MemberMobileApp.Models.Coverage;
using MemberMobileApp.Models.Documents;
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.IdCards;

namespace MemberMobileApp.Services.Documents
{
    public partial class MockDocumentsService : IDocumentsService
    {
        /// <summary>
        /// These fields are static, so every instance shares them and a value set once stays
        /// visible to all callers until replaced.
        /// </summary>
        public static ResolveObject<MemberEobDocument> MemberEob;
        public static ResolveObject<ProductDocument> ProductDocs;
        public static ResolveObject<DocumentResponse> DocumentData;
        public static ResolveObject<DocumentResponse> ReferralLetter;

        public async Task<ResolveObject<MemberEobDocument>> GetMemberEob(string claimNo) =>
            await Task.FromResult(MemberEob);

        public async Task<ResolveObject<ProductDocument>> GetMemberProductDocuments(string productCodes) =>
            await Task.FromResult(ProductDocs);

        /// <summary>
        /// Lookup by name and by id both return the same DocumentData value.
        /// </summary>
        public async Task<ResolveObject<DocumentResponse>> GetProductDocumentData(string docName) =>
            await Task.FromResult(DocumentData);

        public async Task<ResolveObject<DocumentResponse>> GetProductDocumentDataByIdAsync(int mapId) =>
            await Task.FromResult(DocumentData);

        public async Task<ResolveObject<DocumentResponse>> GetReferralLetter(string memberNumber, string letterID) =>
            await Task.FromResult(ReferralLetter);

        /// <summary>
        /// Returns MockIdCard, and all five parameters are ignored.
        /// </summary>
        public async Task<ResolveObject<IdCard>> GetMemberIdCardPng(string memberNumber, string groupId, string benefitPackage, string contract, string php) =>
            await Task.FromResult(MockIdCard);
    }
}
