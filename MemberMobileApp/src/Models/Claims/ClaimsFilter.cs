/*
 * Holds claim filter values; the two DateTime bounds are non-nullable, so unset ones equal
 * DateTime.MinValue.
 */
using System;

namespace MemberMobileApp.Models.Claims
{
    public class ClaimsFilter
    {
        public string Status { get; set; }
        public string ProviderName { get; set; }
        public string MemberName { get; set; }
        public DateTime DateRangeMin { get; set; }
        public DateTime DateRangeMax { get; set; }
    }
}
