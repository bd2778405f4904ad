// Stands in for the health plan's databases: the records behind the identity server and the
// microservices (sign-in users, members and their families, contracts, plans, claims, referrals,
// ID cards, product documents, providers with facilities, places for the geocoder). They are read
// from data.json, embedded in this assembly, once per started instance.
using System.Globalization;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace StubServer;

public sealed class StandInData
{
    public string HipaaPolicyStatement { get; set; }
    public List<User> Users { get; set; }
    public List<Member> Members { get; set; }
    public List<Plan> Plans { get; set; }
    public List<Claim> Claims { get; set; }
    public List<Referral> Referrals { get; set; }
    public List<IdCardRecord> IdCards { get; set; }
    public List<ProductDocument> ProductDocuments { get; set; }
    public List<Place> Places { get; set; }
    public List<Facility> Facilities { get; set; }
    public List<Provider> Providers { get; set; }

    public static StandInData Load()
    {
        using var stream = typeof(StandInData).Assembly.GetManifestResourceStream("data.json")
            ?? throw new InvalidOperationException("data.json is not embedded");
        var data = JsonSerializer.Deserialize<StandInData>(stream, new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
        foreach (var provider in data.Providers)
            provider.Facilities = provider.FacilityIds.Select(id => data.Facilities.First(f => f.Id == id)).ToList();
        return data;
    }

    public Member FindMember(string memberNumber) => Members.FirstOrDefault(m => m.MemberNumber == memberNumber);

    public Member Subscriber(Member member) => FindMember(member.SubscriberNumber);

    /// <summary>Everyone under the member's subscriber, whoever asks.</summary>
    public List<Member> Family(Member member) => Members.Where(m => m.SubscriberNumber == member.SubscriberNumber).ToList();

    /// <summary>The visibility rule: a subscriber sees the whole family, a dependant only self; unknown: nobody.</summary>
    public List<Member> Visible(string memberNumber)
    {
        var member = FindMember(memberNumber);
        if (member == null) return new List<Member>();
        return member.IsSubscriber ? Family(member) : new List<Member> { member };
    }

    public Plan FindPlan(string code) => Plans.FirstOrDefault(p => p.PlanCode == code);

    /// <summary>The contract of the member that covers the day, if any.</summary>
    public static Contract ContractOn(Member member, DateTime day) =>
        member.Contracts.FirstOrDefault(c => c.EffectiveDate <= day && (c.ExpirationDate == null || day <= c.ExpirationDate));

    public static string Iso(DateTime? value) => value?.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

    public static string Display(DateTime? value) => value?.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

    /// <summary>
    /// The geocoder: the text (case, commas and extra spaces ignored) is compared with each place
    /// (city, "city st", zip, "city st zip", county, "county county"), each subscriber's mailing
    /// address (answered with its zip's place) and each facility address (answered with the
    /// facility's own point); failing that, a zip inside the text, then a "city st" inside it.
    /// </summary>
    public List<GeoPoint> Geocode(string text)
    {
        var wanted = Normalize(text);
        if (wanted.Length == 0) return new List<GeoPoint>();
        var candidates = new List<(string Key, double Lat, double Lon)>();
        foreach (var p in Places)
        {
            foreach (var key in new[] { p.City, $"{p.City} {p.State}", p.ZipCode, $"{p.City} {p.State} {p.ZipCode}", p.County, $"{p.County} county" })
                candidates.Add((Normalize(key), p.Latitude, p.Longitude));
        }
        foreach (var m in Members.Where(m => !string.IsNullOrEmpty(m.Address1)))
        {
            var place = Places.FirstOrDefault(p => p.ZipCode == m.ZipCode) ?? Places.FirstOrDefault(p => Same(p.City, m.City));
            if (place == null) continue;
            foreach (var key in AddressKeys(m.Address1, m.Address2, m.City, m.State, m.ZipCode, null))
                candidates.Add((key, place.Latitude, place.Longitude));
        }
        foreach (var f in Facilities)
        {
            foreach (var key in AddressKeys(f.Address1, f.Address2, f.City, f.State, f.ZipCode, f.County))
                candidates.Add((key, f.Latitude, f.Longitude));
        }

        var hit = candidates.FirstOrDefault(c => c.Key == wanted);
        if (hit.Key == null)
        {
            var words = " " + wanted + " ";
            var place = Places.FirstOrDefault(p => words.Contains(" " + p.ZipCode + " "))
                ?? Places.FirstOrDefault(p => words.Contains(" " + Normalize($"{p.City} {p.State}") + " "));
            if (place != null) hit = (wanted, place.Latitude, place.Longitude);
        }
        return hit.Key == null ? new List<GeoPoint>() : new List<GeoPoint> { new GeoPoint { Latitude = hit.Lat, Longitude = hit.Lon } };
    }

    private static IEnumerable<string> AddressKeys(string a1, string a2, string city, string state, string zip, string county)
    {
        foreach (var street in new[] { a1, $"{a1} {a2}" })
        {
            yield return Normalize($"{street} {city} {state} {zip}");
            yield return Normalize($"{street} {city} {state}");
            if (county != null) yield return Normalize($"{street} {city} {state} {zip} {county}");
        }
    }

    private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    private static string Normalize(string text) =>
        Regex.Replace((text ?? "").ToLowerInvariant().Replace(',', ' ').Replace('.', ' '), @"\s+", " ").Trim();
}

public sealed class GeoPoint
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}

