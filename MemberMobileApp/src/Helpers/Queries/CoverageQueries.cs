/*
 * Holds GraphQL query text for a member's details, with contracts as a nested list plus subscriber
 * address, and for the member's HIPAA access context.
 */
namespace MemberMobileApp.Helpers.Queries
{
    public class CoverageQueries
    {
        /// <summary>
        /// Only {0}, the member number, is substituted; the nested contracts block asks for each
        /// contract's own member and subscriber numbers and relationship alongside product and date
        /// fields.
        /// </summary>
        public const string GetMemberDetailsQuery = @"{
                Results: getMemberDetailsList(memberNumber:{0}) {
                    lastName
                    firstName
                    mI
                    name
                    nameLFMT
                    memberNumber
                    subscriberNumber
                    relationship
                    dOB
                    hIPAANotified
                    contracts {
                      memberNumber
                      providerName
                      productCode
                      productType
                      productName
                      riders
                      effectiveDate
                      expirationDate
                      directoryName
                      subscriberNumber
                      relationship
                    }
                    subAddress1
                    subAddress2
                    subCity
                    subState
                    subZipCode
               }
          }";

        /// <summary>
        /// Takes two slots, member number then subscriber number, filled in the order the arguments
        /// are passed to FormatForGraphQL.
        /// </summary>
        public const string GetMemberHipaaContextQuery = @"{
                Results: getMemberHIPAAContext(memberNumber:{0}, subscriberNumber:{1}) {
                    isSubscriber
                    accessToMemberNumbers
                    policyStatement
                }
          }";
    }
}
