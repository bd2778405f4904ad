// Stands in for the health plan's provider-directory GraphQL microservice: lookup lists, search
// suggestions, provider search (text, place and distance, filters, sort, paging) and provider
// details, over the providers and facilities of the data file.
using GraphQL;
using GraphQL.Types;
using System.Globalization;

namespace StubServer;

public sealed class ProviderDirectoryQuery : ApiQuery
{
    private readonly StandInData _data;

    public ProviderDirectoryQuery(StandInData data) : base("ProviderDirectoryQuery")
    {
        _data = data;

        Rows<AllSearchParameters>("getAllSearchParameters").Resolve(c =>
            Lookup("Language").Concat(Lookup("Plan")).Concat(Lookup("Specialty")).Concat(Lookup("County")).Concat(Lookup("ProviderType"))
                .Select(x => new AllSearchParameters { Property = x.Property, Value = x.Value, Description = x.Value }).ToList());
        Rows<DirectoryPlan>("getPlans").Resolve(c => Lookup("Plan").Select(x => new DirectoryPlan { PlanName = x.Value }).ToList());
        Rows<LanguageType>("getLanguages").Resolve(c => Lookup("Language").Select(x => new LanguageType { Language = x.Value }).ToList());
        Rows<ProviderType>("getProviderTypes").Resolve(c => Lookup("ProviderType").Select(x => new ProviderType { ProviderTypeName = x.Value }).ToList());
        Rows<Specialty>("getSpecialties").Resolve(c => Lookup("Specialty").Select(x => new Specialty { SpecialtyName = x.Value }).ToList());
        Rows<CountyType>("getCounties").Resolve(c => Lookup("County").Select(x => new CountyType { County = x.Value }).ToList());

        Rows<AutoCompleteItem>("getProviderSearchOptions")
            .Argument<StringGraphType>("planName")
            .Argument<StringGraphType>("providerType")
            .Argument<StringGraphType>("startsWith")
            .Argument<StringGraphType>("acceptNewPatient")
            .Argument<StringGraphType>("directoryNames")
            .Resolve(c => SearchOptions(Text(c, "planName"), Text(c, "providerType"), Text(c, "startsWith"), Text(c, "acceptNewPatient"), Text(c, "directoryNames")));

        var search = Rows<SearchResults>("getSearchResults");
        foreach (var name in new[] { "searchText", "searchTextLocation", "searchLatitude", "searchLongitude", "maxDistance", "providerLastName",
                     "providerType", "city", "county", "specialty", "plan", "language", "acceptNewpatient", "directoryNames", "sortBy" })
            search.Argument<StringGraphType>(name);
        search.Argument<IntGraphType>("skip").Argument<IntGraphType>("take").Resolve(Search);

        Rows<ProviderDetails>("getProviderDetails")
            .Argument<IntGraphType>("id")
            .Resolve(c => _data.Providers.Where(p => p.ProviderID == c.GetArgument<int?>("id")).Select(Details).ToList());
    }

    /// <summary>Distinct values of one kind, in alphabetical order.</summary>
    private IEnumerable<(string Property, string Value)> Lookup(string property)
    {
        IEnumerable<string> values = property switch
        {
            "Language" => _data.Providers.SelectMany(p => p.Languages),
            "Plan" => _data.Facilities.SelectMany(f => f.Plans),
            "Specialty" => _data.Providers.SelectMany(p => p.Specialties),
            "County" => _data.Facilities.Select(f => f.County),
            _ => _data.Providers.SelectMany(p => p.ProviderTypes),
        };
        return values.Distinct().OrderBy(v => v, StringComparer.OrdinalIgnoreCase).Select(v => (property, v));
    }

    private static bool InDirectories(Provider p, string directoryNames)
    {
        if (!Has(directoryNames)) return true;
        var wanted = directoryNames.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        return p.Directories.Any(d => wanted.Any(w => Same(d, w)));
    }