public sealed class User
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public string Sub { get; set; }
    public string MemberNumber { get; set; }
    public string Email { get; set; }
    public bool IsMember { get; set; }
}

public sealed class Member
{
    public string MemberNumber { get; set; }
    public string SubscriberNumber { get; set; }
    public string Relationship { get; set; }
    public int RelationshipCode { get; set; }
    public string FirstName { get; set; }
    public string MI { get; set; }
    public string LastName { get; set; }
    public DateTime? Dob { get; set; }
    public bool HipaaNotified { get; set; }
    // Mailing address: only the subscriber has one.
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string ZipCode { get; set; }
    public List<Contract> Contracts { get; set; }

    public bool IsSubscriber => MemberNumber == SubscriberNumber;
    /// <summary>"FIRST M LAST"</summary>
    public string Name => string.Join(" ", new[] { FirstName, MI, LastName }.Where(s => !string.IsNullOrEmpty(s)));
    /// <summary>"LAST, FIRST M"</summary>
    public string NameLFMT => $"{LastName}, {FirstName}" + (string.IsNullOrEmpty(MI) ? "" : " " + MI);
}

public sealed class Contract
{
    public string ProductCode { get; set; }
    public DateTime EffectiveDate { get; set; }
    /// <summary>null: the contract is current.</summary>
    public DateTime? ExpirationDate { get; set; }
    public string ProviderName { get; set; }
    public string DirectoryName { get; set; }
    public string GroupNumber { get; set; }
    public List<string> Riders { get; set; }
}

/// <summary>A plan of the catalogue: the fields getPlanDetails answers, plus catalogue data.</summary>
public sealed class Plan : PlanDetail
{
    public string ProductName { get; set; }
    public string ProductType { get; set; }
    public string ProductClass { get; set; }
    public decimal? InNetOopSingle { get; set; }
    public decimal? InNetOopFamily { get; set; }
    public decimal? OutNetOopSingle { get; set; }
    public decimal? OutNetOopFamily { get; set; }
}

public sealed class Claim
{
    public string ClaimNumber { get; set; }
    public string MemberNumber { get; set; }
    public DateTime? DateOfService { get; set; }
    public string ClaimStatus { get; set; }
    public string ProviderName { get; set; }
    public decimal? TotalPatientResponsibility { get; set; }
    public bool InNetwork { get; set; }

    public bool IsPosted => Is(ClaimStatus, "Posted") || Is(ClaimStatus, "Paid");
    public bool IsPended => (ClaimStatus ?? "").Contains("pend", StringComparison.OrdinalIgnoreCase);

    private static bool Is(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
}

public sealed class Referral
{
    public string ReferralNumber { get; set; }
    public string MemberNumber { get; set; }
    public string Status { get; set; }
    public string ReferredToProvider { get; set; }
    public string TypeOfService { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int RequestedDays { get; set; }
    public int Visits { get; set; }
    public int ApprovedDays { get; set; }
    public string LetterId { get; set; }
    public bool Clarity { get; set; }

    public bool HasLetter => Clarity && !string.IsNullOrEmpty(LetterId) && !LetterId.EndsWith("-E", StringComparison.OrdinalIgnoreCase);
}

public sealed class IdCardRecord
{
    public string Id { get; set; }
    public string MemberNumber { get; set; }
    public string BenefitPackage { get; set; }
    public string GroupNumber { get; set; }
    public DateTime? EffectiveDate { get; set; }
    public DateTime? DateAdded { get; set; }
    public DateTime? PrintedDate { get; set; }
}

public sealed class Place
{
    public string City { get; set; }
    public string State { get; set; }
    public string ZipCode { get; set; }
    public string County { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}

public sealed class Facility
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string ZipCode { get; set; }
    public string County { get; set; }
    public string Phone { get; set; }
    public string Fax { get; set; }
    public List<string> Plans { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}

public sealed class Provider
{
    public int ProviderID { get; set; }
    public string FirstName { get; set; }
    public string MI { get; set; }
    public string LastName { get; set; }
    public string Title { get; set; }
    public string Status { get; set; }
    public List<string> ProviderTypes { get; set; }
    public List<string> Specialties { get; set; }
    public List<string> Languages { get; set; }
    /// <summary>"Open" or "Closed".</summary>
    public string AcceptNewPatient { get; set; }
    public string ImageUri { get; set; }
    public List<string> Directories { get; set; }
    public List<int> FacilityIds { get; set; }
    public List<Facility> Facilities { get; set; }

    /// <summary>"First M Last, Title", or the organisation's name.</summary>
    public string Name => string.Join(" ", new[] { FirstName, MI, LastName }.Where(s => !string.IsNullOrEmpty(s)))
        + (string.IsNullOrEmpty(Title) ? "" : ", " + Title);
    /// <summary>"Last, First M", or the organisation's name.</summary>
    public string NameLFMT => string.IsNullOrEmpty(FirstName) ? LastName
        : $"{LastName}, {FirstName}" + (string.IsNullOrEmpty(MI) ? "" : " " + MI);
}
