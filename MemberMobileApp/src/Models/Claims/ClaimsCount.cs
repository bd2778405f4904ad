/*
 * Holds a member number with pending and posted totals stored as doubles.
 */
namespace MemberMobileApp.Models.Claims
{
    public class ClaimsCount
    {
        public string MemberNumber { get; set; }
        public double TotalPending { get; set; }
        public double TotalPosted { get; set; }
    }
}
