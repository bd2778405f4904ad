// Stands in for two of the health plan's GraphQL microservices: claims (claim headers with filter,
// sort and paging; claim counts) and referrals (referral headers with sort and paging; approved
// count). Rows are those of the asking member and the members it may see (a subscriber sees the
// whole family, a dependant only self).
using GraphQL;
using GraphQL.Types;

namespace StubServer;

public sealed class ClaimsQuery : ApiQuery
{
    public ClaimsQuery(StandInData data) : base("ClaimsQuery")
    {
        // Every argument but memberNumber may be left out; "" means no filter.
        Rows<ClaimsHeader>("getClaimHeadersList")
            .Argument<StringGraphType>("memberNumber")
            .Argument<StringGraphType>("claimStatus")
            .Argument<StringGraphType>("providerName")
            .Argument<StringGraphType>("memberName")
            .Argument<StringGraphType>("dateRangeMin")
            .Argument<StringGraphType>("dateRangeMax")
            .Argument<IntGraphType>("take")
            .Argument<IntGraphType>("skip")
            .Argument<StringGraphType>("sortBy")
            .Argument<BooleanGraphType>("sortAsc")
            .Resolve(c =>
            {
                var rows = Scope(data, Text(c, "memberNumber")).Select(k => Header(data, k));
                var status = Text(c, "claimStatus")?.Trim();
                if (Has(status))
                {
                    rows = status.ToLowerInvariant() switch
                    {
                        "posted" => rows.Where(r => r.Source.IsPosted),
                        "pended" => rows.Where(r => r.Source.IsPended),
                        "other" => rows.Where(r => !r.Source.IsPosted && !r.Source.IsPended),
                        _ => rows.Where(r => Same(r.ClaimStatus, status)),
                    };
                }
                var provider = Text(c, "providerName");
                if (Has(provider)) rows = rows.Where(r => Contains(r.ProviderName, provider.Trim()));
                var memberName = Text(c, "memberName");
                if (Has(memberName)) rows = rows.Where(r => Contains(r.MemberName, memberName.Trim()));
                var min = Day(Text(c, "dateRangeMin"));
                var max = Day(Text(c, "dateRangeMax"));
                if (min != null || max != null)
                    rows = rows.Where(r => r.Source.DateOfService != null
                        && (min == null || r.Source.DateOfService.Value.Date >= min) && (max == null || r.Source.DateOfService.Value.Date <= max));

                Func<ClaimsHeader, object> key = SortKey(Text(c, "sortBy")) switch
                {
                    "provider" or "provider name" => r => r.ProviderName,
                    "status" or "claim status" => r => r.ClaimStatus,
                    "member" or "member name" => r => r.MemberName,
                    "claim number" or "claim #" or "claim" => r => r.ClaimNumber,
                    "cost" or "amount" or "your cost" => r => r.TotalPatientResponsibility,
                    _ => r => r.Source.DateOfService,
                };
                var ascending = c.GetArgument<bool?>("sortAsc") ?? false;
                var sorted = ascending ? rows.OrderBy(key) : rows.OrderByDescending(key);
                return Page(sorted.ThenBy(r => r.ClaimNumber, StringComparer.Ordinal), c);
            });

        // One row over the scope, all dates: pended = status contains "pend", posted = Posted or Paid.
        Rows<ClaimsCount>("getClaimsCountList")
            .Argument<StringGraphType>("memberNumber")
            .Resolve(c =>
            {
                var memberNumber = Text(c, "memberNumber");
                var claims = Scope(data, memberNumber);
                return new List<ClaimsCount>
                {
                    new ClaimsCount { MemberNumber = memberNumber, TotalPending = claims.Count(k => k.IsPended), TotalPosted = claims.Count(k => k.IsPosted) },
                };
            });
    }

    private static List<Claim> Scope(StandInData data, string memberNumber)
    {
        var visible = data.Visible(memberNumber);
        return data.Claims.Where(k => visible.Any(m => m.MemberNumber == k.MemberNumber)).ToList();
    }

    private static ClaimsHeader Header(StandInData data, Claim claim) => new ClaimsHeader
    {
        Source = claim,
        ClaimNumber = claim.ClaimNumber,
        ClaimStatus = claim.ClaimStatus ?? "",
        MemberNumber = claim.MemberNumber,
        MemberName = data.FindMember(claim.MemberNumber)?.NameLFMT,
        DateOfService = StandInData.Iso(claim.DateOfService),
        TotalPatientResponsibility = claim.TotalPatientResponsibility,
        ProviderName = claim.ProviderName,
    };