    /// <summary>
    /// Suggestions starting with startsWith, from the providers that pass the filters, ordered by
    /// ordinal then text: 1 provider name, 2 specialty, 3 location (city, "City, ST", zip, county),
    /// 4 facility, 5 provider type.
    /// </summary>
    private List<AutoCompleteItem> SearchOptions(string planName, string providerType, string startsWith, string acceptNewPatient, string directoryNames)
    {
        var providers = _data.Providers.Where(p => InDirectories(p, directoryNames)
            && (!Same(acceptNewPatient, "True") || Same(p.AcceptNewPatient, "Open"))
            && (!Has(planName) || Same(planName, "All Plans") || p.Facilities.Any(f => f.Plans.Any(x => Same(x, planName))))
            && (!Has(providerType) || Same(providerType, "All Provider Types") || p.ProviderTypes.Any(x => Same(x, providerType))));
        var items = new List<AutoCompleteItem>();
        void Add(string ordinal, string type, string label, string text) =>
            items.Add(new AutoCompleteItem { Ordinal = ordinal, TextType = type, TextTypeLabel = label, TextValue = text });
        foreach (var p in providers)
        {
            Add("1", "ProviderName", "Provider", p.NameLFMT);
            foreach (var s in p.Specialties) Add("2", "Specialty", "Specialty", s);
            foreach (var f in p.Facilities)
            {
                Add("3", "City", "Location", f.City);
                Add("3", "CityState", "Location", $"{f.City}, {f.State}");
                Add("3", "ZipCode", "Location", f.ZipCode);
                Add("3", "County", "Location", f.County);
                Add("4", "Facility", "Facility", f.Name);
            }
            foreach (var t in p.ProviderTypes) Add("5", "ProviderType", "Provider Type", t);
        }
        var prefix = startsWith ?? "";
        return items.Where(i => !string.IsNullOrEmpty(i.TextValue) && i.TextValue.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            .GroupBy(i => (i.Ordinal, i.TextValue.ToLowerInvariant())).Select(g => g.First())
            .OrderBy(i => i.Ordinal).ThenBy(i => i.TextValue, StringComparer.OrdinalIgnoreCase).ToList();
    }

    private object Search(IResolveFieldContext c)
    {
        // A point: both coordinates given and not "0"/"0".
        double? lat = Number(Text(c, "searchLatitude")), lon = Number(Text(c, "searchLongitude"));
        var point = lat != null && lon != null && !(lat == 0 && lon == 0) ? new[] { lat.Value, lon.Value } : null;
        var maxDistance = Number(Text(c, "maxDistance"));
        var terms = (Text(c, "searchText") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        var lastName = Text(c, "providerLastName");
        var type = Text(c, "providerType");
        var city = Text(c, "city");
        var county = Text(c, "county");
        var specialty = Text(c, "specialty");
        var plan = Text(c, "plan");
        var language = Text(c, "language");
        var accepting = Text(c, "acceptNewpatient");
        var directoryNames = Text(c, "directoryNames");

        var rows = _data.Providers
            .Where(p => InDirectories(p, directoryNames)
                && (!Same(accepting, "Open") || Same(p.AcceptNewPatient, "Open"))
                && terms.All(t => Matches(p, t))
                && (!Has(lastName) || (p.LastName ?? "").StartsWith(lastName.Trim(), StringComparison.OrdinalIgnoreCase))
                && (!Has(type) || p.ProviderTypes.Any(x => Same(x, type)))
                && (!Has(specialty) || p.Specialties.Any(x => Same(x, specialty)))
                && (!Has(language) || p.Languages.Any(x => Same(x, language)))
                && (!Has(city) || p.Facilities.Any(f => Same(f.City, city)))
                && (!Has(county) || p.Facilities.Any(f => Same(f.County, county)))
                && (!Has(plan) || p.Facilities.Any(f => f.Plans.Any(x => Same(x, plan)))))
            .Select(p =>
            {
                var nearest = point == null ? p.Facilities.First()
                    : p.Facilities.OrderBy(f => Distance(point[0], point[1], f.Latitude, f.Longitude)).First();
                var miles = point == null ? (double?)null : Distance(point[0], point[1], nearest.Latitude, nearest.Longitude);
                return (Provider: p, Nearest: nearest, Miles: miles);
            })
            .Where(x => point == null || maxDistance == null || x.Miles <= maxDistance);

        var byLastName = rows.OrderBy(x => x.Provider.LastName, StringComparer.OrdinalIgnoreCase).ThenBy(x => x.Provider.FirstName, StringComparer.OrdinalIgnoreCase);
        var sorted = Same(Text(c, "sortBy"), "distance") && point != null
            ? rows.OrderBy(x => x.Miles).ThenBy(x => x.Provider.LastName, StringComparer.OrdinalIgnoreCase).ThenBy(x => x.Provider.FirstName, StringComparer.OrdinalIgnoreCase)
            : byLastName;
        return Page(sorted.ThenBy(x => x.Provider.ProviderID), c).Select(x => new SearchResults
        {
            ProviderID = x.Provider.ProviderID,
            FirstName = x.Provider.FirstName,
            LastName = x.Provider.LastName,
            MI = x.Provider.MI,
            Title = x.Provider.Title,
            Name = x.Provider.Name,
            NameLFMT = x.Provider.NameLFMT,
            Status = x.Provider.Status,
            Specialties = x.Provider.Specialties,
            Locations = x.Provider.Facilities.Select(f => $"{f.City}, {f.State} {f.ZipCode}").ToList(),
            Institutions = x.Provider.Facilities.Select(f => f.Name).ToList(),
            AcceptNewPatient = x.Provider.AcceptNewPatient,
            ImageUri = x.Provider.ImageUri,
            NearestLatitude = x.Nearest.Latitude,
            NearestLongitude = x.Nearest.Longitude,
        }).ToList();
    }

    /// <summary>A search term matches a name, a specialty, a provider type, an institution or a place of the provider.</summary>
    private static bool Matches(Provider p, string term) =>
        new[] { p.FirstName, p.LastName, p.Name, p.NameLFMT }.Concat(p.Specialties).Concat(p.ProviderTypes)
            .Concat(p.Facilities.SelectMany(f => new[] { f.Name, f.City, f.ZipCode, f.County, $"{f.City}, {f.State}" }))
            .Any(text => Contains(text, term));

    /// <summary>Statute miles, as the app's Coordinates.DistanceTo, with the cosine kept within [-1, 1] so equal points give 0.</summary>
    public static double Distance(double lat1, double lon1, double lat2, double lon2)
    {
        var a = Math.PI * lat1 / 180.0;
        var b = Math.PI * lat2 / 180.0;
        var dLon = Math.PI * (lon1 - lon2) / 180.0;
        var cos = Math.Sin(a) * Math.Sin(b) + Math.Cos(a) * Math.Cos(b) * Math.Cos(dLon);
        var angle = Math.Acos(Math.Clamp(cos, -1.0, 1.0));
        return angle * 180 / Math.PI * 60 * 1.1515;
    }

    private static double? Number(string text) =>
        double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;

    private static ProviderDetails Details(Provider p) => new ProviderDetails
    {
        ProviderID = p.ProviderID,
        FirstName = p.FirstName,
        LastName = p.LastName,
        Name = p.Name,
        Status = p.Status,
        Specialties = p.Specialties,
        Languages = p.Languages,
        ProviderTypes = p.ProviderTypes,
        ImageUri = p.ImageUri,
        Facilities = p.Facilities.Select(f => new FacilityDetail
        {
            Id = f.Id,
            Name = f.Name,
            Address1 = f.Address1,
            Address2 = f.Address2,
            City = f.City,
            State = f.State,
            ZipCode = f.ZipCode,
            County = f.County,
            CityStateZip = $"{f.City}, {f.State} {f.ZipCode}",
            Phone = f.Phone,
            FormattedPhone = FormatPhone(f.Phone),
            Fax = f.Fax,
            FormattedFax = FormatPhone(f.Fax),
            Plans = f.Plans,
            Latitude = f.Latitude,
            Longitude = f.Longitude,
        }).ToList(),
    };

    private static string FormatPhone(string digits) =>
        digits is { Length: 10 } ? $"({digits[..3]}) {digits[3..6]}-{digits[6..]}" : digits;
}

public sealed class AllSearchParameters
{
    /// <summary>Language, Plan, Specialty, County or ProviderType.</summary>
    public string Property { get; set; }
    public string Value { get; set; }
    public string Description { get; set; }
}

public sealed class DirectoryPlan { public string PlanName { get; set; } }
public sealed class LanguageType { public string Language { get; set; } }
public sealed class ProviderType { public string ProviderTypeName { get; set; } }
public sealed class Specialty { public string SpecialtyName { get; set; } }
public sealed class CountyType { public string County { get; set; } }

public sealed class AutoCompleteItem
{
    public string TextValue { get; set; }
    public string TextTypeLabel { get; set; }
    public string TextType { get; set; }
    /// <summary>"3" = a location.</summary>
    public string Ordinal { get; set; }
}

public sealed class SearchResults
{
    public int ProviderID { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string MI { get; set; }
    public string Title { get; set; }
    public string Name { get; set; }
    public string NameLFMT { get; set; }
    public string Status { get; set; }
    public List<string> Specialties { get; set; }
    public List<string> Locations { get; set; }
    public List<string> Institutions { get; set; }
    public string AcceptNewPatient { get; set; }
    public string ImageUri { get; set; }
    public double? NearestLatitude { get; set; }
    public double? NearestLongitude { get; set; }
}

public sealed class ProviderDetails
{
    public int ProviderID { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Name { get; set; }
    public string Status { get; set; }
    public List<string> Specialties { get; set; }
    public List<string> Languages { get; set; }
    public List<string> ProviderTypes { get; set; }
    public List<FacilityDetail> Facilities { get; set; }
    public string ImageUri { get; set; }
}

public sealed class FacilityDetail
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string ZipCode { get; set; }
    public string County { get; set; }
    public string CityStateZip { get; set; }
    public string Phone { get; set; }
    public string FormattedPhone { get; set; }
    public string Fax { get; set; }
    public string FormattedFax { get; set; }
    public List<string> Plans { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}
