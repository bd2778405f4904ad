/*
 * Loads a member's details by member number, and a HIPAA context that also needs the subscriber
 * number, each wrapped in ResolveObject.
 */
using System.Threading.Tasks;
using MemberMobileApp.Models.Coverage;
using MemberMobileApp.Models.GraphQL;

namespace MemberMobileApp.Services.Coverage
{
    public interface ICoverageService
    {
        Task<ResolveObject<MemberDetail>> GetMemberDetails(string memberNumber);
        Task<ResolveObject<MemberHipaaContext>> GetMemberHipaaContext(string memberNumber, string subscriberNumber);
    }
}
