/*
 * Holds a sort field name and an ascending flag; the class is internal to its assembly.
 */
namespace MemberMobileApp.Models.Referrals
{
    class ReferralSortBy
    {
        public bool Asc { get; set; }
        public string SortBy { get; set; }
    }
}
