// Find a Provider (issue 6): the jobs from the home page, then the search rules through the app's ProviderDirectoryService.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MemberMobileApp.Helpers;
using MemberMobileApp.Models.ProviderDirectory;
using MemberMobileApp.Services.ProviderDirectory;
using PhoneStandIn;
using Xunit;

namespace MemberMobileApp.Tests
{
    /// <summary>
    /// The first tests drive the Find a Provider pages on screen; the later tests call the
    /// IProviderDirectoryService resolved from the app's container directly, each after starting a
    /// signed-in phone.
    /// </summary>
    public class ProviderDirectoryTests
    {
        const string Reno = "39.5296", RenoLon = "-119.8138";

        /// <summary>
        /// Signs in and taps Find a Provider on the home page, leaving the phone on the quick
        /// search page.
        /// </summary>
        static async Task<PhoneHost> FinderAsync(HostOptions options = null)
        {
            var phone = await Phone.SignedInAsync(options: options);
            phone.Tap(phone.Find("Find a Provider", "item"));
            return phone;
        }

        /// <summary>
        /// Types into the autocomplete whose placeholder reads Doctor, specialty and taps Search;
        /// an empty text searches with no name or specialty.
        /// </summary>
        static void Search(PhoneHost phone, string text)
        {
            phone.Type(phone.Find("Doctor, specialty", "autocomplete"), text);
            phone.Tap(phone.Find("Search", "button"));
        }

        /// <summary>
        /// Tapping the map marker shows the location picker, and the last picker on the screen is
        /// taken to be that one.
        /// </summary>
        static void ChooseLocation(PhoneHost phone, int option)
        {
            phone.Tap(phone.Find("MapMarker", "tap"));
            phone.Pick(phone.Elements.Last(e => e.Kind == "picker").Number, option);
        }

        // The results' arrow picture is left out of the item texts.
        static List<string> Items(PhoneHost phone) => phone.Items().ConvertAll(t => t.Replace(" | right_angle_arrow.png", ""));

