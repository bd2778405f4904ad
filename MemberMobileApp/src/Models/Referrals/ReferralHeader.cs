using System;
using Newtonsoft.Json;

namespace MemberMobileApp.Models.Referrals
{
    /// <summary>
    /// One referral as the referrals list returns it. A letter exists only for Clarity referrals
    /// whose LetterID has no "-E".
    /// </summary>
    public class ReferralHeader
    {
        public string Status { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string MemberName { get; set; }
        public string MemberNumber { get; set; }
        public string ReferralNumber { get; set; }
        public string ReferredToProvider { get; set; }
        public string TypeofService { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? RequestedDays { get; set; }
        public int Visits { get; set; }
        public int? ApprovedDays { get; set; }
        public string LetterID { get; set; }
        public bool Clarity { get; set; }

        /// <summary>
        /// The member's last name, which the list returns as lastName.
        /// </summary>
        [JsonIgnore]
        public string MemberLastName => LastName;
    }
}
