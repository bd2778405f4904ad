// Stands in for four of the health plan's GraphQL microservices: coverage (member details and
// HIPAA context), accumulators (deductible and out-of-pocket totals), products (plan details) and
// ID cards (the list of available cards). Field names are GraphQL.NET's camelCase of the
// properties below, which match the app's query texts.
using GraphQL;
using GraphQL.Types;

namespace StubServer;

public sealed class CoverageQuery : ApiQuery
{
    public CoverageQuery(StandInData data) : base("CoverageQuery")
    {
        // Every member the asking member may see, each with own contracts, newest first.
        Rows<MemberDetail>("getMemberDetailsList")
            .Argument<StringGraphType>("memberNumber")
            .Resolve(c => data.Visible(Text(c, "memberNumber")).Select(m => Detail(data, m)).ToList());

        Rows<MemberHipaaContext>("getMemberHIPAAContext")
            .Argument<StringGraphType>("memberNumber")
            .Argument<StringGraphType>("subscriberNumber")
            .Resolve(c =>
            {
                var member = data.FindMember(Text(c, "memberNumber"));
                var subscriberNumber = Text(c, "subscriberNumber");
                if (member == null || (Has(subscriberNumber) && subscriberNumber != member.SubscriberNumber))
                    return new List<MemberHipaaContext>();
                return new List<MemberHipaaContext>
                {
                    new MemberHipaaContext
                    {
                        IsSubscriber = member.IsSubscriber,
                        AccessToMemberNumbers = data.Visible(member.MemberNumber).Select(m => m.MemberNumber).ToList(),
                        PolicyStatement = data.HipaaPolicyStatement,
                    },
                };
            });
    }

    private static MemberDetail Detail(StandInData data, Member m)
    {
        var subscriber = data.Subscriber(m) ?? m;
        return new MemberDetail
        {
            LastName = m.LastName,
            FirstName = m.FirstName,
            MI = m.MI,
            Name = m.Name,
            NameLFMT = m.NameLFMT,
            MemberNumber = m.MemberNumber,
            SubscriberNumber = m.SubscriberNumber,
            Relationship = m.Relationship,
            DOB = StandInData.Display(m.Dob),
            HIPAANotified = m.HipaaNotified,
            SubAddress1 = subscriber.Address1,
            SubAddress2 = subscriber.Address2,
            SubCity = subscriber.City,
            SubState = subscriber.State,
            SubZipCode = subscriber.ZipCode,
            Contracts = m.Contracts.OrderByDescending(k => k.EffectiveDate).Select(k =>
            {
                var plan = data.FindPlan(k.ProductCode);
                return new MemberContract
                {
                    MemberNumber = m.MemberNumber,
                    ProviderName = string.IsNullOrWhiteSpace(k.ProviderName) ? "NON DESIGNATED" : k.ProviderName,
                    ProductCode = k.ProductCode,
                    ProductType = plan?.ProductType,
                    ProductName = plan?.ProductName,
                    Riders = k.Riders ?? new List<string>(),
                    EffectiveDate = StandInData.Display(k.EffectiveDate),
                    ExpirationDate = k.ExpirationDate == null ? "Current" : StandInData.Display(k.ExpirationDate),
                    DirectoryName = k.DirectoryName,
                    SubscriberNumber = m.SubscriberNumber,
                    Relationship = m.Relationship,
                };
            }).ToList(),
        };
    }
}

public sealed class AccumulatorsQuery : ApiQuery
{
    public AccumulatorsQuery(StandInData data) : base("AccumulatorsQuery")
    {
        Rows<MemberAccumulators>("getMemberAccumulatorsList")
            .Argument<StringGraphType>("memberNumber")
            .Resolve(c => Accumulators(data, data.FindMember(Text(c, "memberNumber"))));
    }

