// Stands in for the set of GraphQL microservices: builds one schema per API path
// (/graphql/<name>), each holding only that API's fields, all answered from the data file.
using GraphQL;
using GraphQL.Builders;
using GraphQL.Types;

namespace StubServer;

public static class Schemas
{
    public static IReadOnlyDictionary<string, ISchema> Create(StandInData data) => new Dictionary<string, ISchema>
    {
        ["coverage"] = Make(new CoverageQuery(data)),
        ["accumulators"] = Make(new AccumulatorsQuery(data)),
        ["products"] = Make(new ProductsQuery(data)),
        ["idcards"] = Make(new IdCardsQuery(data)),
        ["claims"] = Make(new ClaimsQuery(data)),
        ["referrals"] = Make(new ReferralsQuery(data)),
        ["providerdirectory"] = Make(new ProviderDirectoryQuery(data)),
        ["documents"] = Make(new DocumentsQuery(data)),
        ["logging"] = LoggingApi.Make(),
    };

    public static ISchema Make(IObjectGraphType query, IObjectGraphType mutation = null)
    {
        var schema = new Schema { Query = query, Mutation = mutation };
        // Nested object types of the answers.
        schema.RegisterTypeMapping(typeof(MemberContract), typeof(AutoRegisteringObjectGraphType<MemberContract>));
        schema.RegisterTypeMapping(typeof(FacilityDetail), typeof(AutoRegisteringObjectGraphType<FacilityDetail>));
        return schema;
    }
}

/// <summary>A query root whose fields answer lists of T (the app always reads a list named Results).</summary>
public abstract class ApiQuery : ObjectGraphType
{
    protected ApiQuery(string name) => Name = name;

    protected FieldBuilder<object, object> Rows<T>(string name) => Field<ListGraphType<AutoRegisteringObjectGraphType<T>>>(name);

    protected static string Text(IResolveFieldContext context, string name) => context.GetArgument<string>(name);

    protected static bool Has(string value) => !string.IsNullOrWhiteSpace(value);

    protected static bool Contains(string text, string part) => (text ?? "").Contains(part ?? "", StringComparison.OrdinalIgnoreCase);

    protected static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>skip, then take (absent: all).</summary>
    protected static List<T> Page<T>(IEnumerable<T> rows, IResolveFieldContext context)
    {
        var skip = context.GetArgument<int?>("skip") ?? 0;
        var take = context.GetArgument<int?>("take");
        rows = rows.Skip(Math.Max(0, skip));
        return (take.HasValue ? rows.Take(Math.Max(0, take.Value)) : rows).ToList();
    }

    /// <summary>Lower case, trimmed, without a leading "by ".</summary>
    protected static string SortKey(string sortBy)
    {
        var key = (sortBy ?? "").Trim().ToLowerInvariant();
        return key.StartsWith("by ") ? key.Substring(3).Trim() : key;
    }
}
