/*
 * Implements IAccumulatorsService over a fixed in-memory table of four MemberAccumulators records.
 * GetMemberAccumulators waits 100 ms and then returns a new ResolveObject. Its Results is a filter
 * over the static MockMemberAccumulators list that keeps the records whose MemberNumber equals the
 * requested one. The table holds two records for 0012345600 and two for 0012345602, each pair
 * differing in benefit package code and year. Those numbers each yield two results, and any other
 * number yields an empty sequence. Every call reads the same shared static list.
 */
using System;
using MemberMobileApp.Models.Accumulators;
using System.Collections.Generic;
using System.Threading.Tasks;
using MemberMobileApp.Models.GraphQL;
using System.Linq;

namespace MemberMobileApp.Services.Accumulators
{
    /// <summary>
    /// Has no constructor arguments and no instance state; all of its data lives in the static
    /// property below.
    /// </summary>
    public class MockAccumulatorsService : IAccumulatorsService
    {
        /// <summary>
        /// Matching uses string equality, which is exact and case-sensitive, so leading zeros
        /// count. "12345600" finds nothing, while "0012345600" finds the H530 and BS2J records. A
        /// null memberNumber matches no record and gives an empty Results.
        /// </summary>
        public async Task<ResolveObject<MemberAccumulators>> GetMemberAccumulators(string memberNumber)
        {
            // Yields for 100 ms before building the result, so the task handed back to the caller
            // is not already completed.
            await Task.Delay(100);

            // Results is a deferred Where query, not a copied list. It runs again each time it is
            // enumerated, against the shared static records, so changes to those records show up
            // in results handed out earlier. AccumulatorYear is not filtered, so a member's 2018
            // and 2017 records come back together.
            return new ResolveObject<MemberAccumulators>()
            {
                Data = new ResolveDataCollection<MemberAccumulators>()
                {
                    Results = MockMemberAccumulators.Data.Results.Where(i => i.MemberNumber == memberNumber)
                }
            };
        }

