/*
 * Gathers the criteria of a provider search: free text, location with coordinates, last name,
 * type, city, county, specialty, plan and language filters, sort order, distance limit and display
 * flags.
 */
namespace MemberMobileApp.Models.ProviderDirectory
{
    public class SearchParams
    {
        public string SearchText { get; set; }
        public string SearchLocation { get; set; }
        /// <summary>
        /// Latitude, longitude and MaxDistance are held as strings here, not numbers.
        /// </summary>
        public string SearchLatitude { get; set; }
        public string SearchLongitude { get; set; }
        public string ProviderLastName { get; set; }
        public string ProviderType { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Specialty { get; set; }
        public string Plan { get; set; }
        public string Language { get; set; }
        public bool AcceptingNewPatients { get; set; }
        public string SortBy { get; set; }
        public string MaxDistance { get; set; }
        public string ProviderSource { get; set; }
        /// <summary>
        /// ProviderID is an int, so it reads 0 when never set.
        /// </summary>
        public int ProviderID { get; set; }
        public bool ShowDistance { get; set; }
        public string DirectoryNames { get; set; }
    }
}
