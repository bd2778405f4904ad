/*
 * Pairs a member number string with a TotalApproved value held as a double.
 */
namespace MemberMobileApp.Models.Referrals
{
    public class ReferralCount
    {
        public string MemberNumber { get; set; }

        public double TotalApproved { get; set; }
    }
}