        /// <summary>
        /// Built once, when the type is first used, and exposed through a getter only, so the
        /// property cannot be reassigned. Every GetMemberAccumulators call filters this same
        /// instance, and the object itself is never returned unfiltered.
        /// </summary>
        public static ResolveObject<MemberAccumulators> MockMemberAccumulators { get; } = new ResolveObject<MemberAccumulators>()
        {

            Data = new ResolveDataCollection<MemberAccumulators>()
            {
                Results = new List<MemberAccumulators>()
                {
                    //FIRST
                    new MemberAccumulators()
                    {
                        // In this record, remaining equals max minus met: in-network individual
                        // 10000 − 3333 = 6667, and out-of-network family out-of-pocket 16000 −
                        // 15500 = 500. Family maximums are twice the individual ones here (10000
                        // and 20000). The second record shows a plan whose deductibles are all
                        // zero while its out-of-pocket limits are not.
                        MemberNumber = "0012345600",
                        BenefitPackageCode = "H530",
                        InNetworkIndMaxDeductible = 10000.0M,
                        InNetworkIndMetDeductible = 3333.0M,
                        InNetworkIndRemaining = 6667.0M,
                        InNetworkFamMaxDeductible = 20000.0M,
                        InNetworkFamMetDeductible = 13050.0M,
                        InNetworkFamRemaining = 6950.0M,
                        OutNetworkIndMaxDeductible = 20000.0M,
                        OutNetworkIndMetDeductible = 6666.0M,
                        OutNetworkIndRemaining = 13334.0M,
                        OutNetworkFamMaxDeductible = 40000.0M,
                        OutNetworkFamMetDeductible = 12000.0M,
                        OutNetworkFamRemaining = 28000.0M,
                        InNetworkOOPIndMaxDeductible = 2000.0M,
                        InNetworkOOPIndMetDeductible = 400.0M,
                        InNetworkOOPIndRemaining = 1600.0M,
                        InNetworkOOPFamMaxDeductible = 4000.0M,
                        InNetworkOOPFamMetDeductible = 2200.0M,
                        InNetworkOOPFamRemaining = 1800.0M,
                        OutNetworkOOPIndMaxDeductible = 8000.0M,
                        OutNetworkOOPIndMetDeductible = 5500.0M,
                        OutNetworkOOPIndRemaining = 2500.0M,
                        OutNetworkOOPFamMaxDeductible = 16000.0M,
                        OutNetworkOOPFamMetDeductible = 15500.0M,
                        OutNetworkOOPFamRemaining = 500.0M,
                        AccumulatorYear = 2018,

                    },
                    //SECOND
                    new MemberAccumulators()
                    {
                        MemberNumber = "0012345602",
                        BenefitPackageCode = "P13O",
                        InNetworkIndMaxDeductible = 0.0M,
                        InNetworkIndMetDeductible = 0.0M,
                        InNetworkIndRemaining = 0.0M,
                        InNetworkFamMaxDeductible = 0.0M,
                        InNetworkFamMetDeductible = 0.0M,
                        InNetworkFamRemaining = 0.0M,
                        OutNetworkIndMaxDeductible = 0.0M,
                        OutNetworkIndMetDeductible = 0.0M,
                        OutNetworkIndRemaining = 0.0M,
                        OutNetworkFamMaxDeductible =  0.0M,
                        OutNetworkFamMetDeductible =  0.0M,
                        OutNetworkFamRemaining =  0.0M,
                        InNetworkOOPIndMaxDeductible = 2000.0M,
                        InNetworkOOPIndMetDeductible = 400.0M,
                        InNetworkOOPIndRemaining = 1600.0M,
                        InNetworkOOPFamMaxDeductible = 4000.0M,
                        InNetworkOOPFamMetDeductible = 2200.0M,
                        InNetworkOOPFamRemaining = 1800.0M,
                        OutNetworkOOPIndMaxDeductible = 8000.0M,
                        OutNetworkOOPIndMetDeductible = 5500.0M,
                        OutNetworkOOPIndRemaining = 2500.0M,
                        OutNetworkOOPFamMaxDeductible = 16000.0M,
                        OutNetworkOOPFamMetDeductible = 15500.0M,
                        OutNetworkOOPFamRemaining = 500.0M,
                        AccumulatorYear = 2018,
                    },
                    //THIRD
                    new MemberAccumulators()
                    {
                        MemberNumber = "0012345602",
                        BenefitPackageCode = "H331",
                        InNetworkIndMaxDeductible = 8000.0M,
                        InNetworkIndMetDeductible = 8000.0M,
                        InNetworkIndRemaining = 0.0M,
                        InNetworkFamMaxDeductible = 16000.0M,
                        InNetworkFamMetDeductible = 8000.0M,
                        InNetworkFamRemaining = 8000.0M,
                        OutNetworkIndMaxDeductible = 16000.0M,
                        OutNetworkIndMetDeductible = 12000.0M,
                        OutNetworkIndRemaining = 4000.0M,
                        OutNetworkFamMaxDeductible = 32000.0M,
                        OutNetworkFamMetDeductible = 12000.0M,
                        OutNetworkFamRemaining = 20000.0M,
                        InNetworkOOPIndMaxDeductible = 5000.0M,
                        InNetworkOOPIndMetDeductible = 5000.0M,
                        InNetworkOOPIndRemaining = 0.0M,
                        InNetworkOOPFamMaxDeductible = 10000.0M,
                        InNetworkOOPFamMetDeductible = 1000.0M,
                        InNetworkOOPFamRemaining = 9000.0M,
                        OutNetworkOOPIndMaxDeductible = 20000.0M,
                        OutNetworkOOPIndMetDeductible = 0.0M,
                        OutNetworkOOPIndRemaining = 20000.0M,
                        OutNetworkOOPFamMaxDeductible = 40000.0M,
                        OutNetworkOOPFamMetDeductible = 30000.0M,
                        OutNetworkOOPFamRemaining = 10000.0M,
                        AccumulatorYear = 2017,
                    },
                    //FOURTH
                    new MemberAccumulators()
                    {
                        MemberNumber = "0012345600",
                        BenefitPackageCode = "BS2J",
                        InNetworkIndMaxDeductible = 4000.0M,
                        InNetworkIndMetDeductible = 1234.50M,
                        InNetworkIndRemaining = 2765.50M,
                        InNetworkFamMaxDeductible = 8000.0M,
                        InNetworkFamMetDeductible = 2501.99M,
                        InNetworkFamRemaining = 5498.01M,
                        OutNetworkIndMaxDeductible = 8000.0M,
                        OutNetworkIndMetDeductible = 0.0M,
                        OutNetworkIndRemaining = 8000.0M,
                        OutNetworkFamMaxDeductible = 16000.0M,
                        OutNetworkFamMetDeductible = 7152.23M,
                        OutNetworkFamRemaining = 8847.77M,
                        InNetworkOOPIndMaxDeductible = 6000.0M,
                        InNetworkOOPIndMetDeductible = 3456.0M,
                        InNetworkOOPIndRemaining = 2544.0M,
                        InNetworkOOPFamMaxDeductible = 12000.0M,
                        InNetworkOOPFamMetDeductible = 3456.0M,
                        InNetworkOOPFamRemaining = 8544.0M,
                        OutNetworkOOPIndMaxDeductible = 24000.0M,
                        OutNetworkOOPIndMetDeductible = 0.0M,
                        OutNetworkOOPIndRemaining = 24000.0M,
                        OutNetworkOOPFamMaxDeductible =  48000.0M,
                        OutNetworkOOPFamMetDeductible =  12000.0M,
                        OutNetworkOOPFamRemaining =  26000.0M,
                        AccumulatorYear = 2017,
                    },
                }
            }
        };
    }
}
