/*
 * Loads a member's claim headers with filtering, paging and sorting, plus a separate count of
 * their claims.
 */
using System;
using System.Threading.Tasks;
using MemberMobileApp.Models.Claims;
using MemberMobileApp.Models.GraphQL;

namespace MemberMobileApp.Services.Claims
{
    public interface IClaimsService
    {
        /// <summary>
        /// Date, take and skip filters are nullable; sorting defaults to "service date", descending
        /// since sortAsc defaults to false.
        /// </summary>
        Task<ResolveObject<ClaimsHeader>> GetClaimsHeaders(string memberNumber, string claimStatus,
            string providerName, string memberName, DateTime? dateRangeMin, DateTime? dateRangeMax,
            int? take, int? skip, string sortBy = "service date", bool? sortAsc = false);

        Task<ResolveObject<ClaimsCount>> GetClaimsCount(string memberNumber);
    }
}
