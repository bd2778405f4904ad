/*
 * Holds an ID card's summary: id, member number and name, benefit package, group number, an
 * integer relationship code, and effective, Dob, added and printed dates that stay null when
 * unset.
 */
using System;

namespace MemberMobileApp.Models.IdCards
{
    public class IdCardListItem
    {
        public string Id { get; set; }
        public string MemberNumber { get; set; }
        public string MemberName { get; set; }
        public string BenefitPackage { get; set; }
        public string GroupNumber { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public int RelationshipCode { get; set; }
        public DateTime? Dob { get; set; }
        public DateTime? DateAdded { get; set; }
        public DateTime? PrintedDate { get; set; }
    }
}