    private static DateTime? Day(string text) =>
        Has(text) && DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d)
            ? d.Date : null;
}

public sealed class ReferralsQuery : ApiQuery
{
    public ReferralsQuery(StandInData data) : base("ReferralsQuery")
    {
        // sortBy: "", "status", "member name", "start date", "type of service" (absent: start date);
        // sortAsc absent: descending; ties by referral number.
        Rows<ReferralHeader>("getReferralHeadersList")
            .Argument<StringGraphType>("memberNumber")
            .Argument<IntGraphType>("take")
            .Argument<IntGraphType>("skip")
            .Argument<StringGraphType>("sortBy")
            .Argument<BooleanGraphType>("sortAsc")
            .Resolve(c =>
            {
                var rows = Scope(data, Text(c, "memberNumber")).Select(r => Header(data, r));
                Func<ReferralHeader, object> key = SortKey(Text(c, "sortBy")) switch
                {
                    "status" => r => r.Status,
                    "member name" or "member" => r => r.MemberName,
                    "type of service" => r => r.TypeOfService,
                    _ => r => r.StartDate,
                };
                var ascending = c.GetArgument<bool?>("sortAsc") ?? false;
                var sorted = ascending ? rows.OrderBy(key) : rows.OrderByDescending(key);
                return Page(sorted.ThenBy(r => r.ReferralNumber, StringComparer.Ordinal), c);
            });

        Rows<ReferralCount>("getTotalReferralsList")
            .Argument<StringGraphType>("memberNumber")
            .Resolve(c =>
            {
                var memberNumber = Text(c, "memberNumber");
                return new List<ReferralCount>
                {
                    new ReferralCount { MemberNumber = memberNumber, TotalApproved = Scope(data, memberNumber).Count(r => Same(r.Status, "Approved")) },
                };
            });
    }

    private static List<Referral> Scope(StandInData data, string memberNumber)
    {
        var visible = data.Visible(memberNumber);
        return data.Referrals.Where(r => visible.Any(m => m.MemberNumber == r.MemberNumber)).ToList();
    }

    private static ReferralHeader Header(StandInData data, Referral r)
    {
        var member = data.FindMember(r.MemberNumber);
        return new ReferralHeader
        {
            Status = r.Status,
            LastName = member?.LastName,
            FirstName = member?.FirstName,
            MiddleName = member?.MI,
            MemberName = member?.NameLFMT,
            MemberNumber = r.MemberNumber,
            ReferralNumber = r.ReferralNumber,
            ReferredToProvider = r.ReferredToProvider,
            TypeOfService = r.TypeOfService,
            StartDate = StandInData.Iso(r.StartDate),
            EndDate = StandInData.Iso(r.EndDate),
            RequestedDays = r.RequestedDays,
            Visits = r.Visits,
            ApprovedDays = r.ApprovedDays,
            LetterId = r.LetterId,
            Clarity = r.Clarity,
        };
    }
}

public sealed class ClaimsHeader
{
    [GraphQL.Ignore] public Claim Source { get; set; }
    public string ClaimNumber { get; set; }
    public string ClaimStatus { get; set; }
    public string MemberNumber { get; set; }
    public string MemberName { get; set; }
    /// <summary>ISO date without an offset.</summary>
    public string DateOfService { get; set; }
    public decimal? TotalPatientResponsibility { get; set; }
    public string ProviderName { get; set; }
}

public sealed class ClaimsCount
{
    public string MemberNumber { get; set; }
    public double TotalPending { get; set; }
    public double TotalPosted { get; set; }
}

public sealed class ReferralHeader
{
    public string Status { get; set; }
    public string LastName { get; set; }
    public string FirstName { get; set; }
    public string MiddleName { get; set; }
    public string MemberName { get; set; }
    public string MemberNumber { get; set; }
    public string ReferralNumber { get; set; }
    public string ReferredToProvider { get; set; }
    public string TypeOfService { get; set; }
    /// <summary>ISO date without an offset.</summary>
    public string StartDate { get; set; }
    public string EndDate { get; set; }
    public int RequestedDays { get; set; }
    public int Visits { get; set; }
    public int ApprovedDays { get; set; }
    public string LetterId { get; set; }
    public bool Clarity { get; set; }
}

public sealed class ReferralCount
{
    public string MemberNumber { get; set; }
    public double TotalApproved { get; set; }
}
