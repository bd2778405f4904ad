using System.Collections.Generic;
using MemberMobileApp.Models.Maps;

namespace MemberMobileApp.Models.ProviderDirectory
{
    /// <summary>
    /// One place where a provider practises, as the provider details return it. Distance (miles
    /// from the search point), County and MapPins are filled in by the app.
    /// </summary>
    public class FacilityDetail
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string CityStateZip { get; set; }
        public string Phone { get; set; }
        public string FormattedPhone { get; set; }
        public string Fax { get; set; }
        public string FormattedFax { get; set; }
        public IEnumerable<string> Plans { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? Distance { get; set; }
        public string County { get; set; }
        public List<MapLocation> MapPins { get; set; }
    }
}
