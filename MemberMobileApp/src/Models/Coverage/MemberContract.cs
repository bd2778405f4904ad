/*
 * Holds one contract of a member: product code, type and name, provider and directory names,
 * subscriber number, relationship and a Riders list. The effective and expiration dates are
 * strings, so no parsing or range check happens here, and Riders stays null until set.
 */
using System.Collections.Generic;

namespace MemberMobileApp.Models.Coverage
{
    public class MemberContract
    {
        public string MemberNumber { get; set; }
        public string ProviderName { get; set; }
        public bool ShowProvider { get; set; }
        public string ProductCode { get; set; }
        public string ProductType { get; set; }
        public string ProductName { get; set; }
        public List<string> Riders { get; set; }
        public string EffectiveDate { get; set; }
        public string ExpirationDate { get; set; }
        public string DirectoryName { get; set; }
        public string SubscriberNumber { get; set; }
        public string Relationship { get; set; }
    }
}
