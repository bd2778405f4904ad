/*
 * Describes one provider by numeric id, first, last and combined name, and a status string. It
 * also carries lists of specialties, provider types, languages and FacilityDetail entries, plus an
 * image URI held as a string.
 */
using System.Collections.Generic;

namespace MemberMobileApp.Models.ProviderDirectory
{
    public class ProviderDetails
    { 
        public int ProviderId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public IEnumerable<string> Specialties { get; set; }
        public IEnumerable<string> ProviderTypes { get; set; }
        public IEnumerable<string> Languages { get; set; }
        public IEnumerable<FacilityDetail> Facilities { get; set; }
        public string ImageUri { get; set; }
    }
}
