/*
 * Holds the GraphQL query text for a member's accumulator figures, with one placeholder for the
 * member number.
 */
namespace MemberMobileApp.Helpers.Queries
{
    public class AccumulatorsQueries
    {
        /// <summary>
        /// The Results alias names the field in the response JSON. The braces of the query body
        /// would make string.Format throw, so the {0} slot is replaced as plain, unquoted text by
        /// FormatForGraphQL. Twenty-four amount fields cover each mix of in or out network, Ind or
        /// Fam, with and without OOP, as Max, Met and Remaining.
        /// </summary>
        public const string GetAccumulatorsQuery = @"{
                Results: getMemberAccumulatorsList(memberNumber:{0}) {
                            memberNumber
                            benefitPackageCode
                            inNetworkIndMaxDeductible
                            inNetworkIndMetDeductible
                            inNetworkIndRemaining
                            inNetworkFamMaxDeductible
                            inNetworkFamMetDeductible
                            inNetworkFamRemaining
                            outNetworkIndMaxDeductible
                            outNetworkIndMetDeductible
                            outNetworkIndRemaining
                            outNetworkFamMaxDeductible
                            outNetworkFamMetDeductible
                            outNetworkFamRemaining
                            inNetworkOOPIndMaxDeductible
                            inNetworkOOPIndMetDeductible
                            inNetworkOOPIndRemaining
                            inNetworkOOPFamMaxDeductible
                            inNetworkOOPFamMetDeductible
                            inNetworkOOPFamRemaining
                            outNetworkOOPIndMaxDeductible
                            outNetworkOOPIndMetDeductible
                            outNetworkOOPIndRemaining
                            outNetworkOOPFamMaxDeductible
                            outNetworkOOPFamMetDeductible
                            outNetworkOOPFamRemaining
                            accumulatorYear
                  }
                }";
    }
}
