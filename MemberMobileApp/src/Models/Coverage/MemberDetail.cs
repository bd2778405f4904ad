/*
 * Holds a member's name parts, identifiers, relationship, DOB, a HIPAANotified flag, subscriber
 * address lines and a sequence of MemberContract objects. DOB is kept as a string, not a DateTime,
 * and Contracts starts null rather than empty until it is assigned.
 */
using System.Collections.Generic;

namespace MemberMobileApp.Models.Coverage
{
    public class MemberDetail
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MI { get; set; }
        public string Name { get; set; }
        public string NameLFMT { get; set; }
        public string MemberNumber { get; set; }
        public string SubscriberNumber { get; set; }
        public string Relationship { get; set; }
        public string DOB { get; set; }
        public bool HIPAANotified { get; set; }
        public string SubAddress1 { get; set; }
        public string SubAddress2 { get; set; }
        public string SubCity { get; set; }
        public string SubState { get; set; }
        public string SubZipCode { get; set; }
        public IEnumerable<MemberContract> Contracts { get; set; }
    }
}