        [Fact]
        public async Task QuickSearchFindsByNameNearTheDeviceAndBySpecialtyNearATypedPlace()
        {
            // The distances asserted in this test are measured from this device position, so
            // moving it changes every expected mile figure.
            using var phone = await FinderAsync(new HostOptions { Position = (39.17, -119.8) });
            Search(phone, "Nguyen");
            Assert.Contains("Nguyen, Lisa T | Pediatrics | Reno, NV 89501, Carson City, NV 89701 | [icon MapMarker] | 1.82 mi", Items(phone).Single());

            // Back returns to the search page; AutoLocation.None switches from the device position
            // to a typed city.
            phone.Back();
            ChooseLocation(phone, AutoLocation.None);
            phone.Type(phone.Find("Enter City", "autocomplete"), "Sparks");
            Search(phone, "Pediatrics");
            var items = Items(phone);
            // Two pediatrics providers match, and they come back in a fixed order, the first 0.71
            // miles from the typed city.
            Assert.Equal(2, items.Count);
            Assert.StartsWith("image | Park, Emily S", items[0]);
            Assert.EndsWith("0.71 mi", items[0]);
            Assert.Contains("Nguyen", items[1]);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task SuggestionsComeWhileTyping()
        {
            using var phone = await FinderAsync();
            // Two letters already bring suggestions, and these mix a provider's name with a
            // specialty.
            phone.Type(phone.Find("Doctor, specialty", "autocomplete"), "Pe");
            Assert.Equal(new[] { "Petrova, Sofia V", "Pediatrics" }, phone.Elements.Where(e => e.Kind == "suggestion").Select(e => e.Text));

            // The provider text is cleared so that only city suggestions show next.
            phone.Type(phone.Find("Doctor, specialty", "autocomplete"), "");
            ChooseLocation(phone, AutoLocation.None);
            phone.Type(phone.Find("Enter City", "autocomplete"), "Sp");
            // A city is suggested both alone and with its state.
            Assert.Equal(new[] { "Sparks", "Sparks, NV" }, phone.Elements.Where(e => e.Kind == "suggestion").Select(e => e.Text));
            phone.Tap(phone.Find("Sparks, NV", "suggestion"));
            // Choosing a suggestion puts its text, in quotes, into the entry's text.
            Assert.Contains("\"Sparks, NV\"", phone.Element(phone.Find("Enter City", "autocomplete")).Text);
        }

        [Fact]
        public async Task AdvancedSearchAppliesSpecialtyLanguagePlanAndDistance()
        {
            using var phone = await FinderAsync();
            phone.Tap(phone.Find("Advanced Search", "tap"));
            // Each picker directly follows its label on screen, so the label's element number plus
            // one is the picker's number.
            foreach (var (label, item) in new[] { ("Specialty", "Cardiology"), ("Language", "English"), ("Insurances Accepted", "Select PPO"), ("Within Distance", "5 Miles") })
                phone.Pick(phone.Find(label, "label") + 1, item);
            phone.Tap(phone.Find("Search", "button"));

            // Only one provider meets all four choices; the other name asserted below is one the
            // filters must drop.
            Assert.Contains("Chen, Robert L | Cardiology", Items(phone).Single());
            Assert.False(phone.Shows("Lee, Hannah"));
        }

        [Fact]
        public async Task AdvancedSearchNearAnUnknownPlaceMeasuresFromTheDevice()
        {
            using var phone = await FinderAsync();
            phone.Tap(phone.Find("Advanced Search", "tap"));
            ChooseLocation(phone, AutoLocation.None);
            // The directory cannot place this city, so the distance is measured from the device
            // position instead.
            phone.Type(phone.Find("Enter City", "autocomplete"), "Atlantis");
            // The last-name entry follows its label, so the label's number plus one addresses the
            // entry.
            phone.Type(phone.Find("Provider Last Name", "label") + 1, "Smithson");
            phone.Tap(phone.Find("Search", "button"));
            Assert.EndsWith("3.77 mi", Items(phone).Single());

            // The item shown after tapping the result carries the same distance as the result
            // list.
            phone.Tap(phone.Find("Smithson", "item"));
            Assert.EndsWith("3.77 mi", Items(phone).Single());
        }

        [Fact]
        public async Task ResultsLoadMoreAndSortByLastNameAndDistance()
        {
            using var phone = await FinderAsync();
            Search(phone, "");
            // The first page holds 10 results; tapping the footer loads the rest, 18 in all, as
            // the footer label confirms.
            Assert.Equal(10, Items(phone).Count);
            phone.Tap(phone.Find("", "footer"));
            Assert.Equal(18, Items(phone).Count);
            Assert.True(phone.Shows("18 | record(s) loaded."));

            // Changing the sort reloads from the first page: the list falls back to 10 items and
            // the label for 10 loaded records is not shown.
            phone.Tap(phone.Find("SortAmountAsc", "tap"));
            phone.Pick(phone.Elements.Last(e => e.Kind == "picker").Number, "By Last Name");
            Assert.StartsWith("image | Becker, Thomas", Items(phone)[0]);
            Assert.Equal(10, Items(phone).Count);
            Assert.False(phone.Shows("10 | record(s) loaded."));
            phone.Tap(phone.Find("", "footer"));
            // One more load brings the last name in last-name order to the end of the list.
            Assert.StartsWith("image | Williams, Sarah M", Items(phone).Last());

            phone.Tap(phone.Find("SortAmountAsc", "tap"));
            phone.Pick(phone.Elements.Last(e => e.Kind == "picker").Number, "By Distance");
            // Sorted by distance, the first item is the nearest, at 0.29 miles, and the tenth is
            // at 0.97 miles.
            Assert.EndsWith("0.29 mi", Items(phone)[0]);
            Assert.EndsWith("0.97 mi", Items(phone)[9]);
        }

        [Fact]
        public async Task TheFilterNarrowsTheResultsAndClearingItRestoresThem()
        {
            using var phone = await FinderAsync();
            Search(phone, "");
            // The filter works on the loaded results: 4 of them contain Sparks.
            phone.Type(phone.Find("Filter", "entry"), "Sparks");
            Assert.Equal(4, Items(phone).Count);
            Assert.All(Items(phone), i => Assert.Contains("Sparks", i));

            // The shorter text still leaves the same 4 items and shows no loading marker.
            phone.Type(phone.Find("Filter", "entry"), "Sp");
            Assert.Equal(4, Items(phone).Count);
            Assert.False(phone.Shows("(loading)"));

            // Clearing the filter brings back the 10 items of the first page.
            phone.Type(phone.Find("Filter", "entry"), "");
            Assert.Equal(10, Items(phone).Count);
        }

        [Fact]
        public async Task DetailsShowFacilitiesWithDistanceAndOpenDialerAndMaps()
        {
            using var phone = await FinderAsync();
            Search(phone, "Smith, Jane");
            phone.Tap(phone.Find("Smith, Jane", "item"));

            Assert.True(phone.Shows("Jane A Smith, MD"));
            var facilities = Items(phone);
            // Facilities are listed nearest first, each with its own distance.
            Assert.StartsWith("Downtown Reno Family Clinic", facilities[0]);
            Assert.EndsWith("0.29 mi", facilities[0]);
            Assert.StartsWith("Renown Regional Medical Center", facilities[1]);
            Assert.EndsWith("0.97 mi", facilities[1]);
            phone.Tap(phone.Find("Phone: (775) 329-1000", "tap"));
            Assert.Contains("Open: tel:7753291000", phone.Lines);
            phone.Tap(phone.Find("MapDirection", "tap"));
            // The directions tap opens a maps link that carries the facility's street address.
            Assert.Contains(phone.Lines, l => l.StartsWith("Open: https://www.google.com/maps/dir/") && l.Contains("75 Pine St Reno NV 89501"));
        }

        [Fact]
        public async Task PlansAcceptedAtAFacility()
        {
            using var phone = await FinderAsync();
            Search(phone, "Smith, Jane");
            phone.Tap(phone.Find("Smith, Jane", "item"));
            // The last element with this text is tapped, that is, the link of the last facility on
            // the details page.
            phone.Tap(phone.Elements.Last(e => e.Text == "Plans accepted").Number);

            Assert.Contains("(ProviderPlansView", phone.Screen);
            // The plans page lists the accepted plans as labels in alphabetical order.
            Assert.Equal(new[] { "Select PPO", "Senior Advantage", "Value HMO" }, phone.Elements.Where(e => e.Kind == "label").Select(e => e.Text));
        }

        [Fact]
        public async Task ASearchWithoutMatchShowsNoResults()
        {
            using var phone = await FinderAsync();
            Search(phone, "Zebra");
            Assert.True(phone.Shows("We were unable to find any results."));
            Assert.Empty(Items(phone));
        }

        [Fact]
        public async Task OfflineSearchShowsTheNetworkDownPage()
        {
            using var phone = await FinderAsync();
            phone.Offline();
            // With the phone offline, Search leads to the network down page instead of a result
            // list.
            phone.Tap(phone.Find("Search", "button"));
            Assert.Contains("(NetworkDownView", phone.Screen);
        }

        /// <summary>
        /// Calls the service straight from the app's container, without the screens, asserts the
        /// reply carries no errors, and returns its results; by default it takes the first 50.
        /// </summary>
        static async Task<List<SearchResults>> Find(SearchParams p, int skip = 0, int take = 50)
        {
            var reply = await DependencyInjection.Resolve<IProviderDirectoryService>().GetSearchResultsAsync(p, skip, take);
            Assert.Null(reply.Errors);
            return reply.Data.Results.ToList();
        }

        /// <summary>
        /// The names are sorted here, so the filter assertions do not depend on the order the
        /// service returns them in.
        /// </summary>
        static async Task<string[]> Names(SearchParams p) => (await Find(p)).Select(r => r.LastName).OrderBy(n => n).ToArray();

        [Fact]
        public async Task SearchFiltersEachNarrowTheResults()
        {
            using var phone = await Phone.SignedInAsync();
            // Filters ignore case: a lowercase specialty finds the same providers as a capitalized
            // one.
            Assert.Equal(new[] { "Nguyen", "Park" }, await Names(new SearchParams { Specialty = "pediatrics" }));
            Assert.Equal(new[] { "Lee", "Park" }, await Names(new SearchParams { Language = "Korean" }));
            Assert.Equal(new[] { "Park" }, await Names(new SearchParams { Specialty = "Pediatrics", Plan = "Senior Advantage" }));
            Assert.Equal(new[] { "Ruiz" }, await Names(new SearchParams { ProviderType = "Nurse Practitioner" }));
            Assert.Equal(new[] { "Ruiz" }, await Names(new SearchParams { City = "Fernley" }));
            // A county search can also return a facility, whose name then comes through as the
            // last name.
            Assert.Equal(new[] { "Carson Tahoe Regional Medical Center", "Lee", "Nguyen", "Walker" }, await Names(new SearchParams { County = "Carson City" }));
            // The last-name filter matches a prefix, here three lowercase letters.
            Assert.Equal(new[] { "Smith", "Smithson" }, await Names(new SearchParams { ProviderLastName = "smi" }));
            Assert.Equal(new[] { "Brooks" }, await Names(new SearchParams { Specialty = "Psychiatry" }));
            // Requiring new patients removes the only psychiatry provider.
            Assert.Empty(await Names(new SearchParams { Specialty = "Psychiatry", AcceptingNewPatients = true }));
            Assert.Equal(new[] { "Okafor", "Ruiz", "Smith" }, await Names(new SearchParams { Specialty = "Family Practice", DirectoryNames = "HMO" }));
            // The search text joins a specialty and a city with a semicolon, and several directory
            // names are given as a comma list.
            Assert.Equal(new[] { "Anderson", "Okafor", "Ruiz" }, await Names(new SearchParams { SearchText = "Family Practice; Sparks", DirectoryNames = "HMO, EPO" }));
        }

        [Fact]
        public async Task SortByLastNameOrDistanceAndPageWithSkipAndTake()
        {
            using var phone = await Phone.SignedInAsync();
            var all = await Find(new SearchParams { DirectoryNames = "PPO", SortBy = "lastname" });
            Assert.Equal(18, all.Count);
            // Sorting by last name breaks ties by first name.
            Assert.Equal(all.OrderBy(r => r.LastName).ThenBy(r => r.FirstName).Select(r => r.ProviderId), all.Select(r => r.ProviderId));
            // Two pages of 10, taken with skip 0 and skip 10, join into the same 18 results in the
            // same order; the second page holds the remaining 8.
            var pages = (await Find(new SearchParams { DirectoryNames = "PPO", SortBy = "lastname" }, 0, 10))
                .Concat(await Find(new SearchParams { DirectoryNames = "PPO", SortBy = "lastname" }, 10, 10));
            Assert.Equal(all.Select(r => r.ProviderId), pages.Select(r => r.ProviderId));
            // Skipping 20, past the 18 results, gives an empty page rather than an error.
            Assert.Empty(await Find(new SearchParams { DirectoryNames = "PPO", SortBy = "lastname" }, 20, 10));

            var near = await Find(new SearchParams { DirectoryNames = "PPO", SortBy = "distance", SearchLatitude = "39.5349", SearchLongitude = "-119.7527" });
            // Each result's distance is worked out again from the search point to its nearest
            // facility, and the list must already be in ascending order of it.
            var miles = near.Select(r => new Coordinates(39.5349, -119.7527).DistanceTo(new Coordinates(r.NearestLatitude.Value, r.NearestLongitude.Value))).ToList();
            Assert.Equal(miles.OrderBy(m => m), miles);
            Assert.Equal("Brooks", near[0].LastName);
            // Without a point, distance falls back to last name.
            var noPoint = await Find(new SearchParams { DirectoryNames = "PPO", SortBy = "distance", SearchLatitude = "0", SearchLongitude = "0" });
            Assert.Equal(all.Select(r => r.ProviderId), noPoint.Select(r => r.ProviderId));
        }

        [Fact]
        public async Task DistanceIsToTheNearestFacilityAndMaxDistanceNeedsAPoint()
        {
            using var phone = await Phone.SignedInAsync();
            var from = new Coordinates(39.5349, -119.7527);
            // DistanceTo from a point to itself gives exactly 0.
            Assert.Equal(0.0, from.DistanceTo(new Coordinates(39.5349, -119.7527)));
            var within5 = await Find(new SearchParams { MaxDistance = "5", SearchLatitude = "39.5349", SearchLongitude = "-119.7527" });
            // The 5-mile limit is checked against each result's nearest facility, not against any
            // other facility of the provider.
            Assert.All(within5, r => Assert.True(from.DistanceTo(new Coordinates(r.NearestLatitude.Value, r.NearestLongitude.Value)) <= 5));
            Assert.DoesNotContain(within5, r => r.LastName == "Walker");
            // Park practises in Sparks and in Reno: the nearest is the Sparks clinic.
            var park = within5.Single(r => r.LastName == "Park");
            Assert.Equal((39.541, -119.742), (park.NearestLatitude.Value, park.NearestLongitude.Value));
            var details = await DependencyInjection.Resolve<IProviderDirectoryService>().GetProviderDetailAsync(park.ProviderId);
            // This provider has two facilities with coordinates, so the nearest one had to be
            // chosen between them.
            Assert.Equal(2, details.Data.Results.Single().Facilities.Count(f => f.Latitude != null && f.Longitude != null));

            var everyone = await Find(new SearchParams());
            // A maximum distance with no search point, or with the zero point, leaves every result
            // in.
            Assert.Equal(everyone.Count, (await Find(new SearchParams { MaxDistance = "1" })).Count);
            Assert.Equal(everyone.Count, (await Find(new SearchParams { MaxDistance = "1", SearchLatitude = "0", SearchLongitude = "0" })).Count);
            Assert.True(within5.Count < everyone.Count);
        }

        [Fact]
        public async Task SuggestionsFollowThePrefixNewPatientsAndDirectory()
        {
            using var phone = await Phone.SignedInAsync();
            var service = DependencyInjection.Resolve<IProviderDirectoryService>();
            // The arguments are the typed prefix, the new-patients flag as the text False, and an
            // empty directory name.
            var ca = (await service.GetProviderSearchAutoCompleteAsync("ca", "False", "")).Data.Results.ToList();
            Assert.All(ca, i => Assert.StartsWith("ca", i.TextValue, System.StringComparison.OrdinalIgnoreCase));
            // Suggestions come back ordered by their Ordinal text: specialties carry 2 and cities
            // 3.
            Assert.Equal(ca.OrderBy(i => i.Ordinal).Select(i => i.Ordinal), ca.Select(i => i.Ordinal));
            Assert.Contains(ca, i => i.Ordinal == "2" && i.TextValue == "Cardiology");
            Assert.Contains(ca, i => i.Ordinal == "3" && i.TextValue == "Carson City, NV");
            // A city that appears more than once in the data is suggested only once.
            Assert.Single(ca, i => i.TextValue == "Carson City" && i.Ordinal == "3");

            Assert.Contains((await service.GetProviderSearchAutoCompleteAsync("br", "False", "")).Data.Results, i => i.TextValue.StartsWith("Brooks"));
            // With the new-patients flag set to True, a provider who takes no new patients drops
            // out of the suggestions.
            Assert.DoesNotContain((await service.GetProviderSearchAutoCompleteAsync("br", "True", "")).Data.Results, i => i.TextValue.StartsWith("Brooks"));
            // The directory name narrows the suggestions as well: a provider can be missing from
            // one directory and present in another.
            Assert.DoesNotContain((await service.GetProviderSearchAutoCompleteAsync("an", "False", "PPO")).Data.Results, i => i.TextValue.StartsWith("Anderson"));
            Assert.Contains((await service.GetProviderSearchAutoCompleteAsync("an", "False", "EPO")).Data.Results, i => i.TextValue.StartsWith("Anderson"));
        }
    }
}
