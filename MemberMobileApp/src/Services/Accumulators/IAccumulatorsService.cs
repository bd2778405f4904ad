/*
 * Single-call contract that loads a member's accumulators by member number, returning them inside
 * a ResolveObject wrapper.
 */
using System.Threading.Tasks;
using MemberMobileApp.Models.Accumulators;
using MemberMobileApp.Models.GraphQL;

namespace MemberMobileApp.Services.Accumulators
{
    public interface IAccumulatorsService
    {
        /// <summary>
        /// Returns a member's accumulators
        /// </summary>
        Task<ResolveObject<MemberAccumulators>> GetMemberAccumulators(string memberNumber);
    }
}
