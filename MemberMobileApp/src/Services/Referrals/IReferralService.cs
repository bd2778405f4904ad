/*
 * A paged, sortable referral header query and a referral count for one member.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Referrals;
using System.Threading.Tasks;

namespace MemberMobileApp.Services.Referrals
{
    public interface IReferralService
    {
        /// <summary>
        /// take and skip are nullable, and sorting defaults to the "start date" key with sortAsc
        /// false.
        /// </summary>
        Task<ResolveObject<ReferralHeader>> GetReferralHeaders(string memberNumber, int? take, int? skip, string sortBy = "start date", bool? sortAsc = false);
        Task<ResolveObject<ReferralCount>> GetReferralCount(string memberNumber);
    }
}
