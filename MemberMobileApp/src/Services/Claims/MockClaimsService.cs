/*
 * Answers claim queries from a static list of sample claims after a short delay. It applies the
 * filters, sorting and paging in memory, where the real service leaves them to the server. Both
 * status filtering and the counts go through StatusGroup, so a status filter value matches a group
 * rather than a raw status. The filters are lazy LINQ and are materialised only by the final
 * ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Models.Claims;
using MemberMobileApp.Models.GraphQL;

namespace MemberMobileApp.Services.Claims
{
    /// <summary>
    /// Test double for IClaimsService that filters, sorts and pages the fixed in-memory sample set
    /// below instead of a remote call.
    /// </summary>
    public class MockClaimsService : IClaimsService
    {
        public async Task<ResolveObject<ClaimsHeader>> GetClaimsHeaders(string memberNumber, string claimStatus,
            string providerName, string memberName, DateTime? dateRangeMin, DateTime? dateRangeMax,
            int? take, int? skip, string sortBy = "service date", bool? sortAsc = false)
        {
            // The delay keeps the call truly asynchronous, as a network round trip would be.
            await Task.Delay(100);

            // Each filter passes everything when its value is unset. The status match is exact on
            // the group name, so "Posted" also returns Paid claims, while the name filters are
            // case-insensitive substring matches. The upper bound is midnight starting the day
            // after dateRangeMax, so any time given on the last day still admits all of that day's
            // claims.
            var claims = MockClaimsHeaders.Data.Results
                .Where(c => string.IsNullOrEmpty(claimStatus) || StatusGroup(c.ClaimStatus) == claimStatus)
                .Where(c => string.IsNullOrEmpty(providerName) || c.ProviderName.IndexOf(providerName, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(c => string.IsNullOrEmpty(memberName) || c.MemberName.IndexOf(memberName, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(c => !dateRangeMin.HasValue || c.DateOfService >= dateRangeMin.Value.Date)
                .Where(c => !dateRangeMax.HasValue || c.DateOfService < dateRangeMax.Value.Date.AddDays(1));

            Func<ClaimsHeader, object> key;
            // Strips a "By " prefix and ignores case, so "By Provider" and "provider" pick the
            // same key. Null, "service date" and any unknown value all sort by DateOfService.
            switch ((sortBy ?? "").Replace("By ", "").Trim().ToLower())
            {
                case "provider": key = c => c.ProviderName; break;
                case "status": key = c => c.ClaimStatus; break;
                case "member name": key = c => c.MemberName; break;
                default: key = c => c.DateOfService; break;
            }
            // Only sortAsc true sorts ascending; false and null both sort descending. The keys are
            // boxed as object, which still orders correctly because every key in one call has the
            // same type.
            var sorted = sortAsc == true ? claims.OrderBy(key) : claims.OrderByDescending(key);

            // skip defaults to 0 and take to int.MaxValue, so with neither set the whole sorted
            // list is returned. For example, with no filters and the default sort, skip 2 and take
            // 2 give claims 19000103 and then 18000102.
            return new ResolveObject<ClaimsHeader>()
            {
                Data = new ResolveDataCollection<ClaimsHeader>()
                {
                    Results = sorted.Skip(skip ?? 0).Take(take ?? int.MaxValue).ToList()
                }
            };
        }

        public async Task<ResolveObject<ClaimsCount>> GetClaimsCount(string memberNumber)
        {
            await Task.Delay(100);

            var claims = MockClaimsHeaders.Data.Results;
            // Over the sample list this counts one pending claim and three posted ones (two
            // Posted, one Paid). The Denied claim falls in Other and is in neither count.
            return new ResolveObject<ClaimsCount>()
            {
                Data = new ResolveDataCollection<ClaimsCount>()
                {
                    Results = new List<ClaimsCount>()
                    {
                        new ClaimsCount()
                        {
                            MemberNumber = memberNumber,
                            TotalPending = claims.Count(c => StatusGroup(c.ClaimStatus) == "Pended"),
                            TotalPosted = claims.Count(c => StatusGroup(c.ClaimStatus) == "Posted")
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The filter's status groups: Posted (posted or paid), Pended, or Other.
        /// </summary>
        private static string StatusGroup(string status)
        {
            if (status == "Posted" || status == "Paid")
                return "Posted";
            // Any status containing "pend" in any letter case, such as Pended or Pending, counts
            // as Pended. Everything else that is not Posted or Paid, such as Denied, is Other.
            return status.IndexOf("pend", StringComparison.OrdinalIgnoreCase) >= 0 ? "Pended" : "Other";
        }

        /// <summary>
        /// Shared sample data for the family of "0012345600", over several years.
        /// </summary>
        public static ResolveObject<ClaimsHeader> MockClaimsHeaders { get; } = new ResolveObject<ClaimsHeader>()
        {
            Data = new ResolveDataCollection<ClaimsHeader>()
            {
                Results = new List<ClaimsHeader>()
                {
                    Claim("18000101", "Posted", "0012345600", "DOE, JOHN A", 125.40M, new DateTime(2018, 2, 12), "SMITH, JANE"),
                    Claim("18000102", "Paid", "0012345602", "DOE, JUNIOR B", 40.00M, new DateTime(2018, 6, 3), "RENO PEDIATRICS"),
                    Claim("19000103", "Denied", "0012345600", "DOE, JOHN A", 310.00M, new DateTime(2019, 3, 22), "VALLEY IMAGING"),
                    Claim("20000104", "Posted", "0012345602", "DOE, JUNIOR B", -15.00M, new DateTime(2020, 9, 14), "RENO PEDIATRICS"),
                    Claim("21000105", "Pended", "0012345600", "DOE, JOHN A", null, new DateTime(2021, 1, 8), "SMITH, JANE")
                }
            }
        };

        private static ClaimsHeader Claim(string number, string status, string memberNumber, string memberName, decimal? amount, DateTime date, string provider)
        {
            return new ClaimsHeader()
            {
                ClaimNumber = number,
                ClaimStatus = status,
                MemberNumber = memberNumber,
                MemberName = memberName,
                TotalPatientResponsibility = amount,
                DateOfService = date,
                ProviderName = provider
            };
        }
    }
}
