/*
 * One provider row in search results: id, name parts and two formatted names, status, new-patient
 * acceptance as a string, and lists of specialties, locations and institutions.
 */
using System.Collections.Generic;

namespace MemberMobileApp.Models.ProviderDirectory
{
    public class SearchResults
    {
        public int ProviderId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Mi { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string NameLfmt { get; set; }
        public string Status { get; set; }
        public string AcceptNewPatient { get; set; }
        public IEnumerable<string> Specialties { get; set; }
        public IEnumerable<string> Locations { get; set; }
        public IEnumerable<string> Institutions { get; set; }
        public string ImageUri { get; set; }
        /// <summary>
        /// Distance and nearest coordinates are nullable doubles, so a result can carry none of
        /// them.
        /// </summary>
        public double? DistanceToNearest { get; set; }
        public double? NearestLatitude { get; set; }
        public double? NearestLongitude { get; set; }
    }
}
