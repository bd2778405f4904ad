// Stands in for the health plan's documents GraphQL microservice: claim EOBs, product documents
// (list and content), referral letters and ID card pictures. PDFs are generated (Pdf.cs) from the
// data and sent as BitConverter.ToString hex; card faces are base64 PNG placeholders (Png.cs).
using System.Globalization;
using GraphQL;
using GraphQL.Types;

namespace StubServer;

public sealed class DocumentsQuery : ApiQuery
{
    private const string Ok = "Success";

    public DocumentsQuery(StandInData data) : base("DocumentsQuery")
    {
        // [] for an unknown claim and for a pended one (its EOB does not exist yet).
        Rows<MemberEobDocument>("getMemberEob")
            .Argument<StringGraphType>("claimNumber")
            .Resolve(c =>
            {
                var claim = data.Claims.FirstOrDefault(k => k.ClaimNumber == Text(c, "claimNumber"));
                if (claim == null || claim.IsPended) return new List<MemberEobDocument>();
                var member = data.FindMember(claim.MemberNumber);
                var plan = claim.DateOfService == null || member == null ? null : StandInData.ContractOn(member, claim.DateOfService.Value)?.ProductCode;
                var pdf = Pdf.Create("Explanation of Benefits", new[]
                {
                    $"Claim number: {claim.ClaimNumber}",
                    $"Member: {member?.Name} ({claim.MemberNumber})",
                    $"Provider: {claim.ProviderName}",
                    $"Date of service: {StandInData.Display(claim.DateOfService)}",
                    $"Claim status: {claim.ClaimStatus}",
                    $"Network: {(claim.InNetwork ? "In network" : "Out of network")}",
                    $"Benefit package: {plan}",
                    $"Your cost: {Money(claim.TotalPatientResponsibility)}",
                    "This is not a bill.",
                });
                return new List<MemberEobDocument>
                {
                    new MemberEobDocument { Message = $"EOB for claim {claim.ClaimNumber}", Status = Ok, EobBinaryString = Pdf.Hex(pdf) },
                };
            });

        // Documents of the comma-separated product codes, by class, then document type name.
        Rows<ProductDocument>("getMemberProductDocumentsList")
            .Argument<StringGraphType>("productCodes")
            .Resolve(c =>
            {
                var codes = (Text(c, "productCodes") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                return data.ProductDocuments.Where(d => codes.Contains(d.ProductCode))
                    .OrderBy(d => d.ProductClass).ThenBy(d => d.DocumentTypeName).ThenBy(d => d.ProductCode).ThenBy(d => d.DocumentMapId).ToList();
            });

        Rows<DocumentResponse>("getProductDocumentDataById")
            .Argument<IntGraphType>("documentMapId")
            .Resolve(c => ProductDocumentPdf(data.ProductDocuments.FirstOrDefault(d => d.DocumentMapId == c.GetArgument<int?>("documentMapId"))));

        Rows<DocumentResponse>("getProductDocumentData")
            .Argument<StringGraphType>("documentName")
            .Resolve(c => ProductDocumentPdf(data.ProductDocuments.FirstOrDefault(d => string.Equals(d.DocumentName, Text(c, "documentName"), StringComparison.OrdinalIgnoreCase))));

        // [] when the referral has no letter (Clarity false, or a letter id ending "-E").
        Rows<DocumentResponse>("getReferralLetter")
            .Argument<StringGraphType>("memberNumber")
            .Argument<StringGraphType>("letterId")
            .Resolve(c =>
            {
                var referral = data.Referrals.FirstOrDefault(r => r.MemberNumber == Text(c, "memberNumber") && r.LetterId == Text(c, "letterId"));
                if (referral == null || !referral.HasLetter) return new List<DocumentResponse>();
                var member = data.FindMember(referral.MemberNumber);
                var pdf = Pdf.Create("Referral Letter", new[]
                {
                    $"Letter: {referral.LetterId}",
                    $"Member: {member?.Name} ({referral.MemberNumber})",
                    $"Referral number: {referral.ReferralNumber}",
                    $"Status: {referral.Status}",
                    $"Referred to: {referral.ReferredToProvider}",
                    $"Type of service: {referral.TypeOfService}",
                    $"Valid: {StandInData.Display(referral.StartDate)} to {StandInData.Display(referral.EndDate)}",
                    $"Visits: {referral.Visits}",
                    $"Requested days: {referral.RequestedDays}, approved days: {referral.ApprovedDays}",
                });
                return new List<DocumentResponse> { new DocumentResponse { Status = Ok, PDFBinaryString = Pdf.Hex(pdf) } };
            });

        // The member's latest card (groupId and benefitPackage narrow the choice when given).
        Rows<IdCard>("getMemberIdCardPng")
            .Argument<StringGraphType>("memberNumber")
            .Argument<StringGraphType>("groupId")
            .Argument<StringGraphType>("benefitPackage")
            .Argument<StringGraphType>("contract")
            .Argument<StringGraphType>("php")
            .Resolve(c =>
            {
                var memberNumber = Text(c, "memberNumber");
                var groupId = Text(c, "groupId");
                var benefitPackage = Text(c, "benefitPackage");
                var card = data.IdCards
                    .Where(k => k.MemberNumber == memberNumber && (!Has(groupId) || k.GroupNumber == groupId) && (!Has(benefitPackage) || k.BenefitPackage == benefitPackage))
                    .OrderByDescending(k => k.DateAdded).FirstOrDefault()
                    ?? throw new ExecutionError($"No ID card found for member {memberNumber}");
                var item = IdCardsQuery.Card(data, card, new IdCard());
                item.CardFrontBinaryString = Png.Front;
                item.CardBackBinaryString = Png.Back;
                return new List<IdCard> { item };
            });
    }

    private static List<DocumentResponse> ProductDocumentPdf(ProductDocument d)
    {
        if (d == null) return new List<DocumentResponse>();
        var pdf = Pdf.Create(d.DocumentTypeName, new[]
        {
            $"Document: {d.DocumentName} (id {d.DocumentId})",
            $"Product: {d.ProductName} ({d.ProductCode})",
            $"Product class: {d.ProductClass}",
            $"Document type: {d.DocumentType} - {d.DocumentTypeName}",
        });
        return new List<DocumentResponse> { new DocumentResponse { Status = Ok, PDFBinaryString = Pdf.Hex(pdf) } };
    }

    private static string Money(decimal? amount) =>
        amount == null ? "not determined" : amount.Value.ToString("$#,##0.00;-$#,##0.00", CultureInfo.InvariantCulture);
}

public sealed class MemberEobDocument
{
    public string Message { get; set; }
    public string Status { get; set; }
    public string EobBinaryString { get; set; }
}

public sealed class DocumentResponse
{
    public string Status { get; set; }
    public string PDFBinaryString { get; set; }
}

public sealed class ProductDocument
{
    public int DocumentMapId { get; set; }
    public int ProductCodeId { get; set; }
    public string ProductCode { get; set; }
    public string ProductName { get; set; }
    public string ProductClass { get; set; }
    public string DocumentType { get; set; }
    public string DocumentTypeName { get; set; }
    public int DocumentId { get; set; }
    public string DocumentName { get; set; }
}

public sealed class IdCard : IdCardListItem
{
    public string CardFrontBinaryString { get; set; }
    public string CardBackBinaryString { get; set; }
}