    /// <summary>
    /// One row per (benefit package, year) of the member's contracts, newest first. Max comes from
    /// the plan (deductible or out-of-pocket, single for Ind, family for Fam); Met sums the patient
    /// responsibility of Posted/Paid claims of that year under that package, the member's for Ind,
    /// the family's for Fam, in or out of network, kept between 0 and Max; Remaining = Max - Met.
    /// </summary>
    private static List<MemberAccumulators> Accumulators(StandInData data, Member member)
    {
        var rows = new List<MemberAccumulators>();
        if (member == null) return rows;
        var family = data.Family(member);
        var today = DateTime.Today;
        foreach (var contract in member.Contracts.OrderByDescending(k => k.EffectiveDate))
        {
            var plan = data.FindPlan(contract.ProductCode);
            var lastYear = (contract.ExpirationDate ?? today).Year;
            for (var year = lastYear; year >= contract.EffectiveDate.Year; year--)
            {
                if (rows.Any(r => r.BenefitPackageCode == contract.ProductCode && r.AccumulatorYear == year)) continue;
                var y = year;
                var claims = data.Claims.Where(k => k.IsPosted && k.DateOfService?.Year == y && family.Any(f => f.MemberNumber == k.MemberNumber)
                    && StandInData.ContractOn(data.FindMember(k.MemberNumber), k.DateOfService.Value)?.ProductCode == contract.ProductCode).ToList();
                decimal Sum(bool own, bool inNetwork) => claims
                    .Where(k => k.InNetwork == inNetwork && (!own || k.MemberNumber == member.MemberNumber))
                    .Sum(k => k.TotalPatientResponsibility ?? 0m);
                var row = new MemberAccumulators { MemberNumber = member.MemberNumber, BenefitPackageCode = contract.ProductCode, AccumulatorYear = year };
                (row.InNetworkIndMaxDeductible, row.InNetworkIndMetDeductible, row.InNetworkIndRemaining) = Totals(plan?.InNetDeductibleSingle, Sum(true, true));
                (row.InNetworkFamMaxDeductible, row.InNetworkFamMetDeductible, row.InNetworkFamRemaining) = Totals(plan?.InNetDeductibleFamily, Sum(false, true));
                (row.OutNetworkIndMaxDeductible, row.OutNetworkIndMetDeductible, row.OutNetworkIndRemaining) = Totals(plan?.OutNetDeductibleSingle, Sum(true, false));
                (row.OutNetworkFamMaxDeductible, row.OutNetworkFamMetDeductible, row.OutNetworkFamRemaining) = Totals(plan?.OutNetDeductibleFamily, Sum(false, false));
                (row.InNetworkOOPIndMaxDeductible, row.InNetworkOOPIndMetDeductible, row.InNetworkOOPIndRemaining) = Totals(plan?.InNetOopSingle, Sum(true, true));
                (row.InNetworkOOPFamMaxDeductible, row.InNetworkOOPFamMetDeductible, row.InNetworkOOPFamRemaining) = Totals(plan?.InNetOopFamily, Sum(false, true));
                (row.OutNetworkOOPIndMaxDeductible, row.OutNetworkOOPIndMetDeductible, row.OutNetworkOOPIndRemaining) = Totals(plan?.OutNetOopSingle, Sum(true, false));
                (row.OutNetworkOOPFamMaxDeductible, row.OutNetworkOOPFamMetDeductible, row.OutNetworkOOPFamRemaining) = Totals(plan?.OutNetOopFamily, Sum(false, false));
                rows.Add(row);
            }
        }
        return rows;
    }

    private static (decimal?, decimal?, decimal?) Totals(decimal? max, decimal sum)
    {
        if (max == null) return (null, null, null);
        var met = Math.Min(max.Value, Math.Max(0m, sum));
        return (max, met, max - met);
    }
}

public sealed class ProductsQuery : ApiQuery
{
    public ProductsQuery(StandInData data) : base("ProductsQuery")
    {
        // id given: the plan with exactly that code (0 or 1 row); id absent or null: the whole catalogue.
        Rows<PlanDetail>("getPlanDetails")
            .Argument<StringGraphType>("id")
            .Resolve(c =>
            {
                var id = Text(c, "id");
                return data.Plans.Where(p => id == null || p.PlanCode == id).Cast<PlanDetail>().ToList();
            });
    }
}

