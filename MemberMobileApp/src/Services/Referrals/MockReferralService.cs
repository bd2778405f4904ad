/*
 * Serves a fixed set of referral data through the same interface as the live referral service,
 * without any network access. Each method waits half a second before returning, so callers see a
 * non-instant response. Each method ignores its arguments and returns one of two static objects
 * built once per process. Because both objects are shared, every caller receives the same
 * instances, and any change a caller makes to them is visible to later calls.
 */
using MemberMobileApp.Models.GraphQL;
using MemberMobileApp.Models.Referrals;
using System;

using System.Threading.Tasks;

namespace MemberMobileApp.Services.Referrals
{
    //Mock implementation of the Referrals service
    public class MockReferralService : IReferralService
    {
        /// <summary>
        /// Member number, paging and sorting arguments are not applied, so every call yields the
        /// same three headers in their declared order.
        /// </summary>
        public async Task<ResolveObject<ReferralHeader>> GetReferralHeaders(string memberNumber, int? take, int? skip, string sortBy, bool? sortAsc)
        {
            // The 500 ms delay runs before the return, so the awaiting code always resumes
            // asynchronously rather than completing synchronously.
            await Task.Delay(500);
            return MockReferralHeaders;
        }
        /// <summary>
        /// The member number is ignored; the single count record is returned for any input,
        /// including null.
        /// </summary>
        public async Task<ResolveObject<ReferralCount>> GetReferralCount(string memberNumber)
        {
            await Task.Delay(500);
            return MockReferralCount;
        }

        /// <summary>
        /// A getter-only static property with an initializer is built once, on first use of the
        /// type, and the same object is handed out afterwards.
        /// </summary>
        public static ResolveObject<ReferralHeader> MockReferralHeaders { get; } = 
            new ResolveObject<ReferralHeader>()
            {
                Data = new ResolveDataCollection<ReferralHeader>()
                {
                    Results = new System.Collections.Generic.List<ReferralHeader>
                    {
                        new ReferralHeader
                        {
                            // The three headers share member number and name, and differ in
                            // referral number suffix, provider, service type, visit count, status,
                            // start date, clarity flag and letter id. Two are Approved and one is
                            // Pending.
                            MemberNumber = "0000093100",
                            MemberName = "Doe, John A",
                            ReferralNumber = "01-022718-500-01",
                            ReferredToProvider = "RENOWN REGIONAL MEDICAL CENTER",
                            TypeofService = "MEDICAL OFFICE SERVICES",
                            Visits = 3,
                            Status = "Approved",
                            StartDate = new DateTime(2018, 5, 1),
                            EndDate = new DateTime(2018, 12, 31),
                            Clarity = true,
                            LetterID = "A356005"
                        },
                        new ReferralHeader
                        {
                            MemberNumber = "0000093100",
                            MemberName = "Doe, John A",
                            ReferralNumber = "01-022718-500-02",
                            ReferredToProvider = "PERINATAL ASSOC OF NNV",
                            TypeofService = "INPATIENT SURGERY",
                            Visits =  5,
                            Status = "Approved",
                            StartDate = new DateTime(2018, 1, 1),
                            EndDate = new DateTime(2018, 12, 31),
                            Clarity = false,
                            LetterID = "C127644"
                        },
                        new ReferralHeader
                        {
                            MemberNumber = "0000093100",
                            MemberName = "Doe, John A",
                            ReferralNumber = "01-022718-500-03",
                            ReferredToProvider = "DIPLOMAT SPECIALTY PHARMACY",
                            TypeofService = "MEDICAL PHARMACEUTICAL SERVICE",
                            Visits = 8,
                            Status = "Pending",
                            StartDate = new DateTime(2018, 1, 1),
                            EndDate = new DateTime(2018, 12, 31),
                            Clarity = true,
                            LetterID = "A1734805"
                        }
                    }
                }
            };
        /// <summary>
        /// Like the headers, this object is wrapped in the same Data.Results shape as a query
        /// response, holding one element.
        /// </summary>
        public static ResolveObject<ReferralCount> MockReferralCount { get; } = 
            new ResolveObject<ReferralCount>()
            {
                Data = new ResolveDataCollection<ReferralCount>()
                {
                    Results = new System.Collections.Generic.List<ReferralCount>
                    {
                        new ReferralCount()
                        {
                            // The member number here is not compared with the caller's argument.
                            MemberNumber = "0012345600",
                            TotalApproved = 6.0
                        }
                    }
                }
            };
    }
}
