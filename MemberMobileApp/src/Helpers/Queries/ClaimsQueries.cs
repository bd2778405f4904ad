/*
 * Holds GraphQL query text for a member's claim headers and for pending and posted claim counts.
 */
namespace MemberMobileApp.Helpers.Queries
{
    public class ClaimsQueries
    {
        /// <summary>
        /// Slots {1} to {9} carry no argument name, so each substituted value must bring its own
        /// name: value text; a slot past the supplied arguments stays as literal text.
        /// </summary>
        public const string GetClaimsHeadersQuery = @"{
                Results: getClaimHeadersList(memberNumber:{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}) {
                    claimNumber
                    claimStatus
                    memberNumber
                    memberName  
                    dateOfService
                    totalPatientResponsibility
                    providerName
                    }
                }";

        public const string GetClaimsCountQuery = @"{
                Results: getClaimsCountList(memberNumber:{0}) {
                    memberNumber
                    totalPending
                    totalPosted
                    }
                }";
    }
}