public sealed class IdCardsQuery : ApiQuery
{
    public IdCardsQuery(StandInData data) : base("IdCardsQuery")
    {
        // All cards of the members the asking member may see.
        Rows<IdCardListItem>("getAvailableIdCardsList")
            .Argument<StringGraphType>("memberNumber")
            .Resolve(c =>
            {
                var visible = data.Visible(Text(c, "memberNumber"));
                return data.IdCards.Where(k => visible.Any(m => m.MemberNumber == k.MemberNumber))
                    .Select(k => Card(data, k, new IdCardListItem()))
                    .OrderBy(k => k.RelationshipCode).ThenBy(k => k.Dob).ThenByDescending(k => k.DateAdded).ToList();
            });
    }

    public static T Card<T>(StandInData data, IdCardRecord card, T item) where T : IdCardListItem
    {
        var member = data.FindMember(card.MemberNumber);
        item.Id = card.Id;
        item.MemberNumber = card.MemberNumber;
        item.MemberName = member?.Name ?? card.MemberNumber;
        item.BenefitPackage = card.BenefitPackage;
        item.GroupNumber = card.GroupNumber;
        item.EffectiveDate = StandInData.Iso(card.EffectiveDate);
        item.RelationshipCode = member?.RelationshipCode ?? 0;
        item.Dob = StandInData.Iso(member?.Dob);
        item.DateAdded = StandInData.Iso(card.DateAdded);
        item.PrintedDate = StandInData.Iso(card.PrintedDate);
        return item;
    }
}

public sealed class MemberDetail
{
    public string LastName { get; set; }
    public string FirstName { get; set; }
    public string MI { get; set; }
    public string Name { get; set; }
    public string NameLFMT { get; set; }
    public string MemberNumber { get; set; }
    public string SubscriberNumber { get; set; }
    public string Relationship { get; set; }
    /// <summary>MM/dd/yyyy</summary>
    public string DOB { get; set; }
    public bool HIPAANotified { get; set; }
    public string SubAddress1 { get; set; }
    public string SubAddress2 { get; set; }
    public string SubCity { get; set; }
    public string SubState { get; set; }
    public string SubZipCode { get; set; }
    public List<MemberContract> Contracts { get; set; }
}

public sealed class MemberContract
{
    public string MemberNumber { get; set; }
    public string ProviderName { get; set; }
    public string ProductCode { get; set; }
    public string ProductType { get; set; }
    public string ProductName { get; set; }
    public List<string> Riders { get; set; }
    /// <summary>MM/dd/yyyy</summary>
    public string EffectiveDate { get; set; }
    /// <summary>MM/dd/yyyy, or "Current" for an active contract.</summary>
    public string ExpirationDate { get; set; }
    public string DirectoryName { get; set; }
    public string SubscriberNumber { get; set; }
    public string Relationship { get; set; }
}

public sealed class MemberHipaaContext
{
    public bool IsSubscriber { get; set; }
    public List<string> AccessToMemberNumbers { get; set; }
    public string PolicyStatement { get; set; }
}

public sealed class MemberAccumulators
{
    public string MemberNumber { get; set; }
    public string BenefitPackageCode { get; set; }
    public decimal? InNetworkIndMaxDeductible { get; set; }
    public decimal? InNetworkIndMetDeductible { get; set; }
    public decimal? InNetworkIndRemaining { get; set; }
    public decimal? InNetworkFamMaxDeductible { get; set; }
    public decimal? InNetworkFamMetDeductible { get; set; }
    public decimal? InNetworkFamRemaining { get; set; }
    public decimal? OutNetworkIndMaxDeductible { get; set; }
    public decimal? OutNetworkIndMetDeductible { get; set; }
    public decimal? OutNetworkIndRemaining { get; set; }
    public decimal? OutNetworkFamMaxDeductible { get; set; }
    public decimal? OutNetworkFamMetDeductible { get; set; }
    public decimal? OutNetworkFamRemaining { get; set; }
    public decimal? InNetworkOOPIndMaxDeductible { get; set; }
    public decimal? InNetworkOOPIndMetDeductible { get; set; }
    public decimal? InNetworkOOPIndRemaining { get; set; }
    public decimal? InNetworkOOPFamMaxDeductible { get; set; }
    public decimal? InNetworkOOPFamMetDeductible { get; set; }
    public decimal? InNetworkOOPFamRemaining { get; set; }
    public decimal? OutNetworkOOPIndMaxDeductible { get; set; }
    public decimal? OutNetworkOOPIndMetDeductible { get; set; }
    public decimal? OutNetworkOOPIndRemaining { get; set; }
    public decimal? OutNetworkOOPFamMaxDeductible { get; set; }
    public decimal? OutNetworkOOPFamMetDeductible { get; set; }
    public decimal? OutNetworkOOPFamRemaining { get; set; }
    public int? AccumulatorYear { get; set; }
}

/// <summary>The plan fields getPlanDetails answers (coinsurance as fractions, null when unset).</summary>
public class PlanDetail
{
    public string PlanCode { get; set; }
    public decimal? InNetDeductibleSingle { get; set; }
    public decimal? InNetDeductibleFamily { get; set; }
    public decimal? OutNetDeductibleSingle { get; set; }
    public decimal? OutNetDeductibleFamily { get; set; }
    public decimal? InpatientCopay { get; set; }
    public decimal? InpatientMax { get; set; }
    public decimal? InpatientCoinsurance { get; set; }
    public decimal? SameDayCopay { get; set; }
    public decimal? SameDayMax { get; set; }
    public decimal? SameDayCoinsurance { get; set; }
    public decimal? PrimaryCareCopay { get; set; }
    public decimal? PrimaryCareMax { get; set; }
    public decimal? PrimaryCareCoinsurance { get; set; }
    public decimal? UrgentCareCopay { get; set; }
    public decimal? UrgentCareMax { get; set; }
    public decimal? UrgentCareCoinsurance { get; set; }
    public decimal? EmergencyCopay { get; set; }
    public decimal? EmergencyMax { get; set; }
    public decimal? EmergencyCoinsurance { get; set; }
    public decimal? MentalCopay { get; set; }
    public decimal? MentalMax { get; set; }
    public decimal? MentalCoinsurance { get; set; }
    public decimal? SubstanceCopay { get; set; }
    public decimal? SubstanceMax { get; set; }
    public decimal? SubstanceCoinsurance { get; set; }
    public decimal? SpecialtyCopay { get; set; }
    public decimal? SpecialtyMax { get; set; }
    public decimal? SpecialtyCoinsurance { get; set; }
    public decimal? Tier1InPatientCopay { get; set; }
    public decimal? Tier1InPatientCoinsurance { get; set; }
    public decimal? Tier1PrimaryCareCopay { get; set; }
    public decimal? Tier1PrimaryCareCoinsurance { get; set; }
    public decimal? Tier1SameDaySurgeryCopay { get; set; }
    public decimal? Tier1SameDaySurgeryCoinsurance { get; set; }
    public decimal? Tier1SpecialtyCopay { get; set; }
    public decimal? Tier1SpecialtyCoinsurance { get; set; }
    public decimal? Tier1UrgentCareCopay { get; set; }
    public decimal? Tier1UrgentCareCoinsurance { get; set; }
    public decimal? Tier1ErCopay { get; set; }
    public decimal? Tier1ErCoinsurance { get; set; }
    public decimal? Tier1MentalHealthCopay { get; set; }
    public decimal? Tier1MentalHealthCoinsurance { get; set; }
    public decimal? Tier1AlcoholDrugCopay { get; set; }
    public decimal? Tier1AlcoholDrugCoinsurance { get; set; }
    public decimal? ErNonEmergencyInNetCopay { get; set; }
    public decimal? ErNonEmergencyInNetCoinsurance { get; set; }
}

/// <summary>An ID card without its pictures; dates are ISO text without an offset.</summary>
public class IdCardListItem
{
    public string Id { get; set; }
    public string MemberNumber { get; set; }
    public string MemberName { get; set; }
    public string BenefitPackage { get; set; }
    public string GroupNumber { get; set; }
    public string EffectiveDate { get; set; }
    public int RelationshipCode { get; set; }
    public string Dob { get; set; }
    public string DateAdded { get; set; }
    public string PrintedDate { get; set; }
}
